/*
 * Runs a matchmaking screen in which a vertical reel of opponent portraits spins, slows onto one
 * chosen slot after an opponent is reported, and then both players' stake coins fly toward a
 * central pile. Init resets state, fills the reel with blurred placeholders and builds coin stacks
 * for the tier in goldType. MatchStart starts the spin, and EnemyFindSet reports that an opponent
 * exists. Update advances three phases through the flags matchStart, downSpeed and isAnimation,
 * and the last phase starts StartGoldAnimation. Each finished coin tween calls EndGoldAnimation,
 * which marks the player ready once every coin has arrived.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class MatchingScene : MonoBehaviour
{
	public RectTransform UiPanel;
	public GameObject titleImage;
	public RawImage myCountryImage;
	public RawImage myProfileImage;
	public RawImage opCountryImage;
	public RawImage[] opProfileImages;
	public RawImage opProfileDummyImage;
	public Texture2D myProfileTexture;
	public Texture2D opProfileTexture;
	public Texture opCountryTexture;
	public GameObject tGold;
	public GameObject pGold;
	/// <summary>
	/// Stake tier that indexes titleInfo and goldInfo, so only 0, 1 or 2 are valid; it also fixes
	/// the coin count per side as (goldType + 1) * 10.
	/// </summary>
	public int goldType;

	public Text myName;
	public Text opName;
	public Text myGold;
	public Text opGold;


	private DataSet dataSet;

	/// <summary>
	/// Nine placeholder portraits, each loaded twice: blurred for the spin and sharp for after an
	/// opponent is found.
	/// </summary>
	private string[] gdProfLocations = { "profile_1", "profile_2", "profile_3", "profile_4", "profile_5", "profile_6", "profile_7", "profile_8", "profile_9" };
	private string[] titleInfo = { "bronze", "silver", "gold" };
	private int[] goldInfo = { 1000, 5000, 10000 };
	private Texture[] gdProfBlurTextures;
	private Texture[] gdProfOriTextures;

	private GameObject[] myGoldObjects;
	private GameObject[] opGoldObjects;

	private float speed;
	private int maxObject;
	/// <summary>
	/// Reel slot that ends on the opponent's real portrait and stops at the centre; it can be up to
	/// 8, so opProfileImages needs at least nine entries.
	/// </summary>
	private int fixedIndex;

	/// <summary>
	/// Index of the next placeholder texture to give a wrapping slot, cycling 0 to 8.
	/// </summary>
	private int mCnt;
	/// <summary>
	/// Wraps of the fixed slot counted after the opponent is found; two wraps start the slowdown.
	/// </summary>
	private int rCnt;
	/// <summary>
	/// Finished coin tweens, reset only in Init.
	/// </summary>
	private int aniCnt;

	private bool matchStart;
	private bool enemyFind;
	private bool downSpeed;
	private bool isAnimation;
	private bool notMatching;

	private float posGabDis;

	N_Popup n_popup;
	Main main;

	void Awake()
	{
		dataSet = GameObject.Find("DataObject").GetComponent<DataSet>();
		n_popup = GameObject.Find("N_PopupObject").GetComponent<N_Popup>();
		main = GameObject.Find("GameMain").GetComponent<Main>();
		main._matchingScene = this;
		textureSet();
	}

	/// <summary>
	/// Must run before MatchStart so slot positions, textures and coins exist.
	/// </summary>
	public void Init()
	{
		// Initialize;
		rCnt = 0;
		aniCnt = 0;
		enemyFind = false;
		downSpeed = false;
		isAnimation = false;
		notMatching = false;
		myName.text = string.Empty;
		opName.text = string.Empty;
		// One random value seeds both the slot cursor and the texture cursor.
		mCnt = fixedIndex = UnityEngine.Random.Range(0, gdProfLocations.Length);
		titleImage.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Matching/" + titleInfo[goldType]);
		opCountryImage.texture = Resources.Load<Texture>("FlagsRoundingImg/xx");
		opProfileDummyImage.gameObject.SetActive(true);
		// One eighth of a slot height; Update moves by speed * 50 per second, so the reel travels
		// about 6.25 slot heights per second.
		speed = opProfileImages[0].rectTransform.rect.height / 8;

		profileSet();
		goldSet();
	}

	public void MatchStart()
	{
		SoundManager.instance.MatchSpinSoundPlay();
		opProfileDummyImage.gameObject.SetActive(false);
		matchStart = true;
	}

	void textureSet()
	{
		gdProfBlurTextures = new Texture[gdProfLocations.Length];
		gdProfOriTextures = new Texture[gdProfLocations.Length];

		for (int i = 0; i < gdProfLocations.Length; i++)
		{
			gdProfBlurTextures[i] = Resources.Load<Texture>("Textures/Matching/" + gdProfLocations[i] + "_blur");
			gdProfOriTextures[i] = Resources.Load<Texture>("Textures/Matching/" + gdProfLocations[i]);
		}
	}

	void profileSet()
	{
		myCountryImage.texture = PlayerData.instance.MyCountryImg;
		myProfileImage.texture = PlayerData.instance.MyProfileImg;

		// Gives slots consecutive blurred placeholders starting at mCnt and wrapping after index
		// 8, e.g. mCnt 7 yields textures 7, 8, 0, 1 and so on.
		for (int i = 0; i < opProfileImages.Length; i++)
		{
			opProfileImages[i].texture = gdProfBlurTextures[mCnt];
			mCnt++;

			if (mCnt > gdProfLocations.Length - 1)
				mCnt -= gdProfLocations.Length;
		}

		// Stacks the slots in a column: slot 0 one height below centre, slot 1 at centre, and slot
		// i at (i - 1) heights above.
		opProfileImages[0].rectTransform.localPosition = new Vector3(0, -opProfileImages[0].rectTransform.rect.height, 0);
		opProfileImages[1].rectTransform.localPosition = Vector3.zero;

		for (int i = 2; i < opProfileImages.Length; i++)
		{
			opProfileImages[i].rectTransform.localPosition = new Vector3(0, opProfileImages[i].rectTransform.rect.height * (i - 1), 0);
		}

		myName.text = dataSet.getNameES2();
	}

	void goldSet()
	{
		// Coins from an earlier Init are destroyed using the old maxObject, so this has to run
		// before maxObject is recomputed.
		if (myGoldObjects != null)
		{
			for (int i = 0; i < maxObject; i++)
			{
				Destroy(myGoldObjects[i]);
				Destroy(opGoldObjects[i]);
			}
		}

		myGold.text = opGold.text = Convert.ToString(goldInfo[goldType]);

		myGold.gameObject.SetActive(false);
		opGold.gameObject.SetActive(false);
		// Gives 10, 20 or 30 coins per side for goldType 0, 1 or 2.
		maxObject = (goldType + 1) * 10;
		myGoldObjects = new GameObject[maxObject];
		opGoldObjects = new GameObject[maxObject];

		for (int i = 0; i < maxObject; i++)
		{
			GameObject myCoin = Instantiate(pGold);
			myCoin.name = Convert.ToString(i);
			myCoin.transform.SetParent(GetComponentInParent<Canvas>().GetComponent<RectTransform>());
			myCoin.transform.localScale = new Vector3(1.5f, 1.5f, 1);
			// Orders 6, 8, 10 and so on, so each higher coin in a stack draws over the one below
			// it.
			myCoin.GetComponent<SpriteRenderer>().sortingOrder = 5 + (i * 2 + 1);

			// Coins fill up to three stacks of ten, each 0.2 above the previous; the opponent's
			// stacks below mirror these at positive x.
			if (i < 10)
				myCoin.transform.localPosition = new Vector3(-10, -8 + (i * 0.2f), -17);

			else if (i < 20)
				myCoin.transform.localPosition = new Vector3(-11.4f, -8 + ((i - 10) * 0.2f), -17);

			else if (i < 30)
				myCoin.transform.localPosition = new Vector3(-10.1f, -8 + ((i - 20) * 0.2f), -18);

			myGoldObjects[i] = myCoin;
			myGoldObjects[i].gameObject.SetActive(false);

			GameObject opCoin = Instantiate(pGold);
			opCoin.name = Convert.ToString(i);
			opCoin.transform.SetParent(GetComponentInParent<Canvas>().GetComponent<RectTransform>());
			opCoin.transform.localScale = new Vector3(1.5f, 1.5f, 1);
			opCoin.GetComponent<SpriteRenderer>().sortingOrder = 5 + (i * 2 + 1);

			if (i < 10)
				opCoin.transform.localPosition = new Vector3(10, -8 + (i * 0.2f), -17);

			else if (i < 20)
				opCoin.transform.localPosition = new Vector3(11.4f, -8 + ((i - 10) * 0.2f), -17);

			else if (i < 30)
				opCoin.transform.localPosition = new Vector3(10.1f, -8 + ((i - 20) * 0.2f), -18);

			opGoldObjects[i] = opCoin;
			opGoldObjects[i].gameObject.SetActive(false);
		}
		// The template is hidden after cloning, and the pile starts transparent until
		// EndGoldAnimation raises its alpha.
		pGold.gameObject.SetActive(false);
		tGold.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
	}

	void Update()
	{
		// Slowdown ties speed to the fixed slot's height, e.g. y 100 gives speed 4, which is 200
		// units per second, so the reel decelerates as that slot nears the centre.
		if(downSpeed)
		{
			speed = opProfileImages[fixedIndex].rectTransform.localPosition.y * 0.04f;

			if(rCnt >= 2)
			{
				// Once the fixed slot is within one unit of centre, spinning ends and the snap
				// phase takes over.
				if(opProfileImages[fixedIndex].rectTransform.localPosition.y <= 1)
				{
					downSpeed = false;
					matchStart = false;
					isAnimation = true;
				}
			}
		}

		if(isAnimation)
		{
			// The snap speed is proportional to the remaining distance plus 1, so the motion never
			// reaches zero speed before the 0.1 threshold; every slot moves by the same step.
			posGabDis = opProfileImages[fixedIndex].rectTransform.localPosition.y + 1;
			for(int i = 0; i < opProfileImages.Length; i++)
			{
				opProfileImages[i].rectTransform.Translate((new Vector3(0, -posGabDis * 50, 0) * Time.deltaTime));

				// The stop check is inside the loop, so slots after index i skip this frame's
				// move; the reset below re-places them all anyway.
				if(opProfileImages[fixedIndex].rectTransform.localPosition.y <= 0.1f)
				{
					isAnimation = false;
					enemyFind = false;

					// Parks every other slot one height above centre, so only the fixed slot
					// remains visible at the centre.
					for(int j = 0; j < opProfileImages.Length; j++)
						opProfileImages[j].rectTransform.localPosition = new Vector3(0, opProfileImages[j].rectTransform.rect.height, 0);

					opProfileImages[fixedIndex].rectTransform.localPosition = Vector3.zero;
					opName.text = GameData.instance.OpProfileName;

					// After a cancel, the opponent name is still shown but no coins are launched.
					if (notMatching)
						break;

					StartCoroutine("StartGoldAnimation");
					break;
				}
			}
		}

		if (matchStart)
		{
			for (int i = 0; i < opProfileImages.Length; i++)
			{
				opProfileImages[i].rectTransform.Translate((new Vector3(0, -speed * 50, 0) * Time.deltaTime));

				// A slot two heights below centre jumps up by nine heights, which keeps the reel
				// continuous only with nine slots spaced one height apart.
				if (opProfileImages[i].rectTransform.localPosition.y <= -opProfileImages[i].rectTransform.rect.height * 2)
				{
					if(enemyFind && fixedIndex == i)
						rCnt++;

					opProfileImages[i].rectTransform.Translate(new Vector3(0, opProfileImages[i].rectTransform.rect.height * 9, 0));

					if (!enemyFind)
					{
						opProfileImages[i].texture = gdProfBlurTextures[mCnt];
					}
					else
					{
						if (i == fixedIndex)
						{
							
							opProfileImages[fixedIndex].texture = opProfileTexture;
						}
						else
						{
							// Non-fixed slots get the sharp placeholder that matches their slot
							// index, not mCnt.
							opProfileImages[i].texture = gdProfOriTextures[i];
						}

						opCountryImage.texture = opCountryTexture;
					}

					// rCnt stays at 2 until the slowdown ends, so each wrap in that time sets
					// downSpeed again and repeats the sound stop.
					if (rCnt == 2)
					{
						SoundManager.instance.UISoundStop();
						downSpeed = true;
					}

					mCnt++;

					if (mCnt > gdProfLocations.Length - 1)
						mCnt = 0;
				}

			}
		}
	}

	/// <summary>
	/// Shows the labels and all coins, waits half a second, and then every 0.1 s launches the top
	/// remaining row from both sides, from i 9 down to 0. Each tween moves 9.5 units toward the
	/// centre and vertically to tGold's height. The row uses coin i's offset because stacked coins
	/// share heights, and each tween reports to EndGoldAnimation.
	/// </summary>
	IEnumerator StartGoldAnimation()
	{
		myGold.gameObject.SetActive(true);
		opGold.gameObject.SetActive(true);

		for (int i = 0; i < maxObject; i++)
		{
			myGoldObjects[i].gameObject.SetActive(true);
			opGoldObjects[i].gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(0.5f);
		SoundManager.instance.MatchGoldSoundPlay();
		for (int i = 9; i >= 0; i--)
		{

			yield return new WaitForSeconds(0.1f);
			iTween.MoveBy(myGoldObjects[i], iTween.Hash("x", 9.5f, "y", tGold.transform.localPosition.y - myGoldObjects[i].transform.localPosition.y, "time", 0.8f, "easeType", iTween.EaseType.easeInOutQuart
				, "oncomplete", "EndGoldAnimation", "oncompletetarget", gameObject, "oncompleteparams", myGoldObjects[i]));

			iTween.MoveBy(opGoldObjects[i], iTween.Hash("x", -9.5f, "y", tGold.transform.localPosition.y - opGoldObjects[i].transform.localPosition.y, "time", 0.8f, "easeType", iTween.EaseType.easeInOutQuart
				, "oncomplete", "EndGoldAnimation", "oncompletetarget", gameObject, "oncompleteparams", opGoldObjects[i]));

			if (goldType == 1)
			{
				iTween.MoveBy(myGoldObjects[i + 10], iTween.Hash("x", 9.5f, "y", tGold.transform.localPosition.y - myGoldObjects[i].transform.localPosition.y, "time", 0.8f, "easeType", iTween.EaseType.easeInOutQuart
				, "oncomplete", "EndGoldAnimation", "oncompletetarget", gameObject, "oncompleteparams", myGoldObjects[i + 10]));

				iTween.MoveBy(opGoldObjects[i + 10], iTween.Hash("x", -9.5f, "y", tGold.transform.localPosition.y - opGoldObjects[i].transform.localPosition.y, "time", 0.8f, "easeType", iTween.EaseType.easeInOutQuart
					, "oncomplete", "EndGoldAnimation", "oncompletetarget", gameObject, "oncompleteparams", opGoldObjects[i + 10]));
			}

			else if (goldType == 2)
			{
				iTween.MoveBy(myGoldObjects[i + 10], iTween.Hash("x", 9.5f, "y", tGold.transform.localPosition.y - myGoldObjects[i].transform.localPosition.y, "time", 0.8f, "easeType", iTween.EaseType.easeInOutQuart
			  , "oncomplete", "EndGoldAnimation", "oncompletetarget", gameObject, "oncompleteparams", myGoldObjects[i + 10]));

				iTween.MoveBy(myGoldObjects[i + 20], iTween.Hash("x", 9.5f, "y", tGold.transform.localPosition.y - myGoldObjects[i].transform.localPosition.y, "time", 0.8f, "easeType", iTween.EaseType.easeInOutQuart
				, "oncomplete", "EndGoldAnimation", "oncompletetarget", gameObject, "oncompleteparams", myGoldObjects[i + 20]));



				iTween.MoveBy(opGoldObjects[i + 10], iTween.Hash("x", -9.5f, "y", tGold.transform.localPosition.y - opGoldObjects[i].transform.localPosition.y, "time", 0.8f, "easeType", iTween.EaseType.easeInOutQuart
					, "oncomplete", "EndGoldAnimation", "oncompletetarget", gameObject, "oncompleteparams", opGoldObjects[i + 10]));

				iTween.MoveBy(opGoldObjects[i + 20], iTween.Hash("x", -9.5f, "y", tGold.transform.localPosition.y - opGoldObjects[i].transform.localPosition.y, "time", 0.8f, "easeType", iTween.EaseType.easeInOutQuart
				, "oncomplete", "EndGoldAnimation", "oncompletetarget", gameObject, "oncompleteparams", opGoldObjects[i + 20]));
			}
		}


	}

	/// <summary>
	/// After this call, wrapping slots show sharp portraits and wraps of the fixed slot count
	/// toward the stop.
	/// </summary>
	public void EnemyFindSet()
	{
		enemyFind = true;
	}

	/// <summary>
	/// Coin names are the indices set in goldSet. Only first-stack coins (0 to 9) update the
	/// display: the label shows index * stake / 10, e.g. stake 1000 and coin 9 gives 900, falling
	/// to 0 at coin 0. Pile alpha rises from 0.1 at coin 9 to 0.95 at coin 0.
	/// </summary>
	public void EndGoldAnimation(GameObject obj)
	{
		aniCnt++;
		obj.gameObject.SetActive(false);

		if (Convert.ToInt32(obj.name) < 10)
		{
			myGold.text = opGold.text = Convert.ToString(Convert.ToInt32(obj.name) * goldInfo[goldType] / 10);
			tGold.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.05f * ((9 - Convert.ToInt32(obj.name)) * 2 + 2));
		}

		// Ready fires only after every coin of both players has completed, which means 2 *
		// maxObject callbacks.
		if (aniCnt == maxObject * 2)
		{			
            StateManager.instance.IsReadyMine = true;
			main.MultiInit();
		}
	}

	/// <summary>
	/// Ends the snap phase and keeps a later snap from starting coins; matchStart and downSpeed are
	/// left unchanged.
	/// </summary>
	public void CancelMatchingScene()
	{
		isAnimation = false;
		notMatching = true;
		// The string form matches the string-form StartCoroutine call in Update.
		StopCoroutine("StartGoldAnimation");
		SoundManager.instance.UISoundStop();
	}
}
