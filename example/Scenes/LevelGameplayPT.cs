// The gameplay scene: GameManager (with OrderManager, AnimScript, VisualManager) and the prefabs of the board,
// the start, end and fail windows with the no-more-moves dialog, the six boosters with their shop, the guides,
// Amy, the final plant, the orders, the in-game menu with the quit panel, and the in-game shops.
using UnityEngine;
using UnityEngine.UI;
using FbStatus = FacebookStatus.fbStatus;

/// <summary>
/// Builds the gameplay objects in a set order: each helper below needs objects made earlier, such
/// as the GameManager's canvases or the booster slots.
/// </summary>
public static class GameplayScene
{
	public const string Name = "LevelGameplayPT";

	public static void Build()
	{
		// Both objects are made with no parent, so Make.Obj gives them no RectTransform and they
		// sit outside the Canvas.
		Make.Obj("NoEditor", null, typeof(NoEditor));
		Make.Obj("GamePlants", null, typeof(GamePlants));
		Make.Cam();
		// Every object later given ui as its parent gets a RectTransform from Make.Obj, because
		// this root is the UI parent.
		GameObject ui = Make.Root();
		Make.Img("LevelBackground", ui).gameObject.AddComponent<GameLevelMap>();
		// The returned GameManager is needed further down, since Orders and PowerLimit are placed
		// on canvases that Board creates on it.
		GameManager gm = Board(ui, false);
		StartWindow(ui);

		// The shop component returned here is passed straight to SeedShop, so Store has to be
		// built first.
		SelectShopType store = MapScene.Store(ui);
		MapScene.SeedShop(ui, store);
		MapScene.Thanks(ui);
		// Arts gives six blank sprites named boosterGrey0 to boosterGrey5, one for each booster
		// slot.
		Make.Add<ImageRepository>("ImageRepository", null).boosterGreyImages = Make.Arts("boosterGrey", 6);
		// This must come before the booster guide, which picks slots by index from the returned
		// array.
		Booster[] boosters = Boosters(ui);

		Guide guide = Make.Add<Guide>("Guide", null);
		// The guide object has no parent, so its shadow is a plain SpriteRenderer child and not a
		// UI part.
		guide.shadow = Make.Spr("GuideShadow", guide.gameObject).gameObject;
		guide.guideUI = Make.Obj("GuideUI", ui);
		guide.message = Make.Txt("GuideMessage", guide.guideUI);
		// An empty label is still a label, so Btn also makes a GuideNextText Text holding an empty
		// string.
		guide.nextButton = Make.Btn("GuideNext", guide.guideUI, guide.Next, "");
		// The gnome array holds one skeleton, loaded with three named animations.
		guide.gnomes = new[] { Skeleton("Gnome", guide.guideUI, "speaking", "pointing play", "breath") };
		// Only the first call builds and registers the hand template; later scene builds reuse it.
		Prefabs.Hand();

		GuideBoosters gb = Make.Add<GuideBoosters>("GuideBoosters", ui);
		gb.guideUI = Make.Obj("BoosterGuideUI", gb.gameObject);
		gb.shadow = Make.Img("BoosterGuideShadow", gb.guideUI).gameObject;
		gb.board = Make.Obj("BoosterGuideBoard", gb.guideUI);
		gb.title = Make.Txt("BoosterGuideTitle", gb.board);
		gb.message = Make.Txt("BoosterGuideMessage", gb.board);
		gb.image = Make.Img("BoosterGuideImage", gb.board);
		// No label is given, so Btn makes no Text; the next line adds the same
		// BoosterGuideNextText name by hand and keeps a reference to it.
		gb.nextButton = Make.Btn("BoosterGuideNext", gb.board, gb.Next);
		gb.textButton = Make.Txt("BoosterGuideNextText", gb.nextButton.gameObject, "OK");
		// This is a template kept outside the scene, not a live object.
		gb.glowAnimation = Make.SpritePrefab("glow");
		// rake, pick and key, the order of GameControl.boosterGuideLevels
		gb.boosterButtons = new[] { boosters[1].transform.parent.gameObject, boosters[0].transform.parent.gameObject, boosters[2].transform.parent.gameObject };
		// Gives boosterGuide0 to boosterGuide2, one per guided booster.
		gb.boosterImages = Make.Arts("boosterGuide", 3);
		// Gives miniGuide0 to miniGuide4.
		gb.messageImages = Make.Arts("miniGuide", 5);
		gb.styles = new GameObject[2];
		// Style s gets s + 1 text and image pairs: MiniGuideStyle1 holds MiniGuideText10 and
		// MiniGuideImage10, while MiniGuideStyle2 holds the 20 and 21 pairs.
		for (int s = 0; s < 2; s++)
		{
			gb.styles[s] = Make.Obj("MiniGuideStyle" + (s + 1), gb.board);
			for (int i = 0; i <= s; i++)
			{
				Make.Txt("MiniGuideText" + (s + 1) + i, gb.styles[s]);
				Make.Img("MiniGuideImage" + (s + 1) + i, gb.styles[s]);
			}
		}

		// Amy has no parent and is not UI; the MeshRenderer is added after the skeleton component
		// on the same object.
		AmyControl amy = Skeleton("Amy", null, "breath", "jump", "sad").gameObject.AddComponent<AmyControl>();
		amy.gameObject.AddComponent<MeshRenderer>();
		amy.tips = Make.Obj("AmyTips", ui);
		// The tip text is nested inside the AmyTip image, which sits under AmyTips.
		Make.Txt("AmyTipText", Make.Img("AmyTip", amy.tips).gameObject);

		// Board must already have run, because the parent is the GameManager's upper UI canvas.
		Orders orders = Make.Add<Orders>("Orders", gm.GameUIUpCanvas.gameObject);
		orders.orderPanel = Make.Obj("OrderPanel", orders.gameObject);
		orders.mineralOrder = Make.Txt("MineralOrder", orders.orderPanel);
		orders.waterOrder = Make.Txt("WaterOrder", orders.orderPanel);
		orders.fertilizerOrder = Make.Txt("FertilizerOrder", orders.orderPanel);
		orders.mineralOK = Make.Img("MineralOK", orders.orderPanel);
		orders.waterOK = Make.Img("WaterOK", orders.orderPanel);
		orders.fertilizerOK = Make.Img("FertilizerOK", orders.orderPanel);
		// The LimitDetection sits on an image inside the power bar canvas.
		Make.Img("PowerLimit", gm.GameUIPowerbarCanvas.gameObject).gameObject.AddComponent<LimitDetection>();

		// the in-game menu and its quit panel (quitting loses the seed and goes back to the map)
		OpenCloseMenu menu = Make.Img("GameMenu", ui).gameObject.AddComponent<OpenCloseMenu>();
		// menuClosed and menuOpened are the two sprites the menu image switches between.
		menu.closed = Make.Art("menuClosed");
		menu.opened = Make.Art("menuOpened");
		menu.buttons = Make.Obj("GameMenuButtons", menu.gameObject);
		// The toggle is placed directly on ui, beside the menu image rather than inside
		// GameMenuButtons.
		Make.Btn("MenuToggle", ui, menu.OpenClose, "Menu");
		QuitGame quit = Make.Add<QuitGame>("QuitPanel", ui);
		Make.Txt("LevelText", quit.gameObject, "Quit the level? You will lose a seed.");
		// Passing false gives this button a LoadSceneButton; its click calls ReplantSeed on the
		// ManageSeeds added to the same button.
		SeedButton("QuitYes", quit.gameObject, false, m => m.ReplantSeed(), "Yes");
		Make.Btn("QuitNo", quit.gameObject, quit.Close, "No");
		Make.Btn("MenuQuit", menu.buttons, quit.Open, "Quit");
		// Built like Make.Btn, with Image, Button and ButtonClick, but with Reload as the returned
		// component and no sprite set on the Image.
		Reload reload = Make.Add<Reload>("MenuReload", menu.buttons, typeof(Image), typeof(Button), typeof(ButtonClick));
		reload.looseSeeds = true;
		Make.Txt("MenuReloadText", reload.gameObject, "Restart");
		// The Reload's listener and label are added by hand, because Add<T> attaches neither.
		reload.GetComponent<Button>().onClick.AddListener(reload.Load);
		// audioPlayer is read when the button is clicked, not when the scene is built.
		Make.Btn("MenuSound", menu.buttons, () => GameControl.audioPlayer.toggleFX(), "Sound");
		// true sets loadStartup on the LoadSceneButton, which is how Home differs from the start
		// window's back button.
		SceneButton("MenuHome", menu.buttons, true, "Home");
	}

