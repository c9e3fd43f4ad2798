/*
 * Runs a swipeable row of map thumbnails for single play or multiplay, chosen by mapKind. Start
 * loads the saved unlock index and the sprites, then CreateList builds one thumbnail per level
 * under the "blank" child. Later code finds each thumbnail by its "p" + index name. Each Update
 * picks the centred slot from the row's x position and enables the play button when that slot is
 * unlocked or affordable. It also moves the row by drag or eased flick, rescales the thumbnails
 * beside the centre and shows the slot's label once motion stops.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ListMap : MonoBehaviour
{
	//scripts
	private DataSet dataSet;
	/// <summary>
	/// While isPopupOpen is true, Update returns at once, pausing input and animation.
	/// </summary>
	private N_Popup n_popup;
	
	//panel
	public Transform contentPanel;
	/// <summary>
	/// Parent of every thumbnail; its local x is the scroll offset, with slot i centred at x = -i *
	/// itemGabDis.
	/// </summary>
	private Transform parentTrf;

	//map button
	public Button mapButton;
	public Image mapButtonPlayImage;
	public Image mapButtonLockImage;
	public Text mapInfoText;

	/*	map index
	 *	0:single map, 1:multi map	*/
	public int mapKind = 0;

	private string[] SINGLE_MAP_TEXT = { "6 x 6", "8 x 8", "10 x 10", "12 x 12", "14 x 14", "16 x 16", "18 x 18", "20 x 20", "22 x 22", "24 x 24", "26 x 26", "28 x 28", "30 x 30", "? x ?" };
	/// <summary>
	/// Parsed with Convert.ToInt32 as gold prices, so entries must stay plain integers.
	/// </summary>
	private string[] MULTI_MAP_TEXT = { "1000", "5000", "10000"};

	//maze images
	public Sprite[] mapSprites;
	private Sprite mapFrame;

	private float itemGabDis = 9.0f;

