/*
 * Runs real-time countdowns, in seconds, for new seeds, seed sharing, the daily prize and the next
 * world, all stored in PlayerPrefs. Init runs once at start: it measures the seconds elapsed since
 * the saved BaseTimer tick count and subtracts them from each stored timer. When a timer ran out
 * while the game was closed, Init grants seeds or re-enables the reward. The timer properties
 * clamp at 0 and save on every write, and the enable properties also consult SackOfSeeds and
 * GameControl.currentLevel.
 */
using UnityEngine;

public static class Timers
{
	public static int newSeedTime = GameControl.newSeedTime;
	public static int zeroSeedTime = GameControl.zeroSeedTime;
	public static int newPrizeTime = GameControl.newPrizeTime;
	public static int newWorldTime = GameControl.newWorldTime;
	public static int missYouTime = GameControl.missYouTime;
	public static int seedShareTime = GameControl.seedShareTime;

	private static int newSeedTimer;
	private static int newPrizeTimer;
	private static int newWorldTimer;
	private static int seedShareTimer;

	private static bool dailyPrizeEnable = true;
	public static bool seedShareEnable = true;

	private static string baseTimerKey = "BaseTimer";
	private static string seedsTimerKey = "NewSeedTimer";
	private static string prizeTimerKey = "NewPrizeTimer";
	private static string worldTimerKey = "NewWorldTimer";
	private static string prizeEnabledKey = "HasPrize";
	private static string seedsShareTimerKey = "seedShareTimer";
	private static string seedsShareEnabledKey = "seedShareEnable";

	public static bool FirstNewPrizeAction = false;
	public static bool FirstNewWorldAction = false;

	public static bool EnableNewWorldTimer = false;
	public static bool FirstDailyPrizeAction = false;
	public static void Init()
	{
		// Stays 0 on the first run, when BaseTimer is created from the current time.
		int localDeltaTimer = 0;
		if (PlayerPrefs.HasKey (baseTimerKey)) {
			localDeltaTimer = SinceBaseTimer ();
		} else {
			PlayerPrefs.SetString (baseTimerKey, System.DateTime.Now.Ticks.ToString ());
			GameControl.CancelAllNotifications (); 
		}
		if (PlayerPrefs.HasKey (seedsTimerKey)) {
			newSeedTimer = PlayerPrefs.GetInt (seedsTimerKey);
			int overdue = 0;
			if (!SackOfSeeds.sackIsFull) {
				// Example: with 100 seconds left, 700 elapsed and zeroSeedTime 300, overdue is
				// 600, which gives 1 + 2 = 3 seeds.
				if (localDeltaTimer > newSeedTimer) {
					int seedsToAdd = 1;
					overdue = localDeltaTimer - newSeedTimer;
					seedsToAdd += overdue / zeroSeedTime;
					SackOfSeeds.Add (seedsToAdd);
				}else if (localDeltaTimer == newSeedTimer){
					SackOfSeeds.Add (1);
				} 
				else {
					// Nothing changes while the sack is full, so the stored timer holds its value.
					NewSeedTimer -= localDeltaTimer;
				}
			}
		} else {
			newSeedTimer = newSeedTime;
			PlayerPrefs.SetInt(seedsTimerKey, newSeedTime);
			PlayerPrefs.Save ();
		}
		if (PlayerPrefs.HasKey (seedsShareTimerKey)) {
			seedShareTimer = PlayerPrefs.GetInt (seedsShareTimerKey);
			// The countdown only advances when it differs from its full length or sharing is
			// disabled. Because the setter clamps at 0, the reset below fires whenever the elapsed
			// time covered the remainder, for example 50 seconds left and 200 elapsed.
			if (SeedShareTimer != seedShareTime || PlayerPrefs.GetInt (seedsShareEnabledKey) == 0)
			{
				SeedShareTimer -= localDeltaTimer;
				if (SeedShareTimer == 0) { SeedShareTimer = seedShareTime; SeedShareEnable = true; }
			}
		} else {
			seedShareTimer = seedShareTime;
			PlayerPrefs.SetInt(seedsShareTimerKey, seedShareTime);
			PlayerPrefs.Save ();
		}
		if (PlayerPrefs.HasKey (prizeTimerKey)) {
			newPrizeTimer = PlayerPrefs.GetInt (prizeTimerKey);
			if(NewPrizeTimer != newPrizeTime || PlayerPrefs.GetInt (prizeEnabledKey) == 0)
			{
				NewPrizeTimer -= localDeltaTimer;
				if (NewPrizeTimer == 0) { NewPrizeTimer = newPrizeTime; DailyPrizeEnable = true; }
			}
			else
			{
				// A full timer with the prize enabled means no countdown is in progress.
				FirstNewPrizeAction = true;
			}
		} else {
			newPrizeTimer = newPrizeTime;
			PlayerPrefs.SetInt(prizeTimerKey, newPrizeTime);
			PlayerPrefs.Save ();
			FirstNewPrizeAction = true;
		}
		if (PlayerPrefs.HasKey (worldTimerKey)) {
			newWorldTimer = PlayerPrefs.GetInt (worldTimerKey);
			// EnableNewWorldTimer is read here as a static value, so at load only a timer that
			// differs from newWorldTime resumes counting.
			if(NewWorldTimer != newWorldTime || EnableNewWorldTimer)
			{
				NewWorldTimer -= localDeltaTimer;
				EnableNewWorldTimer = true;
				if(World.unlockWindow != null)
				{
					World.unlockWindow.windowOpenOnce = true;
				}
			}
			else
			{
				FirstNewWorldAction = true;
			}
		} else {
			newWorldTimer = newWorldTime;
			PlayerPrefs.SetInt(worldTimerKey, newWorldTime);
			PlayerPrefs.Save ();
			FirstNewWorldAction = true;
			EnableNewWorldTimer = false;
		}
		// These flags are read after the timer blocks, so any values written there through the
		// properties are picked up here.
		if (PlayerPrefs.HasKey (prizeEnabledKey)) {
			dailyPrizeEnable = PlayerPrefs.GetInt (prizeEnabledKey) > 0;
		} else {
			dailyPrizeEnable = true;
			PlayerPrefs.SetInt(prizeEnabledKey, 1);
			PlayerPrefs.Save ();
			FirstDailyPrizeAction = true;
		}
		if (PlayerPrefs.HasKey (seedsShareEnabledKey)) {
			seedShareEnable = PlayerPrefs.GetInt (seedsShareEnabledKey) > 0;
		} else {
			seedShareEnable = true;
			PlayerPrefs.SetInt(seedsShareEnabledKey, 1);
			PlayerPrefs.Save ();
		}
	}