	// GameManager and what the board needs; shared with the level editor
	public static GameManager Board(GameObject ui, bool editor)
	{
		// GameManager and OrderManager share this parentless object, alongside AnimScript and
		// VisualManager.
		GameObject g = Make.Obj("GameManager", null);
		GameManager gm = g.AddComponent<GameManager>();
		OrderManager om = g.AddComponent<OrderManager>();
		gm.animScript = g.AddComponent<AnimScript>();
		gm.animScript.collectSprite = Make.Art("collect");
		gm.animScript.productSprite = Make.Art("product");
		g.AddComponent<VisualManager>();
		// This flag is the only difference Board makes between the gameplay scene and the level
		// editor.
		gm.editorScene = editor;
		// Prefabs caches each template, so both scenes share the same branch, stone, match and
		// order templates.
		gm.branchPrefab = Prefabs.Branch();
		gm.stonePrefab = Prefabs.Stone();
		// Six stone sprites, stone0 to stone5, matching the six stone buttons in the editor.
		gm.stoneSprites = Make.Arts("stone", 6);
		gm.rockSprite = Make.Art("rock");
		gm.lockSprite = Make.Art("lock");
		gm.randomSprite = Make.Art("random");
		gm.matchPrefab = Prefabs.Match();
		gm.seed = Make.Obj("Seed", null);
		// The seed, like the garden bed below, is a parentless holder with an animated sprite
		// child.
		Make.Spr("SeedSprite", gm.seed).gameObject.AddComponent<Animator>();
		gm.Exit = Make.Obj("GardenBed", null);
		Make.Spr("GardenBedSprite", gm.Exit).gameObject.AddComponent<Animator>();
		gm.boardBackground = Make.Spr("BoardBackground", null).gameObject;
		gm.pieceManager = Make.Obj("PieceManager", g);
		// The four game canvases are all children of ui, while the three bar star canvases are
		// nested inside the power bar canvas.
		gm.GameUICanvas1 = Make.Add<Canvas>("GameUICanvas1", ui);
		gm.GameUICanvas2 = Make.Add<Canvas>("GameUICanvas2", ui);
		gm.GameUIUpCanvas = Make.Add<Canvas>("GameUIUpCanvas", ui);
		gm.GameUIPowerbarCanvas = Make.Add<Canvas>("GameUIPowerbarCanvas", ui);
		// The glow's Animator and GlowControl sit on the holder object, and its sprite is a child.
		GameObject glow = Make.Obj("PowerGlow", gm.GameUIPowerbarCanvas.gameObject, typeof(GlowControl), typeof(Animator));
		Make.Spr("PowerGlowSprite", glow);
		gm.GameUIBarStar1 = Make.Add<Canvas>("GameUIBarStar1", gm.GameUIPowerbarCanvas.gameObject);
		gm.GameUIBarStar2 = Make.Add<Canvas>("GameUIBarStar2", gm.GameUIPowerbarCanvas.gameObject);
		gm.GameUIBarStar3 = Make.Add<Canvas>("GameUIBarStar3", gm.GameUIPowerbarCanvas.gameObject);

		CollectOrders collect = Make.Add<CollectOrders>("OrderCollect", ui);
		// Index 0 is the closed collector image and index 1 the open one.
		collect.collect = new[] { Make.Img("OrderCollectClosed", collect.gameObject).gameObject, Make.Img("OrderCollectOpen", collect.gameObject).gameObject };
		// The OrderManager is given the collector object as its collect target.
		om.collectTarget = collect.gameObject;
		om.piecePrefab = Prefabs.OrderPiece();

		// The chained assignment makes gm.finalPlant and fp the same component.
		FinalPlant fp = gm.finalPlant = Make.Add<FinalPlant>("FinalPlant", null);
		fp.finalPlant = Make.Obj("FinalPlantShow", fp.gameObject);
		// The two growth phase sprites sit under FinalPlantShow, while the grass is a direct child
		// of FinalPlant.
		fp.PlantGrowPhase1 = Make.Spr("PlantGrowPhase1", fp.finalPlant).gameObject;
		fp.PlantGrowPhase2 = Make.Spr("PlantGrowPhase2", fp.finalPlant).gameObject;
		fp.PlantGrass = Make.Spr("PlantGrass", fp.gameObject).gameObject;
		fp.badPlant = Make.Art("badPlant");
		fp.rank1Plant = Make.Art("rank1Plant");
		fp.rank2Plant = Make.Art("rank2Plant");
		fp.rank3Plant = Make.Art("rank3Plant");
		fp.plantCover = Make.Art("plantCover");
		fp.plantCoverWeak = Make.Art("plantCoverWeak");

		// The end window is its own inactive Canvas root, stored on the GameManager.
		gm.endWindow = EndWindow();
		// FailDialog stores failWindow and noMoreMovesDialog on gm itself and returns nothing.
		FailDialog(gm);
		return gm;
	}