//single map index
	public int myMapIndex;

	private bool isDown;
	private bool isFlick;
	private bool isRandom;
	/// <summary>
	/// Pointer x in pixels and row x at the moment of the press.
	/// </summary>
	private float startMPosX;
	private float firstPosX;
	/// <summary>
	/// Row positions recorded during one drag, indexed by tCnt; the entry before the last sets the
	/// flick speed.
	/// </summary>
	private float[] targetPosX = new float[10000];
	private float prevPosX;
	/// <summary>
	/// leftLimit is never assigned, so it stays 0, which is slot 0's position; CreateList sets
	/// rightLimit to the last slot's position.
	/// </summary>
	private float leftLimit;
	private float rightLimit;
	private float goalPosX;
	private float posGabDis;

	private int levelLength;
	public int itemIndex;

	private int tCnt, rCnt;
	private int fCnt = 50;

	private void Start()
	{
		dataSet = GameObject.Find("DataObject").GetComponent<DataSet>();
		n_popup = GameObject.Find("N_PopupObject").GetComponent<N_Popup>();

		initMySingleMapInfo();
		parentTrf = contentPanel.FindChild("blank").transform;
		/*	map type select
		 * 	0:single map, 1:multi map	*/
		if (mapKind == 0) {
			levelLength = SINGLE_MAP_TEXT.Length;
			// Centres the saved slot: myMapIndex 3 starts the row at x = -27.
			parentTrf.localPosition = new Vector3(-(myMapIndex) * itemGabDis, 0, 0);
		} else if (mapKind == 1) {
			levelLength = MULTI_MAP_TEXT.Length;
			parentTrf.localPosition = Vector3.zero;
		}

		mapSprites = new Sprite[levelLength];
		for (int i = 0; i < levelLength; i++) {
			// Four textures are reused in turn, so slot 13 gets map_1.
			mapSprites[i] = Resources.Load("Textures/map/map_" + (i % 4), typeof(Sprite)) as Sprite;
		}
		mapFrame = Resources.Load("Textures/map/map_frame", typeof(Sprite)) as Sprite;

		CreateList();
	}
	
	/// <summary>
	/// Refreshes the unlock state without rebuilding thumbnails; single play recentres on
	/// myMapIndex, while multiplay keeps its scroll position.
	/// </summary>
	public void reStart()
	{
		initMySingleMapInfo();
		if (mapKind == 0) {
			parentTrf.localPosition = new Vector3(-(myMapIndex) * itemGabDis, 0, 0);
		}
		SetColor();
		itemIndex = myMapIndex;
	}
	private void initMySingleMapInfo()
	{
		EasySaveManager save = GameObject.Find("DataObject").GetComponent<EasySaveManager>();
		if (save.checkMyStuffExist(save.MY_SINGLE_MAP_INDEX)) {
			myMapIndex = save.getMyStuffIndex(save.MY_SINGLE_MAP_INDEX);
		}
	}

	private void CreateList()
	{
		rightLimit = -((levelLength - 1) * itemGabDis);
		for (int i = 0; i < levelLength; i++) {
//			create objects
			GameObject item = new GameObject("p" + i);
			item.transform.parent = parentTrf;
			item.AddComponent<SpriteRenderer>();
			item.GetComponent<SpriteRenderer>().sprite = mapSprites[i];
			item.GetComponent<SpriteRenderer>().color = new Color(175.0f, 175.0f, 175.0f, 0.7f);

			GameObject frame = new GameObject("frame");
			frame.transform.parent = item.transform;
			frame.AddComponent<SpriteRenderer>();
			frame.GetComponent<SpriteRenderer>().sprite = mapFrame;
			frame.GetComponent<SpriteRenderer>().sortingOrder = 1;
				
//			set position and scale
			if (i == myMapIndex) {
				item.transform.localPosition = new Vector3(i * itemGabDis, 1, 0);
				item.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			} else {
				item.transform.localPosition = new Vector3(i * itemGabDis, 1, 0);
				item.transform.localScale = new Vector3(0.3f, 0.3f, 1);
			}
			item.transform.Rotate(Vector3.zero);
		}

		contentPanel.localPosition = new Vector3(0, 0, 10);

		SetColor();
		itemIndex = myMapIndex;
	}

	/// <summary>
	/// Single-play slots above myMapIndex are locked and drawn dark grey; all others are white at
	/// 75% alpha.
	/// </summary>
	private void SetColor()
	{
		mapInfoText.color = new Color(1f, 1f, 1f, 1f);
		for (int i = 0; i < levelLength; i++) {
			if (mapKind == 0 && i > myMapIndex) {
				parentTrf.FindChild("p" + i).transform.GetComponent<SpriteRenderer>().color = new Color(0.4f, 0.4f, 0.4f, 1f);
			} else {
				parentTrf.FindChild("p" + i).transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.75f);
			}
		}
	}

	private void Update()
	{
		if (n_popup.isPopupOpen) {		return;	}

		// Rounds to the nearest slot. At x = -20, -20 / 9 = -2.22 rounds to -2, so the index is 2.
		// A flick past either end reads the end slot.
		itemIndex = Mathf.Clamp(-Mathf.RoundToInt(parentTrf.localPosition.x / itemGabDis), 0, levelLength - 1);
//		The chosen image can be pressed.
		if (mapKind == 0) {
			if (itemIndex <= myMapIndex && !mapButton.enabled) {
				mapButton.enabled = true;
				mapButtonPlayImage.gameObject.SetActive(true);
				mapButtonLockImage.gameObject.SetActive(false);
				mapInfoText.color = new Color(1f, 1f, 1f, 1f);
			} else if (itemIndex > myMapIndex && mapButton.enabled) {
				mapButton.enabled = false;
				mapButtonPlayImage.gameObject.SetActive(false);
				mapButtonLockImage.gameObject.SetActive(true);
				mapInfoText.color = new Color(0.7f, 0.7f, 0.7f, 1f);
			}
		} else {
			// With 5000 gold the 1000 and 5000 slots can be played and the 10000 slot is locked.
			if (Convert.ToInt32(MULTI_MAP_TEXT[itemIndex]) <= dataSet.getGoldES2() && !mapButton.enabled) {
				mapButton.enabled = true;
				mapButtonPlayImage.gameObject.SetActive(true);
				mapButtonLockImage.gameObject.SetActive(false);
			} else if (Convert.ToInt32(MULTI_MAP_TEXT[itemIndex]) > dataSet.getGoldES2() && mapButton.enabled) {
				mapButton.enabled = false;
				mapButtonPlayImage.gameObject.SetActive(false);
				mapButtonLockImage.gameObject.SetActive(true);
			}
		}

		// The flick ends on passing a limit or coming within 0.1 of the goal, landing exactly on
		// that limit or goal.
		if (isFlick) {
			if (parentTrf.localPosition.x > leftLimit) {
				isFlick = false;
				parentTrf.localPosition = new Vector3(leftLimit, 0, 0);
			} else if (parentTrf.localPosition.x < rightLimit) {
				isFlick = false;
				parentTrf.localPosition = new Vector3(rightLimit, 0, 0);
			} else if (parentTrf.localPosition.x < goalPosX + 0.1f && parentTrf.localPosition.x > goalPosX - 0.1f) {
				isFlick = false;
				parentTrf.localPosition = new Vector3(goalPosX, 0, 0);
			} else if (parentTrf.localPosition.x > goalPosX - 0.1f && parentTrf.localPosition.x < goalPosX + 0.1f) {
				isFlick = false;
				parentTrf.localPosition = new Vector3(goalPosX, 0, 0);
			} else {
				// Speed is eight times the remaining distance per second: from -10 toward -18 that
				// is 64 units per second, about 1.0 per 16 ms frame.
				posGabDis = -1.0f * (parentTrf.localPosition.x - goalPosX);
				parentTrf.Translate(new Vector3(posGabDis * 8, 0, 0) * Time.deltaTime);
			}
		}

//random image changer
		if (isRandom) {
			// Every tenth frame the centred thumbnail takes mapSprites[rCnt / 10], 0 through 7;
			// once rCnt passes 70 it resets and the cycle repeats.
			if (mapKind == 0) {
				if (rCnt > 70) {
					rCnt = 0;
					parentTrf.FindChild("p" + itemIndex).transform.GetComponent<SpriteRenderer>().sprite = mapSprites[rCnt];
	
				} else if(rCnt % 10 == 0) {
					parentTrf.FindChild("p" + itemIndex).transform.GetComponent<SpriteRenderer>().sprite = mapSprites[rCnt/10];
				}
			}

			rCnt++;
		}
		
		
		if (Input.GetMouseButtonDown(0)) {
			// Presses in the bottom 150 pixels of the screen never start a drag.
			if (Input.mousePosition.y < 150) {		return;		}

			// A press cancels any flick in progress.
			isFlick = false;
			isDown = true;
			startMPosX = Input.mousePosition.x;
			firstPosX = prevPosX = parentTrf.localPosition.x;
			tCnt = 0;
			targetPosX[tCnt] = firstPosX;
		}

		if (isDown) {
			// Also ends the drag when the button is no longer held, as when the up event fell in a
			// frame skipped by the popup check.
			if (Input.GetMouseButtonUp(0) || !Input.GetMouseButton(0)) {
				isDown = false;
				// With tCnt 0 the row never moved, so nothing snaps.
				if (tCnt > 0) {
					if (parentTrf.localPosition.x >= leftLimit) {
						parentTrf.localPosition = new Vector3(leftLimit, 0, 0);
					} else if (parentTrf.localPosition.x <= rightLimit) {
						parentTrf.localPosition = new Vector3(rightLimit, 0, 0);
					} else {
						isFlick = true;
						prevPosX = targetPosX[tCnt - 1];
						// Projects the last step tenfold: at -20 after a step from -19, calcPosX
						// is -30, and -30 / 9 = -3.33 rounds to slot -3, so the goal is -27.
						float calcPosX = parentTrf.localPosition.x + (parentTrf.localPosition.x - prevPosX) * 10;
						int goalSlot = Convert.ToInt32(calcPosX / itemGabDis);
						goalPosX = goalSlot * itemGabDis;
						posGabDis = parentTrf.localPosition.x - goalPosX;
						
						if (goalPosX >= leftLimit) {
							goalPosX = leftLimit;
						} else if (goalPosX <= rightLimit) {
							goalPosX = rightLimit;
						}
					}
				}
			} else {
				// 100 pixels of pointer travel move the row one unit, so one slot takes 900
				// pixels.
				float tGab = (Input.mousePosition.x - startMPosX) / 100.0f;
				if(prevPosX != firstPosX + tGab) {
					tCnt++;
					targetPosX[tCnt] = prevPosX = parentTrf.localPosition.x;
					//set map location
					parentTrf.localPosition = new Vector3(firstPosX + tGab, 0, 0);
					if (parentTrf.localPosition.x >= leftLimit) {
						parentTrf.localPosition = new Vector3(leftLimit, 0, 0);
					} else if (parentTrf.localPosition.x <= rightLimit) {
						parentTrf.localPosition = new Vector3(rightLimit, 0, 0);
					}
				}
			}
		}

//		map position animation
//		change size of maze
		if (Mathf.Abs(parentTrf.localPosition.x) < (itemIndex * itemGabDis) + (itemGabDis / 2.0f) && Mathf.Abs(parentTrf.localPosition.x) > (itemIndex * itemGabDis)) {
			// Reached when the row is under half a slot past the centred slot toward the next; the
			// label is hidden and set to scale 3 so it shrinks back in later.
			if (mapInfoText.text != string.Empty) {
				mapInfoText.text = string.Empty;
				mapInfoText.rectTransform.localScale = new Vector3(3.0f, 3.0f, 1.0f);
			}
			if (isRandom) {
				isRandom = false;
				if (mapKind == 0) {
					parentTrf.FindChild("p" + itemIndex).transform.GetComponent<SpriteRenderer>().sprite = mapSprites[SINGLE_MAP_TEXT.Length - 1];
				}
			}
			// The distance from the midpoint between slots is cut into fCnt steps of 0.09;
			// moveSizeIndex runs from 1 at the midpoint to 50 at the centre.
			float midDistance = Mathf.Abs(Mathf.Abs(parentTrf.localPosition.x) - ((itemIndex * itemGabDis) + (itemGabDis / 2.0f)));
			float moveSizeIndex = 0;
			for (int i = 0; i < fCnt; i++) {
				if (midDistance >= (i * itemGabDis / 2.0f / fCnt) && midDistance < ((i + 1) * itemGabDis / 2.0f / fCnt)) {
					moveSizeIndex = i + 1;
					break;
				}
			}
			for (int i = 0; i < levelLength; i++) {
				Transform tObj = parentTrf.FindChild("p" + i).transform;
				if (i == itemIndex) {
					// At moveSizeIndex 50 the current slot is 0.8 and the next 0.3; at 1 they are
					// 0.555 and 0.545.
					tObj.localScale = new Vector3(0.8f - ((fCnt - moveSizeIndex) * 0.005f), 0.8f - ((fCnt - moveSizeIndex) * 0.005f), 1);
				} else if (i == itemIndex + 1) {
					tObj.localScale = new Vector3(0.3f + ((fCnt - moveSizeIndex) * 0.005f), 0.3f + ((fCnt - moveSizeIndex) * 0.005f), 1);
				} else {
					tObj.localScale = new Vector3(0.3f, 0.3f, 1);
				}
			}
			// Returning skips the random-slot start and the label, which wait until the row rests
			// on a centre.
			return;
		} else if (Mathf.Abs(parentTrf.localPosition.x) > (itemIndex * itemGabDis) - (itemGabDis / 2.0f)
		           && Mathf.Abs(parentTrf.localPosition.x) < (itemIndex * itemGabDis)) {
			// Mirrors the branch above for a row still short of the centred slot, coming from the
			// previous one.
			if (mapInfoText.text != string.Empty) {
				mapInfoText.text = string.Empty;
				mapInfoText.rectTransform.localScale = new Vector3(3.0f, 3.0f, 1.0f);
			}
			if (isRandom) {
				isRandom = false;
				if (mapKind == 0) {
					parentTrf.FindChild("p" + itemIndex).transform.GetComponent<SpriteRenderer>().sprite = mapSprites[SINGLE_MAP_TEXT.Length - 1];
				}
			}
			float midDistance = Mathf.Abs(Mathf.Abs(parentTrf.localPosition.x) - ((itemIndex * itemGabDis) - (itemGabDis / 2.0f)));
			float moveSizeIndex = 0;
			for (int i = 0; i < fCnt; i++) {
				if (midDistance >= (i * itemGabDis / 2.0f / fCnt) && midDistance < ((i + 1) * itemGabDis / 2.0f / fCnt)) {
					moveSizeIndex = i + 1;
					break;
				}
			}
			for (int i = 0; i < levelLength; i++) {
				Transform tObj = parentTrf.FindChild("p" + i).transform;
				if (i == itemIndex) {
					tObj.localScale = new Vector3(0.55f + (moveSizeIndex * 0.005f), 0.55f + (moveSizeIndex * 0.005f), 1);
				} else if (i == itemIndex - 1) {
					tObj.localScale = new Vector3(0.55f - (moveSizeIndex * 0.005f), 0.55f - (moveSizeIndex * 0.005f), 1);
				} else {
					tObj.localScale = new Vector3(0.3f, 0.3f, 1);
				}
			}
			return;
		} else if (Mathf.Abs(parentTrf.localPosition.x) == (itemIndex * itemGabDis)) {
			// Exact equality needs a snap or clamp to have set x to a slot position.
			for (int i = 0; i < levelLength; i++) {
				Transform tObj = parentTrf.FindChild("p" + i).transform;
				if (i == itemIndex) {
					tObj.localScale = new Vector3(0.8f, 0.8f, 1);
				} else {
					tObj.localScale = new Vector3(0.3f, 0.3f, 1);
				}
			}
		}

		//random image change
		if (mapKind == 0 && itemIndex == SINGLE_MAP_TEXT.Length - 1) {
			if (parentTrf.localPosition.x == -itemIndex*itemGabDis) {
				isRandom = true;
			}
		}
		
//show map information
		if (!isDown && !isFlick) {
			if (mapKind == 0) {
				mapInfoText.text = SINGLE_MAP_TEXT[itemIndex];

				// From 3 the label shrinks 0.35 a frame: 2.65, 2.3, 1.95, 1.6, 1.25, 0.9, then it
				// is set to 1.
				if (mapInfoText.rectTransform.localScale.x <= 1.0f) {
					mapInfoText.rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				} else {
					mapInfoText.rectTransform.localScale = new Vector3(mapInfoText.rectTransform.localScale.x - 0.35f,
					                                                   mapInfoText.rectTransform.localScale.y - 0.35f, 1.0f);
				}
			} else if (mapKind == 1) {
				// Column 9 of UI_BUTTON_DESCRIPTION is the currency word placed after the price.
				mapInfoText.text = MULTI_MAP_TEXT[itemIndex] + " " + LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE, 9];
				
				if (mapInfoText.rectTransform.localScale.x <= 1.0f) {
					mapInfoText.rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				} else {
					mapInfoText.rectTransform.localScale = new Vector3(mapInfoText.rectTransform.localScale.x - 0.35f,
					                                                   mapInfoText.rectTransform.localScale.y - 0.35f, 1.0f);
				}
			}
		}
	}
}
