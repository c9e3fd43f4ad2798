// Stands in for iTween (tweening library): MoveBy, ScaleTo and PunchScale run over frames as an iTween
// component added to the target, easing by easeType, and send their onupdate/oncomplete messages with
// their params to onupdatetarget/oncompletetarget.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// easeInOutElastic is named by the punches, which follow their own decaying swing instead.
	/// </summary>
	public enum EaseType { easeInOutQuart, easeInBack, easeInOutElastic }

	/// <summary>
	/// The tweens running now.
	/// </summary>
	public static List<iTween> tweens = new List<iTween>();

	Hashtable args;
	bool punch;
	bool move;
	Vector3 amount;
	float time;
	float elapsed;
	float done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>
	/// Moves the target's local position by x/y.
	/// </summary>
	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, Axes(args, Vector3.zero), true, false);
	}

	/// <summary>
	/// Scales the target to x/y; z keeps its scale.
	/// </summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 scale = target.transform.localScale;
		Launch(target, args, Axes(args, scale) - scale, false, false);
	}

	/// <summary>
	/// Swings the target's scale out by x/y and back in a decaying wobble, ending where it began.
	/// </summary>
	public static void PunchScale(GameObject target, Hashtable args)
	{
		Launch(target, args, Axes(args, Vector3.zero), false, true);
	}

	/// <summary>
	/// Stops every tween where it stands; no oncomplete is sent.
	/// </summary>
	public static void Stop()
	{
		foreach (iTween tween in tweens.ToArray())
			tween.Halt();
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Halt();
	}

	static Vector3 Axes(Hashtable args, Vector3 value)
	{
		return new Vector3(Convert.ToSingle(args["x"]), Convert.ToSingle(args["y"]), value.z);
	}

	static void Launch(GameObject target, Hashtable args, Vector3 amount, bool move, bool punch)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.amount = amount;
		tween.move = move;
		tween.punch = punch;
		tween.time = Convert.ToSingle(args["time"]);
		tweens.Add(tween);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		float now = punch ? (1f - t) * Mathf.Sin(t * 3f * Mathf.PI) : Ease((EaseType)args["easeType"], t);
		Vector3 step = amount * (now - done);
		done = now;
		if (move)
			transform.localPosition += step;
		else
			transform.localScale += step;
		Send("onupdate");
		if (t < 1f)
			return;
		Halt();
		Send("oncomplete");
	}

	static float Ease(EaseType type, float t)
	{
		if (type == EaseType.easeInOutQuart)
			return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * Mathf.Pow(1f - t, 4f);
		// easeInBack: dips below 0 before it rises to 1.
		return 2.70158f * t * t * t - 1.70158f * t * t;
	}

	void Send(string message)
	{
		if (!args.Contains(message))
			return;
		((GameObject)args[message + "target"]).SendMessage((string)args[message], args[message + "params"]);
	}

	void Halt()
	{
		tweens.Remove(this);
		enabled = false;
		Destroy(this);
	}

	void OnDestroy()
	{
		tweens.Remove(this);
	}
}
