using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Xunit;

// the engine stand-in and the scripts keep static state: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of every test class: each test starts with no engine objects, the scripts' static fields at their
// initial values, an empty PlayerPrefs file and Application.dataPath at a temporary copy of src/Resources
// (so no tracked file changes). A script exception the engine caught fails the test.
public abstract class TestEnv : IDisposable
{
	// the folder with Game.slnx above the working directory, the test binaries or (other artifacts path) this source file
	public static readonly string Repo = FindRepo(Directory.GetCurrentDirectory()) ?? FindRepo(AppContext.BaseDirectory) ?? FindRepo(SourceFile())
		?? throw new DirectoryNotFoundException("no Game.slnx above the tests");
	// Application.dataPath of this test (holds Resources/ and the PlayerPrefs file)
	protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	// every settable static field of Assembly-CSharp with its value before any test ran
	static readonly (FieldInfo field, object value)[] initial = typeof(GameControl).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t =>
		{
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
		})
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Copy(f.GetValue(null)))).ToArray();

	protected TestEnv()
	{
		string from = Path.Combine(Repo, "src", "Resources");
		Directory.CreateDirectory(Path.Combine(Data, "Resources"));
		foreach (string f in Directory.Exists(from) ? Directory.GetFiles(from, "*", SearchOption.AllDirectories) : new string[0])
		{
			string to = Path.Combine(Data, "Resources", Path.GetRelativePath(from, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		Host.DataPath = Data;
		Host.PrefsPath = Path.Combine(Data, "playerprefs.txt");
		PlayerPrefs.DeleteAll();
		Fresh();
	}

	// a path under this test's Resources/
	protected string Res(string file) => Path.Combine(Data, "Resources", file);

	// the game's start-up as Orientation.Awake (first scene) and MenuControl.Awake (start scene) do it:
	// scene names, A/B key, level map, progress, account, sack, boosters, worlds and timers; then no objects are left
	protected static void StartGame()
	{
		GameObject start = new GameObject("start");
		start.AddComponent<Orientation>();
		start.AddComponent<MenuControl>();
		Check();
		Host.Reset();
	}

	// the timers were last counted (the program was left) this many seconds ago
	protected static void Away(int seconds) =>
		PlayerPrefs.SetString("BaseTimer", DateTime.Now.AddSeconds(-seconds).Ticks.ToString());

	// the program ends and starts again: static state lost, PlayerPrefs read back from the file, StartGame
	protected static void Restart()
	{
		Check();
		Host.PrefsPath = Host.PrefsPath;
		Fresh();
		StartGame();
	}

	static void Fresh()
	{
		Host.Reset();
		foreach (var (field, value) in initial) field.SetValue(null, Copy(value));
	}

	// a copy that later changes of the original do not reach (one level deep)
	static object Copy(object v) =>
		v == null || v is string || v is Delegate || v.GetType().IsValueType ? v
		: v is Array a ? a.Clone()
		: v.GetType().Namespace == "System.Collections.Generic" ? Activator.CreateInstance(v.GetType(), v)
		: typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);

	// rethrows the first exception a script threw inside an engine call (Awake, Update, a coroutine ...)
	protected static void Check()
	{
		if (Host.Exceptions.Count > 0) ExceptionDispatchInfo.Capture(Host.Exceptions[0]).Throw();
	}

	public void Dispose()
	{
		try { Check(); }
		finally
		{
			Host.Reset();
			try { Directory.Delete(Data, true); } catch (IOException) { }
		}
	}

	static string FindRepo(string dir)
	{
		for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
			if (File.Exists(Path.Combine(d.FullName, "Game.slnx"))) return d.FullName;
		return null;
	}
	static string SourceFile([CallerFilePath] string path = "") => path;
}