	// whole seconds since the timers were last counted (BaseTimer)
	public static int SinceBaseTimer(){
		long tTicks = long.Parse (PlayerPrefs.GetString (baseTimerKey));
		System.TimeSpan dTimeSpan = System.DateTime.Now - new System.DateTime (tTicks);
		// The cast truncates toward zero, so fractional seconds are dropped.
		return (int)dTimeSpan.TotalSeconds;
	}

	/// <summary>
	/// Moves the base to now, so the next SinceBaseTimer counts from this moment.
	/// </summary>
	public static void updateGlobalTimer(){
		PlayerPrefs.SetString (baseTimerKey, System.DateTime.Now.Ticks.ToString());
	}

	public static int NewSeedTimer {
		get { return Timers.newSeedTimer; } 
		set {
			Timers.newSeedTimer = Mathf.Max (0, value);
			PlayerPrefs.SetInt (seedsTimerKey, Timers.newSeedTimer);
			PlayerPrefs.Save ();
		}
	}
	public static int SeedShareTimer {
		get { return Timers.seedShareTimer; } 
		set {
			Timers.seedShareTimer = Mathf.Max (0, value);
			PlayerPrefs.SetInt (seedsShareTimerKey, Timers.seedShareTimer);
			PlayerPrefs.Save ();
		}
	}
	/// <summary>
	/// Reports false while the sack is full, without changing the stored flag.
	/// </summary>
	public static bool SeedShareEnable {
		get{ 
			if (SackOfSeeds.sackIsFull) {
				return false;
			} else {
				return seedShareEnable;	
			}
		} 
		set {
			seedShareEnable = value;
			PlayerPrefs.SetInt (seedsShareEnabledKey, (seedShareEnable)?1:0);
			PlayerPrefs.Save ();
		}
	}
	public static int NewPrizeTimer {
		get { return Timers.newPrizeTimer; } 
		set {
			Timers.newPrizeTimer = Mathf.Max (0, value);
			PlayerPrefs.SetInt (prizeTimerKey, Timers.newPrizeTimer);
			PlayerPrefs.Save ();
		}
	}
	public static int NewWorldTimer {
		get { return Timers.newWorldTimer; } 
		set {
			Timers.newWorldTimer = Mathf.Max (0, value);
			PlayerPrefs.SetInt (worldTimerKey, Timers.newWorldTimer);
			PlayerPrefs.Save ();
		}
	}
	/// <summary>
	/// Restores the full world countdown and stops it, clears the window's open-once flag, and
	/// cancels the OpenBridge notification.
	/// </summary>
	public static void ResetWorldTimer(){
		NewWorldTimer = newWorldTime;
		EnableNewWorldTimer = false;
		FirstNewWorldAction = true;
		if(World.unlockWindow != null)
		{
			World.unlockWindow.windowOpenOnce = false;
		}
		GameControl.CancelNotification (GameControl.notificationType.OpenBridge);
	}
	/// <summary>
	/// Always false below GameControl.DailyPrizeLevel, whatever value is stored.
	/// </summary>
	public static bool DailyPrizeEnable {
		get {
			if (GameControl.currentLevel < GameControl.DailyPrizeLevel) {
				return false;
			}
			return Timers.dailyPrizeEnable;
		} 
		set {
			Timers.dailyPrizeEnable = value;
			PlayerPrefs.SetInt (prizeEnabledKey, (Timers.dailyPrizeEnable)?1:0);
			PlayerPrefs.Save ();
		}
	}
}
