using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// The game's common popup, one open at a time on a shared panel. Callers fill the data arrays and
/// call MakePopup(type). Types: 0 notice, 1 revival, 2 result, 3 respawn countdown, 4 shop, 5 quit,
/// 6 input, 7 play mode, 8 confirm (30 gems), 9 SNS share, 10 review and rating, 11 ranking,
/// 12 loading.
/// </summary>
public class N_Popup : MonoBehaviour
{
	public delegate void DelegatePopupResultCallback(bool tf, int type);

	/* The scene links: the panel shown while a popup is open; its title and description texts (the
	 * description is CouponClass's receiveDataText, the input field's Text its inputCouponText); the
	 * icon; the input field; 13 buttons, each with a child Text for its label and calling
	 * uiBtnClick(its index): 0 no/cancel, 1 yes/OK, 2 to 4 play modes, 5 to 12 the shop's packs;
	 * and the scene's CouponClass. */
	public RectTransform popupPanel;
	public Text txtTitle;
	public Text txtDescription;
	public Image imgIcon;
	public InputField inputField;
	public Button[] btnPopup;
	public CouponClass couponClass;

	public bool isPopupOpen;
	/* set by the result popup when a single map's time beats the saved one */
	public bool isNewRecord;

	/* title, description, icon name */
	public string[] infoPopupData = new string[3];
	/* title, description, kind: "nick" | "gift" | "room" */
	public string[] inputPopupData = new string[3];
	/* CLEAR | WIN | LOSE, earned gold, total gold, earned gems, total gems, time, single map index,
	 * multi gold won or lost */
	public string[] mapClearPopupData = new string[8];
	/* ranks 0-4, country codes 5-9, names 10-14, times 15-19 */
	public string[] leaderBoardPopupData = new string[20];
	/* title */
	public string[] inAppPopupData = new string[1];
	public string[] gamePlayPopupData = new string[1];

	DelegatePopupResultCallback _delegatePopupCallback;
	DelegatePopupResultCallback _delegateNickNameCallback;
	DelegatePopupResultCallback _delegateNewHeroCallback;
	DelegatePopupResultCallback _delegatePlayCallback;

	DataSet dataSet;
	Main main;
	OpenIABManager openInAppManager;
	int popupType;
	int descriptionFontSize;

	void Awake()
	{
		dataSet = GameObject.Find("DataObject").GetComponent<DataSet>();
		main = GameObject.Find("GameMain").GetComponent<Main>();
		openInAppManager = GameObject.Find("OpenIABManager").GetComponent<OpenIABManager>();
		couponClass.SetCouponCallBack(OnCouponResult);
		descriptionFontSize = txtDescription.fontSize;
		popupPanel.gameObject.SetActive(false);
	}

	public void SetCallBack(DelegatePopupResultCallback callback)
	{
		_delegatePopupCallback = callback;
	}

	public void NickNameChangedCallBack(DelegatePopupResultCallback callback)
	{
		_delegateNickNameCallback = callback;
	}

	public void NewHeroSelectCallBack(DelegatePopupResultCallback callback)
	{
		_delegateNewHeroCallback = callback;
	}

	public void PlayPopupCallBack(DelegatePopupResultCallback callback)
	{
		_delegatePlayCallback = callback;
	}

