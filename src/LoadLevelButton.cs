/*
 * Button handlers for leaving a level. LoadScene moves to the next level after a win, and
 * ReloadCurrentLevelScene replays the same level; both fall back to the map when no seeds remain.
 * LoadMap can go straight into the next level when directlyToNextLevel is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelButton : MonoBehaviour
{
	string sceneName = "LevelGameplay";
	string mapScreenName = "LevelMap";

	void Start ()
	{
	}

	public void LoadScene ()
	{
		GameControl.currentScreen = sceneName;
		if (GameControl.levelCompleted) {
			GameControl.currentLevel++;
		}
		if (SackOfSeeds.Current () > 0) {
			SceneManager.LoadScene (GameControl.gameplayScene);
		} else {
			LoadMap ();
		}
	}

	public void ReloadCurrentLevelScene ()
	{
		GameControl.currentScreen = sceneName;
		if (SackOfSeeds.Current () > 0) {
			SceneManager.LoadScene (GameControl.gameplayScene);
		} else {
			LoadMap ();
		}
	}

	public void LoadMap ()
	{
		// When currentLevel is a multiple of 13, such as 13 or 26, the shortcut into the next
		// level and the animation-only flag are skipped.
		bool firstLevel = (GameControl.currentLevel % 13) == 0;
		if (!firstLevel) {
			// Seeds are checked here and in LoadScene with opposite conditions, so the two methods
			// cannot call each other in a loop.
			if (GameControl.directlyToNextLevel && SackOfSeeds.Current () > 0) {
				LoadScene ();
				return;
			}
			GameControl.levelMapAnimationOnly = true;
		}
		GameControl.currentScreen = mapScreenName;
		SceneManager.UnloadScene (GameControl.startScene);
		SceneManager.UnloadScene (GameControl.gameplayScene);
		Resources.UnloadUnusedAssets ();
		SceneManager.LoadScene (GameControl.levelmapScene);
	}

	void Update ()
	{
	}
}