	// the level's start window: play begins once it is closed (Play); back to the map
	static void StartWindow(GameObject ui)
	{
		// Window returns the panel; its parent is the popup root, which is where GameStartWindow
		// is attached.
		GameObject p = Make.Window("StartWindow", ui, out Bounce bounce);
		GameStartWindow w = p.transform.parent.gameObject.AddComponent<GameStartWindow>();
		w.firstPlay = Make.Obj("FirstPlay", p);
		w.returnPlay = Make.Obj("ReturnPlay", p);
		// In each two-entry array here, index 0 is the first-play text and index 1 the return-play
		// text.
		w.levelNumber = new[] { Make.Txt("StartLevel", w.firstPlay), Make.Txt("ReturnLevel", w.returnPlay) };
		w.noOrderPanel = Make.Obj("NoOrderPanel", w.firstPlay);
		w.orderPanel = Make.Obj("OrderPanel", w.firstPlay);
		w.aboutPlant = Make.Obj("AboutPlant", w.firstPlay);
		w.noOrderPlant = Make.Img("NoOrderPlant", w.noOrderPanel);
		w.returnNoOrderPanel = Make.Obj("ReturnNoOrderPanel", w.returnPlay);
		w.returnOrderPanel = Make.Obj("ReturnOrderPanel", w.returnPlay);
		// The return strength text sits directly under returnPlay, not under returnNoOrderPanel.
		w.plantStrength = new[] { Make.Txt("StartStrength", w.noOrderPanel), Make.Txt("ReturnStrength", w.returnPlay) };
		w.mineralOrder = new[] { Make.Txt("StartMinerals", w.orderPanel), Make.Txt("ReturnMinerals", w.returnOrderPanel) };
		w.waterOrder = new[] { Make.Txt("StartWaters", w.orderPanel), Make.Txt("ReturnWaters", w.returnOrderPanel) };
		w.fertilizerOrder = new[] { Make.Txt("StartFertilizers", w.orderPanel), Make.Txt("ReturnFertilizers", w.returnOrderPanel) };
		w.plantDone = Imgs("StartPlant", w.returnPlay);
		w.plantNegative = Imgs("StartPlantShadow", w.returnPlay);
		w.starDone = Imgs("StartStar", w.returnPlay);
		w.starNegative = Imgs("StartStarShadow", w.returnPlay);
		// Play only closes the panel through its Bounce.
		Make.Btn("Play", p, bounce.Close, "Play");
		// false leaves loadStartup unset, unlike the menu's Home button.
		SceneButton("StartBack", p, false, "X");
	}

