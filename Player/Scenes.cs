// The scene table: what each scene of the game holds at its start, built as the scene file would build it (the roots
// with the game's scripts, under the names and child paths the scripts look up, and the links the inspector sets).
// Children that the scripts only look up by path are made on first look-up by the engine stand-in (blank placeholders).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		UnityHost.RegisterScene("01_Main", MainMenu);
		UnityHost.RegisterScene("03_ClearLoadScene", Loading);
		UnityHost.RegisterScene("OpeningSec", Loading);
		UnityHost.RegisterScene("ChapterSelect", Loading);
		foreach (string ending in new[] { "999_ChindyEnding", "999_GrayEnding", "999_UnhappyEnding" })
			UnityHost.RegisterScene(ending, Ending);
		UnityHost.RegisterScene("EndingCredit", Credit);
		RegisterBridge();
		RegisterInShip();
		RegisterInGame();
	}

	static partial void RegisterBridge();
	static partial void RegisterInShip();
	static partial void RegisterInGame();

	// The object at "Root/Child/Grandchild" (roots of the scene and those kept across loads), or null: only what exists.
	public static GameObject Find(string path)
	{
		string rootName = path.Split('/')[0];
		GameObject found = null;
		foreach (GameObject root in UnityHost.RootObjects())
		{
			if (root.name != rootName || (found != null && found.activeInHierarchy)) continue;
			Transform t = root.transform;
			foreach (string part in path.Substring(rootName.Length).Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t) if (c.name == part) { next = c; break; }
				t = next;
				if (t == null) break;
			}
			// Of several roots of one name (cloned buttons), the active one.
			if (t != null) found = t.gameObject;
		}
		return found;
	}

	// A new root object, or a child at PATH below a parent (made as the scene would hold it).
	public static GameObject Root(string name, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		return go;
	}

	public static GameObject Child(GameObject parent, string path)
	{
		return parent.transform.Find(path).gameObject;
	}

	// The option panel that the Main, Bridge and ground-battle UIs hold as their child "Option".
	public static OptionMng Option(GameObject uiRoot)
	{
		OptionMng option = Child(uiRoot, "Option").AddComponent<OptionMng>();
		foreach (string frame in new[] { "SensitiveFrame", "MusicFrame", "EffectSoundFrame" })
			Child(option.gameObject, "GameObject/" + frame + "/ProgressBar").AddComponent<UISlider>().onChange.Add(new EventDelegate(option, "Slider_Change"));
		Child(option.gameObject, "GameObject").AddComponent<TweenScale>();
		// Only the chosen level's and language's check marks show; Awake sets them from the status data.
		foreach (string check in new[] { "LowCheck", "MiddleCheck", "HighCheck" })
			Child(option.gameObject, "GameObject/GraphicFrame/" + check + "/Check").SetActive(false);
		foreach (string flag in new[] { "Flag_US", "Flag_KR", "Flag_CH", "Flag_RU" })
		{
			GameObject button = Child(option.gameObject, "GameObject/" + flag + "/Background");
			button.AddComponent<UIButtonMessage>().functionName = "LangueOption";
			button.GetComponent<UIButtonMessage>().target = option.gameObject;
			button.AddComponent<BoxCollider>();
			Child(button, "Check").SetActive(false);
		}
		return option;
	}

	static void MainMenu()
	{
		Root("Main Camera", "MainCamera").AddComponent<Camera>();
		GameObject ui = Root("UI Root");
		Main_Button_Manager main = ui.AddComponent<Main_Button_Manager>();
		main.S_AppVersion = "1.0";
		Child(ui, "BGM").AddComponent<AudioSource>();
		// The buttons whose names the handlers test (the clicked object a button message carries).
		foreach (string button in new[] { "FirstGame", "NewGame", "ContinueGame", "InfinityMode" })
			Child(ui, "Bottom/ModeTray/NormalTray/" + button);
		foreach (string button in new[] { "InfinityNewGame", "InfinityContinueGame", "InfinityReset", "Back" })
			Child(ui, "Bottom/ModeTray/InfinityTray/" + button);
		Child(ui, "Bottom/ModeTray").AddComponent<TweenPosition>();
		Child(ui, "Bottom/Creator");
		Child(ui, "Bottom/Exit");
		foreach (string button in new[] { "Confirm", "Cancel" })
			Child(ui, "ConfirmPanel/Frame/" + button);
		foreach (string button in new[] { "Easy", "Original", "Cancel" })
			Child(ui, "DifficultPanel/Frame/" + button);
		Child(ui, "CreatorPanel/Close");
		Child(ui, "CreatorPanel").SetActive(false);
		Child(ui, "Panel/TooltipLabel").AddComponent<UILabel>();
		Child(ui, "Panel").SetActive(false);
		Child(ui, "EXITGamePanel/Frame").AddComponent<TweenScale>();
		Child(ui, "EXITGamePanel/Frame/Buttons").AddComponent<GameQuitPopup>();
		foreach (string button in new[] { "Confirm", "Cancel" })
			Child(ui, "EXITGamePanel/Frame/Buttons/" + button);
		Child(ui, "HowPanel").AddComponent<HowToPlayScript>();
		foreach (string page in new[] { "01_Bridge", "02_Fleet", "03_Army", "04_Station", "05_InshipBat", "06_UnitBat" })
			Child(ui, "HowPanel/" + page + "/Page");
		foreach (string button in new[] { "NewGame", "ContinueGame" })
			Child(ui, "Bottom/ModeTray/NormalTray/" + button + "/Frame/DynamicLabel").AddComponent<UILabel>();
		foreach (string button in new[] { "InfinityNewGame", "InfinityContinueGame" })
			Child(ui, "Bottom/ModeTray/InfinityTray/" + button + "/Frame/DynamicLabel").AddComponent<UILabel>();
		Child(ui, "Bottom/ModeTray/InfinityTray/InfinityContinueGame/TITLE_INFINITE_BUTTON_NEWGAME").AddComponent<UILabel>();
		Option(ui);
	}

	// 03_ClearLoadScene, OpeningSec and ChapterSelect: the loader moves on to the scene the caller meant.
	static void Loading()
	{
		Root("Loading").AddComponent<Loading_Manager>();
	}

	// The endings: the scene's animation raises Ending_Manager.SceneChange to 1 over its length.
	static void Ending()
	{
		GameObject root = Root("UI Root");
		Ending_Manager ending = root.AddComponent<Ending_Manager>();
		ending.Obj = root;
		root.AddComponent<EndingAnimation>().Manager = ending;
		QuitPopup(root);
	}

	// The hidden quit popup whose buttons a GameExit handler tells apart by name ("Confirm" quits, "Cancel" hides it).
	static void QuitPopup(GameObject ui)
	{
		Child(ui, "EXITGamePanel/Frame/Confirm");
		Child(ui, "EXITGamePanel/Frame/Cancel");
		Child(ui, "EXITGamePanel").SetActive(false);
	}

	static void Credit()
	{
		GameObject root = Root("UI Root");
		root.AddComponent<End>().Obj = root;
	}
}

// The ending scenes' animation clip, in its plainest form: it drives Ending_Manager.SceneChange from 0 to 1.
public class EndingAnimation : MonoBehaviour
{
	public Ending_Manager Manager;
	public float Length = 5f;

	void Update()
	{
		Manager.SceneChange = Mathf.Min(1f, Manager.SceneChange + Time.deltaTime / Length);
	}
}
