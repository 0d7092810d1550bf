// The level map scene: the dragged map (MapMovement) with 5 worlds of 13 level buttons, the next-level
// indicator, the world crosses and their buttons, the world unlock window, the seed shop ("Selector"),
// the golden store, the thanks message, rate-us, the daily prize wheel, the training button and the
// Facebook buttons. The shops and the thanks message are built here for the gameplay scene too.
using UnityEngine;
using UnityEngine.UI;
using FbStatus = FacebookStatus.fbStatus;

/// <summary>
/// Builds the level map scene's objects under the single UI root from Make.Root, wiring each button
/// to a method of the component it drives. The order of steps matters. The golden store is built
/// first so the seed shop can hold it, and the shop is built before the HUD whose "Seeds" and
/// "Training" buttons call it. The map content gets one "World (w)" per WorldSets.totalWorlds, each
/// with 13 level buttons, plus a cross after every world but the last. MapMovement is added to the
/// content only once all those children exist. Store, SeedShop and Thanks are public, so they can
/// be called to build the same windows in another scene.
/// </summary>
public static class MapScene
{
	public const string Name = "LevelMapAD";
	/// <summary>
	/// WorldWidth is the x distance between world origins and LevelStep the x distance between
	/// level buttons. For example, world 2 starts at 4890, its level 13 sits at 4890 + 12 * 230 =
	/// 7650, and its cross at 4890 + 13 * 230 = 7880.
	/// </summary>
	const float WorldWidth = 4890f, LevelStep = 230f;

	public static void Build()
	{
		Make.Cam();
		GameObject ui = Make.Root();
		SelectShopType store = Store(ui);
		ShopSelector shop = SeedShop(ui, store);
		Thanks(ui);

		GameObject map = Make.Obj("Map", ui);
		GameObject content = Make.Obj("MapContent", map);
		GameObject crosses = Make.Obj("OpenWorldButtons", ui);
		for (int w = 1; w <= WorldSets.totalWorlds; w++)
		{
			// Worlds are laid out left to right from x 0: world 1 at 0, world 3 at 2 * 4890 =
			// 9780.
			GameObject world = Make.Obj("World (" + w + ")", content).At((w - 1) * WorldWidth, 0);
			// The id counts levels across worlds, so world 2's first button gets id 13 * 1 + 1 =
			// 14; the id only names the button and labels it.
			for (int i = 1; i <= 13; i++) LevelButton(world, i, 13 * (w - 1) + i);
			// With N worlds there are N - 1 crosses and N - 1 OpenWorld buttons, since nothing
			// follows the last world.
			if (w == WorldSets.totalWorlds) continue;
			// the bridge into world w (0-based id w) and its button, which opens the unlock window
			OpenWorld cross = Make.Add<OpenWorld>("Cross (" + w + ")", content);
			// One LevelStep past level 13, which lies at 12 * LevelStep from the world origin.
			cross.gameObject.At((w - 1) * WorldWidth + 13 * LevelStep, 0);
			cross.bridgeOpen = Make.Img("BridgeOpen" + w, cross.gameObject).gameObject;
			cross.bridgeClosed = Make.Img("BridgeClosed" + w, cross.gameObject).gameObject;
			// The unlock buttons go under "OpenWorldButtons" on the UI root, not under the map
			// content.
			Button open = Make.Btn("OpenWorld (" + w + ")", crosses);
			LevelOpen lo = open.gameObject.AddComponent<LevelOpen>();
			// The listener is bound after AddComponent, so each button calls its own LevelOpen.
			open.onClick.AddListener(lo.openWindown);
		}
		Make.Img("LevelIndicator", content).gameObject.AddComponent<LevelIndicator>();
		content.AddComponent<MapMovement>();
		GameObject final = Make.Obj("FinalAnimation", ui);
		Make.Spr("FinalPlant", final);

		WorldUnlock unlock = Make.Add<WorldUnlock>("WorldUnlock", ui);
		unlock.window = Make.Obj("UnlockWindow", unlock.gameObject);
		unlock.timeText = Make.Txt("UnlockTime", unlock.window);
		// The buy button calls BuyOpenWorld, and the text under it shows the value of the
		// OpenWorld item through ShowItemValue.
		Price("UnlockPrice", Make.Btn("UnlockBuy", unlock.window, unlock.BuyOpenWorld).gameObject, GameControl.itemType.OpenWorld);
		Make.Fb("UnlockShare", unlock.window, FbStatus.disable, true, fb => fb.FBShareGardenToOpen());
		Make.Btn("UnlockClose", unlock.window, unlock.CloseWindow, "X");

		RateUs(ui);
		GameObject hud = Make.Obj("MapHUD", ui);
		// Created with no handler: the click goes to the LoadSceneButton added below, with
		// loadStartup set.
		Button back = Make.Btn("Back", hud, null, "Menu");
		LoadSceneButton toMenu = back.gameObject.AddComponent<LoadSceneButton>();
		toMenu.loadStartup = true;
		back.onClick.AddListener(toMenu.LoadScene);
		Make.Btn("Seeds", hud, shop.OpenShop, "Seeds");
		// StoreClose deactivates the store root, so it is switched back on before the leaves page
		// is opened.
		Make.Btn("Leaves", hud, () => { store.gameObject.SetActive(true); store.OpenLeavesShop(); }, "Leaves");
		DailyPrize(ui, hud);
		// Opens the seed shop's training program window, the same target as "ShopTraining" inside
		// the shop.
		Button training = Make.Btn("Training", hud, shop.OpenTP, "Endless seeds");
		EnableTrainning et = training.gameObject.AddComponent<EnableTrainning>();
		et.enableAnim = Make.Img("TrainingAnim", training.gameObject).gameObject;
		Make.Img("Image", training.gameObject);
		Make.Fb("FBLogin", hud, FbStatus.onLogin, true, fb => fb.FBLogin());
		Make.Fb("FBShareGarden", hud, FbStatus.disable, true, fb => fb.FBShareGarden());
		Make.Fb("FBInviteSeeds", hud, FbStatus.onShareTimer, true, fb => fb.FBInvite(true));
	}

