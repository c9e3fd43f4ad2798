// Part of the ad stand-ins (not a vendor type): a hidden object that delivers an ad's answer in the
// next frame, as the ad services answer after their ad has been on screen.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	class AdFrames : MonoBehaviour
	{
		static AdFrames runner;
		List<Action> pending = new List<Action>();

		public static void NextFrame(Action action)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("AdFrames");
				Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<AdFrames>();
			}
			runner.pending.Add(action);
		}

		void Update()
		{
			List<Action> due = pending;
			pending = new List<Action>();
			foreach (Action action in due)
			{
				action();
			}
		}
	}
}
