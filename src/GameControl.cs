/*
 * Holds the game's global state and settings in one static class: store product ids and prices, UI
 * texts, animation timings, score rates, and the live values of the level being played. Persistent
 * data goes through PlayerPrefs-backed properties that write a default on first read and save on
 * every write. These cover level progress, the A/B test group, the ads counter, sound and music
 * switches, promises and booster guide flags. Level progress is stored as one character per level;
 * LevelStatus decodes it, and the status-map methods re-encode it as digits. Gameplay values such
 * as Moves, Power and Gold notify UI delegates when they change, and the tracking helpers forward
 * events to whichever analytics objects are set.
 */
using UnityEngine;
using System.Collections.Generic;
using ChartboostSDK;
using System;

public static class GameControl {

	#region iAP IDs

	public const string GOLDEN_10 = "com.prirotec.seeds.golden10";
	public const string GOLDEN_50 = "com.prirotec.seeds.golden50";
	public const string GOLDEN_100 = "com.prirotec.seeds.golden100";
	public const string GOLDEN_200 = "com.prirotec.seeds.golden200";
	public const string GOLDEN_500 = "com.prirotec.seeds.golden500";
	public const string GOLDEN_1000 = "com.prirotec.seeds.golden1000";
	public const string GOLDEN_5000 = "com.prirotec.seeds.golden5000";
	public const string OPENWORLD = "com.prirotec.seeds.openworld";
	public const string TRAINING20 = "com.prirotec.seeds.training20";
	public const string TRAINING40 = "com.prirotec.seeds.training40";

	public const int Add_Leaves10 = 10;
	public const int Add_Leaves50 = 50;
	public const int Add_Leaves100 = 100;
	public const int Add_Leaves200 = 200;
	public const int Add_Leaves500 = 500;
	public const int Add_Leaves1000 = 1000;
	public const int Add_Leaves5000 = 5000;
	public const int Add_OpenWorld = 0;
	public const int Add_Training20 = 0;
	public const int Add_Training40 = 0;
	
	/// <summary>
	/// The numbering does not follow pack size: Golden200 is 9 and Golden5000 is 10, placed after
	/// None at 8, so the numeric value cannot be used to rank packs.
	/// </summary>
	public enum goldenType{
		Golden10			= 0,
		Golden50			= 1,
		Golden100			= 2,
		Golden500			= 3,
		Golden1000			= 4,
		OpenWorld			= 5,
		Training20			= 6,
		Training40			= 7,
		None				= 8,
		Golden200			= 9,
		Golden5000			= 10
	}

	public static string GameAppleAppId = "YOUR_APPLE_APP_ID";
	public static string GameAndroidPackageName = "com.prirotec.seeds";
	public static string AndroidStoreURL = "https://play.google.com/store/apps/details?id=com.prirotec.seeds";

	#endregion
	#region In-Game configurable values
	public static int initialGoldenLeaves;
	public static int initialSeeds = 5;
	public static int initialSacksize = 5;
	public static int seedPromisse = 1;
	public static int seedInvite = 1;
	
	/// <summary>
	/// 26 and 52 are 2×13 and 4×13, the last levels of worlds 2 and 4 under the 13-levels-per-world
	/// split used by the share and status code below.
	/// </summary>
	public static int tranningLevel20 = 26;
	public static int tranningLevel40 = 52;

	public static string levelFailWeak = "Your plant is too weak";
	public static string levelFailNoMoves = "Try Again!";
	public static string levelFailNoOrders = "You didn't collect all orders";
	public static string levelCompletedTitle = "Hooray! level completed!";
	public static string levelCompletedText1 = "You grew\n a plant!";
	public static string levelCompletedText2 = "You grew a plant!";
	public static string ordersCompletedText = "You got the orders!";

	public static string claimGoldMessage = "You complete your training!\nyou win 30 golden leaves!\nUse them wisely";
	public static string claimGoldButton = "Claim!";
	
	//Help Panels
	public static string[]  helpHeaders = new string[]{"The Goal", "Swipe", "Grow", "Plant Loop", "Bonus", "Extra Bonus"};
	public static string[] helpContents = new string[]{
		"The goal of the game is to grow a plant from the seed to the flowerbed.",
		"Touch and swipe stones to match 2 of the same color so the plant can go between them.",
		"Grow more than one branch at the same time and get a bonus.",
		"Every time the plant will grow into itself, a line of stones  will be destroyed.",
		"Swipe the bonus with any other color stone and get a double colored stone, Try it with other bonuses!",
		"Swipe any 2 bonuses to get more moves Sometimes it can be very helpful"
	};
	public static string[] helpButtons = new string[]{"More", "More", "More", "More", "More", "I got it!"};
	
	//Amy Tips
	public static string amyWrongMoveTip = "Hey! You must match 2 stones or..\n you will loose 2 moves!";
	public static string amyMoveTip = "Hi! You can move the \nstone only if it will \ncreate a match!";
	public static string amyRakeTip = "Use Rake to switch any two stones";
	public static string amyPickaxeTip = "Use Pickaxe to destroy any stone";
	public static string amyKeyTip = "Use Key to open any locked stone";
	public static string amyPTITip = "Caution: Plants loops explode a line full of stones.";

	//Tutorial Parameters
	public static int[] levelToShowGuide = new int[]{1, 5};
	public static int levelThatShowEntryAndExit = 1;
	public static string[] guideLevel1Texts = new string[]{
		"Your goal is to grow a plant\nfrom the seed down there.",
		"to the garden bed up here!",
		"The plant will grow only\nbetween 2 similar stones.\nSo swipe these 2 stones\nand watch it grow!",
		"Try to swipe these 2 stones,\nso the plant will grow more!",
		"And now..,\n swipe these stones!"
	};
	public static string[] guideLevel1ButtonTexts = new string[]{"Ok!", "Got it!", "", "", ""};
	public static string[] guideLevel2Texts = new string[]{
		"You are a very talented gardener!\nbut you have some more secrets to learn.\nSwipe these 2 stones!",
		"The plant grown left,\npassing between 2 similar stones!\nSwipe these 2 stones\nto make the plant grow up again!",
		"One last thing,\nmake sure you have at least one star at the strength bar!",
		"I think you are ready to play\non your own now!\nBest of luck!\nChao!"
	};
	public static string[] guideLevel2ButtonTexts = new string[]{"", "", "OK!", ""};
	/// <summary>
	/// Each row holds five strings: three numeric strings followed by a title and a body text. The
	/// last row has an empty title.
	/// </summary>
	public static string[][] miniGuideTexts = new string[][]{
		new string[]{"1", "35", "5", "Order Box", "Hi! Cool! You unlocked the orders box. It will collect any products on board now. Touch the box to collect all orders!"},
		new string[]{"1", "11", "3", "Get more moves", "Swipe any 2 bonuses to get more moves Sometimes it can be very helpful"},
		new string[]{"1", "8", "4", "The orders", "To pick up an order, you have to get the plant to pass through it! more orders - stronger plant"},
		new string[]{"2", "6", "1", "Use the seahorse bonus!", "Swipe it with another color stone, and make it a multicolour."},
		new string[]{"2", "6", "2", "", "It will be easier to grow your plant!"}
	};
	public static string miniGuideButtonText = "Got it!";

	/// <summary>
	/// The length of this array sets how many flags the BoosterGuideUsage property creates on first
	/// read, so adding a level here only affects players who have no stored flags yet.
	/// </summary>
	public static int[] boosterGuideLevels = new int[]{13, 7, 31};
	public static string[] boosterGuideTitle = new string[]{"The Rake!", "The Pick!", "The Key!"};
	public static string[] boosterGuideMessage = new string[]{
		"Hi! Cool! You unlocked the rake!\nThe rake switches any two\n stones on the board!\nClick any stones\n to see how it works!",
		"Hi! Cool! You unlocked the pick!\nNow you can break\nany stone on the board.\nClick any stone\n to check it out!",
		"Hi! Cool! You unlocked the key!\nNow you can open any locked stone\non the board!\nClick the any locked stone\nto test it"
	};

	//Booster Explanation
	public static string endlessSeedsText1 = "first 2 worlds";
	public static string endlessSeedsText2 = "first 4 worlds";
	public static string[] boosterExplanations = new string[]{
		"The pick can break \nany stone on the board!",
		"The rake switches any two stones\non the board!\n",
		"The key opens any locked stone \non the board!",
		"Short explanation about the More3.",
		"Get 5 extra moves.\n It is very useful sometimes",
		"The OrderBox will collect  \nall the products on the board."
	};

	//Promisses
	public static string[] promisseText = new string[]{
		"Tell the one person you love about SEEDS\nand fill your sack now!\nNot on facebook,\nlike really tell them\nWe trust that you will:)",
		"Tell 3 of your friends\nabout SEEDS\nand full you seeds sack now!\nYou can call them, text them \nor just show them the game\nJust let them know!",
		"Let some stranger know about SEEDS\nWho knows, maybe you will become friends!\nIf it is too embarrassing for you, don't worry about it:)"
	};
	public static string[] promisseThanksText = new string[]{"Thank you!", "Your sack of seeds is now full.", "We rely on you to spread the word!"};
	public static string[] promisseButton = new string[]{"I promise!", "Trust me!", "I will try!"};