	// "Level N": its number, the plant shown after playing it and its "Grass"; level is counted within its world
	static void LevelButton(GameObject world, int level, int id)
	{
		Button b = Make.Btn("Level" + id, world, null, id.ToString());
		// Buttons zigzag: odd levels sit at y 150 and even ones at y 0, so level 1 is at (0, 150)
		// and level 2 at (230, 0).
		b.gameObject.At((level - 1) * LevelStep, (level % 2) * 150);
		LevelButton lb = b.gameObject.AddComponent<LevelButton>();
		b.onClick.AddListener(lb.LoadLevel);
		lb.level = level;
		lb.levelImage = b.GetComponent<Image>();
		lb.LevelEnable = Make.Art("levelEnable");
		lb.LevelDisable = Make.Art("levelDisable");
		lb.Level1Star = Make.Art("level1Star");
		lb.Level2Stars = Make.Art("level2Stars");
		lb.Level3Stars = Make.Art("level3Stars");
		lb.plantImage = Make.Img("Plant" + id, b.gameObject);
		Make.Img("Grass", b.gameObject);
	}

	static void Price(string name, GameObject parent, GameControl.itemType item)
	{
		Make.Txt(name, parent).gameObject.AddComponent<ShowItemValue>().productToShow = item;
	}

	static void RateUs(GameObject ui)
	{
		// Make.Window returns the inner panel; its parent is the window root, which is where
		// RateUs goes below.
		GameObject panel = Make.Window("RateUs", ui, out Bounce b);
		Make.Txt("RateTitle", panel, GameControl.rateUsPopUpTitle);
		Make.Txt("RateMessage", panel);
		RateUs r = panel.transform.parent.gameObject.AddComponent<RateUs>();
		Make.Btn("RateNow", panel, r.RateUsPopup, GameControl.rateUsPopUpRate);
		Make.Btn("RateLater", panel, r.LaterOn, GameControl.rateUsPopUpRemind);
		Make.Btn("RateNever", panel, r.Never, GameControl.rateUsPopUpDecline);
	}