	static GameObject EndWindow()
	{
		// Off deactivates the root right away, so every part below is added to an inactive
		// hierarchy.
		GameObject root = Make.Root("EndWindow").Off();
		GameEndWindow w = root.AddComponent<GameEndWindow>();
		w.levelNumber = Make.Txt("EndTitle", root);
		w.levelInfo = Make.Txt("EndInfo", root);
		w.plantDone = Imgs("EndPlant", root);
		w.plantNegative = Imgs("EndPlantShadow", root);
		w.plantBase = Imgs("EndPlantBase", root);
		w.starAnim = new GameObject[3];
		// Three star animation holders, EndStarAnim0 to EndStarAnim2, each with an Animator.
		for (int i = 0; i < 3; i++) w.starAnim[i] = Make.Obj("EndStarAnim" + i, root, typeof(Animator));
		w.starDone = Imgs("EndStar", root);
		w.starNegative = Imgs("EndStarShadow", root);
		w.currentScore = Make.Txt("EndScore", root);
		w.targetScoreDone = Make.Txt("EndStrength", root);
		w.targetScore = Make.Txt("EndRequired", root);
		w.failImage = Make.Img("EndFailImage", root);
		w.orders = Make.Obj("EndOrders", root);
		w.levelOrderInfo = Make.Txt("EndOrderInfo", w.orders);
		// Each Mark makes three children from its name, for example EndWatersDone, EndWatersFail
		// and EndWatersCount.
		w.waterMark = Make.Mark("EndWaters", w.orders);
		w.fertilizerMark = Make.Mark("EndFertilizers", w.orders);
		w.mineralMark = Make.Mark("EndMinerals", w.orders);
		w.noOrderText = Make.Obj("EndNoOrders", root);
		// A null onClick means the only click listener is the LoadLevelButton method added on the
		// next line.
		LoadLevelButton next = Make.Btn("EndNext", root, null, "Next").gameObject.AddComponent<LoadLevelButton>();
		next.GetComponent<Button>().onClick.AddListener(next.LoadScene);
		LoadLevelButton map = Make.Btn("EndMap", root, null, "Map").gameObject.AddComponent<LoadLevelButton>();
		map.GetComponent<Button>().onClick.AddListener(map.LoadMap);
		LoadLevelButton again = Make.Btn("EndReplay", root, null, "Replay").gameObject.AddComponent<LoadLevelButton>();
		again.GetComponent<Button>().onClick.AddListener(again.ReloadCurrentLevelScene);
		// The share button starts in the disable state with normalOff set, and its click passes
		// its own FacebookStatus to FBSharePlant.
		Make.Fb("EndShare", root, FbStatus.disable, true, fb => fb.FBSharePlant());
		return root;
	}