	//Notifications
	public static string[] notifications = new string[]{
		"Your sack of seeds is full!\n\tCome and discover new plants.",
		"The bridge to the next world is open!\n\tCome and save more magical plants.",
		"We miss, you come back and play.",
		"We need your help, new challenges are waiting for you"
	};

	//Rate Us
	public static bool enableRateUs = true;
	public static int levelsToShowRateUs = 6;
	public static string rateUsMessage = "Hi guys! Hope you \nare enjoying the game!\nPlease, rate us, \nand make our day!";
	public static string rateUsPopUpTitle = "Did you enjoy the game?";
	public static string rateUsPopUpMessage = "Please rate to support our game!";
	public static string rateUsPopUpRate = "Rate Now";
	public static string rateUsPopUpRemind = "Ask me later";
	public static string rateUsPopUpDecline = "No, thanks";

	//Sharing
	public static string GameShareTitle = "Seeds";
	public static string GameSharePlant = "You grew a plant!";
	public static string GameShareNewSeed = "Had to keep playing, so I shared this to get another seed.";
	public static string GameShareGarden = "Hooray! I finished";

	public static string GameShareTitlePlant{
		get{
			string strLevel = currentLevel.ToString();
			string strStars = levelQuality.ToString()+" ";
			strStars += levelQuality>1?"stars":"star";
			return "I grew a plant on level "+strLevel+" with "+strStars+".";
		}
	}
	public static string GameShareDescriptionPlant{
		get{
			string strLevel = currentLevel.ToString();
			// Maps a 1-based level to a 1-based world with 13 levels per world: level 13 gives
			// (12/13)+1 = 1, and level 14 gives (13/13)+1 = 2, which reads worldList[1].
			int worldID = ((currentLevel-1)/13)+1;
			string worldName = PlantModels.worldList[worldID-1];
			return GameSharePlant+" You complete level "+strLevel+" at the "+worldName+"world!";
		}
	}
	/// <summary>
	/// Produces exactly the same text as GameShareDescriptionGarden, the garden message followed by
	/// the current world's name.
	/// </summary>
	public static string GameShareTitleWorld{
		get{
			int worldID = ((currentLevel-1)/13)+1;
			string worldName = PlantModels.worldList[worldID-1];
			return GameShareGarden+" the "+worldName+" world and saved all plants!";
		}
	}
	public static string GameShareDescriptionGarden{
		get{
			int worldID = ((currentLevel-1)/13)+1;
			string worldName = PlantModels.worldList[worldID-1];
			return GameShareGarden+" the "+worldName+" world and saved all plants!";
		}
	}
	public static string GameShareTitleNewSeeds{
		get{
			return GameShareNewSeed;
		}
	}
	public static string GameShareDescriptionNewSeeds{
		get{
			return GameShareNewSeed;
		}
	}

	//Store Items
	
	public enum itemType{
		None		= 0,
		PlayOn		= 1,
		Sack8		= 2,
		Sack10		= 3,
		OpenWorld	= 4
	}
	public static int PriceOfOpenWorld = 100;
	public static int PriceOfOneSeed = 20;
	public static int PriceOfSack8 = 200;
	public static int PriceOfSack10 = 300;
	public static int PriceOfTP20 = 75;
	public static int PriceOfTP40 = 350;

	public static int PricePlayOn = 50;
	public static int PlayOnMoves = 5;

	public static int[][] boosterBuying = new int[][]{
		new int[]{1, 150, 2, 250, 3, 350},
		new int[]{1, 350, 2, 650, 3, 850},
		new int[]{2, 150, 4, 250, 6, 350},
		new int[]{1, 60, 2, 110, 3, 160},
		new int[]{1, 50, 2, 100, 3, 250},
		new int[]{1, 250, 2, 450, 3, 700}
	};

	/// <summary>
	/// Returns the leaf price of a store item, and 0 for None or any value not listed in the
	/// switch.
	/// </summary>
	public static int GetItemValue(itemType item){
		switch(item){
		case itemType.PlayOn:
			return PricePlayOn;
		case itemType.Sack8:
			return PriceOfSack8;
		case itemType.Sack10:
			return PriceOfSack10;
		case itemType.OpenWorld:
			return PriceOfOpenWorld;
		default:
			return 0;
		}
	}


	public static int ClaimGoldenLevel = 5;
	public static int ClaimGoldenAmount = 100;

	//IMAGE SERVERS AND TABLES
	public static string GameItunesUrl = "https://itunes.apple.com/us/app/seeds1.0/idYOUR_APPLE_APP_ID";
	public static string GameUrl = "http://www.prirotec.example";
	/// <summary>
	/// Built from GameUrl on each read, so changing GameUrl at runtime also moves the image and
	/// video paths.
	/// </summary>
	public static string GameImageUrl{
		get{
			return GameUrl+"/imagesShare/";
		}
	}
	public static string GameVideoUrl{
		get{
			return GameUrl+"/videos/";
		}
	}
	
	public static string GameImgUrl = "http://prirotec.example/garden?";
	public static string GamePrizeImage = "daily-prize-box";
	public static string GameImageExtension = ".jpg";
	public static string GameVideoExtension = ".mp4";

	public static string GameImageNewSeedsFileName = "newseeds";
	public static string GameNewSeedsUrl{
		get{
			// The integer overload of Random.Range excludes its upper bound, so animalIndex is 1,
			// 2 or 3 and the file is newseeds1, newseeds2 or newseeds3 with the image extension.
			int animalIndex = UnityEngine.Random.Range(1,4);
			return GameImageUrl+GameImageNewSeedsFileName+animalIndex+GameImageExtension;
		}
	}
	/// <summary>
	/// Combines the lowercased world name of the current level with that level's plant id; for
	/// level 15 this reads worldList[1] and levelToPlant[14], giving
	/// "&lt;world&gt;_&lt;plantId&gt;.jpg" under the image folder.
	/// </summary>
	public static string GamePlantUrl{
		get{
			int worldID = ((currentLevel-1)/13)+1;
			string worldName = PlantModels.worldList[worldID-1];
			int plantID = PlantModels.levelToPlant[currentLevel-1];
			return GameImageUrl+worldName.ToLower()+"_"+plantID+GameImageExtension;
		}
	}
	/// <summary>
	/// The returned path is always the same fixed prize-box image under GameImageUrl, whatever the
	/// current level.
	/// </summary>
	public static string GamePrizeUrl{
		get{
			int worldID = ((currentLevel-1)/13)+1;
			string worldName = PlantModels.worldList[worldID-1];
			int plantID = PlantModels.levelToPlant[currentLevel-1];
			return GameImageUrl+GamePrizeImage+GameImageExtension;
		}
	}

	/// <summary>
	/// Returns one image per world, named by the lowercased world name, so every level in a
	/// 13-level block shares the same garden picture.
	/// </summary>
	public static string GameGardenUrl{
		get{
			int worldID = ((currentLevel-1)/13)+1;
			string worldName = PlantModels.worldList[worldID-1];
			return GameImageUrl+worldName.ToLower()+GameImageExtension;
		}
	}

	//Times
	public static float noMoreMoveResetTime = 2f;

	public static float suggestionTimer = 5f;
	
	//Rush mode animations
	public static float boxTime = 0.7f;
	public static float rushTime = 1.3f;
	public static float plantExitTime = 1.3f;
	
	//Board Animations
	public static float finalAnimTime = 3.4f;
	public static float finalFailAnimTime = 4f;
	public static float finalNoMoreMovesAnimTime = 1f;
	public static float playerTime = 1.5f;
	public static float commetAnimTime = 0.917f;

	public static float lineEffectSpeed = 0.05f;
	public static float lineHitDelay = 0.65f;

	public static float suspentionTime = 0.5f;
	public static float movesIncrementDelay = 0.15f;


	public static float multicolorTimer = 0.625f;


	public static float gravityDropSpeed = 0.125f;
	public static float gravityDelayTime;
	public static float gemSwitchSpeed = 0.13f;

	public static float appearModeDelay = 0.2f;
	public static float appearModeSpeed = 0.26666668f;

	public static float timeToBonusHighlight = 4f;

	public static float timeToSugestion = 4f;

	public static float glossyEffectTime = 1f;

	//Flying Score
	public static float flyingProductsTakeOffTime = 0.1f;
	public static float flyingProductsScale = 1.5f;
	public static float flyingProductsSpeed = 2f;
	public static float flyingProductsDestroyTime = 3f;

