// Engine stand-in: replaces UnityEngine.Resources - prefabs the host registers, files under Application.dataPath/Resources
// (.txt -> TextAsset, .png/.jpg -> blank Sprite named after the file, size from the image header).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		// one asset object per file as in Unity, read again when the file has changed (the level editor writes its file)
		static readonly Dictionary<string, (DateTime, Object)> loaded = new Dictionary<string, (DateTime, Object)>();

		public static Object Load(string path)
		{
			if (Host.prefabs.TryGetValue(path, out Object prefab)) return prefab;
			string full = Path.Combine(Host.DataPath, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
			{
				Object o = Asset(f);
				if (o != null) return o;
			}
			return null;
		}
		public static T Load<T>(string path) where T : Object => Load(path) as T;

		public static T[] LoadAll<T>(string path) where T : Object
		{
			var list = new List<T>();
			string dir = Path.Combine(Host.DataPath, "Resources", path);
			if (!Directory.Exists(dir)) return list.ToArray();
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files) if (Asset(f) is T t) list.Add(t);
			return list.ToArray();
		}

		static Object Asset(string file)
		{
			DateTime stamp = File.GetLastWriteTimeUtc(file);
			if (loaded.TryGetValue(file, out var known) && known.Item1 == stamp) return known.Item2;
			Object o;
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".txt": o = new TextAsset(File.ReadAllText(file)) { name = name }; break;
				case ".png": case ".jpg": case ".jpeg":
					(int w, int h) = ImageSize(file);
					o = new Sprite(name, w, h);
					break;
				default: return null;
			}
			loaded[file] = (stamp, o);
			return o;
		}

		// width and height from a PNG IHDR or a JPEG SOF header; nothing else is decoded
		static (int, int) ImageSize(string file)
		{
			byte[] b = File.ReadAllBytes(file);
			int Be(int i, int n) { int v = 0; for (int k = 0; k < n; k++) v = v << 8 | b[i + k]; return v; }
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P') return (Be(16, 4), Be(20, 4));
			for (int i = 2; b.Length > 1 && b[0] == 0xFF && b[1] == 0xD8 && i + 9 < b.Length; i += 2 + Be(i + 2, 2))
				if (b[i] == 0xFF && b[i + 1] >= 0xC0 && b[i + 1] <= 0xCF && b[i + 1] != 0xC4 && b[i + 1] != 0xC8 && b[i + 1] != 0xCC)
					return (Be(i + 7, 2), Be(i + 5, 2));
			Debug.LogWarning("Resources: " + file + " has no PNG or JPEG header, sprite size 0");
			return (0, 0);
		}

		// nothing to free: assets here are plain managed objects
		public static void UnloadAsset(Object assetToUnload) { }
		public static void UnloadUnusedAssets() { }
	}
}