	// "FailDialog" holds the fail window and the no-more-moves dialog (NoMoreMovesDialog uses transform.root)
	static void FailDialog(GameManager gm)
	{
		// The fail window and the no-more-moves dialog share this inactive root.
		GameObject root = Make.Root("FailDialog").Off();
		// The chained assignment stores the window object on gm and keeps it in g.
		GameObject g = gm.failWindow = Make.Obj("FailWindow", root);
		GameFailWindow w = g.AddComponent<GameFailWindow>();
		w.levelNumber = Make.Txt("FailTitle", g);
		w.levelInfo = Make.Txt("FailInfo", g);
		w.currentScore = Make.Txt("FailScore", g);
		w.targetScoreDone = Make.Txt("FailStrength", g);
		w.targetScore = Make.Txt("FailRequired", g);
		w.weakPlantImage = Make.Img("FailWeakPlant", g);
		w.scareCrowOutImage = Make.Img("FailScareCrowOut", g);
		w.scareCrowInImage = Make.Img("FailScareCrowIn", g);
		w.orders = Make.Obj("FailOrders", g);
		w.waterMark = Make.Mark("FailWaters", w.orders);
		w.fertilizerMark = Make.Mark("FailFertilizers", w.orders);
		w.mineralMark = Make.Mark("FailMinerals", w.orders);
		w.boosters = Make.Obj("FailBoosters", g);
		// a failed level costs its seed: replay it, or go back to the map
		w.replayButton = SeedButton("FailReplay", g, true, m => m.ReplantSeed(), "Replay");
		w.cancelButton = SeedButton("FailCancel", g, false, m => m.ReplantSeed(), "Map");
		w.replay2Button = SeedButton("FailReplay2", g, true, m => m.ReplantSeed(), "Replay");
		w.cancel2Button = SeedButton("FailCancel2", g, false, m => m.ReplantSeed(), "Map");
		// Play on buys the continue through BuyPlayOn instead of replanting.
		w.nextButton = SeedButton("FailPlayOn", g, true, m => m.BuyPlayOn(), "Play on");

		// The dialog is switched off on its own, inside an already inactive root.
		GameObject d = Make.Obj("NoMoreMoves", root).Off();
		NoMoreMovesDialog nm = gm.noMoreMovesDialog = d.AddComponent<NoMoreMovesDialog>();
		nm.levelInfo = Make.Txt("NoMovesText", d, "No more moves!");
		// A null label means no PlayOnText is made; the price text below shows the PlayOn item
		// value instead.
		Button on = SeedButton("PlayOn", d, true, m => m.BuyPlayOn(), null);
		Make.Txt("PlayOnPrice", on.gameObject).gameObject.AddComponent<ShowItemValue>().productToShow = GameControl.itemType.PlayOn;
		// Give up calls ShowFailDialog with a delay of 0.
		Make.Btn("GiveUp", d, () => nm.ShowFailDialog(0f), "Give up");
	}

