/*
 * Tracks which of ten worlds are open as bits of an int saved in PlayerPrefs, with bit n for world
 * n; only world 0 starts open. IsOpen lets the GameControl overrides open worlds without touching
 * the bits, and FirstClosed sees those overrides too. OpenNext opens the first closed world only
 * when it follows the world of the current or the previous level.
 */
using UnityEngine;

public static class World
{
	public static WorldUnlock unlockWindow;
	public static MapMovement mapMovement;

	private static string worldKey = "World";
	//Levels
	public static float[] levelPosition = new float[150];
	public static float[] levelButtonHight = new float[150];
	public static OpenWorld[] openWorld = new OpenWorld[10];

	//World Status
	private static int initialOpenStatus = 1;	//Primer Mundo abierto
	private static int openStatus = initialOpenStatus;

	public static void Init() {
		if (PlayerPrefs.HasKey (worldKey)) {
			openStatus = PlayerPrefs.GetInt(worldKey);
		} else {
			openStatus = initialOpenStatus;
			PlayerPrefs.SetInt(worldKey, initialOpenStatus);
			PlayerPrefs.Save ();
		}
	}
	public static bool IsOpen(int idx)
	{
		if (GameControl.OpenAllWorlds) 
		{
			return true;
		}
		if ((GameControl.OpenWorldsUntil > 0)&&(GameControl.OpenWorldsUntil >= idx)) 
		{
			return true;
		}
		int state = 1 << idx;
		return ((Status & state) > 0);
	}

	public static void Open (int idx)
	{
		int state = 1 << idx;
		Status |= state;

		if (openWorld[idx] != null) openWorld [idx].OpenWorldAnim (true);
	}

	public static void OpenNext()
	{
		int open = FirstClosed();
		Timers.ResetWorldTimer ();
		// Example: level 14 is world 1 and level 13 is world 0, so only a first closed world of 1
		// or 2 is opened.
		if(open < 10 && (LevelToWorld () + 1 == open || LevelToWorld (GameControl.currentLevel - 1) + 1 == open)){
			Open (open);
		}
	}

	public static int FirstClosed ()
	{
		for(int i = 0; i < 10; i++)
		{
			if(!IsOpen(i)) return i;
		}
		// A result of 10 means every world is open.
		return 10;
	}

	public static int LastOpenned()
	{
		for(int i = 0; i < 10; i++)
		{
			if(!IsOpen(i)) return Mathf.Clamp(i-1, 0, 9);
		}
		return 9;
	}

	public static int Status {
		get { return World.openStatus; } 
		set {
			World.openStatus = value;
			PlayerPrefs.SetInt(worldKey, World.openStatus);
			PlayerPrefs.Save ();
		}
	}
	public static int LevelToWorld()
	{
		return (GameControl.currentLevel-1)/13;
	}
	public static int LevelToWorld(int level)
	{
		return (level-1)/13;
	}
}
