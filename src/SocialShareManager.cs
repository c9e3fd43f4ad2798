/*
 * Posts a localized score message with an image to Twitter through the SPTwitter plug-in and
 * reports the result through MainScene's SNS popup. Init must run first: it finds MainScene, hooks
 * the plug-in's init, auth and post events, and starts the plug-in with the consumer keys. The
 * auth flag is static, so every instance shares it.
 */
using UnityEngine;

public class SocialShareManager : MonoBehaviour 
{
	private static readonly string TWITTER_CONSUMER_KEY = "YOUR_TWITTER_CONSUMER_KEY";
	private static readonly string TWITTER_CONSUMER_SECRET = "YOUR_TWITTER_CONSUMER_SECRET";
	private string androidAddress = "Android: http://store.example/android";
	private string iosAddress = "Apple: http://store.example/ios";
	
	static bool IsFacebookAuthed;
	static bool IsTwittAuthed= false;
	
	/* 오류가 나지 않기 위하여 필요한 변수 */
	private int languageVal;
	
	/* SNS에 포스팅할 이미지 파일 */
	public Texture2D ImageToShare;
	MainScene mainScene;
	string twitDescription;

	public void Init() 
	{
		mainScene = GameObject.Find("MainSceneCanvas").GetComponent<MainScene>();
		SPTwitter.Instance.OnTwitterInitedAction += OnInitTwitter;
		SPTwitter.Instance.OnAuthCompleteAction += OnAuthTwitter;
		SPTwitter.Instance.OnPostingCompleteAction += OnPostResultTwitter;
		
		SPTwitter.instance.Init(TWITTER_CONSUMER_KEY, TWITTER_CONSUMER_SECRET);
	}
	
	// The plug-in's object is shared and may outlive this one, so the handlers go with this one.
	private void OnDestroy()
	{
		SPTwitter.Instance.OnTwitterInitedAction -= OnInitTwitter;
		SPTwitter.Instance.OnAuthCompleteAction -= OnAuthTwitter;
		SPTwitter.Instance.OnPostingCompleteAction -= OnPostResultTwitter;
		SPTwitter.Instance.OnAuthCompleteAction -= onTwittPost;
	}
	
	private void OnInitTwitter(TWResult res) 
	{
		if(SPTwitter.instance.IsAuthed) 
		{
			IsTwittAuthed = true;
		}
		
	}
	
	private void OnAuthTwitter(TWResult res) 
	{	
		if(res.IsSucceeded) 
		{
			IsTwittAuthed = true;
		} 
		else 
		{
			IsTwittAuthed = false;
		}
	}
	
	private void OnPostResultTwitter(TWResult res) 
	{
		if(res.IsSucceeded) 
		{
			mainScene.setSNSCallbackPopup(true);
		} 
		else 
		{
			mainScene.setSNSCallbackPopup(false);
		}
	}
	
	private void OnPostSuccessFacebook()
	{

	}
	
	private void OnPostSuccess_twitter()
	{
		
	}
	
	private void OnPostFailed()
	{
		
	}

	/// <summary>
	/// The message is the title, the first description part, the size as "NxN" ("7" gives "7x7"),
	/// the second part, then the two store lines. Without auth it starts a login and leaves the
	/// post to onTwittPost.
	/// </summary>
	public void TwittPost(string mapSize)
	{
		twitDescription = LocalizedString.SNS_POSTING_TITLE[LocalizedString.LANGUAGE]
						+ LocalizedString.SNS_POSTING_DESCRIPTION[LocalizedString.LANGUAGE, 0] + mapSize + "x" + mapSize
						+ LocalizedString.SNS_POSTING_DESCRIPTION[LocalizedString.LANGUAGE, 1] + "\n"
						+ androidAddress + "\n"
						+ iosAddress;
		
		if(!IsTwittAuthed)
		{
			SPTwitter.Instance.OnAuthCompleteAction += onTwittPost;
			SPTwitter.instance.AuthenticateUser();
		}
		else
		{
			SPTwitter.instance.Post(twitDescription, ImageToShare); 
		}
	}

	/// <summary>
	/// One-shot handler that unhooks itself first, so a later login does not post again. It posts
	/// whatever the auth result was.
	/// </summary>
	private void onTwittPost(TWResult res)
	{
		SPTwitter.Instance.OnAuthCompleteAction -= onTwittPost;
		SPTwitter.instance.Post(twitDescription, ImageToShare); 
	}
}
