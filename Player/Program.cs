// The start: does the host's (Unity's) part. It creates the objects that live for the whole run, registers the scene
// table, opens the first scene, runs frames and reads the console commands of ../README.md from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Boots the objects that live for the whole run, then opens the scene named by the first
	/// argument, or "01_Main" if there is none. It runs three frames so the scene's scripts can
	/// start before any command is read, and it always returns 0.
	/// </summary>
	public static int Main(string[] args)
	{
		Boot();
		UnityHost.LoadScene(args.Length > 0 ? args[0] : "01_Main");
		UnityHost.RunFrames(3);
		string line;
		// The loop ends when the game asks to quit, when standard input reaches its end, or when
		// Command returns false.
		while (!UnityHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Only a FormatException from float.Parse in slide, point or wait is caught here; any
			// other exception leaves Main.
			try { if (!Command(line)) break; }
			catch (FormatException) { Console.WriteLine("not a number: " + line); }
		}
		return 0;
	}

	// Everything Unity does before the first scene: culture, the scene table, the objects kept for the whole run.
	public static void Boot()
	{
		// Both the default culture for new threads and the current thread's culture are set, so
		// "0.5" parses and values print with a dot on any machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		// The scene table is filled here, before Main loads the first scene.
		Scenes.Register();
		GameObject save = new GameObject("XmlSaveLoad");
		// Objects marked this way survive scene loads, so they stay among the roots that
		// Scenes.Find and show walk.
		UnityEngine.Object.DontDestroyOnLoad(save);
		save.AddComponent<XmlSaveLoad>();
		GameObject platform = new GameObject("Platform_Manager");
		UnityEngine.Object.DontDestroyOnLoad(platform);
		platform.AddComponent<Platform_Manager>();
	}

	// One console command; false ends the Player.
	public static bool Command(string line)
	{
		List<string> words = Split(line);
		// A blank line, or one holding only a # comment, yields no words and keeps the loop going.
		if (words.Count == 0) return true;
		switch (words[0])
		{
			case "send":
				if (words.Count < 3) { Console.WriteLine("usage: send PATH METHOD [ARGPATH]"); break; }
				GameObject target = Scenes.Find(words[1]);
				if (target == null) { Console.WriteLine("no object " + words[1]); break; }
				// The optional fourth word names the clicked object, which is passed as the
				// message argument. It must exist, be active in the hierarchy and have no disabled
				// Collider, the same conditions a real click would need.
				GameObject clicked = words.Count > 3 ? Scenes.Find(words[3]) : null;
				if (words.Count > 3 && clicked == null) { Console.WriteLine("no object " + words[3]); break; }
				if (clicked != null && !clicked.activeInHierarchy) { Console.WriteLine("not active, not clickable: " + words[3]); break; }
				if (clicked != null && Array.Exists(clicked.GetComponents<Collider>(), hit => !hit.enabled)) { Console.WriteLine("not enabled, not clickable: " + words[3]); break; }
				// DontRequireReceiver makes a method name that no script defines do nothing
				// instead of failing.
				if (clicked != null) target.SendMessage(words[2], clicked, SendMessageOptions.DontRequireReceiver);
				else target.SendMessage(words[2], SendMessageOptions.DontRequireReceiver);
				UnityHost.RunFrames(1);
				break;
			case "slide":
				if (words.Count < 3) { Console.WriteLine("usage: slide PATH VALUE"); break; }
				GameObject slider = Scenes.Find(words[1]);
				if (slider == null) { Console.WriteLine("no object " + words[1]); break; }
				UIProgressBar progress = slider.GetComponent<UIProgressBar>();
				if (progress == null) { Console.WriteLine("no progress bar on " + words[1]); break; }
				progress.value = float.Parse(words[2], CultureInfo.InvariantCulture);
				UnityHost.RunFrames(1);
				break;
			case "point":
				if (words.Count < 4) { Console.WriteLine("usage: point X Y Z"); break; }
				Vector3 world = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
				// The world point is projected through Camera.main to screen pixels, which become
				// the mouse position.
				UnityHost.MoveMouse(Camera.main.WorldToScreenPoint(world));
				UnityHost.RunFrames(1);
				break;
			case "key":
				if (words.Count < 2) { Console.WriteLine("usage: key NAME"); break; }
				KeyCode key;
				// Matching ignores case, so "escape" gives KeyCode.Escape.
				try { key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true); }
				catch (Exception) { Console.WriteLine("no key " + words[1]); break; }
				UnityHost.PressKey(key);
				UnityHost.RunFrames(1);
				break;
			case "wait":
				// With no argument, one second is simulated.
				UnityHost.RunSeconds(words.Count > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1f);
				break;
			case "show":
				if (words.Count > 1)
				{
					GameObject shown = Scenes.Find(words[1]);
					if (shown == null) Console.WriteLine("no object " + words[1]);
					else Show(shown.transform, 0);
				}
				else foreach (GameObject root in UnityHost.RootObjects()) Show(root.transform, 0);
				break;
			case "scene":
				Console.WriteLine(Application.loadedLevelName);
				break;
			case "load":
				if (words.Count < 2) { Console.WriteLine("usage: load SCENE"); break; }
				UnityHost.LoadScene(words[1]);
				// As at startup, three frames let the new scene's scripts start.
				UnityHost.RunFrames(3);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: send PATH METHOD [ARGPATH] | slide PATH VALUE | point X Y Z | key NAME | wait SECONDS | show [PATH] | scene | load SCENE | quit");
				break;
		}
		// Returns false once a command has made the game request quit, which ends the loop in
		// Main.
		return !UnityHost.QuitRequested;
	}

	// Prints the subtree: names, active state, label texts, sprite names, slider values.
	public static void Show(Transform t, int depth)
	{
		// Indents two spaces per level. The mark uses activeSelf, so a child of an inactive parent
		// shows no mark of its own.
		string text = new string(' ', depth * 2) + t.name + (t.gameObject.activeSelf ? "" : " (inactive)");
		foreach (UILabel label in t.GetComponents<UILabel>()) text += " label=\"" + label.text + "\"";
		foreach (UISprite sprite in t.GetComponents<UISprite>())
			if (!string.IsNullOrEmpty(sprite.spriteName)) text += " sprite=" + sprite.spriteName;
		foreach (UIProgressBar bar in t.GetComponents<UIProgressBar>()) text += " value=" + bar.value.ToString(CultureInfo.InvariantCulture);
		Console.WriteLine(text);
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
	}

	// Words split at spaces; a quoted word may hold spaces; an unquoted # starts a comment to the end of the line.
	public static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		string word = null;
		bool quoted = false;
		foreach (char c in line)
		{
			// Each quote toggles quoting and starts a word even when nothing follows it. So ""
			// gives an empty word, and a"b c"d gives the single word ab cd.
			if (c == '"') { quoted = !quoted; word = word ?? ""; }
			else if (c == '#' && !quoted) break;
			else if (c == ' ' && !quoted) { if (word != null) words.Add(word); word = null; }
			else word = (word ?? "") + c;
		}
		// The last word has no space after it and is added here, including one left open by an
		// unclosed quote.
		if (word != null) words.Add(word);
		return words;
	}
}