	static void DailyPrize(GameObject ui, GameObject hud)
	{
		GameObject panel = Make.Window("PrizeWindow", ui, out Bounce b);
		// The window root is passed through Off, and it is this root that the DailyPrize button
		// later sets active.
		GameObject window = panel.transform.parent.gameObject.Off();
		Button open = Make.Btn("DailyPrize", hud, () => window.SetActive(true), "Daily prize");
		open.gameObject.AddComponent<EnableDailyPrize>();
		Spin spin = Make.Add<Spin>("Wheel", panel);
		// Six sector images, paired by index with the six prize arts loaded below.
		spin.images = new Image[6];
		for (int i = 0; i < 6; i++) spin.images[i] = Make.Img("Sector" + i, spin.gameObject);
		spin.prizes = Make.Arts("prize", 6);
		spin.spinAnimation = Make.SpritePrefab("spinCircle");
		Make.Btn("SpinIt", panel, spin.SpinIt, "Spin");
		spin.prizeWindow = Make.Obj("PrizeResult", panel);
		spin.prizeImage = Make.Img("PrizeImage", spin.prizeWindow);
		Make.Btn("PrizeOk", spin.prizeWindow, spin.Close, "OK");
	}

	// the thanks message after a purchase
	public static void Thanks(GameObject ui)
	{
		GameObject panel = Make.Window("Thanks", ui, out Bounce b);
		// ShowThanks sits on the window root, not on the bouncing panel.
		panel.transform.parent.gameObject.AddComponent<ShowThanks>();
		Make.Txt("ThanksText", panel, "Thank you!");
		// OK closes through the panel's Bounce.
		Make.Btn("ThanksClose", panel, b.Close, "OK");
	}

	// the golden store: five leaves packs with their store prices, the claim of free leaves (shown leaf by leaf)
	public static SelectShopType Store(GameObject ui)
	{
		GameObject root = Make.Obj("GoldenStore", ui);
		SelectShopType s = root.AddComponent<SelectShopType>();
		s.Gnome = Make.Obj("Gnome", root);
		Make.Txt("GnomeText", s.Gnome, "Get golden leaves!");
		s.Leaves = Make.Obj("LeavesShop", root);
		ScrollRect scroll = Make.Add<ScrollRect>("LeavesScroll", s.Leaves);
		scroll.content = (RectTransform)Make.Obj("LeavesList", scroll.gameObject).transform;
		// The packs values only name the buttons and price texts; the types value is what
		// BuyLeaves receives, so "Leaves500" calls BuyLeaves(100).
		int[] packs = { 100, 200, 500, 1000, 5000 }, types = { 10, 50, 100, 500, 1000 };
		for (int i = 0; i < 5; i++)
		{
			// Copied into a local so each listener keeps its own value; capturing the loop
			// variable would give every listener its final value, 5.
			int type = types[i];
			Button b = Make.Btn("Leaves" + packs[i], scroll.content.gameObject, () => s.BuyLeaves(type), "");
			Make.Txt("Price" + packs[i], b.gameObject).gameObject.AddComponent<ShowProductPrice>();
			// Only the first pack gets the discount20 badge.
			if (i == 0) Make.Img("discount20", b.gameObject);
		}
		// Make.Obj with a type adds that component, here ShowLeaves, to the five leaf images'
		// parent.
		GameObject leaves = Make.Obj("ShowLeaves", s.Leaves, typeof(ShowLeaves));
		for (int i = 0; i < 5; i++) Make.Img("Leaf" + i, leaves);
		// the free leaves message sits beside the store (the store hides itself as it wakes)
		s.GotGolden = Make.Obj("GotGolden", ui);
		Make.Txt("GotGoldenText", s.GotGolden);
		Make.Btn("Claim", s.GotGolden, s.ClaimGolden, "");
		s.balance = Make.Txt("Balance", root);
		s.effect = Make.Spr("ClaimEffect", root).gameObject;
		Make.Btn("StoreGnome", root, s.OpenGnomeShop, "Gnome");
		Make.Btn("StoreLeaves", root, s.OpenLeavesShop, "Leaves");
		// Closing only deactivates the store root; every opener in this file activates it again
		// first.
		Make.Btn("StoreClose", root, () => root.SetActive(false), "X");
		return s;
	}

