using System.IO;
using UnityEngine;
using Xunit;
using BT = GameControl.BoosterType;

public class GameControlTests : TestEnv
{
	public GameControlTests() { StartGame(); }

	// the power reached gives the stars, the letter saved for the level, and the status the map reads back
	// (a level is open after a finished one, locked after an unplayed one; level 1 is always open)
	[Theory]
	[InlineData(0.99f, 0, 'X')]
	[InlineData(1f, 1, 'C')]
	[InlineData(2f, 2, 'B')]
	[InlineData(2.7f, 3, 'A')]
	public void PowerGivesStarsLetterAndLevelStatus(float power, int stars, char letter)
	{
		Assert.Equal(new string('X', 130), PlayerPrefs.GetString("levelComplete"));
		GameControl.Power = power;
		Assert.Equal(stars, GameControl.GetStarValue(power));
		Assert.Equal(letter, GameControl.LevelQualityInChar());
		PlayerPrefs.SetString("levelComplete", letter + new string('X', 129));
		Assert.Equal(stars, GameControl.LevelStatus(1));
		Assert.Equal(stars > 0 ? 0 : -1, GameControl.LevelStatus(2));
		Assert.Equal(stars > 0 ? 2 : 1, GameControl.NextLevel());
		Assert.Equal(stars + new string('0', 12), GameControl.LevelStatusMap()[0]);
	}

	// booster counts set or added through GameControl are the saved counts; a black-listed level, an order box
	// on a level without orders or products and a key on a level without one answer -1
	[Fact]
	public void BoosterCountsAndBlackList()
	{
		for (int id = 1; id <= 6; id++) Assert.Equal(id, GameControl.BoosterGetId(GameControl.BoosterGetType(id)));
		GameControl.currentLevel = 20;
		Assert.Equal(2, GameControl.Booster(BT.Pickaxe, 2));
		Assert.Equal(5, GameControl.BoosterAdd(BT.Pickaxe, 3));
		Assert.Equal(1, GameControl.BoosterAdd(BT.OrdersBox, 1));
		Assert.Equal(-1, GameControl.Booster(BT.OrdersBox));
		GameControl.useProducts = true;
		Assert.Equal(1, GameControl.Booster(BT.OrdersBox));
		Assert.Equal(-1, GameControl.Booster(BT.Keys));
		Assert.Equal(3, GameControl.Booster(BT.TrainingProgramAdvanced, 3));
		BoostersBlackList.list.Add(new BlackList { boosterType = BT.Pickaxe, LevelsToAvoid = new[] { 20 } });
		Assert.Equal(-1, GameControl.Booster(BT.Pickaxe));
		GameControl.currentLevel = 21;
		Assert.Equal(5, GameControl.Booster(BT.Pickaxe));
		Restart();
		Assert.Equal((5, 1, 0), (Boosters.Pick, Boosters.OrderBox, Boosters.Rake));
	}

	// the A/B key is made once and kept; group C plays levelmap1 with the first guide on level 2, the others
	// levelmap2 with it on level 1; group A goes on to the next level directly; group F sees no ads
	[Fact]
	public void AbGroupChoosesLevelFileGuideAndAds()
	{
		string key = GameControl.ABTest;
		Assert.Matches("^[AB][CD][FG]$", key);
		Restart();
		Assert.Equal(key, GameControl.ABTest);
		File.WriteAllText(Res("levelmap1.txt"), "3,3,0,0,5,3,6,10,1.2,30/31/30,32/32/33,34/34/35\n");
		File.WriteAllText(Res("levelmap2.txt"), "4,3,0,0,5,3,6,10,1.2,30/31/30/31,32/32/33/31,34/34/35/31\n");
		foreach (var (ab, width, guide, direct, ads) in new[] { ("ACF", 3, 2, true, 0), ("BDG", 4, 1, false, 1) })
		{
			PlayerPrefs.SetString("testAB", ab);
			Restart();
			GameControl.levels.Getlevel(1);
			Assert.Equal(width, GameControl.levels.boardWidth);
			Assert.Equal(new[] { guide, 5 }, GameControl.levelToShowGuide);
			Assert.Equal(guide, GameControl.levelThatShowEntryAndExit);
			Assert.Equal(direct, GameControl.directlyToNextLevel);
			GameControl.showAds(GameControl.AdsPosition.AfterPlayButton);
			Assert.Equal(ads, GameControl.AdsCounter);
		}
	}
}
