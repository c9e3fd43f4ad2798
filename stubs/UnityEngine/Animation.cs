// Stands in for Unity's engine (UnityEngine): Animator and Animation as plain state. Nothing moves;
// no Animation here is given a clip, so, as in Unity, Play starts nothing and it is never playing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public bool isPlaying { get { return false; } }

		public bool Play() { return false; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		Dictionary<string, int> ints = new Dictionary<string, int>();

		string state;

		// With no clips, the state last played is the current one at once.
		public void Play(string stateName) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }

		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name)
		{
			int v;
			return ints.TryGetValue(name, out v) ? v : 0;
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string name;

		internal AnimatorStateInfo(string name) { this.name = name; }

		public bool IsName(string name) { return this.name == name; }
	}
}
