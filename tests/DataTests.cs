using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// level records (Levels), the shipped level files, and the share codes (Coding)
public class DataTests : TestEnv
{
	const string Plain = "4,3,1,2,20,5,4,12,1.5,30/31/32/33,38/38/38/38,10/20/39/31";
	const string Orders = Plain + ",2,3,1,4,2,3,1,2,2";
	const string Products = Plain + ",1,2,3,2,1,2,0,1";
	static readonly string[] Rows = { "30/31/32/33", "38/38/38/38", "10/20/39/31" };

	public DataTests() { GameControl.usingEditor = true; }

	// a record's board and, when present, its order or product extras; a record without extras keeps none
	// from the one read before
	[Fact]
	public void ParsesRecordsWithAndWithoutExtras()
	{
		File.WriteAllText(Res("levelmap.txt"), Orders + "\n" + Products + "\n" + Plain + "\n");
		Levels l = new Levels();
		Assert.Equal(3, l.CountLevels());
		Assert.Equal(Rows, l.Getlevel(1));
		Assert.Equal((4, 3, 1, 2, 20, 5, 4, 12f, 1.5f), (l.boardWidth, l.boardHeight, l.entry, l.exit, l.moves, l.strength, l.stones, l.cameraSize, l.scale));
		Assert.Equal((2, 3, 1, 4, 2, 3, 1, 2, 2), (l.mineralsOrder, l.fertilizersOrder, l.watersOrder, l.maxAtBoard, l.movesToFirstShow, l.movesToApear, l.orderType, l.levelType, l.productsPerApear));
		Assert.Equal((true, true, false), (l.hasExtras, l.useOrders, l.useProducts));
		l.Getlevel(2);
		Assert.Equal((1, 2, 3, 0, 1, 1, false, true), (l.mineralsOrder, l.fertilizersOrder, l.watersOrder, l.orderType, l.levelType, l.productsPerApear, l.useOrders, l.useProducts));
		Assert.Equal(Rows, l.Getlevel(3));
		Assert.Equal((false, false, false, 0, 0, 0, 0, 1), (l.hasExtras, l.useOrders, l.useProducts, l.mineralsOrder, l.maxAtBoard, l.levelType, l.orderType, l.productsPerApear));
	}

	// the editor's save replaces a record of levelmap.txt or appends the next one, and reads them back
	[Fact]
	public void SaveLevelWritesRecordsBack()
	{
		string[] before = new Levels().levelRawMap;
		int n = before.Length;
		Assert.True(n >= 2);
		new Levels().SaveLevel(2, Plain);
		new Levels().SaveLevel(n + 1, Orders);
		Levels l = new Levels();
		Assert.Equal(before.Take(1).Append(Plain).Concat(before.Skip(2)).Append(Orders), l.levelRawMap);
		Assert.Equal(Rows, l.Getlevel(n + 1));
		Assert.True(l.useOrders);
	}

	// the shipped level files: 130 records each, every board of its size in the cell code (panel 1-3, piece 0-5,
	// 8 or 9), entry and exit on the board, no locked stone before level 10; the booster guides' cells exist
	// (pick (2,0) on level 7, rake (0,0)-(3,0) on 13, key on the locked stone at (0,7) on 31)
	[Theory]
	[InlineData("levelmap")]
	[InlineData("levelmap1")]
	[InlineData("levelmap2")]
	public void ShippedLevelsAreValid(string file)
	{
		Levels l = new Levels();
		l.ReadMap(file);
		Assert.Equal(130, l.CountLevels());
		for (int i = 1; i <= 130; i++)
		{
			string[][] cells = l.Getlevel(i).Select(r => r.Split('/')).ToArray();
			Assert.Equal(l.boardHeight, cells.Length);
			Assert.All(cells, r => Assert.Equal(l.boardWidth, r.Length));
			Assert.All(cells.SelectMany(r => r), c => Assert.Matches(i < 10 ? "^[13][0-589]$" : "^[123][0-589]$", c));
			Assert.True(l.entry < l.boardWidth && l.exit < l.boardWidth, "level " + i);
			if (i == 7) Assert.True(l.boardWidth > 2);
			if (i == 13) Assert.True(l.boardWidth > 3);
			if (i == 31) Assert.StartsWith("2", cells[7][0]);
		}
	}

	// the garden share code: the level status map survives encoding (whatever plant skins are drawn) and decoding
	[Fact]
	public void ShareCodeRoundTrip()
	{
		StartGame();
		PlayerPrefs.SetString("levelComplete", "CBAACBCCAAABAC" + new string('X', 116));
		string[] map = GameControl.LevelStatusMap();
		Assert.Equal(map, Coding.Decode(Coding.Encode(map)));
		// a code with its check digit in front has a half-character count that is not a multiple of the row size
		Assert.Equal(10, Coding.Decode("5" + Coding.Encode(map)).Length);
	}

	// a code needs a check digit 4-9, enough plants for it, and only code characters
	[Fact]
	public void CodeCheck()
	{
		Assert.True(Coding.IsCodeOK("4abcdefgh"));
		Assert.False(Coding.IsCodeOK("4"));
		Assert.False(Coding.IsCodeOK("xabcdefgh"));
		Assert.False(Coding.IsCodeOK("3abcdefgh"));
		Assert.False(Coding.IsCodeOK("4abc"));
		Assert.False(Coding.IsCodeOK("4abcdef.h"));
	}
}
