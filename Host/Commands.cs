// The host's typed commands: its input, physics and network peer. Each command but frames and wait
// is followed by one frame.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using DopplerInteractive.TidyTileMapper.LevelGeneration;
using DopplerInteractive.TidyTileMapper.Utilities;
using UnityStandardAssets.CrossPlatformInput;

namespace Host
{
	public static class Commands
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		// Runs one command line (# starts a comment); false when it asks to quit. Bad commands print an error.
		public static bool Run(string line, TextWriter output)
		{
			if (line.Contains('#')) line = line.Substring(0, line.IndexOf('#'));
			string[] a = Words(line, 0);
			if (a.Length == 0) return true;
			try
			{
				switch (a[0])
				{
					case "quit": return false;
					case "frames": Engine.Frames(int.Parse(a[1])); return true;
					case "wait": Engine.Seconds(Num(a[1])); return true;
					case "send":
						a = Words(line, 4);
						Find(a[1]).SendMessage(a[2], a.Length > 3 ? Value(a[3]) : null);
						break;
					case "click":
						Button b = GameObject.Find(a[1]) ? GameObject.Find(a[1]).GetComponent<Button>() : null;
						if (b != null && !b.enabled) throw new Exception("the button is disabled");
						string label = Words(line, 2)[1];
						if (b != null) b.onClick.Invoke();
						else if (Engine.GUILabels.Contains(label)) Engine.ClickGUI(label);
						else throw new Exception("no button " + label + " is shown");
						break;
					case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); break;
					case "mouse":
						Vector3 at = new Vector3(Num(a[2]), Num(a[3]), 0);
						if (a.Length > 4) Engine.Pointer(Find(a[4]), a[1], at);
						else Engine.SetMouse(0, a[1] == "move" ? Input.GetMouseButton(0) : a[1] == "down", at);
						break;
					case "axis": CrossPlatformInputManager.SetAxis(a[1], Num(a[2])); break;
					case "type":
						a = Words(line, 3);
						GameObject o = Find(a[1]);
						string text = a.Length > 2 ? a[2] : "";
						if (o.GetComponent<InputField>() != null) o.GetComponent<InputField>().text = text;
						else o.GetComponent<Text>().text = text;
						break;
					case "put": Find(a[1]).transform.position = new Vector3(Num(a[2]), Num(a[3]), Num(a[4])); break;
					case "trigger":
						Collider other = Find(a[2]).GetComponent<Collider>() ?? throw new Exception(a[2] + " has no collider");
						Find(a[1]).SendMessage(a[3] == "exit" ? "OnTriggerExit" : "OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
						break;
					case "opponent": Opponent(a); break;
					case "add": Add(a); return true;   // the editor's part: no time passes
					case "show":
						Transform t = Find(a[1]).transform;
						Light light = t.GetComponent<Light>();
						output.WriteLine(a[1] + ": position " + t.position + ", rotation " + Euler(t.rotation) + ", scale " + t.localScale
							+ (light != null ? ", intensity " + light.intensity.ToString("F2", Inv) : ""));
						break;
					case "perlin":
						// The tile mapper's part: it hands the level generator the map's size; a solid cell prints #.
						bool[,] map = new PerlinGenerator().GetLevelMap(int.Parse(a[1]), int.Parse(a[2]));
						for (int y = 0; y < map.GetLength(1); y++)
							output.WriteLine(string.Concat(Enumerable.Range(0, map.GetLength(0)).Select(x => map[x, y] ? '#' : '.')));
						break;
					case "screen": Show(output); break;
					default: output.WriteLine("unknown command: " + line); return true;
				}
				Engine.Frame();
			}
			catch (Exception e)
			{
				output.WriteLine("error: " + line + ": " + (e.InnerException ?? e).Message);
			}
			return true;
		}

		static string[] Words(string line, int n)
		{
			return n == 0 ? line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
				: line.Trim().Split((char[])null, n, StringSplitOptions.RemoveEmptyEntries);
		}
		static float Num(string s) { return float.Parse(s, Inv); }
		static object Value(string s) { int i; return int.TryParse(s, NumberStyles.Integer, Inv, out i) ? i : (object)s; }
		static GameObject Find(string name)
		{
			GameObject g = GameObject.Find(name);
			if (g == null) throw new Exception("no active object " + name);
			return g;
		}

