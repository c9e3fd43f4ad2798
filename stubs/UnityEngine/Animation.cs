// Stands in for Unity's engine (UnityEngine): Animator and Animation as plain state. Nothing moves;
// an Animation counts as playing for its clip's length.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		float endTime = -1f;

		public bool isPlaying { get { return Time.time < endTime; } }

		public bool Play()
		{
			if (clip == null) return false;
			endTime = Time.time + clip.length;
			return true;
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		string state;
		Dictionary<string, int> ints = new Dictionary<string, int>();

		public void Play(string stateName) { state = stateName; }

		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name)
		{
			int v;
			return ints.TryGetValue(name, out v) ? v : 0;
		}
	}
}
