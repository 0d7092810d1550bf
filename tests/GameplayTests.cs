using System.Linq;
using UnityEngine;
using Xunit;

// the gameplay scene as the host builds it, on boards written for each case (level 20: no guide, keys allowed)
public class GameplayTests : SceneEnv
{
	const int L = 20;
	// a pair at the seed's gap (v[0,0]); swipe 1,1 -> 2,1 pairs row 1, swipe 0,3 -> 1,3 pairs nothing
	static readonly string[] Open = { "30/30/31", "32/33/32", "34/35/34", "31/33/35" };
	// pairs up the left gap to row 2; swipe 1,3 -> 2,3 pairs row 3 under the garden bed
	static readonly string[] NearBed = { "30/30/31", "32/32/33", "34/34/35", "31/33/31" };

	static string Cell(GameManager gm, int x, int y) => Board()[gm.boardHeight - 1 - y].Split(' ', System.StringSplitOptions.RemoveEmptyEntries)[x];

	// the stone swapped in makes the pair at (0,1)-(1,1): one move, the pair marked, a branch grown through it
	[Fact]
	public void MatchingSwapCountsAMoveAndGrowsThePlant()
	{
		Level(L, Record(0, 0, 10, 3, 6, Open));
		GameManager gm = Play(L);
		Assert.Equal((1, 10), (GameControl.Strength, GameControl.Score));
		Run("swipe 1 1 2 1");
		Assert.Equal("2   2   3", Board()[2].Trim());
		Assert.Equal((1, 2), (GameControl.Moves, GameControl.Strength));
		Assert.Equal(10 + GameControl.scoreRate.scorePass + GameControl.scoreRate.newBranch, GameControl.Score);
		Assert.NotNull(gm.passes.v[0, 1].ground);
		Assert.NotNull(gm.plant.GetBranch(0, 1, true));
	}

	// a swap that makes no pair is swapped back; it costs 2 moves and Amy warns when illegal moves explode,
	// else Amy only explains
	[Theory]
	[InlineData(true, 2)]
	[InlineData(false, 0)]
	public void SwapWithoutPairIsUndone(bool explode, int moves)
	{
		Level(L, Record(0, 0, 10, 3, 6, Open));
		GameManager gm = Play(L);
		GameControl.ilegitMoveExplosion = explode;
		string[] before = Board();
		Run("swipe 0 3 1 3");
		Wait(0.5f);
		Assert.Equal(before.Take(4), Board().Take(4));
		Assert.Equal((moves, 1), (GameControl.Moves, gm.NumberOfInvalidMoves));
		Assert.Contains("AmyTipText: " + (explode ? GameControl.amyWrongMoveTip : GameControl.amyMoveTip).Replace("\n", " "), Run("texts"));
	}

	// the swap closes a plant loop around (1,1): row 1 is destroyed, the stones above fall, new ones fill the top
	[Fact]
	public void LoopDestroysItsRowAndRefills()
	{
		Level(L, Record(0, 0, 10, 3, 6, new[] { "30/30/31/32", "30/30/30/33", "34/35/34/31", "32/30/32/34", "31/33/35/33" }));
		GameManager gm = Play(L);
		Random.InitState(3);
		GamePiece[] row = Enumerable.Range(0, 4).Select(x => gm.gameBoard.board[x, 1].piece).ToArray();
		// the stones over row 1 once the swap is made
		GamePiece[] above = Enumerable.Range(0, 4).Select(x => gm.gameBoard.board[x, x == 1 ? 3 : 2].piece).ToArray();
		Run("swipe 1 3 1 2");
		Assert.All(row, p => Assert.True(p == null));
		Assert.Equal(above, Enumerable.Range(0, 4).Select(x => gm.gameBoard.board[x, 1].piece));
		Assert.All(gm.gameBoard.board.Cast<Board>(), b => Assert.InRange(b.piece.slotNum, 0, 5));
		Assert.Equal(1, GameControl.Moves);
		Assert.False(gm.isPTI);
		Assert.Contains("AmyTipText: " + GameControl.amyPTITip, Run("texts"));
	}

	// a hole scanned before a falling stone does not make the board stable
	[Fact]
	public void BoardWithAHoleIsStableOnlyWhenNothingFalls()
	{
		Level(L, Record(0, 0, 10, 3, 6, new[] { "30/30/31", "10/32/33", "34/35/34", "31/33/35" }));
		GameManager gm = Play(L);
		Assert.True(gm.gameBoard.IsStable());
		gm.gameBoard.board[2, 3].piece.transform.position += Vector3.up;
		Assert.False(gm.gameBoard.IsStable());
	}

