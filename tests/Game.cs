// Opens a scene through the Player's own start and scene table, as `dotnet run --project Player -- SCENE` does,
// with the save folder in a temp folder of its own; runs frames and reaches objects by their scene path.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	/// <summary>
	/// Environment.ProcessId gives each test process its own save folder, so separate runs never
	/// share saves. Within one process the tests run one at a time, since parallelization is turned
	/// off above.
	/// </summary>
	public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "spacefleet-tests-" + Environment.ProcessId);

	// A fresh run: no objects, an empty save folder unless keepSave, then the Player's boot and SCENE.
	public static void Open(string scene, bool keepSave = false)
	{
		// This is set before Program.Boot below, so the boot reads its save folder from this
		// variable.
		Environment.SetEnvironmentVariable("SPACEFLEET_DATA_PATH", DataPath);
		UnityHost.Reset();
		// With keepSave the save written by an earlier Open stays on disk for the next one to
		// load.
		if (!keepSave && Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
		Directory.CreateDirectory(DataPath);
		// These static flags outlive a test in the same process, so each Open clears them before
		// booting.
		XmlSaveLoad.InfinityModeCheck = false;
		XmlSaveLoad.InfiSettingCheck = false;
		XmlSaveLoad.GameEndCheck = false;
		Program.Boot();
		UnityHost.LoadScene(scene);
		UnityHost.RunFrames(3);
	}

	// What the Player's `send PATH METHOD [ARGPATH]` does.
	public static void Send(string path, string method, string argPath = null)
	{
		// Both paths are quoted so that names with spaces, such as "UI Root", stay one argument.
		Program.Command("send \"" + path + "\" " + method + (argPath == null ? "" : " \"" + argPath + "\""));
	}

	public static GameObject Find(string path) { return Scenes.Find(path); }

	public static string Label(string path) { return Find(path).GetComponent<UILabel>().text; }

	public static void Wait(float seconds) { UnityHost.RunSeconds(seconds); }

	// Runs frames until the scene is NAME (at most SECONDS).
	public static bool WaitScene(string name, float seconds = 5f)
	{
		// Waiting in 0.1 s steps notices the scene change at most 0.1 s late. The default 5 s
		// allows up to 50 steps.
		for (float t = 0; t < seconds && Application.loadedLevelName != name; t += 0.1f) UnityHost.RunSeconds(0.1f);
		return Application.loadedLevelName == name;
	}

	/// <summary>
	/// Comparing with an empty array makes a failure print every error that was collected.
	/// </summary>
	public static void NoErrors() { Assert.Equal(new string[0], UnityHost.CallbackErrors.ToArray()); }
}
