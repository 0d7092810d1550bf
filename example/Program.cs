// The host: registers the scene builders, starts at the first scene and turns typed commands into
// touches, button presses and frames. Usage: dotnet run --project example [-- SCENE] < commands
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static readonly string[] Names = { OrientationScene.Name, StartupScene.Name, MapScene.Name, GameplayScene.Name, EditorScene.Name };

	public static void RegisterAll()
	{
		Host.RegisterScene(OrientationScene.Name, OrientationScene.Build);
		Host.RegisterScene(StartupScene.Name, StartupScene.Build);
		Host.RegisterScene(MapScene.Name, MapScene.Build);
		Host.RegisterScene(GameplayScene.Name, GameplayScene.Build);
		Host.RegisterScene(EditorScene.Name, EditorScene.Build);
	}

	// a fresh start (no objects, Facebook logged out) at the first scene, which loads the start scene; with a
	// scene name, that scene once the start scene is up
	public static void Start(string scene = null)
	{
		Host.Reset();
		Facebook.Unity.FB.Reset();
		RegisterAll();
		Host.LoadScene(OrientationScene.Name);
		for (int i = 0; i < 100 && Active != GameControl.startScene; i++) Host.Step();
		Host.Step();
		if (scene != null)
		{
			Host.LoadScene(scene);
			Host.Step();
		}
	}

	public static string Active
	{
		get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
	}
}

public static class Commands
{
	// seconds of frames run after a command that acts (tap, swipe, touch, drag)
	public static float Settle = 0.5f;
	const float Dt = 1f / 30f;

	public static string Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		try
		{
			switch (w[0])
			{
			case "tap": return Acted(Tap(line.Trim().Substring(3).Trim()));
			case "buttons": return string.Join("\n", Buttons().Select(b => b.name + (b.interactable ? "" : " (not interactable)")));
			case "texts": return string.Join("\n", Live<Text>().Where(t => t.enabled).Select(t => t.name + ": " + t.text.Replace("\n", " ")));
			case "swipe": return Acted(Swipe(Int(w, 1), Int(w, 2), Int(w, 3), Int(w, 4)));
			case "touch": return Acted(Swipe(Int(w, 1), Int(w, 2), Int(w, 1), Int(w, 2)));
			case "drag": return Acted(Drag(float.Parse(w[1], CultureInfo.InvariantCulture)));
			case "wait":
				Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture), Dt);
				return "waited " + w[1] + " s";
			case "board": return Board();
			case "scene": return Scenes.Active;
			default: return "unknown command: " + w[0] + " (tap NAME, buttons, texts, swipe X1 Y1 X2 Y2, touch X Y, drag DX, wait S, board, scene, quit)";
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			return "bad arguments: " + line;
		}
	}

	static string Acted(string answer)
	{
		Host.Run(Settle, Dt);
		return answer;
	}

	static int Int(string[] w, int i)
	{
		return int.Parse(w[i], CultureInfo.InvariantCulture);
	}

	// the component of one kind on each active object, in creation order
	static IEnumerable<T> Live<T>() where T : Component
	{
		foreach (GameObject g in Host.AllObjects)
		{
			T c = g.activeInHierarchy ? g.GetComponent<T>() : null;
			if (c != null) yield return c;
		}
	}

	// the buttons a finger can reach: active and enabled
	static IEnumerable<Button> Buttons()
	{
		return Live<Button>().Where(b => b.enabled);
	}

	static string Tap(string name)
	{
		Button b = Buttons().FirstOrDefault(x => x.name == name);
		if (b == null) return "no active button " + name;
		if (!b.interactable) return name + " is not interactable";
		try { b.onClick.Invoke(); }
		catch (Exception e) { Debug.LogError(e); return "tapped " + name + " (it failed: " + e.Message + ")"; }
		return "tapped " + name;
	}

	// a finger down on one cell, moved to the other, lifted; the same cell twice is a tap
	static string Swipe(int x1, int y1, int x2, int y2)
	{
		GameManager gm = JMFUtils.gm;
		if (gm == null || gm.gameBoard == null) return "no board in this scene";
		if (gm.IsOffLimits(x1, y1) || gm.IsOffLimits(x2, y2)) return "no such cell";
		Vector3 a = Camera.main.WorldToScreenPoint(gm.gameBoard.board[x1, y1].position);
		Vector3 b = Camera.main.WorldToScreenPoint(gm.gameBoard.board[x2, y2].position);
		Host.MouseDown(a);
		Host.Run(3 * Dt, Dt);
		Host.MouseMove(b);
		Host.Step(Dt);
		Host.MouseUp(b);
		Host.Step(Dt);
		for (float t = 0; t < 20f && JMFUtils.gm == gm && gm.isBusy; t += Dt) Host.Step(Dt);
		return (x1 == x2 && y1 == y2 ? "touched " : "swiped ") + x1 + "," + y1 + (x1 == x2 && y1 == y2 ? "" : " -> " + x2 + "," + y2);
	}

	// a finger down in the middle of the screen, moved DX in steps, held still, lifted
	static string Drag(float dx)
	{
		Vector3 p = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Host.MouseDown(p);
		Host.Run(2 * Dt, Dt);
		for (int i = 1; i <= 5; i++)
		{
			Host.MouseMove(p + new Vector3(dx * i / 5f, 0, 0));
			Host.Step(Dt);
		}
		Host.Step(Dt);
		Host.MouseUp(p + new Vector3(dx, 0, 0));
		Host.Step(Dt);
		return "dragged " + dx;
	}

	// the board top row first: colour digit, "." hole, "L" before a locked stone, "R" rock, "*" before a bonus
	// stone, "+c" after a multicolour stone's bonus colour, "?" a random stone in the editor
	static string Board()
	{
		GameManager gm = JMFUtils.gm;
		if (gm == null || gm.gameBoard == null) return "no board in this scene";
		StringBuilder s = new StringBuilder();
		for (int y = gm.boardHeight - 1; y >= 0; y--)
		{
			for (int x = 0; x < gm.boardWidth; x++)
			{
				Board b = gm.gameBoard.board[x, y];
				GamePiece p = b.piece;
				string cell = b.panel.pnd.isEmpty ? "." : p.isHeavy ? "R" : (p.isBonus ? "*" : "") + (p.slotNum < 0 ? "?" : p.slotNum.ToString());
				if (!b.panel.pnd.isEmpty && b.panel.pnd.isLocked) cell = "L" + cell;
				if (!b.panel.pnd.isEmpty && p.multiColor >= 0) cell += "+" + p.multiColor;
				s.Append(cell.PadRight(4));
			}
			s.Append('\n');
		}
		s.Append("moves " + GameControl.Moves + "/" + GameControl.MovesLimit + "  score " + GameControl.Score
			+ "  strength " + GameControl.Strength + "/" + GameControl.Required + "  stars " + GameControl.GetStarValue(GameControl.Power));
		return s.ToString();
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : null;
		if (scene != null && !Scenes.Names.Contains(scene))
		{
			Console.Error.WriteLine("unknown scene " + scene + "; scenes: " + string.Join(", ", Scenes.Names));
			Environment.Exit(2);
		}
		Scenes.Start(scene);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string answer = Commands.Run(line);
			if (answer.Length > 0) Console.WriteLine(answer);
		}
	}
}
