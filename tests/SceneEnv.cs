using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Base of the scene tests: the host's scenes (Scenes.Start) with level records the test writes into its own
// copy of Resources, commands as the user types them (Commands.Run), the board and texts as the player sees them.
public abstract class SceneEnv : TestEnv
{
	protected SceneEnv()
	{
		Commands.Settle = 0.1f;
		// A/B group B: levelmap2, the first guide on level 1, no direct move on to the next level, ads shown
		PlayerPrefs.SetString("testAB", "BDG");
	}

	// puts a record at line N of the three level files
	protected void Level(int n, string record)
	{
		foreach (string f in new[] { "levelmap.txt", "levelmap1.txt", "levelmap2.txt" })
		{
			string path = Res(f);
			var lines = File.ReadAllLines(path);
			lines[n - 1] = record;
			File.WriteAllLines(path, lines);
		}
	}

	// a level record: width, height, entry, exit, moves, strength, stones, rows bottom first, extras
	protected static string Record(int entry, int exit, int moves, int strength, int stones, string[] rows, string extras = "") =>
		string.Join(",", rows[0].Split('/').Length, rows.Length, entry, exit, moves, strength, stones, 12, 1.5, string.Join(",", rows)) + extras;

	// the game started and the level played from its start window
	protected GameManager Play(int level)
	{
		GameControl.currentLevel = level;
		Scenes.Start(GameplayScene.Name);
		Tap("Play");
		GameManager gm = JMFUtils.gm;
		for (int i = 0; i < 100 && (!gm.isPlaying || gm.isBusy); i++) Host.Step();
		Check();
		return gm;
	}

	protected static string Run(string line)
	{
		string answer = Commands.Run(line);
		Check();
		return answer;
	}

	protected static void Tap(string button) => Assert.Equal("tapped " + button, Run("tap " + button));

	protected static void Wait(float seconds) => Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));

	// the board rows as the board command prints them, top row first
	protected static string[] Board() => Run("board").Split('\n');

	protected static bool Shown(string name) => Host.AllObjects.Any(g => g.name == name && g.activeInHierarchy);
}
