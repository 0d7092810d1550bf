// Engine stand-in: replaces UnityEngine.SceneManagement - scenes are builders the host registers (Host.RegisterScene).
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		// at the end of the frame (the last call wins): the scene's objects go, except DontDestroyOnLoad ones, then the builder runs
		public static void LoadScene(string sceneName)
		{
			if (Host.scenes.ContainsKey(sceneName)) Host.pendingScene = sceneName;
			else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
		}
		public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
		// only one scene is ever loaded here, and Unity does not unload the last loaded scene: nothing to unload
		public static bool UnloadScene(string sceneName) => false;
	}
}
