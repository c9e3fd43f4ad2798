// Stands in for Unity's engine (UnityEngine): Resources.Load, reading Resources/<path>.<ext> next to the
// running program: .prefab a GameObject template, .png a Texture2D (or a Sprite), .wav an AudioClip,
// .mat a Material. A path with no file gives null. Each asset is loaded once.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach (string ext in Extensions(systemTypeInstance))
			{
				string key = path + ext + (systemTypeInstance == typeof(Sprite) ? "#sprite" : "");
				if (!cache.TryGetValue(key, out Object asset))
				{
					string file = Path.Combine(root, path + ext);
					if (!File.Exists(file)) continue;
					asset = Read(file, ext, systemTypeInstance);
					cache[key] = asset;
				}
				if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}

		static string[] Extensions(Type type)
		{
			if (type == typeof(GameObject)) return new[] { ".prefab" };
			if (typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite)) return new[] { ".png" };
			if (type == typeof(AudioClip)) return new[] { ".wav" };
			if (type == typeof(Material)) return new[] { ".mat" };
			return new[] { ".prefab", ".png", ".wav", ".mat" };
		}

		static Object Read(string file, string ext, Type type)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (ext)
			{
				case ".prefab": return PrefabLoader.Load(name, File.ReadAllLines(file));
				case ".wav": return new AudioClip { name = name };
				case ".mat": return new Material(new Shader()) { name = name };
				default: return type == typeof(Sprite) ? new Sprite { name = name } : (Object)new Texture2D(2, 2) { name = name };
			}
		}
	}
}