	// the seed shop on "Selector": its five windows (shop, out of seeds, promise, thanks, training program)
	public static ShopSelector SeedShop(GameObject ui, SelectShopType store)
	{
		GameObject root = Make.Obj("Selector", ui);
		ShopSelector s = root.AddComponent<ShopSelector>();
		s.GoldenStore = store;
		// Win stores the window root in s.Shop and returns the panel that the buttons are added
		// to.
		GameObject w = Win("Shop", root, out s.Shop);
		Make.Btn("FillSack", w, s.BuySeeds, "Fill my sack");
		s.sack8Button = Make.Btn("Sack8", w, () => s.BuySack(8), "");
		s.sack10Button = Make.Btn("Sack10", w, () => s.BuySack(10), "");
		s.freeButton = Make.Btn("FreeSeeds", w, s.OpenPromisse, "Free seeds");
		Make.Btn("ShopTraining", w, s.OpenTP, "Endless seeds");
		Make.Btn("ShopLeaves", w, () => { store.gameObject.SetActive(true); store.OpenLeavesShop(); }, "Leaves");
		Make.Btn("ShopClose", w, s.CloseAll, "X");
		w = Win("GetSeeds", root, out s.GetSeeds);
		Make.Txt("GetSeedsText", w, "You are out of seeds!");
		Make.Btn("GetFill", w, s.BuySeeds, "Fill my sack");
		Make.Btn("GetFree", w, s.OpenPromisse, "Free seeds");
		Make.Btn("GetTraining", w, s.OpenTP, "Endless seeds");
		Make.Fb("GetInvite", w, FbStatus.onShareTimer, true, fb => fb.FBInvite(true));
		Make.Btn("GetClose", w, s.CloseAll, "X");
		w = Win("Promise", root, out s.FreeSeeds);
		Make.Txt("LevelText (1)", w);
		// Created with a null label; its text is the "Text (2)" child added next.
		Button promise = Make.Btn("PromiseOk", w, s.ThanksPromisse, null);
		Make.Txt("Text (2)", promise.gameObject);
		Make.Btn("PromiseClose", w, s.CloseAll, "X");
		w = Win("PromiseThanks", root, out s.ThanksSeeds);
		Make.Txt("Text (1)", w);
		Make.Btn("PromiseThanksOk", w, s.CloseAll, "OK");
		w = Win("TrainingProgram", root, out s.TrainingProgram);
		s.tp20Button = Make.Btn("TP20", w, () => s.BuyTP(20), null);
		s.tp20Text = Make.Txt("TP20Text", s.tp20Button.gameObject);
		s.tp40Button = Make.Btn("TP40", w, () => s.BuyTP(40), null);
		s.tp40Text = Make.Txt("TP40Text", s.tp40Button.gameObject);
		Make.Btn("TrainingClose", w, s.CloseAll, "X");
		// Of the five windows, only the training program is explicitly switched off here.
		s.TrainingProgram.SetActive(false);
		return s;
	}

	// a shop window: its root (shown and hidden by the shop) and its bouncing panel, returned for the content
	static GameObject Win(string name, GameObject parent, out GameObject root)
	{
		GameObject panel = Make.Window(name, parent, out Bounce b);
		// The window root is the panel's parent, the object the shop shows and hides.
		root = panel.transform.parent.gameObject;
		return panel;
	}
}
