// Stand-in for the Unity engine: scene loading (AsyncOperation, SceneManager); the loads run through UnityHost.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		bool done;
		float prog;
		public bool isDone { get { return done; } }
		public float progress { get { return prog; } }
		public bool allowSceneActivation { get; set; } = true;
		internal void Progress(float p) { prog = p; }
		internal void Finish() { prog = 1f; done = true; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		/// <summary>
		/// In this stub a Scene holds only the name; Unity's Scene also carries buildIndex, path
		/// and other state.
		/// </summary>
		internal string sceneName;
		public string name { get { return sceneName; } }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { sceneName = UnityHost.loadedScene }; }
		public static void LoadScene(string sceneName) { UnityHost.QueueLoad(sceneName); }
	}
}
