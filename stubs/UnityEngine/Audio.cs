// Stands in for Unity's engine (UnityEngine): AudioSource and AudioClip as plain state. No sound is
// made and every clip here is empty, so a source counts as playing only while it loops, until stopped.

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1f;
		bool playing;

		public bool isPlaying { get { return playing && clip != null && loop; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}
}