	public void MakePopup(int type)
	{
		int lang = LocalizedString.LANGUAGE;
		popupType = type;
		isPopupOpen = true;
		popupPanel.gameObject.SetActive(true);

		txtTitle.text = string.Empty;
		txtDescription.text = string.Empty;
		txtDescription.fontSize = descriptionFontSize;
		setIcon(string.Empty);
		inputField.gameObject.SetActive(false);
		for(int i = 0; i < btnPopup.Length; i++)
		{
			btnPopup[i].gameObject.SetActive(false);
		}

		if(type == 0 || type == 8)
		{
			txtTitle.text = infoPopupData[0];
			txtDescription.text = infoPopupData[1];
			setIcon(infoPopupData[2]);
			if(type == 0)
			{
				setButton(1, LocalizedString.UI_BUTTON_DESCRIPTION[lang, 5]);
			}
			else
			{
				setButton(1, LocalizedString.UI_BUTTON_DESCRIPTION[lang, 6]);
				setButton(0, LocalizedString.UI_BUTTON_DESCRIPTION[lang, 7]);
			}
		}
		else if(type == 1 || type == 3)
		{
			/* the respawn countdown's text comes from setInfoPopupDescription */
			txtTitle.text = infoPopupData[0];
			if(type == 1)
			{
				txtDescription.text = LocalizedString.NOTIFICATIO_DESCRIPTION[lang, 1] + "\n\n" + GameVar.RevivalGemCost + " " + LocalizedString.UI_BUTTON_DESCRIPTION[lang, 10];
				setIcon("gem");
				setButton(1, LocalizedString.UI_BUTTON_DESCRIPTION[lang, 6]);
				setButton(0, LocalizedString.UI_BUTTON_DESCRIPTION[lang, 7]);
			}
		}
		else if(type == 2)
		{
			dspGameResult();
			setButton(1, LocalizedString.UI_BUTTON_DESCRIPTION[lang, 5]);
		}
		else if(type == 4)
		{
			txtTitle.text = inAppPopupData[0];
			/* packs 0 to 3 are gold, 4 to 7 gems */
			for(int i = 0; i < dataSet.INAPP_PRODUCT_SKU.GetLength(0); i++)
			{
				setButton(5 + i, dataSet.INAPP_PRODUCT_SKU[i, 3] + " " + LocalizedString.UI_BUTTON_DESCRIPTION[lang, i < 4 ? 9 : 10] + "  " + dataSet.INAPP_PRODUCT_SKU[i, 2]);
			}
			setButton(0, LocalizedString.CONNECT_SERVER_DESCRIPTION[lang, 4]);
		}
		else if(type == 5)
		{
			txtTitle.text = LocalizedString.NOTIFICATION_TITLE[lang];
			txtDescription.text = LocalizedString.NOTIFICATIO_DESCRIPTION[lang, 3];
			if(StateManager.instance.ViewState == ViewState.MultiGame)
			{
				txtDescription.text += "\n\n" + LocalizedString.NOTIFICATIO_DESCRIPTION[lang, 7];
			}
			setButton(1, LocalizedString.UI_BUTTON_DESCRIPTION[lang, 6]);
			setButton(0, LocalizedString.UI_BUTTON_DESCRIPTION[lang, 7]);
		}
		else if(type == 6)
		{
			txtTitle.text = inputPopupData[0];
			txtDescription.text = inputPopupData[1];
			inputField.gameObject.SetActive(true);
			inputField.text = string.Empty;
			setButton(1, LocalizedString.UI_BUTTON_DESCRIPTION[lang, 5]);
			setButton(0, LocalizedString.CONNECT_SERVER_DESCRIPTION[lang, 4]);
		}
		else if(type == 7)
		{
			txtTitle.text = gamePlayPopupData[0];
			for(int i = 0; i < 3; i++)
			{
				setButton(2 + i, LocalizedString.GAME_PLAY_DESCRIPTION[lang, i]);
			}
			setButton(0, LocalizedString.CONNECT_SERVER_DESCRIPTION[lang, 4]);
		}
		else if(type == 9 || type == 10)
		{
			txtTitle.text = LocalizedString.SNS_REVIEW_TITLE[lang, type - 9];
			txtDescription.text = LocalizedString.SNS_REVIEW_DESCRIPTION[lang, type - 9];
			setButton(1, LocalizedString.UI_BUTTON_DESCRIPTION[lang, 6]);
			setButton(0, LocalizedString.UI_BUTTON_DESCRIPTION[lang, type == 9 ? 7 : 8]);
		}
		else if(type == 11)
		{
			txtTitle.text = LocalizedString.LEADER_BOARD_TITLE[lang];
			txtDescription.text = LocalizedString.LEADER_BOARD_DESCRIPTION[lang, 0] + "  " + LocalizedString.LEADER_BOARD_DESCRIPTION[lang, 1] + "  "
								+ LocalizedString.LEADER_BOARD_DESCRIPTION[lang, 2] + "  " + LocalizedString.LEADER_BOARD_DESCRIPTION[lang, 3];
			for(int i = 0; i < 5; i++)
			{
				txtDescription.text += "\n\n" + leaderBoardPopupData[i] + "  " + leaderBoardPopupData[i + 5] + "  " + leaderBoardPopupData[i + 10] + "  " + leaderBoardPopupData[i + 15];
			}
			setButton(1, LocalizedString.UI_BUTTON_DESCRIPTION[lang, 5]);
		}
		else if(type == 12)
		{
			txtTitle.text = LocalizedString.LOADING_TITLE[lang];
		}
	}

