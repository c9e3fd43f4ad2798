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

public class SPTwitter
{
	public static bool AccountRefuses = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("TWITTER_REFUSES"));

	public static readonly SPTwitter instance = new SPTwitter();
	public static SPTwitter Instance
	{
		get { return instance; }
	}

	public event Action<TWResult> OnTwitterInitedAction;
	public event Action<TWResult> OnAuthCompleteAction;
	public event Action<TWResult> OnPostingCompleteAction;

	public bool IsAuthed;

	public void Init(string consumerKey, string consumerSecret)
	{
		if (OnTwitterInitedAction != null)
		{
			OnTwitterInitedAction(new TWResult(true));
		}
	}

	public void AuthenticateUser()
	{
		IsAuthed = true;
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
