// Stands in for Unity's engine (UnityEngine): the player loop. Engine is the stand-in's driver (not a Unity
// type): the Host and the tests build a scene between BeginScene and EndScene, then run frames of 1/30 s.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static partial class Engine
	{
		public static string DataPath = Path.Combine(AppContext.BaseDirectory, "data");
		public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool QuitRequested;
		public static TextWriter Log;

		internal const float FrameTime = 1f / 30f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static List<GameObject> loading;   // objects of the scene being built, not yet awake
		static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();

		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed).ToArray(); }

		// Destroys every object and starts time again (for tests).
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
			objects.Clear();
			destroys.Clear();
			loading = null;
			Time.Restart();
			Input.Clear();
			clickedLabels.Clear();
			drawnLabels.Clear();
			Resources.cache.Clear();
			QuitRequested = false;
		}

		public static void BeginScene() { if (loading == null) loading = new List<GameObject>(); }

		// As a scene load: every object made since BeginScene gets Awake, then OnEnable.
		public static void EndScene()
		{
			List<GameObject> made = loading ?? new List<GameObject>();
			loading = null;
			Time.LevelLoaded();
			foreach (GameObject g in made)
			{
				g.pending = false;
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray()) Activate(b);
			}
		}

		// The requests in flight: the next frame waits for them, so a reply arrives in the frame after
		// its request whatever this machine's speed.
		static readonly List<Task> network = new List<Task>();
		public static T Network<T>(T task) where T : Task { network.Add(task); return task; }

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void Seconds(float s) { Frames((int)Math.Ceiling(s / FrameTime - 1e-3)); }

		// One frame: Start for new behaviours, FixedUpdate, Update, coroutines, LateUpdate, OnGUI,
		// end of frame (WaitForEndOfFrame), then the objects destroyed in this frame.
		public static void Frame()
		{
			foreach (Task t in network.ToArray()) Task.WhenAny(t).Wait(TimeSpan.FromSeconds(10));   // a failed one too
			network.Clear();
			Time.Advance();
			Input.BeginFrame();
			Behaviour[] all = objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().ToArray();
			foreach (Behaviour b in all) StartIfDue(b);
			Pass(all, "FixedUpdate");
			foreach (Behaviour b in all) if (Runs(b)) { StartIfDue(b); Messages.Send(b, "Update"); }
			RunCoroutines(false);
			Pass(all, "LateUpdate");
			Pass(all, "OnGUI");
			RunCoroutines(true);
			foreach (var d in destroys.ToArray())
				if (d.due <= Time.time + 1e-4f) { destroys.Remove(d); DestroyNow(d.obj); }
			Input.EndFrame();
		}

		static bool Runs(Behaviour b) { return b.awoken && b.enabled && !b.destroyed && b.gameObject.live && b.gameObject.activeInHierarchy; }
		static void StartIfDue(Behaviour b) { if (!b.started && Runs(b)) { b.started = true; Messages.Send(b, "Start"); } }
		static void Pass(Behaviour[] all, string message) { foreach (Behaviour b in all) if (b.started && Runs(b)) Messages.Send(b, message); }

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (MonoBehaviour m in objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.coroutines.Count > 0).ToArray())
				foreach (Coroutine c in m.coroutines.ToArray())
					if (c.Ready(endOfFrame)) c.Step();
		}

		internal static void Register(GameObject g)
		{
			g.live = true;
			objects.Add(g);
			if (loading != null) { loading.Add(g); g.pending = true; }
		}

		internal static void ComponentAdded(Component c)
		{
			GameObject g = c.gameObject;
			if (c is Behaviour b && g.live && !g.pending && g.activeInHierarchy) Activate(b);
		}

		// Awake (first time) then OnEnable for every behaviour of an object that became active, and its active children.
		static void Wake(GameObject g)
		{
			if (g.pending) return;
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
				if (g.activeInHierarchy) Activate(b);
			foreach (Transform c in g.transform.children.ToArray())
				if (c.gameObject.activeSelf) Wake(c.gameObject);
		}
		static void Activate(Behaviour b)
		{
			if (b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Messages.Send(b, "Awake"); }
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Messages.Send(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			if (!g.live || g.pending) return;
			if (nowActive) Wake(g);
			else Sleep(g);
		}
		static void Sleep(GameObject g)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
			{
				if (b.awoken && b.enabled) Messages.Send(b, "OnDisable");
				if (b is MonoBehaviour m) m.StopAllCoroutines();
			}
			foreach (Transform c in g.transform.children.ToArray())
				if (c.gameObject.activeSelf) Sleep(c.gameObject);
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj) destroys.Add((obj, Time.time + t));
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject g)
			{
				foreach (Transform c in g.transform.children.ToArray()) DestroyNow(c.gameObject);
				bool active = g.activeInHierarchy;
				foreach (Component c in g.components.ToArray()) DestroyComponent(c, active);
				g.destroyed = true;
				g.transform.parentT?.children.Remove(g.transform);
				g.transform.parentT = null;
				objects.Remove(g);
			}
			else if (obj is Component c && !(c is Transform))
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
		}
		static void DestroyComponent(Component c, bool active)
		{
			if (c is Behaviour b && b.gameObject.live && b.awoken)
			{
				if (active && b.enabled) Messages.Send(b, "OnDisable");
				Messages.Send(b, "OnDestroy");
			}
			if (c is MonoBehaviour m) m.StopAllCoroutines();
			c.destroyed = true;
		}
	}
}