	// the six boosters in slots (ReorderBoosters swaps the slots), each with a gray back, count and icon
	static Booster[] Boosters(GameObject ui)
	{
		GameObject bar = Make.Obj("Boosters", ui);
		// The shop starts inactive and is never parented to the bar.
		BoostersWindow shop = Make.Obj("BoostersWindow", ui).Off().AddComponent<BoostersWindow>();
		((RectTransform)shop.transform).sizeDelta = new Vector2(600, 800);
		// useParent false leaves the Bounce on the shop itself rather than on a separate panel.
		shop.gameObject.AddComponent<Bounce>().useParent = false;
		shop.explanation = Make.Txt("BoosterExplanation", shop.gameObject);
		shop.boosterImages = Make.Arts("booster", 6);
		shop.imagePlaces = new[] { Make.Img("BoosterPlace", shop.gameObject) };
		Text[] t = new Text[6];
		for (int i = 0; i < 3; i++)
		{
			// With n = 3 * (i + 1): for i = 1, n = 6, and Price6 and Multiplier6 land in t[2] and
			// t[3].
			int n = 3 * (i + 1);
			t[2 * i] = Make.Txt("Price" + n, shop.gameObject);
			t[2 * i + 1] = Make.Txt("Multiplier" + n, shop.gameObject);
			// n is declared inside the loop, so each Buy button keeps its own 3, 6 or 9.
			Make.Btn("Buy" + n, shop.gameObject, () => shop.BuyBooster(n), "Buy");
		}
		shop.price3x = t[0]; shop.multiplier3x = t[1]; shop.price6x = t[2]; shop.multiplier6x = t[3]; shop.price9x = t[4]; shop.multiplier9x = t[5];
		// The Bounce is looked up when the button is clicked.
		Make.Btn("BuyClose", shop.gameObject, () => shop.GetComponent<Bounce>().Close(), "X");

		// The order of names sets each slot index and booster type; the guide relies on Rake being
		// 1, Pick 0 and Key 2.
		string[] names = { "Pick", "Rake", "Key", "More3", "More5", "OrderBox" };
		Booster[] list = new Booster[6];
		for (int i = 0; i < 6; i++)
		{
			// Slots are 120 apart along x: Slot0 at 0 and Slot5 at 600.
			GameObject slot = Make.Obj("Slot" + i, bar).At(120 * i, 0);
			Make.Img("SlotBack" + i, slot).gameObject.AddComponent<BackgroundToGray>().grey = Make.Art("slotGrey");
			// No listener or label is given; UseBooster is added as the only listener after the
			// Booster is attached.
			Button b = Make.Btn(names[i], slot);
			Booster bo = list[i] = b.gameObject.AddComponent<Booster>();
			b.onClick.AddListener(bo.UseBooster);
			// Types are asked for from 1 upward, so Pick gets BoosterGetType(1) and OrderBox
			// BoosterGetType(6).
			bo.boosterType = GameControl.BoosterGetType(i + 1);
			bo.boosterActive = Make.Art(names[i] + "Active");
			bo.boosterInactive = Make.Art(names[i] + "Inactive");
			bo.boosterEmpty = Make.Art(names[i] + "Empty");
			bo.boosterText = Make.Txt(names[i] + "Count", b.gameObject);
			bo.boosterImage = Make.Img(names[i] + "Icon", b.gameObject);
			// All six boosters share the one shop window.
			bo.sell = shop;
		}
		// ReorderBoosters is added only once all six slots exist under the bar.
		bar.AddComponent<ReorderBoosters>();
		return list;
	}

