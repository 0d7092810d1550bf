/*
 * Holds the level table, one comma-separated line per level, loaded from a Resources text asset.
 * Getlevel parses one line into board size, moves, strength, camera settings, board rows and
 * optional order settings. It fills the public fields as a side effect and returns the rows.
 * SaveLevel writes a line into the level file under the project's Resources folder and updates the
 * in-memory table to match.
 */
using UnityEngine;
using System.IO;

public class Levels {

	public int boardWidth = 0;
	public int boardHeight = 0;
	public int entry = 0;
	public int exit = 0;
	public int moves = 0;
	public int strength = 0;
	public int stones = 0;
	public float cameraSize = 0;
	public float scale = 0;
	public string[] levelRawMap;

	string[] levelMap;

	public bool hasExtras = false;
	public string[] extras;
	public bool useOrders;
	public bool useProducts;
	public int maxAtBoard;
	public int movesToFirstShow;
	public int movesToApear;
	public int orderType;
	public int levelType;
	public int productsPerApear;
	public int mineralsOrder;
	public int fertilizersOrder;
	public int watersOrder;

	string fileName = "levelmap";
	string fileExtension = ".txt";

	TextAsset levelFile;

	public Levels () {
		if (GameControl.enableABTest && !GameControl.usingEditor) {
			ReadMap (GameControl.levelFileToLoad);
		} else {
			ReadMap (fileName);
		}
	}

	public int CountLevels(){
		if (levelRawMap != null) {
			return levelRawMap.Length;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// Index is 1-based. Fields 0 to 8 form the header, the next boardHeight fields are rows and
	/// the rest are extras. With boardHeight 7, rows are fields 9 to 15 and extras start at 16.
	/// </summary>
	public string[] Getlevel(int index){
		string[] data = levelRawMap [index - 1].Split(',');

		boardWidth = int.Parse (data [0]);
		boardHeight = int.Parse (data [1]);
		entry = int.Parse (data [2]);
		exit = int.Parse (data [3]);
		moves = int.Parse (data [4]);
		strength = int.Parse (data [5]);
		stones = int.Parse (data [6]);
		cameraSize = float.Parse (data [7], System.Globalization.CultureInfo.InvariantCulture);
		scale = float.Parse (data [8], System.Globalization.CultureInfo.InvariantCulture);

		levelMap = new string[boardHeight];

		for (int i = 0; i < boardHeight; i++) {
			levelMap [i] = data [i + 9];
		}

		// Resets the order settings first so a level without extras does not keep the previous
		// level's values. The extras array itself is left as it was, with hasExtras false.
		mineralsOrder = 0;
		fertilizersOrder = 0;
		watersOrder = 0;
		maxAtBoard = 0;
		movesToFirstShow = 0;
		movesToApear = 0;
		orderType = 0;
		levelType = 0;
		productsPerApear = 1;
		useOrders = false;
		useProducts = false;

		int restData = data.Length - (9 + boardHeight);
		hasExtras = restData > 0;

		if (restData > 0) {

			extras = new string[restData];

			for (int i = 0; i < restData; i++) {
				extras [i] = data [i + (9 + boardHeight)];
			}

			if (restData >= 8) {

				int type = int.Parse (extras [7]);

				// Extras[7] is the level type: 1 turns on products and 2 turns on orders, while
				// other types keep the defaults. Extras[8], when present, replaces the default of
				// one product per appearance.
				if (type == 1 || type == 2) {

					mineralsOrder = int.Parse (extras [0]);
					fertilizersOrder = int.Parse (extras [1]);
					watersOrder = int.Parse (extras [2]);
					maxAtBoard = int.Parse (extras [3]);
					movesToFirstShow = int.Parse (extras [4]);
					movesToApear = int.Parse (extras [5]);
					orderType = Mathf.Clamp(int.Parse (extras [6]),0,2); 
					levelType = Mathf.Clamp(int.Parse (extras [7]),0,2); 

					if (restData >= 9) {
						productsPerApear = int.Parse (extras [8]);
					}

					useOrders = (levelType == 2);
					useProducts = (levelType == 1);
				}

			} else {
				Debug.LogError ("Error at the level configuration");
			}
		}

		return levelMap;
	}

	public void SaveLevel(int level, string levelLine){

		Debug.Log ("Save level");
		
		string path = Application.dataPath + "/Resources/" + fileName + fileExtension;

		if (File.Exists (path)) {

			levelRawMap = File.ReadAllLines (path);
			File.Delete (path); 

		} else {
			levelRawMap = new string[level];
		}

		// Grows the table so it reaches the level; new slots stay null. For example, 3 saved lines
		// and level 5 leave index 3 empty and fill index 4.
		if (level > levelRawMap.Length) {

			int size = levelRawMap.Length;

			string[] copy = new string[size];
			System.Array.Copy (levelRawMap, copy, size);

			levelRawMap = new string[level];
			System.Array.Copy (copy, levelRawMap, size);

		}

		levelRawMap [level - 1] = levelLine;

		File.WriteAllLines (path, levelRawMap);
	}

	public void ReadMap(string fileMapName){

		levelFile = Resources.Load (fileMapName) as TextAsset;
		string map = levelFile.text;

		string[] lines = map.Split ("\n" [0]);

		// Drops the last piece of the split, which is empty when the text ends in a newline. Two
		// lines followed by a newline split into three pieces and give two levels.
		int size = lines.Length - 1;

		levelRawMap = new string[size];
		System.Array.Copy (lines, levelRawMap, size);
	}
}