	/// <summary>
	/// Closes any open popup and makes the type again with its description at the given font size,
	/// as the respawn countdown's large number.
	/// </summary>
	public void reMakePopup(int type, int size)
	{
		closePopup();
		MakePopup(type);
		txtDescription.fontSize = size;
	}

	public void closePopup()
	{
		isPopupOpen = false;
		popupPanel.gameObject.SetActive(false);
	}

	public void setInfoPopupDescription(string val)
	{
		txtDescription.text = val;
	}

	void setButton(int index, string label)
	{
		btnPopup[index].gameObject.SetActive(true);
		btnPopup[index].GetComponentInChildren<Text>().text = label;
	}

	void setIcon(string iconName)
	{
		imgIcon.gameObject.SetActive(iconName != string.Empty);
		if(iconName != string.Empty)
		{
			imgIcon.sprite = Resources.Load<Sprite>("Textures/ui/" + iconName);
		}
	}

	/// <summary>
	/// A single map's time is compared with its saved best ("0" = none yet, lower is better); a
	/// better time is saved and sent to the ranking.
	/// </summary>
	void dspGameResult()
	{
		int lang = LocalizedString.LANGUAGE;
		string gold = " " + LocalizedString.UI_BUTTON_DESCRIPTION[lang, 9];
		string gem = " " + LocalizedString.UI_BUTTON_DESCRIPTION[lang, 10];

		isNewRecord = false;
		if(mapClearPopupData[0] == "CLEAR")
		{
			txtTitle.text = LocalizedString.GAME_OVER_TITLE[lang, 0];
			int mapIndex = Convert.ToInt32(mapClearPopupData[6]);
			float clearTime = Convert.ToSingle(mapClearPopupData[5]);
			string highestTime = dataSet.getSingleMapHighestTimeES2(mapIndex);
			if(highestTime == "0" || clearTime < Convert.ToSingle(highestTime))
			{
				isNewRecord = true;
				dataSet.setSingleMapHighestTimeES2(mapIndex, mapClearPopupData[5]);
				main._mainScene.sendClearTimeData(clearTime);
			}
		}
		else
		{
			txtTitle.text = LocalizedString.GAME_OVER_TITLE[lang, mapClearPopupData[0] == "WIN" ? 1 : 2];
		}

		txtDescription.text = LocalizedString.GAME_OVER_DESCRIPTION[lang, 0] + "  " + mapClearPopupData[1] + gold + "  " + mapClearPopupData[3] + gem
							+ "\n\n" + LocalizedString.GAME_OVER_DESCRIPTION[lang, 1] + "  " + mapClearPopupData[2] + gold + "  " + mapClearPopupData[4] + gem
							+ "\n\n" + LocalizedString.GAME_OVER_DESCRIPTION[lang, 2] + "  " + mapClearPopupData[5];
		if(isNewRecord)
		{
			txtDescription.text += "  " + LocalizedString.GAME_OVER_DESCRIPTION[lang, 3];
		}
		if(mapClearPopupData[0] != "CLEAR")
		{
			txtDescription.text += "\n\n" + LocalizedString.GAME_OVER_TITLE[lang, mapClearPopupData[0] == "WIN" ? 3 : 4] + "  " + mapClearPopupData[7] + gold;
		}
	}

