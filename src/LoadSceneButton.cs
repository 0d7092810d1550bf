/*
 * Returns to the startup menu or to the level map, depending on loadStartup. It unloads the other
 * scenes and unused assets before loading the target.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneButton : MonoBehaviour
{
	public bool loadStartup;
	string menuName = "Startup";
	string menuScreenName = "Menu";
	string mapName = "LevelMap";
	string mapScreenName = "LevelMap";

	void Start ()
	{
	}

	public void LoadScene ()
	{
		if (loadStartup) {
			GameControl.currentScreen = menuScreenName;
			SceneManager.UnloadScene (GameControl.gameplayScene);
			SceneManager.UnloadScene (GameControl.levelmapScene);
			Resources.UnloadUnusedAssets ();
			SceneManager.LoadScene (GameControl.startScene);
			Debug.Log("Load startScene");
		} else {
			GameControl.currentScreen = mapScreenName;
			SceneManager.UnloadScene (GameControl.startScene);
			SceneManager.UnloadScene (GameControl.gameplayScene);
			Resources.UnloadUnusedAssets ();
			SceneManager.LoadScene (GameControl.levelmapScene);
		}
	}

	void Update ()
	{
	}
}
