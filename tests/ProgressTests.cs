using System;
using UnityEngine;
using Xunit;

// the player's saved state: golden leaves, the sack of seeds, the timers that count time away, the worlds
public class ProgressTests : TestEnv
{
	public ProgressTests() { StartGame(); }

	// leaves are charged only when the balance covers them, and kept
	[Fact]
	public void AccountChargesOnlyWhatItHas()
	{
		Assert.Equal(GameControl.initialGoldenLeaves, Account.Current());
		Account.Add(100);
		Assert.False(Account.Charge(101));
		Assert.True(Account.Charge(30));
		Restart();
		Assert.Equal(70, Account.Current());
	}

	// a level takes a seed while there is one, unless a training program covers the level; seeds added stop at
	// the sack size; a bigger sack comes full; all kept
	[Fact]
	public void SackSpendsCapsAndTrains()
	{
		Assert.Equal((5, 5), (SackOfSeeds.Current(), SackOfSeeds.SackSize()));
		Assert.True(SackOfSeeds.Get(4));
		Assert.False(SackOfSeeds.Get(2));
		Assert.Equal(1, SackOfSeeds.Current());
		SackOfSeeds.Add(10);
		Assert.Equal(5, SackOfSeeds.Current());
		SackOfSeeds.SetSackSize(8);
		Assert.Equal(8, SackOfSeeds.Current());
		SackOfSeeds.SetTraining20();
		GameControl.currentLevel = SackOfSeeds.tranningLevel20;
		Assert.True(SackOfSeeds.Get(8) && SackOfSeeds.Get(8));
		GameControl.currentLevel++;
		Assert.True(SackOfSeeds.Get(1));
		Restart();
		GameControl.currentLevel = SackOfSeeds.tranningLevel20 + 1;
		Assert.Equal((7, 8, true), (SackOfSeeds.Current(), SackOfSeeds.SackSize(), SackOfSeeds.TranningEnable));
		Assert.Equal(SackOfSeeds.tranningLevel20, SackOfSeeds.TranningLevel);
	}

	// seeds come back for the time away: the first when the sack's timer (set by its fullness) runs out,
	// then one per zeroSeedTime; before that the timer counts down
	[Theory]
	[InlineData(3, 2400, 4)]   // 2 left: 1440 s to the first seed, 900 s to the next
	[InlineData(3, 600, 2)]
	[InlineData(5, 2400, 2)]   // empty: 900 s to the first seed
	public void SeedsComeBackWithTime(int spent, int away, int seeds)
	{
		SackOfSeeds.Get(spent);
		int timer = Timers.NewSeedTimer;
		Away(away);
		Restart();
		Assert.Equal(seeds, SackOfSeeds.Current());
		if (away < timer) Assert.InRange(Timers.NewSeedTimer, timer - away - 2, timer - away);
	}

	// the daily prize and the seed share come back after newPrizeTime / seedShareTime once taken, time away
	// counted over several starts; a running world timer counts time away too
	[Fact]
	public void TimedGiftsComeBack()
	{
		Timers.DailyPrizeEnable = false;
		Timers.SeedShareEnable = false;
		Timers.EnableNewWorldTimer = true;
		Timers.NewWorldTimer = Timers.newWorldTime - 10;
		Away(Timers.seedShareTime - 100);
		Restart();
		GameControl.currentLevel = GameControl.DailyPrizeLevel;
		Assert.False(Timers.DailyPrizeEnable || Timers.seedShareEnable);
		Assert.True(Timers.EnableNewWorldTimer);
		int left = Timers.newWorldTime - 10 - (Timers.seedShareTime - 100);
		Assert.InRange(Timers.NewWorldTimer, left - 2, left);
		Away(200);
		Restart();
		GameControl.currentLevel = GameControl.DailyPrizeLevel;
		Assert.False(Timers.DailyPrizeEnable);
		Assert.True(Timers.seedShareEnable);
		Away(Timers.newPrizeTime - Timers.seedShareTime);
		Restart();
		GameControl.currentLevel = GameControl.DailyPrizeLevel;
		Assert.True(Timers.DailyPrizeEnable);
	}

	// the first world is open from the start; OpenNext opens the world after the player's one only, resets the
	// world timer, and the world stays open
	[Fact]
	public void OpenNextOpensTheWorldAfterThePlayersOne()
	{
		Assert.Equal((true, false, 1), (World.IsOpen(0), World.IsOpen(1), World.FirstClosed()));
		GameControl.currentLevel = 27;
		World.OpenNext();
		Assert.Equal(1, World.FirstClosed());
		Timers.EnableNewWorldTimer = true;
		Timers.NewWorldTimer = 5;
		GameControl.currentLevel = 14;
		World.OpenNext();
		Assert.Equal((2, 1), (World.FirstClosed(), World.LastOpenned()));
		Assert.Equal((false, Timers.newWorldTime), (Timers.EnableNewWorldTimer, Timers.NewWorldTimer));
		Restart();
		Assert.Equal((true, false), (World.IsOpen(1), World.IsOpen(2)));
	}
}
