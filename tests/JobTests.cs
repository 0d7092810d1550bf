using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// one test per job of the game (DESIGN.md "Jobs") through the host's scenes, then the error paths they check
public class JobTests : SceneEnv
{
	const int L = 20;
	static readonly string[] Open = { "30/30/31", "32/33/32", "34/35/34", "31/33/35" };
	static readonly string[] NearBed = { "30/30/31", "32/32/33", "34/34/35", "31/33/31" };

	static T Get<T>(string name) where T : Component => Host.AllObjects.First(g => g.name == name).GetComponent<T>();
	static float MapX => Get<RectTransform>("MapContent").localPosition.x;
	static double UnlockTimeLeft => TimeSpan.Parse(Get<Text>("UnlockTime").text).TotalSeconds;

	// a finger down on the map, moved by each step in a frame of its own, lifted in the frame after the last
	// step (a last step of 0 is a finger held still before it is lifted)
	static void Flick(params float[] steps)
	{
		Vector3 p = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Host.MouseDown(p);
		Host.Step();
		foreach (float dx in steps)
		{
			p.x += dx;
			Host.MouseMove(p);
			Host.Step();
		}
		Host.MouseUp(p);
		Host.Step();
	}

	// 1. the first scene sets up and opens the menu; the player's state starts at its initial values, kept
	[Fact]
	public void StartOpensTheMenuWithFreshProgress()
	{
		Scenes.Start();
		Assert.Equal(StartupScene.Name, Run("scene"));
		Assert.True(Shown("Menu") && !Shown("Logo"));
		Assert.Equal((1, 5, 5, 0, true, false), (GameControl.currentLevel, SackOfSeeds.Current(), SackOfSeeds.SackSize(), Boosters.Pick, World.IsOpen(0), World.IsOpen(1)));
		Assert.Equal((new string('X', 130), 1, 0), (PlayerPrefs.GetString("levelComplete"), PlayerPrefs.GetInt("World"), PlayerPrefs.GetInt("Pick")));
		Assert.True(PlayerPrefs.HasKey("BaseTimer"));
	}

