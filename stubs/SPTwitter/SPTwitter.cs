// Stands in for the SPTwitter plug-in (Twitter sign-in and posting): Init, AuthenticateUser and Post
// answer through their events at once; a post is printed and succeeds unless the setting
// AccountRefuses (default: the environment variable TWITTER_REFUSES is set) says the account refuses it.
using System;
using UnityEngine;

public class TWResult
{
	public bool IsSucceeded;

	public TWResult(bool succeeded)
	{
		IsSucceeded = succeeded;
	}
}

public class SPTwitter : MonoBehaviour
{
	public static bool AccountRefuses = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("TWITTER_REFUSES"));

	// An object of the scene, made on first use, so its listeners go with the scene; the sign-in stays.
	static SPTwitter s_instance;
	static bool s_authed;
	public static SPTwitter instance
	{
		get
		{
			if (s_instance == null) s_instance = new GameObject("SPTwitter").AddComponent<SPTwitter>();
			return s_instance;
		}
	}
	public static SPTwitter Instance
	{
		get { return instance; }
	}

	public event Action<TWResult> OnTwitterInitedAction;
	public event Action<TWResult> OnAuthCompleteAction;
	public event Action<TWResult> OnPostingCompleteAction;

	public bool IsAuthed
	{
		get { return s_authed; }
	}

	public void Init(string consumerKey, string consumerSecret)
	{
		if (OnTwitterInitedAction != null)
		{
			OnTwitterInitedAction(new TWResult(true));
		}
	}

	public void AuthenticateUser()
	{
		s_authed = true;
		if (OnAuthCompleteAction != null)
		{
			OnAuthCompleteAction(new TWResult(true));
		}
	}

	public void Post(string status, Texture2D image)
	{
		bool ok = IsAuthed && !AccountRefuses;
		Console.WriteLine("Twitter post" + (image != null ? " with image" : "") + (ok ? "" : " refused") + ": " + status);
		if (OnPostingCompleteAction != null)
		{
			OnPostingCompleteAction(new TWResult(ok));
		}
	}
}
