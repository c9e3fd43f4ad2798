/*
 * Drives the in-game HUD for a maze race. Awake finds the labels and images under UiPanel and
 * Start loads the sprites. Each frame, Update measures each racer's distance to the finish marker,
 * shows it in meters and swaps the rank badge when the order changes. SetEntryBox must run before
 * Update measures anyone, because Update reads startBoxTr and finishBoxTr as soon as a racer
 * transform is set. StartGame stamps the start time behind the single-game clock, FinishGame
 * returns the last elapsed time, and the pickup setters update a counter and punch-scale its icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class InGameUIControl : MonoBehaviour
{
    public RectTransform UiPanel;
    public RectTransform PadPanel;
    public RectTransform PadLook;

	public Text[] skillText;

	GameObject myRankObject;
	Image myRankImage;
	Sprite firstImage;
	Sprite secondImage;
	Text myText;
	Text otherText;

	float finishDistance;

	float myDistance;
	float otherDistance;

	public Transform playerTr;
	public Transform otherTr;

	Transform startBoxTr;
	Transform finishBoxTr;

	/// <summary>
	/// accel and slow are the spring pull and damping used by ElasticMove.
	/// </summary>
	[SerializeField]
	private float accel = 0.2f;
	[SerializeField]
	private float slow = 0.7f;
	float prevX = 1;
	float prevY = 1;

	float colliderSpace = 1.0f;
	/// <summary>
	/// World units are multiplied by this to get the meters shown, so 3.2 units reads as 16M.
	/// </summary>
	int meterConversionValue = 5;
	/// <summary>
	/// Starts at 1 to match firstImage, which Start puts on the badge.
	/// </summary>
	int myRank = 1;

	public Sprite one;
	public Sprite two;
	public Sprite three;
	public Sprite go;

	Canvas canvas;
	float centerXPos;
	float centerYPos;

	public Image ReadyCountImage;

	CarmeraState viewMode;

	float StartTime;
	float FinishTime;

	float CurrentTime;

	public bool isElasticMove;

	private Text goldText;
	private Text gemText;

	private GameObject goldImageObject;
	private GameObject gemImageObject;

	private float vx = 0f;
	private float vy = 0f;

	void Awake () {
        canvas = GetComponent<Canvas>();
        centerXPos = canvas.GetComponent<RectTransform>().position.x;
        centerYPos = canvas.GetComponent<RectTransform>().position.y;

        // Awake throws if any of these named children is missing under UiPanel or Panel.
        myRankObject = UiPanel.GetComponent<RectTransform>().FindChild("myRankObject").gameObject;
		// The badge sits at half scale until the first rank change, when PlayRankAni resets it to
		// full size.
		myRankObject.transform.localScale = new Vector3 (0.5f, 0.5f, 1.0f);
		myRankImage = myRankObject.GetComponent<Image>();

        Transform Panel = UiPanel.GetComponent<RectTransform>().FindChild("Panel");
        myText = (Panel.FindChild("MyText")).GetComponent<Text>();
        otherText = (Panel.FindChild("OtherText")).GetComponent<Text>();

        goldText = UiPanel.GetComponent<RectTransform>().FindChild("text_gold").GetComponent<Text>();
        gemText = UiPanel.GetComponent<RectTransform>().FindChild("text_gem").GetComponent<Text>();

        goldImageObject = UiPanel.GetComponent<RectTransform>().FindChild("image_gold").gameObject;
        gemImageObject = UiPanel.GetComponent<RectTransform>().FindChild("image_gem").gameObject;
    }

	void Start () {
        myText.text = "MyText";
        otherText.text = "OtherText";

        firstImage = Resources.Load<Sprite>("Textures/ui/1ST (1)");
		secondImage = Resources.Load<Sprite>("Textures/ui/2ND (1)");

		one = Resources.Load<Sprite>("Textures/ui/1");
		two = Resources.Load<Sprite>("Textures/ui/2");
		three = Resources.Load<Sprite>("Textures/ui/3");
		go = Resources.Load<Sprite>("Textures/ui/GO!");

		myRankImage.sprite = firstImage;

		// skillText needs at least four entries, filled from the current language's row.
		skillText[0].text = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 0];
		skillText[1].text = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 1];
		skillText[2].text = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 2];
		skillText[3].text = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 3];
    }

    void Update()
    {
        if (StateManager.instance.IsGameOver == false)
        {
            // Shows the previous frame's distances because it runs before they are recomputed, so
            // the first frame reads 0M.
            SetRankText((int)myDistance, (int)otherDistance);
            if (playerTr)
            {
                // Until a racer enters the maze, the start marker stands in for their position, so
                // both racers show the full start-to-finish distance.
                if (GameData.instance.IsPlayerEnterMaze == true)
                {
                    myDistance = CalCaracterDistance(playerTr.position, finishBoxTr.position);
                }
                else
                {
                    myDistance = CalCaracterDistance(startBoxTr.position, finishBoxTr.position);
                }
            }
            if (otherTr)
            {
                if (GameData.instance.IsOtherEnterMaze == true)
                {
                    otherDistance = CalCaracterDistance(otherTr.position, finishBoxTr.position);
                }
                else
                {
                    otherDistance = CalCaracterDistance(startBoxTr.position, finishBoxTr.position);
                }
            }

            // A tie falls to the else branch, so equal distances keep this player first.
            if (myDistance > otherDistance)
            {
                // OnRankChange fires only when the rank actually flips, so the badge animation
                // doesn't restart every frame.
                if (myRank != 2)
                {
                    myRank = 2;
                    OnRankChange(myRank);
                }
            }
            else
            {
                if (myRank != 1)
                {
                    myRank = 1;
                    OnRankChange(myRank);
                }
            }
        }
        else
        {
            SetRankText(0, 0);
        }
        // Runs even after game over, so CurrentTime keeps advancing, but the clock text is written
        // only while the game is live.
        CalPlayTime();
    }

	/// <summary>
	/// Stops any running tween and resets the badge to scale 1. It then waits for the end of the
	/// frame and punches the scale by 3 over one second with elastic easing.
	/// </summary>
	IEnumerator PlayRankAni(float tx, float ty, GameObject target)
	{
		iTween.Stop (target);
		myRankObject.transform.localScale = new Vector3 (1, 1, 1);
		yield return new WaitForEndOfFrame();


		Hashtable ht = new Hashtable();

		ht.Add("x", 3);
		ht.Add("y", 3);
		ht.Add("time", 1f);

		ht.Add("easeType", iTween.EaseType.easeInOutElastic);

		ht.Add("target", target);
		iTween.PunchScale (target, ht);
	}

	/// <summary>
	/// Damped spring step, meant to run once per frame. From scale 1 toward 0.5 with zero velocity,
	/// vx becomes -0.1 and the scale 0.9. The next step gives -0.07 - 0.08 = -0.15 and a scale of
	/// 0.75.
	/// </summary>
	public void ElasticMove(float tx, float ty, GameObject target)
	{
        vx = (vx * slow) + accel * (tx - target.transform.localScale.x);
        vy = (vy * slow) + accel * (ty - target.transform.localScale.y);
        float targetScale_X = target.transform.localScale.x + vx;
        float targetScale_Y = target.transform.localScale.y + vy;
        Vector3 targetScale = new Vector3(targetScale_X, targetScale_Y, 1);
        target.transform.localScale = targetScale;
    }

	public void OnRankChange(int rank)
	{
		// Single games show no rank, so neither the sprite nor the animation changes.
		if(StateManager.instance.ViewState == ViewState.SingleGame)
		{
			return;
		}


		if(rank == 1)
		{
			myRankImage.sprite = firstImage;
		}
		else
		{
			myRankImage.sprite = secondImage;
		}

		StartCoroutine( PlayRankAni(0.5f, 0.5f, myRankObject) );
	}

	public void SetRankText(int myDistance, int otherDistance)
	{
		myText.text = PlayerData.instance.MyProfileName + " : " + myDistance + "M";
		// Single games leave otherText to CalPlayTime, which uses it as the clock.
		if(StateManager.instance.ViewState == ViewState.MultiGame)
		{
			otherText.text = GameData.instance.OpProfileName + " : " + otherDistance + "M";
		}
	}

	public float CalCaracterDistance(Vector3 a, Vector3 b)//거리계산
	{
		float cal =  Vector3.Distance(a,b);
		return cal * meterConversionValue;
	}

	public void SetEntryBox(GameObject box1, GameObject box2)
	{
		// Both boxes need a child named DisObj, and its position is the point distances are
		// measured from.
		startBoxTr = box1.transform.FindChild ("DisObj").GetComponent<Transform> ();
		finishBoxTr = box2.transform.FindChild ("DisObj").GetComponent<Transform> ();
	}

	public void OnRedyAni(int ReadyCount)
	{
		// Counts outside 0 to 3 leave the image and sound unchanged.
		if(ReadyCount == 0)
		{
			ReadyCountImage.sprite = go;
			SoundManager.instance.GoSound();
		}
		else if(ReadyCount == 1)
		{
			ReadyCountImage.sprite = one;
			SoundManager.instance.ReadySound();
		}
		else if(ReadyCount == 2)
		{
			ReadyCountImage.sprite = two;
			SoundManager.instance.ReadySound();
		}
		else if(ReadyCount == 3)
		{
			ReadyCountImage.sprite = three;
			SoundManager.instance.ReadySound();
		}
	}

	public void StartGame()
	{
		// Based on Time.time, so elapsed time is measured from this call.
		StartTime = Time.time;
		if (StateManager.instance.ViewState == ViewState.SingleGame) {
			myRankObject.SetActive (false);
		} else {
			myRankObject.SetActive (true);
		}

	}

	public float FinishGame()
	{
		// Returns the value computed in the most recent Update, not a fresh reading.
		FinishTime = CurrentTime;
		return FinishTime;
	}

	private void CalPlayTime()
	{
		CurrentTime = Time.time - StartTime;
		// For 125.7 seconds this gives minute 2, second 5 and hour 0, shown as 00:02:05.
		int minute =(int) (CurrentTime * 1.0f/60f);
		int second = (int)(CurrentTime % 60);

		int hour = (int)(minute * 1.0f/60f);

		if(StateManager.instance.ViewState == ViewState.SingleGame && StateManager.instance.IsGameOver == false)
		{
			string hourText = hour.ToString ();
			string minuteText = minute.ToString ();
			string secondText = second.ToString ();

			// Pads to two digits only, so values of 10 or more print as they are.
			if (hour < 10) {
				hourText = "0" + hour;
			}

			if (minute < 10) {
				minuteText = "0" + minute;
			}

			if (second < 10) {
				secondText = "0" + second;
			}
			otherText.text =  hourText + ":" + minuteText + ":" + secondText;

		}

	}

    public void SetGoldText(string value)
    {
        goldText.text = value;
        // Starts the coroutine by name with the icon as its single argument, replaying the same
        // punch-scale as the rank badge.
        StartCoroutine("PlayPickAnim", goldImageObject);
    }

    public void SetGemText(string value)
    {
        gemText.text = value;
        StartCoroutine("PlayPickAnim", gemImageObject);
    }

    IEnumerator PlayPickAnim(GameObject go)
    {
        iTween.Stop(go);
        go.transform.localScale = new Vector3(1, 1, 1);
        yield return new WaitForEndOfFrame();

        Hashtable ht = new Hashtable();

        ht.Add("x", 3);
        ht.Add("y", 3);
        ht.Add("time", 1f);

        ht.Add("easeType", iTween.EaseType.easeInOutElastic);

        ht.Add("target", go);
        iTween.PunchScale(go, ht);
    }
}
