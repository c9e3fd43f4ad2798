// Stands in for Unity's engine (UnityEngine): reads a prefab file into a GameObject template (not in the world).
// Format: one object a line, children indented 2 more spaces: `Name [#Tag] [inactive] [: Comp Comp(field=value, ...) ...]`; a value is an object path from the root (`.`, `a/b`) for a GameObject or Component field, or else a number, true/false or text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class PrefabLoader
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static GameObject Load(string name, string[] lines)
		{
			var parents = new List<GameObject>();  // the open ancestors, by depth
			var settings = new List<(Component component, string member, string value)>();
			GameObject root = null;
			foreach (string raw in lines)
			{
				if (raw.Trim().Length == 0) continue;
				int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
				string line = raw.Trim();
				int colon = line.IndexOf(':');
				string[] head = (colon < 0 ? line : line.Substring(0, colon)).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				var g = new GameObject(root == null ? name : string.Join(" ", head.Where(h => h[0] != '#' && h != "inactive")), false);
				g.tag = head.Where(h => h[0] == '#').Select(h => h.Substring(1)).FirstOrDefault() ?? g.tag;
				g.activeSelfFlag = !head.Contains("inactive");
				if (root == null) { root = g; depth = 0; }
				else
				{
					Transform parent = parents[Math.Min(depth, parents.Count) - 1].transform;
					g.transform.parentT = parent;
					parent.children.Add(g.transform);
				}
				parents.RemoveRange(Math.Min(depth, parents.Count), parents.Count - Math.Min(depth, parents.Count));
				parents.Add(g);
				if (colon >= 0) AddComponents(g, line.Substring(colon + 1), settings);
			}
			foreach (var s in settings) Set(root, s.component, s.member, s.value);
			return root;
		}

		// "Comp Comp(field=value, field=value)"
		static void AddComponents(GameObject g, string text, List<(Component, string, string)> settings)
		{
			int i = 0;
			while (i < text.Length)
			{
				if (char.IsWhiteSpace(text[i])) { i++; continue; }
				int start = i;
				while (i < text.Length && !char.IsWhiteSpace(text[i]) && text[i] != '(') i++;
				Component c = g.AddComponent(FindType(text.Substring(start, i - start)));
				if (i < text.Length && text[i] == '(')
				{
					int end = text.IndexOf(')', i);
					if (end < 0) end = text.Length;
					foreach (string arg in text.Substring(i + 1, end - i - 1).Split(','))
					{
						int eq = arg.IndexOf('=');
						if (eq > 0) settings.Add((c, arg.Substring(0, eq).Trim(), arg.Substring(eq + 1).Trim()));
					}
					i = end + 1;
				}
			}
		}

		static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type t)) return t;
			var seen = new HashSet<string>();
			var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			while (queue.Count > 0)
			{
				Assembly a = queue.Dequeue();
				if (!seen.Add(a.FullName)) continue;
				Type[] all;
				try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
				t = all.FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x));
				if (t != null) return types[name] = t;
				foreach (AssemblyName r in a.GetReferencedAssemblies())
					if (!seen.Contains(r.FullName)) try { queue.Enqueue(Assembly.Load(r)); } catch (Exception) { }
			}
			throw new UnityException("Prefab component type not found: " + name);
		}

		static void Set(GameObject root, Component c, string member, string value)
		{
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(member, Members | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(c, Convert(root, f.FieldType, value)); return; }
			}
			throw new UnityException("Prefab field not found: " + c.GetType().Name + "." + member);
		}

		static object Convert(GameObject root, Type type, string value)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				Transform t = value == "." ? root.transform : root.transform.Find(value);
				if (t == null) throw new UnityException("Prefab object not found: " + value);
				return type == typeof(GameObject) ? t.gameObject : (object)t.gameObject.GetComponent(type);
			}
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
