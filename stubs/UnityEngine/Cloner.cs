// Stands in for Unity's engine (UnityEngine): what Object.Instantiate does. A hierarchy is copied with its
// components; references into the copy are re-pointed at the copy. Engine components keep their fields of
// plain values, engine objects, arrays and lists; script fields are copied as Unity serializes them (public
// or [SerializeField]; others start fresh).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
			// Any other Object throws here, unlike Unity, whose Instantiate also clones other
			// assets such as a ScriptableObject or a Material.
			if (source == null) throw new ArgumentException("Only a GameObject or a Component can be instantiated here.");

			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component).ToArray())
				CopyFields(pair.Key, pair.Value, map);
			if (position.HasValue) { copy.transform.localPosition = position.Value; copy.transform.localRotation = rotation.Value; }

			var made = map.Values.OfType<GameObject>().ToList();
			foreach (GameObject g in made) Engine.Register(g);
			if (!made[0].pending && copy.activeInHierarchy) Engine.ActiveChanged(copy, true);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name, false) { tag = source.tag, activeSelfFlag = source.activeSelfFlag };
			map[source] = g;
			if (source.transform.GetType() != typeof(Transform)) g.AddComponent(source.transform.GetType());
			map[source.transform] = g.transform;
			if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					object v = f.GetValue(from);
					if (Copyable(v, engine)) f.SetValue(to, Value(v, map));
				}
			}
		}

		// Values Unity would carry over: engine objects, plain values, arrays and lists of those, serializable classes.
		static bool Copyable(object v, bool engine)
		{
			if (v == null || v is Object || v is string || v.GetType().IsValueType || v is Array) return true;
			if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) return true;
			return !engine && v.GetType().IsDefined(typeof(SerializableAttribute), false);
		}

		static object Value(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return o != null && map.TryGetValue(o, out Object n) ? n : v;
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Array a)
			{
				Array c = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) c.SetValue(Value(a.GetValue(i), map), i);
				return c;
			}
			if (v is IList list)
			{
				var c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) c.Add(Value(e, map));
				return c;
			}
			// The copy is made without its constructor, so its field initializers do not run, and
			// fields that CopyFields skips stay at their default values; Unity's serializer builds
			// such a class through its constructor.
			object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