	// a button with ManageSeeds and the loader it uses: the level (LoadLevelButton) or the map (LoadSceneButton)
	static Button SeedButton(string name, GameObject parent, bool level, System.Action<ManageSeeds> call, string label)
	{
		Button b = Make.Btn(name, parent, null, label);
		// The loader is attached before ManageSeeds.
		if (level) b.gameObject.AddComponent<LoadLevelButton>();
		else b.gameObject.AddComponent<LoadSceneButton>();
		ManageSeeds m = b.gameObject.AddComponent<ManageSeeds>();
		// The lambda captures this button's own ManageSeeds.
		b.onClick.AddListener(() => call(m));
		return b;
	}

	static Button SceneButton(string name, GameObject parent, bool startup, string label)
	{
		Button b = Make.Btn(name, parent, null, label);
		LoadSceneButton l = b.gameObject.AddComponent<LoadSceneButton>();
		l.loadStartup = startup;
		// The click goes straight to the loader's LoadScene, with no seed handling.
		b.onClick.AddListener(l.LoadScene);
		return b;
	}

	static Image[] Imgs(string name, GameObject parent)
	{
		// Gives name0, name1 and name2, for example EndStar0 to EndStar2.
		return new[] { Make.Img(name + "0", parent), Make.Img(name + "1", parent), Make.Img(name + "2", parent) };
	}

	static SkeletonAnimation Skeleton(string name, GameObject parent, params string[] animations)
	{
		SkeletonAnimation s = Make.Add<SkeletonAnimation>(name, parent);
		// Each name adds one Spine.Animation to the skeleton data, in the order given.
		foreach (string a in animations) s.Skeleton.Data.Animations.Add(new Spine.Animation(a));
		return s;
	}
}

// the prefab templates of the board, made once (they stay outside the scenes)
public static class Prefabs
{
	/// <summary>
	/// These static fields hold the templates once built, so later calls return the same objects.
	/// </summary>
	static GameObject branch, stone, match, order, hand;

	// two identical branch templates pointing at each other (a clone keeps pointing at a template)
	public static GameObject Branch()
	{
		// Only branchA is cached; branchB can be reached only through a.branchPrefab.
		if (branch != null) return branch;
		Branch a = BranchTemplate("branchA"), b = BranchTemplate("branchB");
		a.branchPrefab = b.gameObject;
		b.branchPrefab = a.gameObject;
		return branch = a.gameObject;
	}

