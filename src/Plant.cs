/*
 * Tracks a growing plant's branches and growth sound, and loads per-world sprite sets from
 * Resources. Plant collects Branch objects in branchList. AwakePlant starts a growth round, and
 * OnFinishCheck ends it once every branch reports finishGrowth; that path and AbortGrowth both
 * refresh the counters through UpdatePlantMetrics. PlantSprites and WorldSprites hold four sprites
 * each. WorldSets fills one WorldSet per world, while PlantModels keeps only the current world
 * loaded and unloads the previous one first. Both loaders sort sprites by name into plant and
 * world faces and place them using the numbers in those names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Plant : Nature {

	new public Vector3 position;
	public Color[] tones;
	public bool IsExit;
	public List<Branch> branchList;
	public bool finishGrowth;
	public int initialBranches;
	public int branchCount;
	public int newBranches;
	public int outOfBounds;
	public int totalEnds;
	public int totalConections;
	public int totalLoops;
	public int plantHeight;
	public int score;
	public FlyingNumber flyingNumber;
	/// <summary>
	/// Guards the branch sound so it is started once per round and faded only if it was started.
	/// </summary>
	private bool isGrowing = false;


	public bool canGrow = true;

	/// <summary>
	/// Each new seed starts with an empty branch list.
	/// </summary>
	protected override void OnSeed()
	{
		plant = this;
		branchList = new List<Branch>();
	}

	public int PlantStrength()
	{
		return branchList.Count;
	}

	/// <summary>
	/// Linear search. Returns null when no branch matches, and the first match if several share the
	/// cell and orientation.
	/// </summary>
	public Branch GetBranch(int x, int y, bool isVertical)
	{
		foreach(Branch b in branchList)
		{
			if(b.position2D.x == x && b.position2D.y == y && b.IsVertical() == isVertical) return b;
		}
		return null;
	}

	/// <summary>
	/// Counters are rebuilt from scratch on each call. newBranches is relative to the count stored
	/// by AwakePlant: 12 branches after starting with 9 gives 3. score is always left at 0 here.
	/// </summary>
	void UpdatePlantMetrics()
	{
		outOfBounds = 0;
		totalEnds = 0;
		totalConections = 0;
		totalLoops = 0;
		plantHeight = 0;

		branchCount = branchList.Count;
		newBranches = branchCount - initialBranches;

		foreach(Branch b in branchList)
		{
			if(!b.isInBounds) outOfBounds++;
			if(b.HasNoBranch()) totalEnds ++;
			if(b.BranchsCount() > 1) totalConections ++;
			if(b.isLoop) totalLoops ++;
			if(b.position2D.y > plantHeight) plantHeight = b.position2D.y;
		}

		score = 0;
	}

	public bool PlantFinishGrowth()
	{
		return finishGrowth;
	}

	/// <summary>
	/// Call this before growing. It records the baseline branch count and clears every branch's
	/// finishGrowth, so OnFinishCheck waits for them again.
	/// </summary>
	public void AwakePlant()
	{
		initialBranches = branchList.Count;
		finishGrowth = false;

		foreach(Branch b in branchList)
		{
			b.finishGrowth = false;
		}
		canGrow = true;
	}

	public void SleepPlant(bool state)
	{
		canGrow = !state;
	}

	public void SleepPlant()
	{
		canGrow = false;
	}

	/// <summary>
	/// Marks every branch finished so the round ends at once, with up-to-date metrics.
	/// </summary>
	public void AbortGrowth()
	{
		foreach(Branch b in branchList)
		{
			b.finishGrowth = true;
		}
		UpdatePlantMetrics();
		finishGrowth = true;
		SleepPlant ();
	}

	public void AbortGrowthDelayed(float time)
	{
		StartCoroutine (AbortDelay (time));
	}

	/// <summary>
	/// Growth is held while waiting, then re-enabled only so AbortGrowth can finish the round and
	/// put the plant back to sleep.
	/// </summary>
	IEnumerator AbortDelay(float time)
	{
		Debug.Log ("SleepPlant");
		SleepPlant (true);
		yield return new WaitForSeconds (time);
		Debug.Log ("AbortGrowth");
		SleepPlant (false);
		AbortGrowth ();
	}

	public void StartNewGrowth()
	{
		if (!isGrowing && !JMFUtils.gm.isPTI) 
		{
			GameControl.audioPlayer.plantBranch.play();
			isGrowing = true;
		}
	}

	protected override void OnStartCheck(){
	}

	/// <summary>
	/// allFinished starts true, so an empty branchList counts as finished.
	/// </summary>
	protected override void OnFinishCheck(){
		bool allFinished = true;
		foreach(Branch b in branchList)
		{
			allFinished &= b.finishGrowth;
		}
		if (allFinished)
		{
			UpdatePlantMetrics();
			finishGrowth = true;
			if (isGrowing) 
			{
				GameControl.audioPlayer.plantBranch.fadeOut(0);
				isGrowing = false;
			}
			SleepPlant ();
		}
	}

}
/// <summary>
/// plant1 to plant3 read indexes 0 to 2, and plantFail reads index 3.
/// </summary>
[System.Serializable]
public class PlantSprites {
	public Sprite[] plantFace = new Sprite[4];

	public Sprite plant1 () {
		return plantFace[0];
	}
	public Sprite plant2 () {
		return plantFace[1];
	}
	public Sprite plant3 () {
		return plantFace[2];
	}
	public Sprite plantFail () {
		return plantFace[3];
	}
}
[System.Serializable]
public class WorldSprites {
	public Sprite[] worldFace = new Sprite[4];

	public Sprite world1 () {
		return worldFace[0];
	}
	public Sprite world2 () {
		return worldFace[1];
	}
	public Sprite world3 () {
		return worldFace[2];
	}
	public Sprite world4 () {
		return worldFace[3];
	}
}
public class WorldSet
{
	public PlantSprites[] plants;
	public WorldSprites worlds;
}
public static class WorldSets {
	public static int totalWorlds = 10;
	public static WorldSet[] sets = new WorldSet[totalWorlds];
	static string baseDir = "Maps/";
	public static bool loaded = false;
	public static string[] worldList = { "Farm", "Jungle", "Forest", "Garden", "Desert", "Japan", "Swamp", "Greenhouse", "Plantation", "Winter"};
	/// <summary>
	/// World numbers are 1-based here; loadWorldSet stores world n at sets[n-1].
	/// </summary>
	public static void loadAllSets()
	{
		for (int i = 1; i <= sets.Length; i++) {
			loadWorldSet (i);
		}
		loaded = true;
	}
	/// <summary>
	/// Example: level 14 gives wIndex 13/13 + 1 = 2, and levelToPlant[13] picks the 1-based plant
	/// within that world's set.
	/// </summary>
	public static PlantSprites plantSprite(int level)
	{
		int wIndex = (level - 1) / 13 + 1;
		int pIndex = PlantModels.levelToPlant [level - 1];
		return sets [wIndex-1].plants[pIndex-1];
	}
	public static void loadWorldSet(int worldIndex)
	{
		int wIndex = worldIndex - 1;
		string worldName = worldList[wIndex];
		Sprite[] sprites = Resources.LoadAll<Sprite>(baseDir + worldName);
		List<Sprite> plantSprites = new List<Sprite> ();
		List<Sprite> worldSprites = new List<Sprite>();
		foreach (Sprite s in sprites) {
			string sName = s.name;
			// Names of four characters or fewer that contain '-' or '_' are plant faces; every
			// other sprite is a world face.
			if (sName.Length <= 4) {
				if (sName.Contains ("-") || sName.Contains ("_")) {
					plantSprites.Add (s);
				} else {
					worldSprites.Add (s);
				}
			} else {
				worldSprites.Add (s);
			}
		}
		// Each plant has four faces, so eight plant sprites make two PlantSprites.
		int total = plantSprites.Count/4;
		sets [wIndex] = new WorldSet ();
		sets [wIndex].plants = new PlantSprites[total];
		sets [wIndex].worlds = new WorldSprites ();
		for (int i = 0; i < total; i++) {
			sets [wIndex].plants [i] = new PlantSprites ();
		}
		// startIndex ends up as the smallest leading number, so plant numbering within the world
		// is shifted to start at 0.
		int startIndex = 0;
		foreach (Sprite s in plantSprites) {
			string sName = s.name;
			char[] charSeparators = new char[] {'-', '_'};
			string[] val = sName.Split(charSeparators);
			if (startIndex == 0) {
				startIndex = int.Parse (val [0]);
			} else {
				startIndex = Mathf.Min (startIndex, int.Parse (val [0]));
			}
		}
		foreach (Sprite s in plantSprites) {
			string sName = s.name;
			char[] charSeparators = new char[] {'-', '_'};
			string[] val = sName.Split(charSeparators);
			// Example: the name "12-3" with startIndex 10 goes to plants[2].plantFace[2].
			int pOffset = int.Parse(val[0]) - startIndex;
			int idx = int.Parse(val[1]) - 1;
			sets[wIndex].plants[pOffset].plantFace[idx] = s;
		}
		foreach (Sprite s in worldSprites) {
			string sName = s.name;
			// The last character is the 1-based face number, so a name ending in 3 fills
			// worldFace[2].
			int idx = int.Parse (sName.Substring(sName.Length-1, 1)) - 1;
			sets [wIndex].worlds.worldFace [idx] = s;
		}
		sprites = null;
		plantSprites.Clear ();
		worldSprites.Clear ();
		// The loaded array is dropped so that assets not kept in the sets can be freed.
		Resources.UnloadUnusedAssets ();
	}
}

public static class PlantModels
{
	public static PlantSprites[] plants;
	public static WorldSprites worlds;
	public static int worldID = -1;
	/// <summary>
	/// Read as levelToPlant[level - 1], with 13 entries per world; each value is a 1-based index
	/// into plants.
	/// </summary>
	public static int[] levelToPlant = {1, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4,
		1, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4,
		1, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4,
		1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3,
		1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3,
		1, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4,
		1, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4,
		1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3,
		1, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4,
		1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3
	};
	public static string[] worldList = { "Farm", "Jungle", "Forest", "Garden", "Desert", "Japan", "Swamp", "Greenhouse", "Plantation", "Winter"};
	static string baseDir = "Maps/";

	public static PlantSprites plantSprite(int level)
	{
		int pIndex = levelToPlant [level - 1];
		return plants [pIndex - 1];
	}
	/// <summary>
	/// A negative worldIndex derives the world from GameControl.currentLevel. In either case the
	/// method returns early when that world is already loaded, as recorded in worldID.
	/// </summary>
	public static void loadPlantsAtWorld(int worldIndex = -1)
	{
		if (worldIndex < 0) {
			if ((GameControl.currentLevel - 1) / 13 + 1 == worldID) {
				return;
			}
		} else if(worldIndex > 0 && worldIndex == worldID){
			return;
		}
		// The previous world's sprites are unloaded before the new ones load, so only one world is
		// held at a time.
		if ((plants != null) && (plants.Length > 0)) {
			foreach (PlantSprites s in plants) {
				foreach (Sprite p in s.plantFace) {
					Resources.UnloadAsset (p);
				}
			}
		}
		if (worlds != null) {
			foreach (Sprite s in worlds.worldFace) {
				Resources.UnloadAsset (s);
			}
		}
		plants = null;
		worlds = null;

		Resources.UnloadUnusedAssets ();

		int wIndex;
		if (worldIndex > 0) {
			wIndex = worldIndex;
			worldID = wIndex;
		} else {
			wIndex = (GameControl.currentLevel - 1) / 13 + 1;
		}
		// worldID is recorded before loading, so the next call can skip the same world.
		worldID = wIndex;
		string worldName = worldList[wIndex-1];
		Sprite[] sprites = Resources.LoadAll<Sprite>(baseDir + worldName);
		int total = 0;
		List<Sprite> plantSprites = new List<Sprite> ();
		List<Sprite> worldSprites = new List<Sprite>();
		foreach (Sprite s in sprites) {
			string sName = s.name;
			if (sName.Length <= 4) {
				if (sName.Contains ("-") || sName.Contains ("_")) {
					total++;
					plantSprites.Add (s);
				} else {
					worldSprites.Add (s);
				}
			} else {
				worldSprites.Add (s);
			}
		}
		int pTypes = total/4;
		plants = new PlantSprites[pTypes];
		worlds = new WorldSprites ();
		for (int i = 0; i < pTypes; i++) {
			plants [i] = new PlantSprites ();
		}
		int startIndex = 0;
		foreach (Sprite s in plantSprites) {
			string sName = s.name;
			char[] charSeparators = new char[] {'-', '_'};
			string[] val = sName.Split(charSeparators);
			if (startIndex == 0) {
				startIndex = int.Parse (val [0]);
			} else {
				startIndex = Mathf.Min (startIndex, int.Parse (val [0]));
			}
		}
		foreach (Sprite s in plantSprites) {
			string sName = s.name;
			char[] charSeparators = new char[] {'-', '_'};
			string[] val = sName.Split(charSeparators);
			int pOffset = int.Parse(val[0]) - startIndex;
			int idx = int.Parse(val[1]) - 1;
			plants[pOffset].plantFace[idx] = s;
		}
		foreach (Sprite s in worldSprites) {
			string sName = s.name;
			int idx = int.Parse (sName.Substring(sName.Length-1, 1)) - 1;
			worlds.worldFace [idx] = s;
		}
		sprites = null;
		plantSprites.Clear ();
		worldSprites.Clear ();
		Resources.UnloadUnusedAssets ();
	}
}