	// the plant reaches the garden bed: success with a star saves the level's letter and shows the end window;
	// too weak, or an order level with the orders missing, shows the fail window with its reason
	[Theory]
	[InlineData(4, "", "EndWindow", 'C')]
	[InlineData(5, "", "FailWindow", 'X')]
	[InlineData(4, ",1,0,0,1,50,50,0,2,1", "FailWindow", 'X')]
	public void GardenBedEndsTheLevel(int strength, string orders, string window, char letter)
	{
		Level(L, Record(0, 0, 10, strength, 6, NearBed, orders));
		GameManager gm = Play(L);
		Run("swipe 1 3 2 3");
		Assert.True(gm.plant.IsExit && GameControl.gameEnd);
		Assert.Equal(4, GameControl.Strength);
		Wait(4.2f);
		Assert.True(Shown(window));
		Assert.Equal(letter, PlayerPrefs.GetString("levelComplete")[L - 1]);
		Assert.Equal(letter == 'C', GameControl.levelQualityIncreased);
		string texts = Run("texts");
		if (letter == 'C')
			Assert.Contains("EndScore: " + GameControl.Score, texts);
		else
			Assert.Contains("FailInfo: " + (orders == "" ? GameControl.levelFailWeak : GameControl.levelFailNoOrders), texts);
	}

	// the last move used up: the no-more-moves dialog; play on needs PricePlayOn leaves (else the golden store
	// opens), then gives PlayOnMoves more and play resumes
	[Fact]
	public void OutOfMovesAndPlayOn()
	{
		Level(L, Record(0, 0, 1, 3, 6, Open));
		GameManager gm = Play(L);
		Run("swipe 1 1 2 1");
		Assert.True(gm.noMoreMoves && GameControl.gameEnd);
		Wait(1.2f);
		Assert.True(Shown("NoMoreMoves"));
		Tap("PlayOn");
		Assert.True(Shown("LeavesShop") && Shown("NoMoreMoves"));
		Account.Add(GameControl.PricePlayOn);
		Tap("PlayOn");
		Wait(1);
		Assert.False(Shown("NoMoreMoves") || gm.noMoreMoves || GameControl.gameEnd);
		Assert.Equal((0, 1 + GameControl.PlayOnMoves), (Account.Current(), GameControl.MovesLimit));
		Run("swipe 0 3 1 3");
		Assert.Equal(3, GameControl.Moves);
	}

	// pick destroys a tapped stone (the stones above fall), rake swaps two tapped stones, key opens a locked one;
	// each used up, no move counted
	[Fact]
	public void BoardBoostersActOnTappedCells()
	{
		PlayerPrefs.SetInt("Pick", 1);
		PlayerPrefs.SetInt("Rake", 1);
		PlayerPrefs.SetInt("Keys", 1);
		Level(L, Record(0, 0, 10, 3, 6, new[] { "30/30/31", "32/33/32", "34/35/34", "21/33/35" }));
		GameManager gm = Play(L);
		GamePiece fallen = gm.gameBoard.board[2, 2].piece;
		Tap("Pick");
		Run("touch 2 1");
		Assert.Equal(fallen, gm.gameBoard.board[2, 1].piece);
		Assert.Equal("4", Cell(gm, 2, 1));
		Tap("Rake");
		Run("touch 0 1");
		Run("touch 1 1");
		Assert.Equal(("3", "2"), (Cell(gm, 0, 1), Cell(gm, 1, 1)));
		Assert.Equal("L1", Cell(gm, 0, 3));
		Tap("Key");
		Run("touch 0 3");
		Assert.Equal("1", Cell(gm, 0, 3));
		Assert.Equal((0, 0, 0, 0), (Boosters.Pick, Boosters.Rake, Boosters.Keys, GameControl.Moves));
		Assert.Equal(GameControl.BoosterType.none, GameControl.activeBooster);
	}

	// a move that grows 2 branches makes the moved stone a bonus; swiped with a stone it makes that stone
	// multicolour in the bonus colour
	[Fact]
	public void BonusStoneMadeAndSwiped()
	{
		Level(L, Record(0, 0, 10, 9, 6, new[] { "30/30/31", "32/32/33", "34/35/34", "31/31/33", "32/33/35", "30/31/32" }));
		GameManager gm = Play(L);
		Run("swipe 1 2 2 2");
		Assert.Equal(4, GameControl.Strength);
		Assert.Equal("*5", Cell(gm, 2, 2));
		int score = GameControl.Score;
		Run("swipe 2 2 2 3");
		Assert.Equal(("5", "3+5"), (Cell(gm, 2, 2), Cell(gm, 2, 3)));
		Assert.Equal(score + GameControl.scoreRate.activateBonus, GameControl.Score);
	}

	// painted cells saved by the editor read back as the same board
	[Fact]
	public void EditorSaveRoundTrip()
	{
		Level(3, Record(0, 0, 10, 3, 6, Open));
		GameControl.currentLevel = 3;
		GameControl.loadCreate = false;
		Scenes.Start(EditorScene.Name);
		foreach (var (tool, x, y) in new[] { ("Stone2", 0, 0), ("Hole", 1, 1), ("Locked", 2, 0), ("Rock", 0, 2) })
		{
			Tap(tool);
			Run("touch " + x + " " + y);
		}
		Tap("SaveLevel");
		Assert.Equal(Record(0, 0, 10, 3, 6, new[] { "32/30/28", "32/18/32", "39/35/34", "31/33/35" }), new Levels().levelRawMap[2]);
	}
}
