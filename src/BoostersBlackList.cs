/*
 * Settings: the levels on which a booster is not offered (GameControl.Booster answers -1 there).
 * Empty by default.
 */
using System.Collections.Generic;

[System.Serializable]
public class BlackList {
	public GameControl.BoosterType boosterType;
	public int[] LevelsToAvoid = new int[0];
}

public static class BoostersBlackList {
	public static List<BlackList> list = new List<BlackList>();
}