	static Branch BranchTemplate(string name)
	{
		Branch br = Make.Prefab(name, typeof(Branch)).GetComponent<Branch>();
		GameObject p = br.gameObject;
		// Only the two skins come in pairs, named branch0 and branch1; each other Arts call makes
		// one sprite, such as connector10.
		br.skin = Make.Arts("branch", 2);
		br.skinBack = Make.Arts("branchBack", 2);
		br.connectorSkin1Way = Make.Arts("connector1", 1);
		br.connectorSkin1WayBack = Make.Arts("connector1Back", 1);
		br.connectorSkin2Way = Make.Arts("connector2", 1);
		br.connectorSkin2WayBack = Make.Arts("connector2Back", 1);
		br.connectorSkin3Way = Make.Arts("connector3", 1);
		br.connectorSkin3WayBack = Make.Arts("connector3Back", 1);
		br.Root = Make.Arts("root", 1);
		br.RootBack = Make.Arts("rootBack", 1);
		br.Leaf = Make.Arts("leaf", 1);
		br.edgeUp = Make.Art("edgeUp");
		br.edgeLeft = Make.Art("edgeLeft");
		br.edgeRight = Make.Art("edgeRight");
		// Each Part returns the front sprite; its Back child carries YellowThing.
		br.branch = Part("Branch", p);
		br.branchUp = Part("BranchUp", p);
		br.branchDown = Part("BranchDown", p);
		// The Conector component goes on the connector's front sprite.
		br.connector = Part("Connector", p).AddComponent<Conector>();
		br.root = Part("Root", p);
		GameObject head = Make.Obj("Head", p);
		Nodes n = head.AddComponent<Nodes>();
		n.headNode = Make.Spr("HeadNode", head).gameObject;
		n.leftNode = Make.Spr("LeftNode", head).gameObject;
		n.rightNode = Make.Spr("RightNode", head).gameObject;
		n.dualNode = Make.Spr("DualNode", head).gameObject;
		n.endNode = Make.Spr("EndNode", head).gameObject;
		br.head = n;
		// The Leaf sprite and its ReduceSize are not kept in any field.
		Make.Spr("Leaf", p).gameObject.AddComponent<ReduceSize>();
		return br;
	}

	// a sprite with its back sprite (YellowThing) as a child
	static GameObject Part(string name, GameObject parent)
	{
		SpriteRenderer s = Make.Spr(name, parent);
		Make.Spr(name + "Back", s.gameObject).gameObject.AddComponent<YellowThing>();
		return s.gameObject;
	}

	public static GameObject Stone()
	{
		if (stone != null) return stone;
		// SpritePrefab gives the template a SpriteRenderer holding the stone sprite.
		stone = Make.SpritePrefab("stone");
		StoneExtras x = stone.AddComponent<StoneExtras>();
		x.multicolor = Make.Spr("Multicolor", stone);
		// Six sprites of each multi kind, the same count as gm.stoneSprites.
		x.multiStones4Sides = Make.Arts("multi4Sides", 6);
		x.multiStonesHorizontal = Make.Arts("multiHorizontal", 6);
		x.multiStonesVertical = Make.Arts("multiVertical", 6);
		x.multiStonesTop = Make.Arts("multiTop", 6);
		x.multiStonesBottom = Make.Arts("multiBottom", 6);
		x.multiColorRight = Make.Art("multiColorRight");
		x.multiColorHorizontal = Make.Art("multiColorHorizontal");
		// The bonus child holds six bonus sprites, bonus0 to bonus5.
		Make.Spr("Bonus", stone).gameObject.AddComponent<BonusStones>().stones = Make.Arts("bonus", 6);
		return stone;
	}

	public static GameObject Match()
	{
		if (match != null) return match;
		match = Make.Prefab("match", typeof(MatchControl));
		MatchControl m = match.GetComponent<MatchControl>();
		// The normal and gold sprites are the template's two children.
		m.normal = Make.Spr("Normal", match).gameObject;
		m.gold = Make.Spr("Gold", match).gameObject;
		return match;
	}

	public static GameObject OrderPiece()
	{
		if (order != null) return order;
		order = Make.SpritePrefab("orderPiece");
		order.AddComponent<Animator>();
		OrderPiece o = order.AddComponent<OrderPiece>();
		o.mineral = Make.Art("mineral");
		o.fertilizer = Make.Art("fertilizer");
		o.water = Make.Art("water");
		// These controllers carry only a name.
		o.mineralAnim = new RuntimeAnimatorController { name = "mineral" };
		o.fertilizerAnim = new RuntimeAnimatorController { name = "fertilizer" };
		o.waterAnim = new RuntimeAnimatorController { name = "water" };
		return order;
	}

	// Resources.Load("hand"): the guide's hand that shows a swipe
	public static void Hand()
	{
		// An early return means registration happens only on the first call.
		if (hand != null) return;
		hand = Make.Prefab("hand", typeof(HandMovement));
		Make.Spr("HandSprite", hand);
		Host.RegisterPrefab("hand", hand);
	}
}
