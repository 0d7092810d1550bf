/*
 * The window that unlocks the next world: by waiting out the world timer, by paying golden leaves or
 * by a Facebook share (a FacebookStatus button in the window). Registers itself in World.unlockWindow;
 * the window object stays hidden until OpenWindow, which starts the timer. This object stays active so
 * the timer keeps counting while the window is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldUnlock : MonoBehaviour {

	public GameObject window;
	public Text timeText;

	/// <summary>
	/// True once the window was opened and its timer runs; the cross button (LevelOpen) shows then.
	/// </summary>
	public bool windowOpenOnce = false;

	void Awake() {
		World.unlockWindow = this;
		// The timer only runs after a first opening, also when Timers.Init found it running.
		windowOpenOnce = Timers.EnableNewWorldTimer;
		window.SetActive(false);
	}

	void Update() {
		if (!Timers.EnableNewWorldTimer) return;

		// Timers.Init takes the time since BaseTimer off the saved timer, as for the other timers.
		int t = Mathf.Max(0, Timers.NewWorldTimer - Timers.SinceBaseTimer());
		if (timeText != null) timeText.text = string.Format("{0:00}:{1:00}:{2:00}", t / 3600, t / 60 % 60, t % 60);

		if (t <= 0) {
			CloseWindow();
			World.OpenNext();
		}
	}

	public void OpenWindow() {
		window.SetActive(true);
		windowOpenOnce = true;
		if (!Timers.EnableNewWorldTimer) {
			Timers.EnableNewWorldTimer = true;
			Timers.NewWorldTimer = Timers.newWorldTime + Timers.SinceBaseTimer();
			GameControl.Notify(GameControl.notificationType.OpenBridge, System.DateTime.Now.AddSeconds(Timers.newWorldTime));
		}
	}

	public void CloseWindow() {
		window.SetActive(false);
	}

	// Button: open the next world now for PriceOfOpenWorld golden leaves, or go to the golden store.
	public void BuyOpenWorld() {
		if (Account.Charge(GameControl.PriceOfOpenWorld)) {
			GameControl.trackLevelInfo(GameControl.EventType.OpenWorld);
			CloseWindow();
			World.OpenNext();
		} else {
			GameControl.GotGoldenLeaves();
		}
	}
}