	// 2. the map plays the lobby music, the menu stops it; the music button turns it off and on, kept over a
	// restart; the sound button mutes the effects (its own click too) and is kept
	[Fact]
	public void MusicAndSoundFollowTheirButtons()
	{
		Scenes.Start();
		AudioPlayer audio = GameControl.audioPlayer;
		Tap("Play");
		Assert.True(audio.bgmPlayer.isPlaying);
		Tap("Back");
		Assert.False(audio.bgmPlayer.isPlaying);
		Tap("Music");
		Assert.False(audio.bgmPlayer.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Tap("Music");
		Assert.True(audio.bgmPlayer.isPlaying);
		Wait(1);
		Tap("Sound");
		Assert.DoesNotContain(audio.players, p => p.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Tap("Sound");
		Assert.Contains(audio.players, p => p.isPlaying);
		Tap("Music");
		Restart();
		Scenes.Start();
		Tap("Play");
		Assert.False(GameControl.audioPlayer.bgmPlayer.isPlaying);
	}

	// 3. the help window pages forward and back and closes after its last page; the test menu stays hidden
	[Fact]
	public void HelpPagesThroughAndCloses()
	{
		Scenes.Start();
		Assert.False(Shown("TestMenu"));
		Tap("Help");
		Assert.Contains("HelpHeader: " + GameControl.helpHeaders[0], Run("texts"));
		for (int i = 1; i < 6; i++) Tap("HelpNext");
		Assert.Contains("HelpNextText: " + GameControl.helpButtons[5], Run("texts"));
		Tap("HelpBack");
		Assert.Contains("HelpHeader: " + GameControl.helpHeaders[4], Run("texts"));
		Tap("HelpNext");
		Tap("HelpNext");
		Wait(1);
		Assert.False(Shown("HelpPanel"));
		Tap("Help");
		Assert.Contains("HelpHeader: " + GameControl.helpHeaders[0], Run("texts"));
		// closed on a later page, it opens again on the first page's logo too
		Tap("HelpNext");
		Tap("HelpClose");
		Wait(1);
		Tap("Help");
		Assert.Equal("helpLogo0", Get<Image>("HelpImage").sprite.name);
	}

	// 3. back on the map after a starred level that is a multiple of levelsToShowRateUs, rate-us asks; "later"
	// asks again next time, "never" stops it
	[Fact]
	public void RateUsAsksUntilDeclined()
	{
		PlayerPrefs.SetString("levelComplete", new string('C', 6) + new string('X', 124));
		GameControl.currentLevel = 6;
		GameControl.levelQuality = 1;
		foreach (string answer in new[] { "RateLater", "RateNever" })
		{
			Scenes.Start(MapScene.Name);
			Assert.True(Shown("RateUsPanel"));
			Tap(answer);
			Wait(1);
			Assert.False(Shown("RateUsPanel"));
		}
		Scenes.Start(MapScene.Name);
		Assert.False(Shown("RateUsPanel") || GameControl.enableRateUs);
	}

	// 3. the in-game menu opens the quit panel, which stops the board; "no" resumes, "yes" costs a seed and
	// goes back to the map
	[Fact]
	public void InGameMenuQuitCostsASeed()
	{
		Level(L, Record(0, 0, 10, 3, 6, Open));
		Play(L);
		Tap("MenuToggle");
		Tap("MenuQuit");
		Assert.True(Shown("QuitPanel"));
		Run("swipe 1 1 2 1");
		Assert.Equal(0, GameControl.Moves);
		Tap("QuitNo");
		Run("swipe 1 1 2 1");
		Assert.Equal(1, GameControl.Moves);
		Tap("MenuQuit");
		Tap("QuitYes");
		Assert.Equal((MapScene.Name, 4), (Run("scene"), SackOfSeeds.Current()));
	}

	// 4. the level buttons show their status (stars, open, locked), the indicator stands on the next level; drags
	// move the map within the open worlds; a better result grows the level's plant, then the map moves on
	[Fact]
	public void LevelMapShowsProgressAndDragsWithinOpenWorlds()
	{
		PlayerPrefs.SetString("levelComplete", "CB" + new string('X', 128));
		GameControl.currentLevel = 2;
		GameControl.levelQualityIncreased = true;
		Scenes.Start(MapScene.Name);
		Assert.Equal(new[] { "level1Star", "level2Stars", "levelEnable", "levelDisable" }, new[] { 1, 2, 3, 4 }.Select(i => Get<Image>("Level" + i).sprite.name));
		Assert.Equal((true, false), (Get<Button>("Level3").interactable, Get<Button>("Level4").interactable));
		Assert.Equal("Level3", Get<Transform>("LevelIndicator").parent.name);
		Assert.True(Shown("FinalPlant"));
		float x = MapX;
		Wait(3);
		Assert.False(GameControl.levelQualityIncreased);
		Assert.Equal(x - 230, MapX, 1);
		Run("drag -1000");
		Assert.Equal(x - 1230, MapX, 1);
		Run("drag -8000");
		Wait(0.5f);
		Assert.InRange(MapX, -3600, -3400);
		// flicked past the border, the map springs back once it stops; dragged past it and back inside, it stays
		float border = MapX;
		Flick(-50, -50, -50);
		Wait(1);
		Assert.Equal(border, MapX, 1);
		Flick(-100, 300, 0);
		Wait(1);
		Assert.Equal(border + 200, MapX, 1);
		World.Open(1);
		Wait(3);
		Run("drag -8000");
		Assert.InRange(MapX, -8690, -3600);
		// at the first level the map stands at its start; it follows a drag past that border and back
		GameControl.currentLevel = 1;
		Scenes.Start(MapScene.Name);
		x = MapX;
		Flick(100, -300, 0);
		Assert.Equal(x - 200, MapX, 1);
	}

	// 5. a level button starts that level, with a level track, while the sack has a seed; an empty sack opens
	// the out-of-seeds window instead
	[Fact]
	public void ChoosingALevelNeedsASeed()
	{
		Scenes.Start(MapScene.Name);
		SackOfSeeds.Get(5);
		Tap("Level1");
		Assert.Equal(MapScene.Name, Run("scene"));
		Assert.True(Shown("GetSeedsPanel") && !Shown("ShopPanel"));
		SackOfSeeds.Add(1);
		Tap("Level1");
		Assert.Equal((GameplayScene.Name, 1), (Run("scene"), GameControl.currentLevel));
		Assert.Contains("StartLevel: Level 1", Run("texts"));
		Assert.Contains(GameControl.audioPlayer.bgmPlayer.clip, GameControl.audioPlayer.bgm);
	}

	// 6. the next world's window opens by itself when the player reaches it and again from its cross button;
	// the world opens for golden leaves (without them the store opens), for a Facebook share (a failed share
	// opens nothing) or when its timer runs out (the time counted once); the map then moves into the world
	[Theory]
	[InlineData("UnlockBuy")]
	[InlineData("UnlockShare")]
	[InlineData("timer")]
	public void NextWorldUnlocks(string way)
	{
		PlayerPrefs.SetString("levelComplete", new string('C', 13) + new string('X', 117));
		GameControl.currentLevel = 14;
		Scenes.Start(MapScene.Name);
		Assert.True(Shown("UnlockWindow") && Timers.EnableNewWorldTimer);
		Tap("UnlockClose");
		Tap("OpenWorld (1)");
		Assert.True(Shown("UnlockWindow") && Shown("BridgeClosed1"));
		if (way == "UnlockBuy")
		{
			Tap(way);
			Assert.True(Shown("LeavesShop") && !World.IsOpen(1));
			Tap("StoreClose");
			Account.Add(GameControl.PriceOfOpenWorld);
			// bought from a level of the open world through the cross button
			GameControl.currentLevel = 5;
			Scenes.Start(MapScene.Name);
			Tap("OpenWorld (1)");
			Tap(way);
		}
		else if (way == "UnlockShare")
		{
			Facebook.Unity.FB.FailNext = "network";
			Tap(way);
			Assert.False(World.IsOpen(1));
			Tap(way);
		}
		else
		{
			// time on the map counts once: in the window, and through the menu's Timers.Init
			Away(100);
			Wait(0.5f);
			Assert.InRange(Timers.newWorldTime - 100 - UnlockTimeLeft, 0, 1);
			Tap("Back");
			Tap("Play");
			Assert.InRange(Timers.newWorldTime - 100 - UnlockTimeLeft, 0, 1);
			Assert.False(World.IsOpen(1));
			Away(Timers.NewWorldTimer);
			Wait(0.5f);
		}
		Assert.True(World.IsOpen(1) && Shown("BridgeOpen1") && !Shown("UnlockWindow"));
		// the map moves over the opened cross on to the world's first level, where a map opened there stands
		Wait(3);
		float x = MapX;
		GameControl.currentLevel = 14;
		Scenes.Start(MapScene.Name);
		Assert.Equal(x, MapX, 1);
		Assert.Equal(0, Account.Current());
		// with all ten worlds open, the last level opens no unlock window, and no world opens past the last
		PlayerPrefs.SetString("levelComplete", new string('C', 130));
		World.Status = 1023;
		GameControl.currentLevel = 130;
		Scenes.Start(MapScene.Name);
		Wait(1);
		Assert.False(Shown("UnlockWindow"));
		World.OpenNext();
	}

	// 7. the start window shows the level and its strength; a success shows stars, score and strength in the end
	// window; "replay" shows the saved stars in the start window, "next" starts the next level, which leaves
	// the map no better result to show
	[Fact]
	public void StartAndEndWindowsOfALevel()
	{
		Level(L, Record(0, 0, 10, 4, 6, NearBed));
		GameControl.currentLevel = L;
		Scenes.Start(GameplayScene.Name);
		string texts = Run("texts");
		Assert.Contains("StartLevel: Level " + L, texts);
		Assert.Contains("StartStrength: 4", texts);
		Play(L);
		Run("swipe 1 3 2 3");
		Wait(5);
		texts = Run("texts");
		Assert.Contains("EndTitle: " + GameControl.levelCompletedTitle, texts);
		Assert.Contains("EndStrength: 4", texts);
		Assert.Contains("EndScore: " + GameControl.Score, texts);
		Assert.True(Get<Image>("EndStar0").enabled && !Get<Image>("EndStar1").enabled);
		Tap("EndReplay");
		Assert.Contains("ReturnLevel: Level " + L, Run("texts"));
		Assert.True(Get<Image>("StartStar0").enabled && !Get<Image>("StartStar1").enabled);
		Play(L);
		Run("swipe 1 3 2 3");
		Wait(4);
		Tap("EndNext");
		Assert.Equal((GameplayScene.Name, L + 1, false), (Run("scene"), GameControl.currentLevel, GameControl.levelQualityIncreased));
		// group A's "map" goes straight on to the next level, but to the map when no seed is left
		PlayerPrefs.SetString("testAB", "ADG");
		Play(L);
		Run("swipe 1 3 2 3");
		Wait(4);
		SackOfSeeds.Get(SackOfSeeds.Current());
		Tap("EndMap");
		Assert.Equal((MapScene.Name, L), (Run("scene"), GameControl.currentLevel));
	}

	// 8. left idle, the two stones of a legal swap are suggested
	[Fact]
	public void IdleBoardSuggestsALegalSwap()
	{
		Level(L, Record(0, 0, 10, 3, 6, Open));
		GameManager gm = Play(L);
		Wait(gm.timeToSugestion + 0.2f);
		int[][] cells = gm.gameBoard.board.Cast<Board>().Where(b => b.piece.isSugesting).Select(b => b.arrayRef).ToArray();
		Assert.Equal(2, cells.Length);
		Run("swipe " + string.Join(" ", cells.SelectMany(c => c)));
		Assert.Equal(1, GameControl.Moves);
	}

	// 9. an order level shows its orders; a product comes on the board after movesToFirstShow moves; the order box
	// collects it into the order count; the plant at the garden bed with all orders is a success, the end window
	// shows the orders done
	[Fact]
	public void OrdersAreCollectedAndCounted()
	{
		PlayerPrefs.SetInt("OrderBox", 1);
		// a fixed seed: the product is placed off the plant's path (on it, the plant collects it at once)
		UnityEngine.Random.InitState(1);
		Level(L, Record(0, 0, 10, 5, 6, new[] { "30/30/31", "32/32/33", "34/34/35", "31/33/31", "32/35/32" }, ",1,0,0,1,1,1,0,2,1"));
		GameManager gm = Play(L);
		OrderManager om = gm.GetComponent<OrderManager>();
		Assert.Contains("MineralOrder: <color=#ff0000ff>0</color>/1", Run("texts"));
		Run("swipe 1 3 2 3");
		GameObject product = Assert.Single(om.currentPieces).gameObject;
		Assert.Equal(OrderPiece.orderType.mineral, product.GetComponent<OrderPiece>().type);
		Tap("OrderBox");
		Wait(3);
		Assert.Empty(om.currentPieces);
		Assert.True(product == null);
		Assert.Equal(1, GameControl.mineralsCount);
		Assert.True(Get<Image>("MineralOK").enabled);
		Run("swipe 1 4 2 4");
		Wait(4);
		Assert.True(GameControl.levelCompleted && Shown("EndWindow"));
		string texts = Run("texts");
		Assert.Contains("EndOrderInfo: " + GameControl.ordersCompletedText, texts);
		Assert.Contains("EndMineralsCount: <color=#00ff00ff>1</color>/1", texts);
	}

	// a product on the plant's path is collected and stops the growth for that move; the next move grows on to the
	// garden bed, and no product comes once the orders are done
	[Fact]
	public void ProductOnThePathStopsTheGrowthForTheMove()
	{
		Level(L, Record(0, 0, 10, 5, 6, new[] { "30/30/31", "32/33/32", "34/34/35", "31/31/33", "32/32/35" }, ",1,0,0,1,1,1,0,2,1"));
		GameManager gm = Play(L);
		// a fixed seed that puts the product on the plant's path
		UnityEngine.Random.InitState(5);
		Run("swipe 1 1 2 1");
		Wait(3);
		Assert.Equal((1, false, false), (GameControl.mineralsCount, gm.plant.IsExit, GameControl.gameEnd));
		Run("swipe 2 1 2 2");
		Wait(4);
		Assert.True(GameControl.levelCompleted);
	}

	// no cell can take a product (the inner cells are holes): none is placed and play goes on
	[Fact]
	public void NoRoomForAProductPlacesNone()
	{
		Level(L, Record(0, 0, 10, 3, 6, new[] { "30/30/31/32/33", "32/10/10/33/34", "34/35/34/31/32", "31/33/35/34/31" }, ",1,0,0,1,1,1,1,2,1"));
		GameManager gm = Play(L);
		Assert.True(System.Threading.Tasks.Task.Run(() => Run("swipe 0 2 1 2")).Wait(5000));
		Assert.Equal(1, GameControl.Moves);
		Assert.Empty(gm.GetComponent<OrderManager>().currentPieces);
	}

	// 10. the +3 and +5 boosters add moves; boosters this level does not offer trade places with ones the player
	// has; an empty booster opens the booster shop, which sells for leaves (else the store opens)
	[Fact]
	public void MovesBoostersReorderAndBuying()
	{
		PlayerPrefs.SetInt("More3", 1);
		PlayerPrefs.SetInt("More5", 1);
		PlayerPrefs.SetInt("Rake", 1);
		Level(L, Record(0, 0, 10, 3, 6, Open));
		Play(L);
		Assert.Equal((new Vector3(120, 0, 0), new Vector3(600, 0, 0)), (Get<RectTransform>("Slot5").anchoredPosition3D, Get<RectTransform>("Slot1").anchoredPosition3D));
		Tap("More3");
		Tap("More5");
		Wait(1.5f);
		Assert.Equal((18, 0, 0), (GameControl.MovesLimit, Boosters.More3, Boosters.More5));
		Tap("Pick");
		Assert.True(Shown("BoostersWindow"));
		Assert.Contains("BoosterExplanation: " + GameControl.boosterExplanations[0].Replace("\n", " "), Run("texts"));
		Tap("Buy3");
		Assert.True(Shown("LeavesShop"));
		Tap("StoreClose");
		Account.Add(GameControl.boosterBuying[0][1]);
		Tap("Buy3");
		Assert.Equal((GameControl.boosterBuying[0][0], 0), (Boosters.Pick, Account.Current()));
		Assert.True(Shown("ThanksPanel"));
	}

	// 11. the first guide talks the player through its steps: only the shown stones move, each guided swipe
	// grows the plant, then the board is free
	[Fact]
	public void GuideLeadsTheFirstLevel()
	{
		Level(1, Record(1, 1, 10, 3, 6, new[] { "34/30/31/30", "35/32/33/34", "33/35/32/31", "30/34/35/32" }));
		GameManager gm = Play(1);
		Assert.Contains("GuideNextText: " + GameControl.guideLevel1ButtonTexts[0], Run("texts"));
		Tap("GuideNext");
		Tap("GuideNext");
		Run("swipe 0 1 0 2");
		Assert.Equal(0, GameControl.Moves);
		foreach (string swipe in new[] { "2 0 3 0", "2 1 2 2", "0 2 1 2" })
		{
			int strength = GameControl.Strength;
			Run("swipe " + swipe);
			Assert.Equal(strength + 1, GameControl.Strength);
		}
		Assert.False(Shown("GuideUI"));
		Run("swipe 0 0 0 1");
		Assert.Equal(1, gm.NumberOfInvalidMoves);
	}

	// 11. the pick guide gives two picks, uses one on the shown stone, then marks the guide as seen
	[Fact]
	public void BoosterGuideHandsOverThePick()
	{
		Level(7, Record(0, 0, 10, 3, 6, Open));
		GameManager gm = Play(7);
		Assert.Contains("BoosterGuideTitle: " + GameControl.boosterGuideTitle[1], Run("texts"));
		Tap("BoosterGuideNext");
		Assert.Equal(GameControl.BoosterType.Pickaxe, GameControl.activeBooster);
		GamePiece stone = gm.gameBoard.board[2, 0].piece;
		Run("touch 2 0");
		Assert.True(stone == null);
		Assert.Equal((1, "Y"), (Boosters.Pick, GameControl.BoosterGuideUsage[1]));
		Assert.False(Shown("BoosterGuideUI"));
	}

	// 12. out of moves and given up: the fail window; replay costs a seed and restarts the level, so does the
	// menu's restart; home goes to the start scene
	[Fact]
	public void OutOfMovesGiveUpReplayAndLeave()
	{
		Level(L, Record(0, 0, 1, 3, 6, Open));
		Play(L);
		Run("swipe 1 1 2 1");
		Wait(1.2f);
		Tap("GiveUp");
		Assert.True(Shown("FailWindow"));
		Assert.Contains("FailInfo: " + GameControl.levelFailNoMoves, Run("texts"));
		Tap("FailReplay2");
		Assert.Equal((GameplayScene.Name, 4, 0), (Run("scene"), SackOfSeeds.Current(), GameControl.Moves));
		Play(L);
		Tap("MenuToggle");
		Tap("MenuReload");
		Assert.Equal(3, SackOfSeeds.Current());
		Assert.True(Shown("StartWindowPanel"));
		Tap("MenuToggle");
		Tap("MenuHome");
		Assert.Equal(StartupScene.Name, Run("scene"));
	}

	// 13. the training button shows a running program, and is gone once the training levels are passed
	[Fact]
	public void TrainingButtonFollowsTheProgram()
	{
		StartGame();
		SackOfSeeds.SetTraining20();
		GameControl.currentLevel = 3;
		Scenes.Start(MapScene.Name);
		Assert.True(Shown("TrainingAnim") && !Shown("TrainingText"));
		GameControl.currentLevel = SackOfSeeds.tranningLevel40 + 1;
		Wait(0.1f);
		Assert.False(Shown("Training"));
	}

	// 14. the seed shop: filling the sack without leaves opens the store; a promise gives a free seed and thanks
	[Fact]
	public void SeedShopFillsAndPromises()
	{
		Scenes.Start(MapScene.Name);
		SackOfSeeds.Get(2);
		Tap("Seeds");
		Tap("FillSack");
		Assert.True(Shown("LeavesShop") && SackOfSeeds.Current() == 3);
		Tap("StoreClose");
		Tap("FreeSeeds");
		Assert.Contains("LevelText (1): " + GameControl.promisseText[0].Replace("\n", " "), Run("texts"));
		Tap("PromiseOk");
		Assert.Equal((5, 2), (SackOfSeeds.Current(), GameControl.Promisses));
		Assert.True(Shown("PromiseThanksPanel"));
		// past the 20 training levels only the 40 program is offered, and once it is bought (as the store grants
		// it) neither
		Tap("PromiseThanksOk");
		GameControl.currentLevel = SackOfSeeds.tranningLevel20 + 1;
		Tap("Seeds");
		Tap("ShopTraining");
		Assert.Equal((false, true), (Get<Button>("TP20").interactable, Get<Button>("TP40").interactable));
		SackOfSeeds.SetTraining40();
		Wait(0.1f);
		Assert.Equal("TP40 is not interactable", Run("tap TP40"));
	}

	// 15. at the claim level the store offers the free leaves, counted in one by one; a pack bought in the store
	// is refused (unpaid): no leaves, no thanks
	[Fact]
	public void GoldenStoreClaimAndRefusedPurchase()
	{
		GameControl.currentLevel = GameControl.ClaimGoldenLevel;
		Scenes.Start(MapScene.Name);
		Tap("Claim");
		Wait(1);
		Assert.InRange(Account.Current(), 1, GameControl.ClaimGoldenAmount - 1);
		Wait(7);
		Assert.Equal((GameControl.ClaimGoldenAmount, true), (Account.Current(), Account.OneTimeClaim));
		Tap("Leaves100");
		Assert.Equal(GameControl.ClaimGoldenAmount, Account.Current());
		Assert.False(Shown("ThanksPanel"));
	}

	// 16. the daily prize wheel spins to a booster once, then waits for the next day; a wheel that stops where
	// it started stands on the last of the six sectors
	[Theory]
	[InlineData(270f)]
	[InlineData(0f)]
	public void DailyPrizeWheelGivesOneBooster(float speed)
	{
		GameControl.currentLevel = GameControl.DailyPrizeLevel;
		GameControl.OpenAllWorlds = true;
		Scenes.Start(MapScene.Name);
		Get<Spin>("Wheel").speed = speed;
		Tap("DailyPrize");
		Tap("SpinIt");
		Wait(6);
		Assert.True(Shown("PrizeResult"));
		Assert.Equal(1, Boosters.Pick + Boosters.Rake + Boosters.Keys + Boosters.More3 + Boosters.More5 + Boosters.OrderBox);
		Assert.True(speed > 0 || Boosters.OrderBox == 1);
		Tap("PrizeOk");
		Wait(1);
		Assert.False(Shown("PrizeWindowPanel") || Get<Button>("DailyPrize").interactable);
	}

	// 17. Facebook: login and logout follow the buttons; the invite for seeds logs in, shares and gives a seed
	// once per share time (a failed answer gives none)
	[Fact]
	public void FacebookLoginAndInviteForSeeds()
	{
		Scenes.Start();
		Tap("FBLogin");
		Assert.True(Facebook.Unity.FB.IsLoggedIn && Shown("FBLogout"));
		Tap("FBLogout");
		Assert.False(Facebook.Unity.FB.IsLoggedIn);
		Tap("Play");
		SackOfSeeds.Get(2);
		Wait(0.1f);
		Facebook.Unity.FB.FailNext = "network";
		Tap("FBInviteSeeds");
		Assert.Equal(3, SackOfSeeds.Current());
		Timers.SeedShareEnable = true;
		Wait(0.1f);
		Tap("FBInviteSeeds");
		Assert.Equal(3 + SackOfSeeds.SeedsInvite, SackOfSeeds.Current());
		Assert.Equal("FBInviteSeeds is not interactable", Run("tap FBInviteSeeds"));
	}

	// 17. starting a level is reported to Facebook and AppsFlyer, and every playsToShow-th start shows an ad
	[Fact]
	public void LevelStartIsReportedAndShowsAnAd()
	{
		Level(L, Record(0, 0, 10, 3, 6, Open));
		PlayerPrefs.SetInt("adsCounter", 3);
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { Play(L); }
		finally { Console.SetOut(console); }
		Assert.Contains("Facebook event StartLevel", log.ToString());
		Assert.Contains("AppsFlyer event StartLevel", log.ToString());
		Assert.Contains("Chartboost interstitial", log.ToString());
		Assert.Equal(4, GameControl.AdsCounter);
	}

	// 18. the editor's settings screen rebuilds a level of another size (blank random cells) and opens it in the
	// board editor; "play" resolves the cells and plays it; "new" returns to the settings
	[Fact]
	public void EditorCreatesAndPlaysALevel()
	{
		Level(3, Record(0, 0, 10, 3, 6, Open));
		GameControl.currentLevel = 3;
		Scenes.Start(EditorScene.Name);
		Tap("WidthUp");
		Tap("Create");
		Assert.Equal("4,4,0,0,10,3,6,14,1.5" + string.Concat(Enumerable.Repeat(",38/38/38/38", 4)), new Levels().levelRawMap[2]);
		GameManager gm = JMFUtils.gm;
		Assert.Contains("EditorMessage: Editing Level 3", Run("texts"));
		Assert.False(Shown("EditorStart"));
		Assert.Equal(4, gm.boardWidth);
		Tap("PlayLevel");
		Wait(0.5f);
		Assert.True(gm.isPlaying && gm.plant != null);
		Assert.DoesNotContain("?", Run("board"));
		Tap("NewLevel");
		Assert.True(Shown("EditorStart"));
		// a level holding only its three order counts, made a normal level, is saved with its orders cleared
		Level(4, Record(0, 0, 10, 3, 6, Open, ",1,0,0"));
		GameControl.currentLevel = 4;
		Scenes.Start(EditorScene.Name);
		Tap("LevelTypeDown");
		Tap("LevelTypeDown");
		Tap("Create");
		Assert.Equal(Record(0, 0, 10, 3, 6, Open, ",0,0,0"), new Levels().levelRawMap[3]);
		// on a device whose locale writes decimal commas, a level is read and saved as it is
		Level(5, Record(0, 0, 10, 3, 6, Open));
		GameControl.currentLevel = 5;
		CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		try
		{
			Scenes.Start(EditorScene.Name);
			Tap("SaveLevel");
		}
		finally { CultureInfo.CurrentCulture = culture; }
		Assert.Equal(Record(0, 0, 10, 3, 6, Open), new Levels().levelRawMap[4]);
	}

	// 18. editor limits: selectors stop at their bounds, entry and exit stay inside a narrowed board, only the
	// level's stone colours can be painted, a short board does not scroll, level steps stop at the last level,
	// the settings' slot after it reads NEW
	[Fact]
	public void EditorKeepsItsLimits()
	{
		Level(3, Record(2, 2, 10, 3, 4, new[] { "30/30/31", "32/33/32", "34/35/34", "31/33/35" }.Select(r => r + "/30").ToArray()));
		GameControl.currentLevel = 3;
		Scenes.Start(EditorScene.Name);
		Assert.Contains("Entry: 3", Run("texts"));
		for (int i = 0; i < 6; i++) Tap("WidthUp");
		Tap("StonesDown");
		Tap("StonesDown");
		Tap("StonesDown");
		string texts = Run("texts");
		Assert.Contains("Width: 9", texts);
		Assert.Contains("Stones: 2", texts);
		for (int i = 0; i < 7; i++) Tap("WidthDown");
		texts = Run("texts");
		Assert.Contains("Entry: 1", texts);
		Assert.Contains("Exit: 1", texts);
		GameControl.loadCreate = false;
		Scenes.Start(EditorScene.Name);
		Assert.Equal(new[] { true, true, true, true, false, false }, Enumerable.Range(0, 6).Select(i => Get<Button>("Stone" + i).interactable));
		float y = Camera.main.transform.position.y;
		Tap("BoardUp");
		Assert.Equal(y, Camera.main.transform.position.y);
		GameControl.currentLevel = 130;
		Scenes.Start(EditorScene.Name);
		Tap("NextLevel");
		Assert.Equal(130, GameControl.currentLevel);
		GameControl.loadCreate = true;
		Scenes.Start(EditorScene.Name);
		Tap("LevelUp");
		Assert.Contains("Level: NEW", Run("texts"));
	}
}