	public static float flyingPointsSpeed = 1.2f;
	public static float flyingPointsDelay = 0.2f;
	public static float flyingPointsDisolve = 0.8f;
	public static float flyingPointsOffsetForPlant = 0.5f;
	public static float flyingPointsForPlantDestroyTime = 0.2f;

	public static float flyingProductTextSpeed = 1.6f;
	public static float flyingProductTextDisolve = 1.6f;
	public static float flyingProductTextOffset = 1f;

	public static int flyingPoinsForProductsFont = 28;
	public static int flyingPointsFont = 14;
	public static int flyingPoinsForBonusFont = 18;

	/// <summary>
	/// Colors for flying score numbers, indexed by stone id; entries 0 to 5 are the tinted stones
	/// and the last three are white.
	/// </summary>
	public static class scoreColors{
		public static Color defaultColor = RGBToColor(252,238,162);
		public static Color[] stoneColors = new Color[]{
			RGBToColor(239,66,17),	//red 
			RGBToColor(33,148,203),	//blue
			RGBToColor(188,136,59),	//brown
			RGBToColor(241,209,0),	//yellow
			RGBToColor(226,204,178),	//cream
			RGBToColor(91,168,123),	//green
			RGBToColor(255,255,255),
			RGBToColor(255,255,255),
			RGBToColor(255,255,255)
		};

		/// <summary>
		/// Any id from 0 to 8 returns its table color and logs the id; negative or larger ids fall
		/// back to defaultColor instead of throwing.
		/// </summary>
		public static Color GetColor(int stoneId){
			if(stoneId >=0 && stoneId < stoneColors.Length){
				Debug.Log("Stone Color Id "+stoneId);
				return stoneColors[stoneId];
			}
			return defaultColor;
		}
		/// <summary>
		/// Converts 0–255 channel values to Unity's 0–1 floats, for example 252 becomes about
		/// 0.988; alpha keeps the constructor's default.
		/// </summary>
		private static Color RGBToColor(int R,int G,int B){
			return new Color(R/255f,G/255f,B/255f);
		}
	}

	//Push Notifications
	public static int newSeedTime = 1800;
	public static int zeroSeedTime = 900;
	public static int newPrizeTime = 86400;
	public static int newWorldTime = 86400;
	public static int missYouTime = 432000;
	public static int seedShareTime = 7200;

	public static class scoreRate{
		public static int scorePass	= 5;
		public static int firstBranch	= 30;
		public static int newBranch	= 10;
		public static int newBonus	= 30;
		public static int activateBonus	= 60;
		public static int finishLevel1Star	= 500;
		public static int finishLevel2Star	= 1500;
		public static int finishLevel3Star	= 3000;
		public static int bonusOnBonus		= 50;
		public static int rushPerMove		= 50;
	}
	//ADS and test groups
	public static string AppsFlyerDevId = "YOUR_APPSFLYER_DEV_KEY";
	/// <summary>
	/// Cache of the persisted counter; the AdsCounter property reloads it from PlayerPrefs on every
	/// read, so assigning this field directly is not persisted.
	/// </summary>
	public static int adsCounter;
	static string adsCounterKey = "adsCounter";
	/// <summary>
	/// An interstitial is due on every fourth counted call: IncAdsCounter returns true when the
	/// counter reaches 4, 8, 12 and so on.
	/// </summary>
	static int playsToShow = 4;
	public static bool enableABTest = true;
	/// <summary>
	/// Each percentage is the chance, out of 100, of taking the first letter of its pair (A, C or
	/// F) when a new test key is created.
	/// </summary>
	public static int Group1Percentage = 50;
	public static int Group2Percentage = 50;
	public static int Group3Percentage = 50;
	public static string abTest = "A";
	static string testABKey = "testAB";
	public enum AdsPosition{
		None=0,
		AtStartScreen=1,
		AfterPlayButton=2,
		AfterAnEvent=3
	}
	public static bool levelMapAnimationOnly = false;
	public static bool demoMode = false;
	public static string currentScreen = "Menu";
	public static string startScene 			= "Startup";
	public static string levelmapScene 		= "LevelMap";
	public static string gameplayScene 		= "LevelGameplay";

	public static bool gameEnd = false;

	public static int currentLevel = 0;
	public static Guide guide;
	public static GuideBoosters guideBoosters;
	public static AmyControl amy;
	public static bool BoardOverAmy = false;
	public static QuitGame quitGame;
	public static RateUs rateUs;
	public static int amyNoMovesMessages = 0;

	public static AudioPlayer audioPlayer;
	public static SelectShopType internalStore;

	//External Store
	public static Color fontStrengthColor = new Color(251f/255f,223f/255f,4f/255f);
	public static Color fontColor = new Color(252/255f,208/255f,102/255f);
	public static Color outlineColor = Color.black;
	public static Vector2 outlineDistance = 1*Vector2.one;

	public static int DailyPrizeLevel = 67;

	public static int keyLevel = 10;

	public static bool EnableTestMenu = false;
	public static bool OpenAllWorlds = false;
	public static bool ForceAllPlants = false;
	public static int ForcePlantsLevel = 1;
	public static int OpenWorldsUntil = 0;
	public static int ForcePlantsUntil = 0;

	public static bool ilegitMoveExplosion = false;

	public static InApp shop;
	public static FacebookAPI facebook;
	public static AppsFlyerInterface appsflyer;
	public static AppsFlyerTrackerCallbacks appsflyerCallbacks;
	public static bool fakeInAppPurchase = false;
	public static ShowThanks thanksMessage;
	public static ShopSelector shopSelector;

	/// <summary>
	/// True for players in test group A, whose three-letter key contains "A".
	/// </summary>
	public static bool directlyToNextLevel{
		get{return IsGroup("A");}
	}

	public static bool GameMessage = false;

	public static int GameMessageCount = 3;//for today


	#endregion
	#region Current Level Parameters

	public static int totalLevels = 1;
	public static bool levelCompleted = false;
	public static bool ordersCompleted = false;
	public static int levelQuality = 0;
	public static string currentCode = "none"; //This is to prepare the data to be saved; 
	public static string code = string.Empty;

	/// <summary>
	/// Chooses the level map file by test group and, as a side effect, resets the tutorial guide
	/// levels: group C starts guides on level 2 with levelmap1, and every other key starts on level
	/// 1 with levelmap2.
	/// </summary>
	public static string levelFileToLoad
	{
		get{
			if(IsGroup("C"))
			{
				levelToShowGuide = new int[2]{2,5};
				levelThatShowEntryAndExit = 2;
				return "levelmap1";
			} 
			else
			{
				levelToShowGuide = new int[2]{1,5};
				levelThatShowEntryAndExit = 1;
				return "levelmap2";
			}
		}
	}

	public static bool levelQualityIncreased = false;
	public static bool disableMapDrag = false;
	public static bool disableMenuOpen = false;
	public static bool replanted = false;

	/// <summary>
	/// Group F returns before the counter moves, so those players never count or see ads. For
	/// everyone else every call counts, but an interstitial is shown only when the counter hits a
	/// multiple of playsToShow and the position is AfterPlayButton.
	/// </summary>
	public static void showAds(AdsPosition id)
	{
		if(IsGroup("F")) return;
		if(IncAdsCounter()){
			if(id ==AdsPosition.AfterPlayButton){
				Debug.Log("ShowAd");
				Chartboost.showInterstitial(CBLocation.LevelStart);
			}
		}
	}

	/// <summary>
	/// The getter reads the stored value, or writes and saves 0 when the key is absent. The setter
	/// stores and saves at once, so the count survives restarts.
	/// </summary>
	public static int AdsCounter{
		get{
			if(PlayerPrefs.HasKey(adsCounterKey))
				adsCounter = PlayerPrefs.GetInt(adsCounterKey);
			else{
				adsCounter = 0;
				PlayerPrefs.SetInt(adsCounterKey, adsCounter);
				PlayerPrefs.Save();
			}			
			return adsCounter;
		}
		set{
			adsCounter = value;
			PlayerPrefs.SetInt(adsCounterKey, adsCounter);
			PlayerPrefs.Save();
		}
	}

	public static bool IncAdsCounter() 
	{
		// The increment reads through the getter and writes through the setter, which saves; the
		// check then reads PlayerPrefs again. A stored 3 becomes 4 and 4 % 4 == 0 returns true.
		AdsCounter++;
		return (AdsCounter%playsToShow) == 0;
	}

	/// <summary>
	/// With the test enabled, a group is a letter in the stored key, such as "ACG". With it
	/// disabled, the key argument is ignored and the result is true only when the stored key has
	/// none of B, D or G, so "ACF" passes for any group.
	/// </summary>
	public static bool IsGroup(string key){
		string value = ABTest;
		if(enableABTest)
			return value.Contains(key);
		else
			return !value.Contains("B")&&!value.Contains("D")&&!value.Contains("G");
	}

	/// <summary>
	/// Each read goes through InitABTestKey, which reads PlayerPrefs and may create and save a new
	/// key.
	/// </summary>
	public static string ABTest{
		get{
			return InitABTestKey();
		}
	}