		// What a scene author does in the editor: adds the component to the object (made if there is
		// none, and woken once its fields are set) and sets its public fields as the inspector does.
		static void Add(string[] a)
		{
			GameObject g = GameObject.Find(a[1]);
			if (g == null) { g = new GameObject(a[1]); g.SetActive(false); }
			Type type = typeof(Main).Assembly.GetType(a[2]) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + a[2])
				?? throw new Exception("no component " + a[2]);
			Component c = g.AddComponent(type);
			for (int i = 3; i + 1 < a.Length; i += 2)
			{
				FieldInfo f = type.GetField(a[i]) ?? throw new Exception(a[2] + " has no field " + a[i]);
				Type t = f.FieldType;
				f.SetValue(c, t == typeof(GameObject) ? Find(a[i + 1]) : typeof(Component).IsAssignableFrom(t) ? Find(a[i + 1]).transform.GetComponent(t)
					: t == typeof(bool) ? bool.Parse(a[i + 1]) : Convert.ChangeType(Num(a[i + 1]), t, Inv));
			}
			g.SetActive(true);
		}

		// A rotation's Euler angles as Unity gives them (degrees 0 to 360, turned about z, then x, then y).
		static Vector3 Euler(Quaternion q)
		{
			Vector3 f = q * new Vector3(0, 0, 1), r = q * new Vector3(1, 0, 0), u = q * Vector3.up;
			Func<double, float> deg = v => (float)Math.Round((v * 180 / Math.PI + 360) % 360, 3);
			return new Vector3(deg(Math.Asin(-f.y)), deg(Math.Atan2(f.x, f.z)), deg(Math.Atan2(r.y, u.y)));
		}

		// The Photon stand-in's remote peer.
		static void Opponent(string[] a)
		{
			switch (a[1])
			{
				case "join":
					if (PhotonCloud.Join(Player(a.Length > 2 ? a[2] : "Opponent")) == null) throw new Exception("no open room to join");
					break;
				case "leave": PhotonCloud.Leave(); break;
				case "rpc":
					int view, at = int.TryParse(a[2], out view) ? 3 : 2;
					if (at == 2) view = MultiConnector.ScenePhotonView.viewID;
					PhotonCloud.Rpc(view, a[at], a.Skip(at + 1).Select(Value).ToArray());
					break;
				case "instantiate":
				case "sceneobject":
					PhotonCloud.Instantiate(a[2], new Vector3(Num(a[3]), Num(a[4]), Num(a[5])), Quaternion.identity,
						a.Skip(6).Select(Value).ToArray(), a[1] == "sceneobject");
					break;
				case "move":
					// What the opponent's game sends of its character: position, rotation, scale, walking.
					Transform other = Find("other").transform;
					PhotonCloud.Serialize(other.GetComponent<PhotonView>().viewID, new Vector3(Num(a[2]), Num(a[3]), Num(a[4])),
						other.rotation, other.localScale, (int)UnityStandardAssets.Characters.FirstPerson.CharacterAniState.Walk);
					break;
				case "room":
					if (PhotonCloud.CreateRoom(a[2], Room(a.Length > 3 ? int.Parse(a[3]) : 0), new[] { RoomProperty.MapIndex }, true, Player(a.Length > 4 ? a[4] : "Opponent")) == null)
						throw new Exception("a room of that name exists");
					break;
				default: throw new Exception("unknown opponent command " + a[1]);
			}
		}

		// What the opponent's game writes into its player's properties.
		static ExitGames.Client.Photon.Hashtable Player(string name)
		{
			return new ExitGames.Client.Photon.Hashtable { { "skinIndex", 0 }, { "myProfileName", name }, { "myTexture", new byte[0] }, { "myCountryCode", "xx" } };
		}

		// What the opponent's game puts into the properties of a room it makes: a 15 x 15 maze on grass.
		static ExitGames.Client.Photon.Hashtable Room(int mapIndex)
		{
			const int size = 15;
			bool[,] maze = MazeGenerator.GenerateMaze(size, size, MazeGenerator.MazeType.RecursiveBacktracker);
			BlockMap map = BlockUtilities.CreateBlockMap("DynamicMap", Vector3.one, size, size, BlockMap.GrowthAxis.Forward);
			Vector3 at = new Vector3((size + 1) / 2f, 0.5f, (size + 1) / 2f);
			Vector3[] open = (from y in Enumerable.Range(0, size) from x in Enumerable.Range(0, size) where maze[x, y]
				select BlockUtilities.GetMathematicalPosition(map, x, y) + at).ToArray();
			UnityEngine.Object.Destroy(map.gameObject);
			Func<int, int> door = x => Enumerable.Range(1, size - 2).First(y => maze[x, y]);
			return new ExitGames.Client.Photon.Hashtable { { RoomProperty.MapIndex, mapIndex }, { RoomProperty.MapName, "DynamicMap" },
				{ RoomProperty.TileSize, Vector3.one }, { RoomProperty.Width, size }, { RoomProperty.Height, size },
				{ RoomProperty.StartIdx, door(1) }, { RoomProperty.FinishIdx, door(size - 2) },
				{ RoomProperty.GrowthAxis, (int)BlockMap.GrowthAxis.Forward }, { RoomProperty.MazeType, (int)MazeGenerator.MazeType.RecursiveBacktracker },
				{ RoomProperty.MazeData, DynamicMapController.ToOneDimension(maze) }, { RoomProperty.BackGroundType, 0 }, { RoomProperty.WeatherType, 0 },
				{ RoomProperty.MazeX, size }, { RoomProperty.MazeY, size }, { RoomProperty.EmptyBlocks, open }, { RoomProperty.MatTypes, new int[0] } };
		}

		// What the player would see: the active texts by object, the open popups and the GUI labels.
		static void Show(TextWriter output)
		{
			// The reward popup's panel stays active, off the screen, between its slides.
			foreach (Text t in Scene.Roots.Where(g => g && g.activeInHierarchy && !(g.GetComponent<A_Popup>() && !g.GetComponent<A_Popup>().isAnimate))
				.SelectMany(g => g.GetComponentsInChildren<Text>()))
			{
				Transform up = t.transform.parent;
				string who = up != null && up.GetComponent<Button>() != null ? "button " + up.name : t.name;
				if (t.enabled && t.text != "") output.WriteLine(who + ": " + t.text.Replace("\n", " / "));
			}
			N_Popup n = GameObject.Find("N_PopupObject").GetComponent<N_Popup>();
			if (n.isPopupOpen) output.WriteLine("popup open: " + n.txtTitle.text);
			if (GameObject.Find("S_PopupObject").GetComponent<S_Popup>().isPopupOpen) output.WriteLine("skill popup open");
			GameObject count = GameObject.Find("ImageObject");
			if (count && count.GetComponent<Image>().sprite) output.WriteLine("countdown: " + count.GetComponent<Image>().sprite.name);
			foreach (string l in Engine.GUILabels) output.WriteLine("gui: " + l);
		}
	}
}