	/// <summary>
	/// 0 no / cancel / later, 1 yes / OK, 2 to 4 play modes (single, VS world, VS friend), 5 to 12
	/// buy the shop's packs 0 to 7. A popup is closed before its callback, which may open the next.
	/// </summary>
	public void uiBtnClick(int tNum)
	{
		SoundManager.instance.ClickSoundPlay();
		int type = popupType;

		if(tNum >= 5)
		{
			openInAppManager.purchaseRequest(dataSet.INAPP_PRODUCT_SKU[tNum - 5, 0]);
		}
		else if(tNum >= 2)
		{
			closePopup();
			_delegatePlayCallback(true, tNum - 2);
		}
		else if(type == 6 && tNum == 1)
		{
			inputPopupResult();
		}
		else
		{
			bool tf = (tNum == 1);
			closePopup();
			if(type == 1 || type == 6 || (type == 2 && tf) || (type == 5 && tf && StateManager.instance.ViewState != ViewState.Title))
			{
				_delegatePopupCallback(tf, type);
			}
			else if((type == 5 && tf) || (type == 8 && StateManager.instance.ViewState == ViewState.Title))
			{
				_delegateNickNameCallback(tf, type);
			}
			else if(type == 8)
			{
				_delegateNewHeroCallback(tf, type);
			}
			else if(type == 9 && tf)
			{
				main.SSM.TwittPost(dataSet.SINGLE_MAP_TEXT[Convert.ToInt32(mapClearPopupData[6])]);
			}
			else if(type == 10)
			{
				/* yes: never asked again; later: asked again every 7th game */
				if(tf)
				{
					Application.OpenURL("http://store.example/android");
					main._mainScene.setReviewRatingGold(30000);
					dataSet.setRatingES2(2);
				}
				else
				{
					dataSet.setRatingES2(1);
				}
			}
		}
	}

	void inputPopupResult()
	{
		int lang = LocalizedString.LANGUAGE;
		string val = inputField.text;

		if(inputPopupData[2] == "nick")
		{
			if(val == string.Empty)
			{
				txtDescription.text = LocalizedString.NICKNAME_DESCRIPTION[lang, 1];
				return;
			}
			/* the next change costs gems */
			main._titleScene.setChangeNickName(val);
			dataSet.setNameChangedES2("1");
			PlayerData.instance.MyProfileName = val;
			infoPopupData[0] = inputPopupData[0];
			infoPopupData[1] = val + LocalizedString.NICKNAME_DESCRIPTION[lang, 2];
			infoPopupData[2] = string.Empty;
			MakePopup(0);
		}
		else if(inputPopupData[2] == "gift")
		{
			/* the reply is written to the description; OnCouponResult credits the code */
			couponClass.couponVerify();
		}
		else if(inputPopupData[2] == "room")
		{
			closePopup();
			if(val == string.Empty)
			{
				main._mainScene.reOpenMakeRoomPopup();
			}
			else
			{
				main.CreateJoinRoom(val);
			}
		}
	}

	void OnCouponResult(string gold, string cash)
	{
		dataSet.setGoldES2(dataSet.getGoldES2() + Convert.ToInt32(gold));
		dataSet.setGemES2(dataSet.getGemES2() + Convert.ToInt32(cash));
		main._mainScene.rightTxt_2.text = dataSet.getGoldES2().ToString();
		main._mainScene.rightTxt_3.text = dataSet.getGemES2().ToString();
	}
}