	/// <summary>
	/// A stored key of any length other than three is replaced with a freshly rolled key, so a
	/// corrupt or old value re-assigns the player to new groups.
	/// </summary>
	public static string InitABTestKey(){
		if(PlayerPrefs.HasKey(testABKey))
		{
			abTest = PlayerPrefs.GetString(testABKey);
			if(abTest.Length!=3)CreateNewABTestKey();			
		}
		else CreateNewABTestKey();
		return abTest;
	}
	
	public static void CreateNewABTestKey(){
		// Random.Range(1,101) returns 1 to 100, so with a percentage of 50 a roll of 1 to 50 picks
		// the first letter of the pair; the three rolls are independent.
		string abt = (UnityEngine.Random.Range(1,101) <= Group1Percentage)?"A":"B";
		string cdt = (UnityEngine.Random.Range(1,101) <= Group2Percentage)?"C":"D";
		string fgt = (UnityEngine.Random.Range(1,101) <= Group3Percentage)?"F":"G";
		abTest = abt+cdt+fgt;
		PlayerPrefs.SetString(testABKey,abTest);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Each analytics target is called only if its object is set, so tracking before those objects
	/// exist does nothing; the label is the enum member's name.
	/// </summary>
	public static void trackLevelInfo(EventType eventLabel, string description = ""){
		if(facebook!=null) facebook.ReportGameEvent(eventLabel.ToString(), currentLevel, description);
		if(appsflyer!=null) appsflyer.ReportGameEvent(eventLabel.ToString(), currentLevel, description);
	}
	/// <summary>
	/// Sends the move limit, moves used and invalid-move count of the finished level under the
	/// TotalNoMovesPerLevel label, to the facebook object only. It reads JMFUtils.gm, so it must
	/// run while a gameplay board exists.
	/// </summary>
	public static void trackLevelMoves(string Levelresult){
		Dictionary<string,object> details = new Dictionary<string, object>();
		details.Add("LevelResult", Levelresult);
		details.Add("LevelMoves", MovesLimit);
		details.Add("PlayerMoves", Moves);
		details.Add("PlayerNoMoves", JMFUtils.gm.NumberOfInvalidMoves);
		if(facebook!=null) facebook.ReportGameEvent(EventType.TotalNoMovesPerLevel.ToString(), currentLevel, details);
	}
	public static void trackLevelInfo(string eventLabel, string description = ""){
		if(facebook!=null) facebook.ReportGameEvent(eventLabel, currentLevel, description);
		if(appsflyer!=null) appsflyer.ReportGameEvent(eventLabel, currentLevel, description);
	}
	/// <summary>
	/// The facebook call gets the raw object dictionary. The appsflyer call gets a string copy with
	/// an extra "Amount" entry, so callers must not pass their own "Amount" key, since
	/// Dictionary.Add throws on a duplicate.
	/// </summary>
	public static void trackLevelInfo(EventType eventLabel, Dictionary<string, object> gameEventParameters, int amount = 0){
		if(facebook!=null) facebook.ReportGameEvent(eventLabel.ToString(), amount, gameEventParameters);
		if(appsflyer!=null) {
			Dictionary<string, string> stringParameters = new Dictionary<string, string>();
			foreach (KeyValuePair<string,object> par in gameEventParameters) {
				stringParameters.Add(par.Key,par.Value.ToString());
			}
			stringParameters.Add("Amount",amount.ToString());
			appsflyer.ReportGameEvent(eventLabel.ToString(), stringParameters);
		}

	}
	/// <summary>
	/// Works like the enum overload but takes a free-form label, with the same restriction on an
	/// "Amount" key.
	/// </summary>
	public static void trackLevelInfo(string eventLabel, Dictionary<string, object> gameEventParameters, int amount = 0){
		if(facebook!=null) facebook.ReportGameEvent(eventLabel, amount, gameEventParameters);
		if(appsflyer!=null) {
			Dictionary<string, string> stringParameters = new Dictionary<string, string>();
			foreach (KeyValuePair<string,object> par in gameEventParameters) {
				stringParameters.Add(par.Key,par.Value.ToString());
			}
			stringParameters.Add("Amount",amount.ToString());
			appsflyer.ReportGameEvent(eventLabel.ToString(), stringParameters);
		}
	}
	/// <summary>
	/// Reports a gold amount tagged with the current level as a string. The appsflyer copy also
	/// carries the amount as a string parameter, because that call takes no separate amount
	/// argument.
	/// </summary>
	public static void trackGameGold(EventType eventLabel, int amount){
		if(facebook!=null) {
			Dictionary<string, object> gameEventParameters= new Dictionary<string, object>();
			gameEventParameters.Add("Level",currentLevel.ToString());
			facebook.ReportGameEvent(eventLabel.ToString(), amount, gameEventParameters);
		}
		if(appsflyer!=null){
			Dictionary<string, string> gameEventParameters= new Dictionary<string, string>();
			gameEventParameters.Add("Level",currentLevel.ToString());
			gameEventParameters.Add("Amount",amount.ToString());
			appsflyer.ReportGameEvent(eventLabel.ToString(), gameEventParameters);
		}
	}
	public static void trackGameInfo(EventType eventLabel, int amount, string description = ""){
		if(facebook!=null) facebook.ReportGameEvent(eventLabel.ToString(), amount, description);
		if(appsflyer!=null) appsflyer.ReportGameEvent(eventLabel.ToString(), amount, description);
	}
	public static void trackGameInfo(string eventLabel, int amount, string description = ""){
		if(facebook!=null) facebook.ReportGameEvent(eventLabel, amount, description);
		if(appsflyer!=null) appsflyer.ReportGameEvent(eventLabel, amount, description);
	}
	/// <summary>
	/// Forwards one purchase, with its price, currency and product id, to each analytics object
	/// that is set.
	/// </summary>
	public static void trackPurchaseInfo(float productPrice, string productCurrency, string productIdentifier){
		if(facebook!=null) facebook.ReportBuyEvent(productPrice, productCurrency, productIdentifier);
		if(appsflyer!=null) appsflyer.ReportBuyEvent(productPrice, productCurrency, productIdentifier);
	}

	/// <summary>
	/// Picks the scene set by device mode. With IsIphone returning true as shown, the PT/AD scene
	/// names are always selected.
	/// </summary>
	public static void UpdateSceneNames(){
		isIphoneMode = IsIphone();
		if(isIphoneMode){
			startScene 		= "StartupPT";
			levelmapScene 	= "LevelMapAD";
			gameplayScene 	= "LevelGameplayPT";
		}else{
			startScene 		= "Startup";
			levelmapScene 	= "LevelMap";
			gameplayScene 	= "LevelGameplay";
		}
	}

	/// <summary>
	/// Opens the rate prompt on every sixth level (6, 12, 18…) when the level earned at least one
	/// star; rateUs must be assigned before this runs.
	/// </summary>
	public static void CheckRateUsShow(){
		if(enableRateUs && currentLevel%levelsToShowRateUs==0 && levelQuality>0)
			rateUs.Open();
	}

	/// <summary>
	/// Event labels are sent as the member names through ToString, so renaming a member changes the
	/// label seen in analytics.
	/// </summary>
	public enum EventType{
		BoughtGolden				= 0,
		ExpendGolden				= 1,
		ExpendMoney					= 2,
		PlayOn						= 3,
		QuitGame					= 4,
		QuitButtonGamePlayMenu		= 5,
		GetMoreSeedsSCREEN			= 6,
		GetFreeSeedsButton			= 7,
		FillMySackButton			= 8,
		EndlessSeeds				= 9,
		TP1							= 10,
		TP2							= 11,
		StartLevel					= 12,
		SuccessLevel				= 13,
		FailLevelNoMoreMoves		= 14,
		FailLevelYourPlantIsTooWeek	= 15,
		FailLevelNoCollectAlProduct	= 16,
		StartScreen					= 17,
		LevelMapScreen				= 18,
		BonusCreation				= 19,
		BonusActivation				= 20,
		TotalNoMovesPerLevel		= 21,
		LostSeed					= 22,
		OpenWorld					= 23,
		BuyBooster					= 24,
		ClaimFreeGolden				= 25,
		Buy8SeedsSack				= 26,
		Buy10SeedsSack				= 27,
		GL10						= 28,
		GL50						= 29,
		GL100						= 30,
		GL200						= 31,
		GL500						= 32,
		GL1000						= 33,
		GL5000						= 34,
		Reload						= 35
	}
	#endregion

	#region orders mechanics

	/// <summary>
	/// Order counters for the current level. CollectAllOrders compares each Count against its
	/// Order, and an order of 0 is always met.
	/// </summary>
	public static bool failOrders = false;

	public static int mineralsOrder = 0;
	public static int watersOrder = 0;
	public static int fertilizersOrder = 0;
	public static int mineralsCount = 0;
	public static int watersCount = 0;
	public static int fertilizersCount = 0;
	public static GameObject waterTarget;
	public static GameObject fertilizersTarget;
	public static GameObject mineralsTarget;
	public static LevelType currentLevelType = LevelType.normal;
	public static bool useOrders = false;
	public static bool useProducts = false;
	public static int maxAtBoard = 1; //used to load the amount of products at board at the same time
	public static int movesToFirstShow = 1; //The moves in which the first products appear
	public static int movesToApear = 1; //How many moves are necessary to more products apear at the board, This value is decreased each time a new product is created.
	public static OrderType orderType = OrderType.closeToPlant;
	public static LevelType levelType = LevelType.normal;
	public static int productsPerApear = 1; //How many products appear each time
	public static int maxProductSpaces = 1; //This correspond to the space on the bonuses piece queue.
	public static int seedsCounter = 4;

	public static bool procesingOrders = false;
	public static int numberOfActiveProducts = 0;
	
	public enum OrderType{
		free=0,
		noborders=1,
		closeToPlant=2
	};
	public enum LevelType{
		normal=0,
		product=1,
		order=2
	}

	#endregion
	#region Game Parameters
	
	//Editor Mode
	public static bool usingEditor = false;
	public static bool blockPieceMovement = false;

	//Prefabs
	public static GameObject removesEffect;
	public static GameObject flyingNumberEffect;
	public static Font numberFont;
	
	//Bonus Specific
	public static bool ABonusIsGrowing;
	
	//ScorePopups
	public static bool useExplosions = false;
	
	public static bool loadCreate = true;
	
	public static int pieceSelected = -1;
	
	//Startup
	public static GameStartWindow startWindow;

	//Orientation
	public static bool lockOrientation = true;
	public static bool fixedOrientation = false;

	public static bool forceLandscape = false;
	public static DeviceOrientation deviceOrientation = DeviceOrientation.Portrait;
	public static bool isIphoneMode = true;
	public static float ratio = 1f;
	public static float iPhoneRatio   = 1.7777778f;
	public static float iPadRatio = 1.3333334f;

	#endregion
	#region In-Game Variables

	/// <summary>
	/// UI refresh callbacks receive the new value as a string. Init() clears most of them, so
	/// listeners must subscribe after Init has run.
	/// </summary>
	public delegate void onUIEvent(string value);
	public static onUIEvent onGoldChange;
	public static onUIEvent onScoreChange;
	public static onUIEvent onMovesChange;
	public static onUIEvent onMovesLimitChange;
	public static onUIEvent onStrengthChange;
	public static onUIEvent onRequiredChange;
	public static onUIEvent onPowerChange;

	/// <summary>
	/// Backing values for the gameplay properties below. Init(...) writes them directly, so no
	/// change events fire during setup.
	/// </summary>
	private static int gold;
	private static int score;
	private static int moves;
	private static int movesLimit;
	private static int strength;
	private static int bonusstrength;
	private static int required;
	private static float power;
	private static int stones;

	/// <summary>
	/// Power thresholds for one, two and three stars, used by both GetStarValue and the Power
	/// setter.
	/// </summary>
	public static int fewMoves = 5;
	public static float requiredStage1 = 1.000f;
	public static float requiredStage2 = 2.000f;
	public static float requiredStage3 = 2.700f;
	public static float requiredStageFullbar = 3.030f;
	public static int movesToStrength = 2;

	public static int FullSackOfSeeds = 0;
	public static int TheBridgeIsOpen = 1;
	public static int GnomeNews1 = 2;
	public static int GnomeNews2 = 3;

	private static string promisseKey = "promisses";
	/// <summary>
	/// Cached count of remaining promises; the Promisses property refreshes it from PlayerPrefs and
	/// clamps writes to 0..initialPromisses.
	/// </summary>
	private static int promisses = 3;

	/// <summary>
	/// Ids passed to notificationState are 1-based and index this array with id-1, so only ids 1 to
	/// 3 are valid.
	/// </summary>
	private static string[] notificationsKey = new string[]{"Sack", "Bridge", "News"};

	/// <summary>
	/// Returns the saved on/off switch for a notification kind. A missing key is stored as 1 and
	/// reported as enabled, so every kind starts switched on.
	/// </summary>
	public static bool notificationState(int id){
		bool state = true;
		if(PlayerPrefs.HasKey(notificationsKey[id-1]))
		{
			state = PlayerPrefs.GetInt(notificationsKey[id-1])>0;
		}
		else{
			PlayerPrefs.SetInt(notificationsKey[id-1],1);
			PlayerPrefs.Save();
		}
		return state;
	}

	/// <summary>
	/// Stores and saves the switch as 1 or 0, matching the &gt;0 test in the getter.
	/// </summary>
	public static void notificationState(int id, bool state){
		PlayerPrefs.SetInt(notificationsKey[id-1],state?1:0);
		PlayerPrefs.Save();
	}
	
	private static string enableMusicKey = "Music";
	private static string enableSoundKey = "Sound";
	public static bool _enableMusic = true;
	public static bool _enableSoundFX = true;
	
	public static bool enableSoundFX{
		// A missing key is filled from the current backing value, which defaults to true, so the
		// first read turns sound on and persists that choice.
		get{
			if(PlayerPrefs.HasKey(enableSoundKey))
			{
				_enableSoundFX = PlayerPrefs.GetInt(enableSoundKey)>0;
			}
			else{
				PlayerPrefs.SetInt(enableSoundKey,_enableSoundFX?1:0);
				PlayerPrefs.Save();
			}
			return _enableSoundFX;
		}
		set{
			_enableSoundFX = value;
			PlayerPrefs.SetInt(enableSoundKey,_enableSoundFX?1:0);
			PlayerPrefs.Save();
		}
	}
	
	//Music Sounds
	public static bool enableMusic{
		// Follows the same pattern as the sound switch: the first read saves the backing value
		// (true) and later reads take the stored value.
		get{
			if(PlayerPrefs.HasKey(enableMusicKey))
			{
				_enableMusic = PlayerPrefs.GetInt(enableMusicKey)>0;
			}
			else{
				PlayerPrefs.SetInt(enableMusicKey,_enableMusic?1:0);
				PlayerPrefs.Save();
			}
			return _enableMusic;
		}
		set{
			_enableMusic = value;
			PlayerPrefs.SetInt(enableMusicKey,_enableMusic?1:0);
			PlayerPrefs.Save();
		}
	}
	
	//Booster Guide
	public static string[] boosterGuideUsage;
	private static string boosterGuideUsageKey = "BoosterGuide";

	/// <summary>
	/// Marks one booster guide as used and saves the whole list through the setter. The array must
	/// already be loaded by a read of BoosterGuideUsage, and i must be below
	/// boosterGuideLevels.Length.
	/// </summary>
	public static void SetBoosterGuideUsage(int i)
	{
		boosterGuideUsage[i] = "Y";
		BoosterGuideUsage = boosterGuideUsage;
	}

	/// <summary>
	/// Flags are saved as a comma-joined string of "Y" or "N", one per booster guide level; with
	/// three levels the first read stores "N,N,N".
	/// </summary>
	public static string[] BoosterGuideUsage{
		get{
			if(PlayerPrefs.HasKey(boosterGuideUsageKey))
			{
				string stored = PlayerPrefs.GetString(boosterGuideUsageKey);
				boosterGuideUsage = stored.Split(new char[]{','});
			}
			else{
				boosterGuideUsage = new string[boosterGuideLevels.Length];
				for(int i=0;i<boosterGuideUsage.Length;i++)
					boosterGuideUsage[i] = "N";
				string joined = string.Join(",",boosterGuideUsage);
				PlayerPrefs.SetString(boosterGuideUsageKey,joined);
				PlayerPrefs.Save();
			}
			return boosterGuideUsage;
		}
		set{
			boosterGuideUsage = value;
			string joined = string.Join(",",boosterGuideUsage);
			PlayerPrefs.SetString(boosterGuideUsageKey,joined);
			PlayerPrefs.Save();
		}
	}
	
	//Notifications
	public static void Notify(notificationType type, DateTime when)
	{
		// Schedules a notification only if the player left its switch on. MissYou and GnomeHelp
		// both check switch 3, so one setting controls both.
		switch(type){
		case notificationType.FullSack:
			if(notificationState(1))
				ScheduleNotification(notifications[0],when);
			break;
		case notificationType.OpenBridge:
			if(notificationState(2))
				ScheduleNotification(notifications[1],when);
			break;
		case notificationType.MissYou:
			if(notificationState(3))
				ScheduleNotification(notifications[2],when);
			break;
		case notificationType.GnomeHelp:
			if(notificationState(3))
				ScheduleNotification(notifications[3],when);
			break;
		}
		
	}

	public static void StartMissNotification(){
	}

	public static void CancelNotification2(notificationType type){
	}		
		
	public static void CancelNotification(notificationType type) {
	}
	
	public static void ScheduleNotification(string message, DateTime when){
	}
	
	public static void CancelAllNotifications(){
	}
	
	
	public enum notificationType{
		FullSack	= 0,
		OpenBridge	= 1,
		MissYou		= 2,
		GnomeHelp	= 3
	}
	
	//Orientation
	public static bool IsLandScape{
		// Fixed to portrait here, so ShowBoosterPiece always uses its portrait branch.
		get{
			return false;
		}
	}
	public static bool OrientationChanged{
		get {			
			return false;
		}
	}

	/// <summary>
	/// Returns true unconditionally, which makes UpdateSceneNames pick the PT/AD scene set.
	/// </summary>
	public static bool IsIphone(){
		return true;
	}

	/// <summary>
	/// On first read it stores and returns initialPromisses (3). Writes are clamped, so setting 5
	/// stores 3 and setting -1 stores 0.
	/// </summary>
	public static int Promisses{
		
		get{
			if(PlayerPrefs.HasKey(promisseKey))
			{
				promisses = PlayerPrefs.GetInt(promisseKey);
			}
			else {
				promisses = initialPromisses;
				PlayerPrefs.SetInt(promisseKey,initialPromisses);
				PlayerPrefs.Save();	
			}
			return promisses; 
		}
		
		set{
			promisses = Mathf.Clamp(value, 0, initialPromisses);
			PlayerPrefs.SetInt (promisseKey, promisses);
			PlayerPrefs.Save ();
		}
	}
	

	
	/// <summary>
	/// Scans the current board column by column and stops at the first locked panel. It reads
	/// JMFUtils.gm, so it only works while a gameplay board is loaded.
	/// </summary>
	public static bool isThereLockedStones(){
		bool answer = false;
		for(int i=0;i<JMFUtils.gm.boardWidth;i++)
			for(int j=0;j<JMFUtils.gm.boardHeight;j++){
				BoardPosition p = new BoardPosition(i,j);
				if(JMFUtils.gm.iBoard(p).panel.pnd.isLocked){
					answer = true;
					return answer;
				}
				
			}
		return answer;
	}
	
	#region Booster Movement
	public static GameObject boosterPiece;	
	public static MoveAnim boosterPieceMovement;
	
	/// <summary>
	/// Creates a sprite object for the active booster, scaled 4× and rotated by angle, and places
	/// it below the board in portrait or to its left in landscape. It then adds a glow child behind
	/// it. imageBounds is taken before scaling, as one eighth of the sprite's unscaled size.
	/// </summary>
	public static void ShowBoosterPiece(Sprite activeBoosterImage, float angle = 0){
		boosterPiece = new GameObject();
		SpriteRenderer s = boosterPiece.AddComponent<SpriteRenderer>();
		s.sprite = activeBoosterImage;
		s.sortingOrder = 3;
		imageBounds = 0.125f*s.bounds.size;
		boosterPiece.transform.localScale = 4*Vector3.one;
		boosterPiece.transform.Rotate(0,0,angle);
		Vector3 pos = Vector3.zero;
		if(IsLandScape){
			pos.x = -6*JMFUtils.gm.size;
			pos.y = 1*JMFUtils.gm.size;
		}else{
			// Vertical placement is measured in board cells (-5 cells), then shifted by the
			// board's base position and current height so the piece follows the scrolled board.
			pos.y = -5*JMFUtils.gm.size;
		}
		pos.z = -3;
		pos.y+= JMFUtils.gm.BasePosition + JMFUtils.gm.CurrentHeight;
		boosterPiece.transform.position = pos;
		
		GameObject glow = (GameObject) MonoBehaviour.Instantiate(guideBoosters.glowAnimation,pos,Quaternion.identity);
		glow.transform.parent = boosterPiece.transform;
		// Local z of 2 puts the glow behind the piece, which sits at z -3.
		glow.transform.localPosition = new Vector3(0,0,2);
		glow.transform.localScale = 4*Vector3.one;
	}
	
	public static void HideBoosterPiece(){
		if(boosterPiece!=null)
			GameObject.Destroy(boosterPiece);
	}
	/// <summary>
	/// True only while a piece exists, has a MoveAnim attached, and has not reached its target yet.
	/// </summary>
	public static bool BoosterPieceMoving{
		get{
			return boosterPiece!=null && boosterPieceMovement!=null && !boosterPieceMovement.isAtTarget;
		}
	}
	public static Vector3 imageBounds;
	/// <summary>
	/// ShowBoosterPiece must run first, because this adds its animation to boosterPiece. The target
	/// is offset by imageBounds, and the piece shrinks to scale 2 while turning to -45°. A negative
	/// destroyTime leaves it alive; otherwise it is destroyed time+destroyTime seconds after the
	/// call.
	/// </summary>
	public static void MoveBoosterPiece(Vector3 pos, float time, float destroyTime){
		boosterPieceMovement = boosterPiece.AddComponent<MoveAnim>();
		boosterPieceMovement.Init(pos+imageBounds,time);
		boosterPieceMovement.TargetRotation = new Vector3(0,0,-45);
		boosterPieceMovement.TargetScale = 2*Vector3.one;
		if(destroyTime>=0)
			GameObject.Destroy(boosterPiece,time+destroyTime);
	}
	#endregion
	public static BoosterType activeBooster = BoosterType.none;
	
	#region Board Gameplay
	public static BoardPosition activeRackPiece = new BoardPosition(-1,-1);
	/// <summary>
	/// Reads or sets a booster count, returning -1 when the booster is unavailable. The default
	/// value -1 means read only, while 0 or more overwrites the count before it is returned. The
	/// blacklist is checked first, so a blacklisted level reports -1 even for a set.
	/// </summary>
	public static int Booster(BoosterType boosterType, int value = -1)
	{
		foreach (BlackList blacklist in BoostersBlackList.list) {
			if(boosterType == blacklist.boosterType){
				foreach (int levelBlack in blacklist.LevelsToAvoid) {
					if( currentLevel == levelBlack)
						return -1;
				}
			}
		}

		switch(boosterType){				
		// A key is offered only when the level has one, the board has a locked stone, and the
		// level is at least keyLevel (10). Any failing check returns -1 without storing the value.
		case BoosterType.Keys:
			if(!hasKeyInLevel)				return -1;
			if(!isThereLockedStones())		return -1;
			if(currentLevel < keyLevel)		return -1;
			if(value >=0)					Boosters.Keys = value;
			return Boosters.Keys;
		case BoosterType.Pickaxe:
			if(value >=0)					Boosters.Pick = value;
			return Boosters.Pick;
		case BoosterType.Rack:
			if(value >=0)					Boosters.Rake = value;
			return Boosters.Rake;
		// The orders box is unavailable on levels that use neither orders nor products.
		case BoosterType.OrdersBox:
			if (!useOrders && !useProducts)	return -1;
			if(value >=0)					Boosters.OrderBox = value;
			return Boosters.OrderBox;
		case BoosterType.Extra3Moves:
			if(value >=0)					Boosters.More3 = value;
			return Boosters.More3;
		case BoosterType.Extra5Moves:
			if(value >=0)					Boosters.More5 = value;
			return Boosters.More5;
		case BoosterType.TrainingProgram:
			if(value >=0)					TrainingProgram = value;
			return TrainingProgram;
		case BoosterType.TrainingProgramAdvanced:
			if(value >= 0)					TrainingProgramAdvanced = value;
			return TrainingProgramAdvanced;
		// Boosters with no case here, such as SackOfStones, read as 0 and ignore the value.
		default:
			return 0;
		}
	}
	/// <summary>
	/// Adds to a count with no blacklist or level checks. A negative value changes nothing, and the
	/// training programs are not handled here, so they return 0.
	/// </summary>
	public static int BoosterAdd(BoosterType boosterType, int value)
	{
		switch(boosterType){				
		case BoosterType.Keys:
			if(value >=0)					Boosters.Keys+= value;
			return Boosters.Keys;
		case BoosterType.Pickaxe:
			if(value >=0)					Boosters.Pick+= value;
			return Boosters.Pick;
		case BoosterType.Rack:
			if(value >=0)					Boosters.Rake+= value;
			return Boosters.Rake;
		case BoosterType.OrdersBox:
			if(value >=0)					Boosters.OrderBox+= value;
			return Boosters.OrderBox;
		case BoosterType.Extra3Moves:
			if(value >=0)					Boosters.More3+= value;
			return Boosters.More3;
		case BoosterType.Extra5Moves:
			if(value >=0)					Boosters.More5+= value;
			return Boosters.More5;
		default:
			return 0;
		}
	}
	/// <summary>
	/// Maps shop ids 1 to 6 to booster types, and any other id to none; BoosterGetId is its
	/// inverse. These ids differ from the enum values, for example Pickaxe is id 1 but enum value
	/// 3.
	/// </summary>
	public static BoosterType BoosterGetType(int boosterId)
	{
		switch(boosterId){
		case 1:
			return BoosterType.Pickaxe;
		case 2:
			return BoosterType.Rack;
		case 3:
			return BoosterType.Keys;
		case 4:
			return BoosterType.Extra3Moves;

		case 5:
			return BoosterType.Extra5Moves;
		case 6:
			return BoosterType.OrdersBox;
		default:
			return BoosterType.none;
		}
	}
	/// <summary>
	/// Returns 0 for types that have no shop id.
	/// </summary>
	public static int BoosterGetId(BoosterType type)
	{
		switch(type){
		case BoosterType.Pickaxe:
			return 1;
		case BoosterType.Rack:
			return 2;
		case BoosterType.Keys:
			return 3;
		case BoosterType.Extra3Moves:
			return 4;
		case BoosterType.Extra5Moves:
			return 5;
		case BoosterType.OrdersBox:
			return 6;
		default:
			return 0;
		}
	}
	
	public enum BoosterType{
		none			= 0,
		SackOfStones	= 1,
		Keys			= 2,
		Pickaxe			= 3,
		Rack			= 4,
		GoldenPassPowder= 5,
		MeduimSackOfSeeds	= 6,
		LargeSackOfSeeds	= 7,
		Extra3Moves			= 8,
		Extra5Moves			= 9,
		TrainingProgram		= 10,
		TrainingProgramAdvanced	= 11,
		OrdersBox		= 12
	}
	#endregion
	
	#region Booster Usage
	private static int initialPromisses = 3;
	public static int Extra3Moves = 2;
	public static int Extra5Moves = 1;
	public static int TrainingProgram = 0;
	public static int TrainingProgramAdvanced = 0;
	#endregion
	#region Board Parameters
	public static bool hasKeyInLevel = false;
	#endregion

	#region Set Names
	/// <summary>
	/// Resets the progress string to totalLevels "X" characters when it is missing or its length
	/// differs, so changing totalLevels wipes stored progress; totalLevels 3 gives "XXX".
	/// </summary>
	public static void SetPlayerPrefs(int totalLevels){
		if(!PlayerPrefs.HasKey("levelComplete") ||
		   PlayerPrefs.HasKey("levelComplete") && PlayerPrefs.GetString("levelComplete").Length!=totalLevels){
			code = string.Empty;
			for(int j=1;j<=totalLevels;j++){
				code += "X";
			}
			PlayerPrefs.SetString("levelComplete",code);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Writes a 130-character progress string with the first maxLevel levels marked "A".
	/// LevelStatus treats a string whose length differs from totalLevels as empty progress.
	/// </summary>
	public static void FakeLevels(int maxLevel){
		code = string.Empty;
		for(int j=1;j<=130;j++){
			code += j<=maxLevel?"A":"X";
		}
		PlayerPrefs.SetString("levelComplete",code);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Returns the first level whose status is 0 (open but not completed), skipping locked levels
	/// (-1). If none is found, it wraps around to level 1.
	/// </summary>
	public static int NextLevel(){
		for(int i = 1; i<=totalLevels;i++){
			if(LevelStatus(i) == 0) return i;
		}
		return 1; //Player completed the game
	}

	/// <summary>
	/// Builds one digit string per world, taking 13 consecutive levels per world. Statuses are
	/// clamped to 0..3, so a locked level (-1) is written as 0; statuses 3, 1, 0, -1 give "3100".
	/// totalLevels must not exceed 13 × numberOfWorlds.
	/// </summary>
	public static string[] LevelStatusMap(){
		string[] codes = new string[Coding.numberOfWorlds];
		for(int i = 0;i<Coding.numberOfWorlds;i++)
		{
			codes[i] = string.Empty;
		}
		for(int i = 0;i<totalLevels;i++)
		{
			int world = i/13;
			int current = Mathf.Clamp(LevelStatus(i+1),0,3);
			codes[world]+= current.ToString();
		}
		return codes;
	}

	/// <summary>
	/// Encodes the current world as "W:&lt;world&gt;:" plus 13 clamped digits; for level 20 this is
	/// world 2, covering levels 14 to 26.
	/// </summary>
	public static string[] LevelStatusWorld(){
		int world = 1+(currentLevel-1)/13;
		string[] codes = new string[1];
		codes[0] = "W";
		codes[0] += ":";
		codes[0] += world.ToString();
		codes[0] += ":";
		int min = 1+13*(world-1);
		int max = 13+13*(world-1);
		for(int i = min;i<=max;i++)
		{
			int current = Mathf.Clamp(LevelStatus(i),0,3);
			codes[0]+= current.ToString();
		}
		return codes;
	}

	/// <summary>
	/// Encodes only the current level, as "P:&lt;level&gt;:&lt;digit&gt;"; for example, "P:5:3" is
	/// level 5 rated excellent.
	/// </summary>
	public static string[] LevelStatusPlant(){
		string[] codes = new string[1];
		codes[0] = "P";
		codes[0] += ":";
		codes[0] += currentLevel.ToString();
		codes[0] += ":";
		int current = Mathf.Clamp(LevelStatus(currentLevel),0,3);
		codes[0]+= current.ToString();

		return codes;
	}

	public static int NextPlayableLevel(){
		for(int i = 1; i<=totalLevels;i++){
			if(LevelStatus(i) == 0) return i;
		}
		return 1; //Player completed the game		
	}

	/// <summary>
	/// Returns -1 for locked, 0 for open, 1 to 3 for C, B or A. Test flags come first:
	/// ForceAllPlants gives every level ForcePlantsLevel, and ForcePlantsUntil = N does the same
	/// for levels up to N and opens level N+1.
	/// </summary>
	public static int LevelStatus(int level){
		if (ForceAllPlants) return ForcePlantsLevel;
		if (ForcePlantsUntil > 0){
			if(ForcePlantsUntil>=level)return ForcePlantsLevel;
			if(ForcePlantsUntil==level-1)return 0;
		}
		//find current state
		if(level <= totalLevels){
			// Reloads the stored string on each call and keeps it in currentCode. A missing or
			// wrong-length string makes every level read as 0.
			currentCode = PlayerPrefs.GetString("levelComplete");
			if(currentCode.Length != totalLevels){
				Debug.Log("WARNING: No player preferences");
				return 0;
			}
		}else return 0;
		int status = 0; // X=0 Current;X=-1 Locked, C=1 Complete, B=2 Better; A=3 Excellent;
		// Level numbers are 1-based while the string is 0-based, so level 3 reads character index
		// 2.
		string pref = currentCode.Substring(level-1,1);
		bool allowToPlay = false;
		// A level with an X is open when the level before it is anything other than X. Level 1 is
		// always open; with "CXX", level 2 returns 0 and level 3 returns -1.
		if(level>1)
			allowToPlay = currentCode.Substring(level-2,1) != "X";//if the previous level is different from X, the current level is available
		if(pref == "X")
			status = allowToPlay?0:(level==1?0:(-1));
		else if(pref == "C")
			status = 1;
		else if(pref == "B")
			status = 2;
		else if(pref == "A")
			status = 3;
		return status;
	}
	
	/// <summary>
	/// Inverse of the LevelStatus decoding: quality 0 to 3 maps to X, C, B, A, and any other value
	/// is stored as X.
	/// </summary>
	public static char LevelQualityInChar(){
		switch(levelQuality){
		case 0:
			return 'X';
		case 1:
			return 'C';
		case 2:
			return 'B';
		case 3:
			return 'A';
		default:
			return 'X';
		}
	}

	#endregion
	#region In-game Variable Handling
	
	/// <summary>
	/// True only when every product count meets its order. All orders default to 0, so a level with
	/// no orders passes immediately.
	/// </summary>
	public static bool CollectAllOrders(){
		bool result;
		result = mineralsCount>=mineralsOrder;
		result = result &&fertilizersCount>=fertilizersOrder;
		result = result &&watersCount>=watersOrder;
		return result;
	}
	
	public enum BoardState{
		none		= 0,
		check		= 1,
		growth		= 2,
		explode		= 3,
		activation	= 4
	}
	
	/// <summary>
	/// These helpers set and test the single shared currentBoardState, so only one phase can be
	/// active at a time.
	/// </summary>
	public static void SetBoardNone(){
		currentBoardState = BoardState.none;
	}
	public static void SetBoardCheck(){
		currentBoardState = BoardState.check;
	}
	public static void SetBoardGrowth(){
		currentBoardState = BoardState.growth;
	}
	public static void SetBoardExplode(){
		currentBoardState = BoardState.explode;
	}
	public static void SetBoardActivation(){
		currentBoardState = BoardState.activation;
	}
	public static bool IsBoardCheck(){
		return currentBoardState == BoardState.check;
	}
	public static bool IsBoardGrowth(){
		return currentBoardState == BoardState.growth;
	}
	public static bool IsBoardExplode(){
		return currentBoardState == BoardState.explode;
	}
	public static bool IsBoardActivation(){
		return currentBoardState == BoardState.activation;
	}
	
	public enum Bonus{
		Stone		= 0,
		Fertilizer	= 1,
		Water		= 2,
		Sun			= 3
	}
	
	public static BoardState currentBoardState = BoardState.none;
	
	public static Sprite glossyFront;
	public static Sprite glossyBack;

	/// <summary>
	/// Clears five UI callbacks. onGoldChange and onMovesLimitChange are kept, so their subscribers
	/// survive a reset.
	/// </summary>
	public static void Init(){
		onScoreChange = null;
		onMovesChange = null;
		onStrengthChange = null;
		onRequiredChange = null;
		onPowerChange = null;
	}
	
	/// <summary>
	/// Sets the level values without firing any change events and resets bonus strength to 0. It
	/// then clears the callbacks, so the UI must refresh itself afterwards; moves limit and stones
	/// are not touched here.
	/// </summary>
	public static void Init(int gd, int sc, int mv, int st, int rq, float pw){
		gold = gd;
		score = sc;
		moves = mv;
		strength = st;
		bonusstrength = 0;
		required = rq;
		power = pw;
		Init();
	}
	
	/// <summary>
	/// Every write raises onGoldChange with the new value as text, even when the value is
	/// unchanged.
	/// </summary>
	public static int Gold 
	{
		get { return gold; }	
		set { 
			gold = value; 
			if(onGoldChange!=null) onGoldChange(gold.ToString());
		}
	}

	public static int Score 
	{
		get { return score; }	
		set { 
			score = value; 
			if(onScoreChange!=null) onScoreChange(score.ToString());
		}
	}

	/// <summary>
	/// Sets moves directly and notifies the UI, bypassing the one-step rule in the Moves setter; it
	/// is used to load a level's starting value.
	/// </summary>
	public static void MovesInit(int initialMoves){
		moves = initialMoves;
		if(onMovesChange!=null) onMovesChange(moves.ToString());
	}
	public static int Moves 
	{
		get { return moves; }	
		set {
			int newVal = value;
			int delta = newVal - moves;
			// A step of at most one is applied and shown at once. Larger jumps are handed to
			// JMFUtils.gm.DelayMoves as a delta, and the field is not changed here; moves 10 set
			// to 15 calls DelayMoves(5).
			if(Mathf.Abs(delta)<=1){
				moves = newVal;
				if(onMovesChange!=null) onMovesChange(moves.ToString());
			}
			else{
				Debug.Log("Start Delayed Moves");
				JMFUtils.gm.DelayMoves(delta);
			}
				
				
		}
	}

	public static void MovesLimitInit(int initialMovesLimit){
		movesLimit = initialMovesLimit;
		if(onMovesLimitChange!=null) onMovesLimitChange(movesLimit.ToString());
	}

	/// <summary>
	/// Follows the same one-step rule as Moves: a change of more than one is passed to
	/// JMFUtils.gm.DelayLimit as a delta instead of being stored.
	/// </summary>
	public static int MovesLimit {
		get { return movesLimit; }
		set {
			int newVal = value;
			int delta = newVal - movesLimit;
			if(Mathf.Abs(delta)<=1){
				movesLimit = newVal;
				if(onMovesLimitChange!=null) onMovesLimitChange(movesLimit.ToString());
			}
			else{
				Debug.Log("Start Delayed Limits");
				JMFUtils.gm.DelayLimit(delta);
			}
		}
	}

	public static int Strength 
	{
		get { return strength; }	
		set { 
			// Negative values are stored as 0, and the UI receives the clamped value.
			strength = value<0?0:value;
			if(onStrengthChange!=null) onStrengthChange(strength.ToString());
		}
	}

	public static int BonusStrength 
	{
		get { return bonusstrength; }	
		set { 
			// Clamped at 0 like Strength, but no UI callback is raised.
			bonusstrength = value<0?0:value;
		}
	}

	public static int Required 
	{
		get { return required; }	
		set { 
			required = value; 
			if(onRequiredChange!=null) onRequiredChange(required.ToString());
		}
	}

	/// <summary>
	/// Counts stars with the requiredStage thresholds 1.0, 2.0 and 2.7; for example, power 2.5
	/// gives 2 and 0.9 gives 0.
	/// </summary>
	public static int GetStarValue(float power){
		int answer = 0;			
		//Evaluate quality
		if(power>=requiredStage3)
			answer = 3;
		else if(power >= requiredStage2)
			answer = 2;
		else if(power >= requiredStage1)
			answer = 1;
		else
			answer = 0;
		return answer;
	}

	public static float Power 
	{
		get { return power; }	
		set { 
			// Negative power is stored as 0, and levelQuality is recomputed with the same
			// thresholds as GetStarValue, so setting Power is what updates the star rating used by
			// sharing and saving.
			power = value<0?0f:value; 
			if(power>=requiredStage3)
				levelQuality =3;
			else if(power >= requiredStage2)
				levelQuality = 2;
			else if(power >= requiredStage1)
				levelQuality = 1;
			else
				levelQuality = 0;
			if(onPowerChange!=null) onPowerChange(power.ToString());
		}
	}

	public static int Stones 
	{
		get { return stones; }
		set { stones = value; }
	}

	/// <summary>
	/// Activates the internal store object before opening its leaves shop; internalStore must
	/// already be assigned.
	/// </summary>
	public static void GotGoldenLeaves(){
		internalStore.gameObject.SetActive(true);
		internalStore.OpenLeavesShop();
	}

	public static void FlyingScoreProducts(int value, Vector3 pos){
		Vector3 initialPos = pos;
		// Raises the label by flyingProductTextOffset board cells above the product and shows it
		// as "X<value>" in the larger products font.
		initialPos.y += flyingProductTextOffset*JMFUtils.gm.size;
		FlyingNumber number = new FlyingNumber(initialPos,"X"+value.ToString(),flyingPoinsForProductsFont);
	}

	/// <summary>
	/// Shifts the number sideways by flyingPointsOffsetForPlant cells so it sits beside the branch,
	/// and returns it so the caller can keep a reference.
	/// </summary>
	public static FlyingNumber FlyingScoreBranch(int value, Vector3 pos){
		Vector3 origenPos = pos;
		origenPos.x += flyingPointsOffsetForPlant*JMFUtils.gm.size;
		return new FlyingNumber(origenPos,value);
	}

	public static void FlyingScoreCreateBonus(int value, Board b1){
		Vector3 pos = b1.position;
		FlyingNumber number = new FlyingNumber(pos,value,b1.piece.slotNum,flyingPoinsForBonusFont);
	}

	public static void FlyingScoreBonusActivation(int value, Board b1, Board b2){
		// Places the score halfway between the two swapped boards and colors it by the first
		// board's piece slot.
		Vector3 pos = b1.position + 0.5f*(b2.position-b1.position);
		FlyingNumber number = new FlyingNumber(pos,value,b1.piece.slotNum,flyingPoinsForBonusFont);
	}

	public static void FlyingScoreSwitchPieces(int value, Board b1, Board b2){
		Vector3 pos = b1.position + 0.5f*(b2.position-b1.position);
		FlyingNumber number = new FlyingNumber(pos,value,b1.piece.slotNum);		
	}
	
	/// <summary>
	/// Uses the same midpoint placement as the swap helpers, but looks both cells up by coordinates
	/// on the current game board.
	/// </summary>
	public static void FlyingScoreGlossyMatches(int value, int posX1, int posY1, int posX2, int posY2){
		Vector3 pos = JMFUtils.gm.gameBoard.board[posX1,posY1].position + 0.5f*(JMFUtils.gm.gameBoard.board[posX2,posY2].position-JMFUtils.gm.gameBoard.board[posX1,posY1].position);
		FlyingNumber number = new FlyingNumber(pos,value,JMFUtils.gm.gameBoard.board[posX1,posY1].piece.slotNum);
	}

	public static void GlossyStone(int x, int y){
		GlossyStone(JMFUtils.gm.gameBoard.board[x,y]);
	}
	public static void GlossyStone(BoardPosition pos){
		GlossyStone(JMFUtils.gm.gameBoard.board[pos.x,pos.y]);
	}
	
	/// <summary>
	/// The effect lasts 1.1 × glossyEffectTime, which is 1.1 s with the default; the coordinate and
	/// position overloads resolve to this one.
	/// </summary>
	public static void GlossyStone(Board b1){
		GlossyEffect e = new GlossyEffect(b1.position,1.1f*glossyEffectTime);
	}

	#endregion
	#region Levels
	public static Levels levels;
	/// <summary>
	/// Replaces any previous Levels object with a new one on each call.
	/// </summary>
	public static void LoadLevelMap(){
		levels = new Levels();
	}
	#endregion
	#region Fonts
	public static Sprite discount20Badge;
	public static Sprite discount40Badge;
	public static Sprite discount70Badge;

	//SpriteFonts
	public static Sprite orderMarkGood;
	public static Sprite orderMarkBad;

	#endregion
	#endregion
}
