// The level editor scene: the settings screen (EditorStart with its Selectors, shown when GameControl.loadCreate),
// the board editor (GameEditor with its stone buttons and tools) and the board in editor mode.
using UnityEngine;
using UnityEngine.UI;

public static class EditorScene
{
	public const string Name = "LevelEditor";

	public static void Build()
	{
		Make.Cam();
		GameObject ui = Make.Root();
		GameplayScene.Board(ui, true);

		// the selectors come first so that their Start runs before EditorStart's
		GameObject screen = Make.Obj("EditorStart", ui);
		Selector level = Sel(screen, "Level", 1, 1), width = Sel(screen, "Width", 1, 9), height = Sel(screen, "Height", 1, 100),
			entry = Sel(screen, "Entry", 1, 8), exit = Sel(screen, "Exit", 1, 8), moves = Sel(screen, "Moves", 1, 200),
			strength = Sel(screen, "Strength", 1, 1000), stones = Sel(screen, "Stones", 2, 6),
			levelType = Sel(screen, "LevelType", 0, 2, "Normal", "Products", "Orders"), firstShow = Sel(screen, "FirstShow", 1, 50),
			apear = Sel(screen, "Apear", 1, 50), maxAtBoard = Sel(screen, "MaxAtBoard", 1, 10),
			orderType = Sel(screen, "OrderType", 0, 2, "Free", "NoBorders", "CloseToPlant"), mineral = Sel(screen, "Minerals", 0, 20),
			fertilizer = Sel(screen, "Fertilizers", 0, 20), water = Sel(screen, "Waters", 0, 20), perApear = Sel(screen, "PerApear", 1, 5);
		level.isLastNew = true;
		EditorStart es = screen.AddComponent<EditorStart>();
		es.level = level; es.width = width; es.height = height; es.entry = entry; es.exit = exit; es.moves = moves;
		es.strength = strength; es.stones = stones; es.levelType = levelType; es.movesToFirstShow = firstShow;
		es.movesToApear = apear; es.maxAtBoard = maxAtBoard; es.orderType = orderType; es.mineral = mineral;
		es.fertilizer = fertilizer; es.water = water; es.productsPerApear = perApear;
		Make.Btn("Create", screen, es.Create, "Create");

		GameEditor ge = Make.Add<GameEditor>("GameEditor", ui);
		GameObject g = ge.gameObject;
		ge.message = Make.Txt("EditorMessage", g);
		ge.stonesBox = Make.Obj("StonesBox", g);
		for (int i = 0; i < 6; i++)
		{
			int color = i;
			Make.Btn("Stone" + i, ge.stonesBox, () => ge.Select(color), i.ToString());
		}
		// other cell codes: a random stone, a hole, a locked random stone, a rock
		int[] codes = { 8, 18, 28, 39 };
		string[] tools = { "Random", "Hole", "Locked", "Rock" };
		for (int i = 0; i < codes.Length; i++)
		{
			int code = codes[i];
			Make.Btn(tools[i], g, () => ge.Select(code), tools[i]);
		}
		Make.Btn("BoardUp", g, ge.Up, "Up");
		Make.Btn("BoardDown", g, ge.Down, "Down");
		Make.Btn("NextLevel", g, ge.LevelUp, ">");
		Make.Btn("PrevLevel", g, ge.LevelDown, "<");
		Make.Btn("PlayLevel", g, ge.Play, "Play");
		Make.Btn("SaveLevel", g, ge.Save, "Save");
		Make.Btn("NewLevel", g, ge.New, "New");
		Make.Btn("CancelEdit", g, ge.Cancel, "Cancel");
		Make.Btn("EditMode", g, ge.Restart, "Edit");
	}

	// a value shown in a Text and its NAMEUp / NAMEDown buttons; a list shows names for the values
	static Selector Sel(GameObject parent, string name, int min, int max, params string[] list)
	{
		Selector s = Make.Txt(name, parent).gameObject.AddComponent<Selector>();
		s.min = min;
		s.max = max;
		s.value = min;
		s.isList = list.Length > 0;
		s.list = list;
		Make.Btn(name + "Up", parent, s.Up, "+");
		Make.Btn(name + "Down", parent, s.Down, "-");
		return s;
	}
}
