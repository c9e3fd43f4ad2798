/*
 * Runs the game's main menu screen: it swaps sub-views (roulette, title, character list, map list)
 * by destroying one child prefab under the canvas and instantiating another, and shows or hides a
 * fixed set of buttons, texts and images for each view. The currentMode string is the shared
 * state, and onUiBtnClick reads it to decide what each numbered button does. Awake must run before
 * Init, because it looks up the scene objects and registers the popup and ad callbacks that later
 * call back into this class. Gold and gem rewards all follow one pattern: queue a message in
 * a_popup, add to the stored amount, then refresh the counter text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class MainScene : MonoBehaviour {
	public Texture[] CHARCTER_DARK_SKIN_TEXTURE;

	/// <summary>
	/// Column 0 of each row is both the dictionary key for that character and its display name,
	/// with parts joined by "_".
	/// </summary>
	public string[,] CHARACTER_INFO_NAME;
	public string[,] PET_INFO_NAME;
	public string[,] SINGLE_MAP_INFO_NAME;

	public RectTransform UiPanel;
	public GameObject childObj;

	public Button leftBtn_0, leftBtn_1, leftBtn_2, leftBtn_3, leftBtn_4;
	public Button centerBtn_0;
	public Button rightBtn_0, rightBtn_1, rightBtn_2, rightBtn_3, rightBtn_4;
	public Button goldPlusBtn, gemPlusBtn;

	public Text leftTxt_0, leftTxt_1, leftTxt_2;
	public Text centerTxt_0, centerTxt_1, centerTxt_2, centerTxt_3;
	public Text rightTxt_0, rightTxt_1, rightTxt_2, rightTxt_3;
	public Text[] skillTxt, skillTxtCnt;

	public Image centerImg_0, centerImg_1, centerImg_2;
	public Image[] skillImg, skillDimImg;
	public Image titleImg, arrowImg_0;
	public Image[] skillUpgradeImg_0, skillUpgradeImg_1, skillUpgradeImg_2, skillUpgradeImg_3;
	public Image goldPlusImg, gemPlusImg;

	/// <summary>
	/// When true and the stored name-changed flag is "0", setTitleView opens the nickname input
	/// popup.
	/// </summary>
	public bool renamePopupOpen;

	/// <summary>
	/// Set from the map list in parseDataCheck; rank rows are read in blocks of five per map
	/// starting at singleMapIndex*5.
	/// </summary>
	public int singleMapIndex;

	/// <summary>
	/// Values read or written here: main, roulette, roulettePlay, rouletteStop, title,
	/// listCharacter, listMap, single, multi, friend.
	/// </summary>
	[HideInInspector] public string currentMode = "main";

	/// <summary>
	/// Reloaded from storage in the listCharacter branch before lookup, so purchases made since
	/// Awake are seen.
	/// </summary>
	Dictionary<string, CharacterInfoClass> characterInfoDictionary;
	Dictionary<string, PetInfoClass> petInfoDictionary;
	Dictionary<string, SingleMapInfoClass> singleMapInfoDictionary;

	/// <summary>
	/// Parent of every child prefab this class instantiates.
	/// </summary>
	RectTransform canvasObj;
	GameObject bgObj;
	Title TTcs;
	Roulette RLcs;
	ListCharacter LCcs;
	ListMap LMcs;
	DataSet dataSet;
	EasySaveManager esm;
	OpenIABManager openInAppManager;
	OpenSocialServiceManager openSocialServiceManager;
	ParseManagerClass parseManagerClass;
	PlayMode playMode;
	Main main;
	A_Popup a_popup;
	N_Popup n_popup;
	S_Popup s_popup;
	AdvertiseClass ADSClass;
	GoogleAdMob ADMobClass;

	/// <summary>
	/// Enables the arrow blink in Update; setTitleView turns it on.
	/// </summary>
	bool isArrowAni;
	/// <summary>
	/// Set while a review or SNS popup is scheduled after a cleared game; the listMap play button
	/// is ignored until the coroutine clears it.
	/// </summary>
	bool notTouched;
	int tCnt;
	/// <summary>
	/// Frame counter for the arrow blink, reset when the title view opens.
	/// </summary>
	int rCnt;
	/// <summary>
	/// Filled by SetADReward and parsed with Convert.ToInt32 in OnSetADSResult, so both must hold
	/// integer text.
	/// </summary>
	string adGoldReward;
	string adGemReward;
	
	/// <summary>
	/// Finds collaborators by GameObject name; if a named object is missing, Find returns null and
	/// the GetComponent call throws. Registering this class with Main here lets Main call back into
	/// it.
	/// </summary>
	void Awake() {
		main = GameObject.Find("GameMain").GetComponent<Main>();
		main._mainScene = this;
		canvasObj = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
		dataSet = GameObject.Find("DataObject").GetComponent<DataSet>();
		esm = GameObject.Find("DataObject").GetComponent<EasySaveManager>();
		openInAppManager = GameObject.Find("OpenIABManager").GetComponent<OpenIABManager>();
		openSocialServiceManager = GameObject.Find("OpenSocialObject").GetComponent<OpenSocialServiceManager>();
		parseManagerClass = GameObject.Find("ParseInitializeBehaviour").GetComponent<ParseManagerClass>();

		a_popup = GameObject.Find("A_PopupObject").GetComponent<A_Popup>();
		n_popup = GameObject.Find("N_PopupObject").GetComponent<N_Popup>();
		s_popup = GameObject.Find("S_PopupObject").GetComponent<S_Popup>();

		// Popup and ad results come back through these delegates, not through return values.
		n_popup.NewHeroSelectCallBack(OnNewHeroSelectedPopupResult);
		n_popup.PlayPopupCallBack(OnGamePlayPopupResult);

		ADSClass = GameObject.Find("ADSObject").GetComponent<AdvertiseClass>();
		ADMobClass = GameObject.Find("ADMobObject").GetComponent<GoogleAdMob>();
		ADSClass.SetADSCallBack(OnSetADSResult);

		// The tables are shared by reference with their sources, not copied.
		CHARACTER_INFO_NAME = CharacterSkinSets.CHARACTER_INFO_NAME;
		PET_INFO_NAME = dataSet.PET_INFO_NAME;
		SINGLE_MAP_INFO_NAME = dataSet.SINGLE_MAP_INFO_NAME;

		// Loads the character dictionary only if it was saved before; otherwise it stays null
		// until the character list reloads it.
		initCharactersInfo();
	}

	/// <summary>
	/// Makes sure the background exists and clears the camera object. It then opens the title view
	/// if a character index is saved, or the roulette so a first character can be picked.
	/// </summary>
	public void Init() {
		setBackground();
		main.SetCameraObject(null);

		if(esm.checkMyStuffExist(esm.MY_CHARACTER_INDEX)) {
			// Removes any previous child before setTitleView creates a new one; otherwise two
			// views would overlap.
			Destroy(childObj);
			setTitleView();
		} else {
			currentMode = "roulette";
			childObj = Instantiate(Resources.Load("Util/Prefabs/RouletteObject")) as GameObject;
			childObj.transform.parent = canvasObj;
			childObj.transform.localPosition = Vector3.zero;
			RLcs = childObj.GetComponent<Roulette>();
			RLcs.charInfoText = centerTxt_3;

			// All side buttons stay hidden on a first pick, so the player cannot leave the
			// roulette before choosing.
			leftBtn_0.gameObject.SetActive(false);
			leftBtn_1.gameObject.SetActive(false);
			leftBtn_2.gameObject.SetActive(false);
			leftBtn_3.gameObject.SetActive(false);
			leftBtn_4.gameObject.SetActive(false);

			rightBtn_0.gameObject.SetActive(false);
			rightBtn_1.gameObject.SetActive(false);
			rightBtn_2.gameObject.SetActive(false);
			rightBtn_3.gameObject.SetActive(false);
			rightBtn_4.gameObject.SetActive(false);

			centerTxt_0.gameObject.SetActive(true);
			centerTxt_1.gameObject.SetActive(false);
			centerTxt_2.gameObject.SetActive(false);
			centerTxt_3.gameObject.SetActive(false);
			rightTxt_0.gameObject.SetActive(false);

			centerImg_0.gameObject.SetActive(false);
			centerImg_1.gameObject.SetActive(false);
			centerImg_2.gameObject.SetActive(false);

			goldPlusBtn.gameObject.SetActive(false);
			gemPlusBtn.gameObject.SetActive(false);
			
			centerTxt_0.text = LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,3];
		}
	}

	/// <summary>
	/// Called when a game returns to the menu. It shows again the child that was hidden when play
	/// began, restarts the map list, and in single mode may schedule a popup.
	/// </summary>
	public void setGameClear() {
		childObj.gameObject.SetActive(true);

		if(currentMode == "single" || currentMode == "multi" || currentMode == "friend") {
			LMcs.reStart();

			if(currentMode == "single") {
				// Rating state 0 asks for a review when the single-map value is 5. State 1 asks
				// every seventh game: totals 6, 13 and 20 all give remainder 6. Otherwise a new
				// record schedules the SNS popup.
				if(dataSet.getRatingES2() == 0) {
					if(dataSet.getSingleMapES2() == 5) {
						notTouched = true;
						StartCoroutine("SetReviewRatingPopup");
					} else {
						if(n_popup.isNewRecord) {
							notTouched = true;
							StartCoroutine("SetSNSPopup");
						}
					}
				} else if(dataSet.getRatingES2() == 1) {
					if(dataSet.getTotalGameES2()%7 == 6) {
						notTouched = true;
						StartCoroutine("SetReviewRatingPopup");
					} else {
						if(n_popup.isNewRecord) {
							notTouched = true;
							StartCoroutine("SetSNSPopup");
						}
					}
				} else {
					if(n_popup.isNewRecord) {
						notTouched = true;
						StartCoroutine("SetSNSPopup");
					}
				}
			}
			// Going back to listMap lets the next play click start another game; the gold and gem
			// labels refresh whatever the mode.
			currentMode = "listMap";
		}

		rightTxt_2.text = dataSet.getGoldES2().ToString();
		rightTxt_3.text = dataSet.getGemES2().ToString();
	}

	/// <summary>
	/// Creates the background only once; later calls return early. The map list hides it and the
	/// back button shows it again.
	/// </summary>
	void setBackground() {
		if(bgObj != null) {
			return;
		}
		bgObj = Instantiate(Resources.Load("Util/Prefabs/BgObject")) as GameObject;
		bgObj.transform.parent = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
		bgObj.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Each loader leaves its dictionary untouched when the key has never been saved.
	/// </summary>
	void initCharactersInfo() {
		if(esm.checkMyStuffExist(esm.MY_CHARACTERS_INFOMATION)) {
			characterInfoDictionary = esm.getMyCharacterDictionary(esm.MY_CHARACTERS_INFOMATION);
		}
	}
	void initPetInfo() {
		if(esm.checkMyStuffExist(esm.MY_PETS_INFOMATION)) {
			petInfoDictionary = esm.getMyPetDictionary(esm.MY_PETS_INFOMATION);
		}
	}
	void initSingleMapInfo() {
		if(esm.checkMyStuffExist(esm.MY_SINGLE_MAP_INFOMATION)) {
			singleMapInfoDictionary = esm.getMySingleMapDictionary(esm.MY_SINGLE_MAP_INFOMATION);
		}
	}

	/// <summary>
	/// Reads storage directly, without the existence check the private loaders use.
	/// </summary>
	public Dictionary<string, PetInfoClass> initPetsInfo() {
		return esm.getMyPetDictionary(esm.MY_PETS_INFOMATION);
	}

	/// <summary>
	/// Builds the title view; callers destroy the previous childObj first. Update later shows or
	/// hides leftBtn_2 and leftBtn_3 according to ad readiness.
	/// </summary>
	void setTitleView() {
		SoundManager.instance.DanceSoundPlay();
		rightTxt_2.text = dataSet.getGoldES2().ToString();
		rightTxt_3.text = dataSet.getGemES2().ToString();

		currentMode = "title";
		childObj = Instantiate(Resources.Load("Util/Prefabs/TitleObject")) as GameObject;
		childObj.transform.parent = canvasObj;
		childObj.transform.localPosition = Vector3.zero;
		TTcs = childObj.GetComponent<Title>();

		leftBtn_0.gameObject.SetActive(true);
		leftBtn_1.gameObject.SetActive(true);
		leftBtn_2.gameObject.SetActive(true);
		leftBtn_3.gameObject.SetActive(true);
		// The ranking button appears only in the map list, and only when the network check passes.
		leftBtn_4.gameObject.SetActive(false);

		centerBtn_0.gameObject.SetActive(true);
		rightBtn_0.gameObject.SetActive(true);
		rightBtn_1.gameObject.SetActive(true);
		rightBtn_2.gameObject.SetActive(true);
		rightBtn_3.gameObject.SetActive(true);
		rightBtn_4.gameObject.SetActive(true);

		centerTxt_0.gameObject.SetActive(false);
		centerTxt_1.gameObject.SetActive(true);
		centerTxt_2.gameObject.SetActive(false);
		centerTxt_3.gameObject.SetActive(true);
		rightTxt_0.gameObject.SetActive(false);

		centerImg_0.gameObject.SetActive(true);
		centerImg_1.gameObject.SetActive(false);
		centerImg_2.gameObject.SetActive(false);
		titleImg.gameObject.SetActive(false);

		goldPlusBtn.gameObject.SetActive(true);
		gemPlusBtn.gameObject.SetActive(true);
		goldPlusBtn.enabled = true;
		gemPlusBtn.enabled = true;
		goldPlusImg.gameObject.SetActive(true);
		gemPlusImg.gameObject.SetActive(true);

		centerBtn_0.enabled = true;

		leftTxt_0.text = LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,0];
		leftTxt_1.text = LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,1];
		// leftTxt_2 reuses caption 1, the same as leftTxt_1.
		leftTxt_2.text = LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,1];
		centerTxt_1.text = LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,2];
		rightTxt_1.text = LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,4];
		skillTxt[0].text = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE,0];
		skillTxt[1].text = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE,1];
		skillTxt[2].text = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE,2];
		skillTxt[3].text = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE,3];

		titlePetsRefresh();
		// For example, the name "A_B" splits into two parts and shows as "A B". A name with three
		// or more parts leaves the previous text in place.
		string[] _txtArray = CHARACTER_INFO_NAME[esm.getMyStuffIndex(esm.MY_CHARACTER_INDEX), 0].Split(new string[] {"_"}, StringSplitOptions.RemoveEmptyEntries);
		if(_txtArray.Length == 1) {
			centerTxt_3.text = _txtArray[0];
		} else if(_txtArray.Length == 2) {
			centerTxt_3.text = _txtArray[0]+" "+_txtArray[1];
		}
		// Restarting the counter makes the first blink toggle land 15 frames after the view opens.
		rCnt = 0;
		isArrowAni = true;

		// Popup type 6 is the input popup; the "nick" tag in slot 2 tells it which kind of input
		// this is.
		if(dataSet.getNameChangedES2() == "0" && renamePopupOpen) {
			n_popup.inputPopupData[0] = LocalizedString.NICKNAME_TITLE[LocalizedString.LANGUAGE,0];
			n_popup.inputPopupData[1] = LocalizedString.NICKNAME_DESCRIPTION[LocalizedString.LANGUAGE,0];
			n_popup.inputPopupData[2] = "nick";
			n_popup.MakePopup(6);
		}
	}

	/// <summary>
	/// Works only in title mode. Reading activeSelf first means SetActive is called only when ad
	/// readiness changes, not every frame.
	/// </summary>
	void Update() {
		if(currentMode == "title") {
			if(ADSClass.ADSIsReady()) {
				if(!leftBtn_2.gameObject.activeSelf) {
					leftBtn_2.gameObject.SetActive(true);
					leftBtn_3.gameObject.SetActive(true);
				}
			} else {
				if(leftBtn_2.gameObject.activeSelf) {
					leftBtn_2.gameObject.SetActive(false);
					leftBtn_3.gameObject.SetActive(false);
				}
			}

			// The arrow toggles every 15 frames; at 60 frames per second that is four times a
			// second.
			if(isArrowAni) {
				rCnt ++;
				if(rCnt%15 == 0) {
					rCnt = 0;
					if(arrowImg_0.gameObject.activeSelf) {
						arrowImg_0.gameObject.SetActive(false);
					} else {
						arrowImg_0.gameObject.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Dispatches by button number and currentMode: 0 back, 1 center action, 2 play menu, 4–7 pet
	/// skill slots, 8 roulette, 9–10 shop, 11–12 ads, 13 ranking. Any other number only plays the
	/// click sound.
	/// </summary>
	void onUiBtnClick(int num) {
		SoundManager.instance.ClickSoundPlay();
		
		// From the title, back leads to Main's view 0. From any other view it returns to the
		// title, first showing again the background that the map list hid.
		if(num == 0) {
			Destroy(childObj);
			if(currentMode == "title") {
				SoundManager.instance.MainSoundPlay();
				currentMode = "main";
				main.OnChangeView(num);
			} else {
				if(currentMode == "listMap" || currentMode == "friend") {
					bgObj.gameObject.SetActive(true);
				}
				setTitleView();
			}
		} else if(num == 1) {
			// The checks run in order: all 30 characters collected, fewer than 30 gems, an owned
			// character, which asks for confirmation through popup 8 and
			// OnNewHeroSelectedPopupResult, and otherwise a spin at once.
			if(currentMode == "roulette") {
				if(dataSet.getCollectedCharacter() == 30) {
					n_popup.infoPopupData[0] = LocalizedString.NOTIFICATION_TITLE[LocalizedString.LANGUAGE];
					n_popup.infoPopupData[1] = LocalizedString.NOTIFICATIO_DESCRIPTION[LocalizedString.LANGUAGE,4];
					n_popup.infoPopupData[2] = string.Empty;
					n_popup.MakePopup(0);
				} else if(dataSet.getGemES2() < 30) {
					n_popup.infoPopupData[0] = LocalizedString.NOTIFICATION_TITLE[LocalizedString.LANGUAGE];
					n_popup.infoPopupData[1] = LocalizedString.NOTIFICATIO_DESCRIPTION[LocalizedString.LANGUAGE,0];
					n_popup.infoPopupData[2] = "gem";
					n_popup.MakePopup(0);
				} else if(esm.checkMyStuffExist(esm.MY_CHARACTER_INDEX)) {
					n_popup.infoPopupData[0] = LocalizedString.NOTIFICATION_TITLE[LocalizedString.LANGUAGE];
					n_popup.infoPopupData[1] = LocalizedString.NOTIFICATIO_DESCRIPTION[LocalizedString.LANGUAGE,5];
					n_popup.infoPopupData[2] = "gem";
					n_popup.MakePopup(8);
				} else {
					SoundManager.instance.SpinSoundPlay();
					currentMode = "roulettePlay";
					// The roulette gets the center controls so it can drive them while spinning.
					RLcs.RoulettePlay(centerBtn_0, centerImg_1, centerTxt_0);
					centerTxt_0.gameObject.SetActive(false);
					leftBtn_0.gameObject.SetActive(false);
					centerBtn_0.gameObject.SetActive(false);
				}
			} else if(currentMode == "rouletteStop") {
				// Saves the roulette result as the current character, then goes back to the title.
				esm.saveMyStuffIndex(esm.MY_CHARACTER_INDEX, RLcs.targetIndex);
				Destroy(childObj);
				setTitleView();
			} else if(currentMode == "title") {
				SoundManager.instance.DanceSoundPlay();
				Destroy(childObj);
				currentMode = "listCharacter";
				childObj = Instantiate(Resources.Load("Util/Prefabs/ListCharacterObject")) as GameObject;
				childObj.transform.parent = canvasObj;
				childObj.transform.localPosition = Vector3.zero;
				// The list gets the center text and image so it can update them as the selection
				// changes.
				LCcs = childObj.GetComponent<ListCharacter>();
				LCcs.characterIndex = esm.getMyStuffIndex(esm.MY_CHARACTER_INDEX);
				LCcs.charInfoText = centerTxt_3;
				LCcs.selectButtonText = centerTxt_0;
				LCcs.selectButtonImage = centerImg_1;

				leftBtn_1.gameObject.SetActive(false);
				leftBtn_2.gameObject.SetActive(false);
				leftBtn_3.gameObject.SetActive(false);
				leftBtn_4.gameObject.SetActive(false);
				rightBtn_0.gameObject.SetActive(false);
				rightBtn_1.gameObject.SetActive(false);
				rightBtn_2.gameObject.SetActive(false);
				rightBtn_3.gameObject.SetActive(false);
				rightBtn_4.gameObject.SetActive(false);

				centerTxt_0.gameObject.SetActive(false);
				centerTxt_1.gameObject.SetActive(false);
				rightTxt_0.gameObject.SetActive(true);

				centerImg_0.gameObject.SetActive(false);
				centerImg_1.gameObject.SetActive(true);

				goldPlusBtn.gameObject.SetActive(false);
				gemPlusBtn.gameObject.SetActive(false);

				// Shows collected characters out of a fixed total of 30.
				rightTxt_0.text = dataSet.getCollectedCharacter()+"/30";
			} else if(currentMode == "listCharacter") {
				characterInfoDictionary = esm.getMyCharacterDictionary(esm.MY_CHARACTERS_INFOMATION);
				// An owned character is selected and saved. Otherwise the column-0 name is sent as
				// the purchase product id. A name missing from the dictionary throws
				// KeyNotFoundException.
				if(characterInfoDictionary[CHARACTER_INFO_NAME[LCcs.characterIndex, 0]].isPurchase) {
					esm.saveMyStuffIndex(esm.MY_CHARACTER_INDEX, LCcs.characterIndex);
					Destroy(childObj);
					setTitleView();
				} else {
					openInAppManager.purchaseRequest(CHARACTER_INFO_NAME[LCcs.characterIndex, 0]);
				}
			} else if(currentMode == "listMap") {
				// Blocks play while a review or SNS popup is pending after a cleared game.
				if(notTouched) {
					return;
				}
				int _characterIndex = esm.getMyStuffIndex(esm.MY_CHARACTER_INDEX);
				PlayerData.instance.PlayerSkinIndex = _characterIndex;
				// GameMode is set in OnGamePlayPopupResult: 0 single, 1 multi, 2 friend.
				if(GameData.instance.GameMode == 0) {
					UiPanel.gameObject.SetActive(false);
					childObj.gameObject.SetActive(false);
					currentMode = "single";
					int _index = LMcs.itemIndex;
					GameData.instance.SingleMapIndex = _index;
					int w = 0;
					int h = 0;
					// The last map row gets a random width and height, each from 6 to 30, because
					// the int Range excludes its upper bound. The other rows give a square size
					// parsed from the name.
					if(_index == SINGLE_MAP_INFO_NAME.GetLength(0)-1) {
						w = UnityEngine.Random.Range(6, 31);
						h = UnityEngine.Random.Range(6, 31);
					} else {
						w = h = getSingleMapSize(_index);
					}
					GameData.instance.SetWidth(w);
					GameData.instance.SetHeight(h);
					main.OnSingleInit();
				} else if(GameData.instance.GameMode == 1) {
					UiPanel.gameObject.SetActive(false);
					childObj.gameObject.SetActive(false);
					currentMode = "multi";
					GameData.instance.MultiMapIndex = LMcs.itemIndex;
					// Passes num, which is 1 here, to Main to switch to the multiplayer view.
					main.OnChangeView(num);
				} else if(GameData.instance.GameMode == 2) {
					// Friend mode keeps the list visible and asks for a room name; the room
					// popup's result continues the flow.
					currentMode = "friend";
					GameData.instance.MultiMapIndex = LMcs.itemIndex;
					n_popup.inputPopupData[0] = LocalizedString.ROOMNAME_TITLE[LocalizedString.LANGUAGE];
					n_popup.inputPopupData[1] = LocalizedString.ROOMNAME_DESCRIPTION[LocalizedString.LANGUAGE,0];
					n_popup.inputPopupData[2] = "room";
					n_popup.MakePopup(6);
				}
			}
		} else if(num == 2) {
			if(currentMode == "title") {
				n_popup.gamePlayPopupData[0] = LocalizedString.GAME_PLAY_TITLE[LocalizedString.LANGUAGE];
				n_popup.MakePopup(7);
			}
		} else if(num >= 4 && num <= 7) {
			// Slots 4–7 map to pet rows 0–3. An owned pet opens the skill popup; an unowned one
			// shows a message built around that slot's character-collection requirement.
			if(esm.checkMyStuffExist(esm.MY_PETS_INFOMATION)) {
				petInfoDictionary = esm.getMyPetDictionary(esm.MY_PETS_INFOMATION);
			}
			if(petInfoDictionary[dataSet.PET_INFO_NAME[num-4, 0]].isPurchase) {
				s_popup.MakePopup();
				s_popup.txtSkillTitle.text = LocalizedString.SKILL_TITLE[LocalizedString.LANGUAGE];
			} else {
				n_popup.infoPopupData[0] = LocalizedString.NOTIFICATION_TITLE[LocalizedString.LANGUAGE];
				n_popup.infoPopupData[1] = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE,4]+dataSet.ACHIEVEMENT_COLLECT_CHARACTER[num-4, 0]+LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE,5];
				n_popup.infoPopupData[2] = string.Empty;
				n_popup.MakePopup(0);
			}
		} else if(num == 8) {
			SoundManager.instance.MainSoundPlay();
			Destroy(childObj);
			currentMode = "roulette";
			childObj = Instantiate(Resources.Load("Util/Prefabs/RouletteObject")) as GameObject;
			childObj.transform.parent = canvasObj;
			childObj.transform.localPosition = Vector3.zero;
			RLcs = childObj.GetComponent<Roulette>();
			RLcs.charInfoText = centerTxt_3;

			leftBtn_0.gameObject.SetActive(true);
			leftBtn_1.gameObject.SetActive(false);
			leftBtn_2.gameObject.SetActive(false);
			leftBtn_3.gameObject.SetActive(false);
			leftBtn_4.gameObject.SetActive(false);

			rightBtn_0.gameObject.SetActive(false);
			rightBtn_1.gameObject.SetActive(false);
			rightBtn_2.gameObject.SetActive(false);
			rightBtn_3.gameObject.SetActive(false);
			rightBtn_4.gameObject.SetActive(false);

			centerTxt_0.gameObject.SetActive(true);
			centerTxt_1.gameObject.SetActive(false);
			centerTxt_2.gameObject.SetActive(false);
			centerTxt_3.gameObject.SetActive(false);

			centerImg_0.gameObject.SetActive(false);
			centerImg_1.gameObject.SetActive(false);
			centerImg_2.gameObject.SetActive(false);

			goldPlusImg.gameObject.SetActive(false);
			gemPlusImg.gameObject.SetActive(false);
			goldPlusBtn.enabled = false;
			gemPlusBtn.enabled = false;
			
			centerTxt_0.text = LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,3];
		} else if(num == 9) {
			// Buttons 9 and 10 open the same shop popup, type 4.
			n_popup.inAppPopupData[0] = LocalizedString.INAPP_TITLE[LocalizedString.LANGUAGE];
			n_popup.MakePopup(4);
		} else if(num == 10) {
			n_popup.inAppPopupData[0] = LocalizedString.INAPP_TITLE[LocalizedString.LANGUAGE];
			n_popup.MakePopup(4);
		} else if(num == 11) {
			// Ad type 0 rewards gold and type 1 rewards gems; the result comes back through
			// OnSetADSResult.
			ADSClass.ShowAdvertise(0);
		} else if(num == 12) {
			ADSClass.ShowAdvertise(1);
		} else if(num == 13) {
			// Single-player ranking comes from Parse data; multiplayer ranking comes from the
			// social service for the selected map.
			if(playMode == PlayMode.Single) {
				StartCoroutine(parseDataCheck());
			} else if(playMode == PlayMode.Multi) {
				openSocialServiceManager.showWinRanking(LMcs.itemIndex);
			}
		}
	}

	/// <summary>
	/// If there is no local rank list yet, it shows loading popup 12, waits for the fetch
	/// coroutine, then closes the popup. A list still missing after that means a network error.
	/// </summary>
	IEnumerator parseDataCheck() {
		if(parseManagerClass.getLocalDataList() == null) {
			n_popup.MakePopup(12);
			yield return StartCoroutine(parseManagerClass.getParseRankData());
			n_popup.closePopup();
		}

		if(parseManagerClass.getLocalDataList() == null) {
			setNetworkErrorPopup();
		} else {
			if(parseManagerClass.getLocalDataList() != null) {
				singleMapIndex = LMcs.itemIndex;
				// Fills 20 slots in four blocks of five: ranks, country codes, nicknames and clear
				// times. Map 2, for example, reads rows 10 to 14.
				for(int i=0; i<5; i++) {
					n_popup.leaderBoardPopupData[i] = (i+1).ToString();
					n_popup.leaderBoardPopupData[i+5] = parseManagerClass.getRankListCountryCode(singleMapIndex*5+i);
					n_popup.leaderBoardPopupData[i+10] = parseManagerClass.getRankListNick(singleMapIndex*5+i);
					n_popup.leaderBoardPopupData[i+15] = parseManagerClass.getRankListClearTime(singleMapIndex*5+i).ToString();
				}
				n_popup.MakePopup(11);
			}
		}
	}

	/// <summary>
	/// Public entry point for UI button events.
	/// </summary>
	public void uiBtnClick(int tNum) {
		onUiBtnClick(tNum);
	}

	/// <summary>
	/// Same room-name popup as friend mode, but with description 1 instead of 0.
	/// </summary>
	public void reOpenMakeRoomPopup() {
		n_popup.inputPopupData[0] = LocalizedString.ROOMNAME_TITLE[LocalizedString.LANGUAGE];
		n_popup.inputPopupData[1] = LocalizedString.ROOMNAME_DESCRIPTION[LocalizedString.LANGUAGE,1];
		n_popup.inputPopupData[2] = "room";
		n_popup.MakePopup(6);
	}

	/// <summary>
	/// A confirmed pick starts the same spin as the direct path in onUiBtnClick; type is not used.
	/// </summary>
	public void OnNewHeroSelectedPopupResult(bool tf, int type) {
		if(tf) {
			SoundManager.instance.SpinSoundPlay();
			currentMode = "roulettePlay";
			RLcs.RoulettePlay(centerBtn_0, centerImg_1, centerTxt_0);
			centerTxt_0.gameObject.SetActive(false);
			leftBtn_0.gameObject.SetActive(false);
			centerBtn_0.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Type 0 is single, 1 multi and 2 friend. A confirmed choice replaces the title with the map
	/// list and hides the background behind it.
	/// </summary>
	public void OnGamePlayPopupResult(bool tf, int type) {
		if(tf) {
			SoundManager.instance.MainSoundPlay();
			Destroy(childObj);
			currentMode = "listMap";
			bgObj.gameObject.SetActive(false);
			childObj = Instantiate(Resources.Load("Util/Prefabs/ListMapObject")) as GameObject;
			childObj.transform.parent = canvasObj;
			childObj.transform.localPosition = Vector3.zero;
			LMcs = childObj.GetComponent<ListMap>();
			LMcs.myMapIndex = esm.getMyStuffIndex(esm.MY_SINGLE_MAP_INDEX);
			LMcs.mapButton = centerBtn_0;
			LMcs.mapButtonPlayImage = centerImg_1;
			LMcs.mapButtonLockImage = centerImg_2;
			LMcs.mapInfoText = centerTxt_2;

			// Single mode hides the plus buttons. Multi and friend hide the ranking button first;
			// then modes 0 and 1 show it only when the network is connected, so friend mode never
			// shows it.
			if(type == 0) {
				playMode = PlayMode.Single;
				goldPlusBtn.gameObject.SetActive(false);
				gemPlusBtn.gameObject.SetActive(false);
			} else if(type == 1 || type == 2) {
				playMode = PlayMode.Multi;
				leftBtn_4.gameObject.SetActive(false);
			}

			if(type != 2) {
				if(parseManagerClass.IsConnectNetwork()) {
					leftBtn_4.gameObject.SetActive(true);
				} else {
					leftBtn_4.gameObject.SetActive(false);
				}
			}

			// onUiBtnClick's listMap branch reads GameMode to choose the play path; mapKind gets
			// the PlayMode value as an int.
			GameData.instance.GameMode = type;
			LMcs.mapKind = (int)playMode;
			
			leftBtn_0.gameObject.SetActive(true);
			leftBtn_1.gameObject.SetActive(false);
			leftBtn_2.gameObject.SetActive(false);
			leftBtn_3.gameObject.SetActive(false);
			rightBtn_0.gameObject.SetActive(false);
			rightBtn_1.gameObject.SetActive(false);
			rightBtn_2.gameObject.SetActive(false);
			rightBtn_3.gameObject.SetActive(false);
			rightBtn_4.gameObject.SetActive(false);

			centerTxt_1.gameObject.SetActive(false);
			centerTxt_2.gameObject.SetActive(true);
			centerTxt_3.gameObject.SetActive(false);

			centerImg_0.gameObject.SetActive(false);
			centerImg_1.gameObject.SetActive(true);

			goldPlusImg.gameObject.SetActive(false);
			gemPlusImg.gameObject.SetActive(false);
			goldPlusBtn.enabled = false;
			gemPlusBtn.enabled = false;
			titleImg.gameObject.SetActive(true);

			// An interstitial ad is requested each time the map list opens.
			ADMobClass.ShowInterstitial();
		}
	}

	/// <summary>
	/// Must be called before an ad finishes, because OnSetADSResult reads these strings.
	/// </summary>
	public void SetADReward(string goldReward, string gemReward) {
		adGoldReward = goldReward;
		adGemReward = gemReward;
	}

	/// <summary>
	/// a_popup.cnt is incremented before writing, so each reward fills a new row. When LANGUAGE is
	/// 1 the amount comes first in the message. Convert.ToInt32 throws FormatException on
	/// non-numeric text and returns 0 for null.
	/// </summary>
	public void OnSetADSResult(int type) {
		if(type == 0) {
			a_popup.cnt ++;
			if(LocalizedString.LANGUAGE != 1) {
				a_popup.infoPopupData[a_popup.cnt, 0] = LocalizedString.GAME_OVER_DESCRIPTION[LocalizedString.LANGUAGE,0]+" "+adGoldReward+" "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,9]+" ! "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,11];
			} else {
				a_popup.infoPopupData[a_popup.cnt, 0] = adGoldReward+" "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,9]+" "+LocalizedString.GAME_OVER_DESCRIPTION[LocalizedString.LANGUAGE,0]+" ! "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,11];
			}
			a_popup.infoPopupData[a_popup.cnt, 1] = adGoldReward;
			a_popup.infoPopupData[a_popup.cnt, 2] = "gold";
			a_popup.MakePopup();
			dataSet.setGoldES2(dataSet.getGoldES2()+Convert.ToInt32(adGoldReward));
			rightTxt_2.text = dataSet.getGoldES2().ToString();
		} else if(type == 1) {
			a_popup.cnt ++;
			if(LocalizedString.LANGUAGE != 1) {
				a_popup.infoPopupData[a_popup.cnt, 0] = LocalizedString.GAME_OVER_DESCRIPTION[LocalizedString.LANGUAGE,0]+" "+adGemReward+" "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,10]+" ! "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,11];
			} else {
				a_popup.infoPopupData[a_popup.cnt, 0] = adGemReward+" "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,10]+" "+LocalizedString.GAME_OVER_DESCRIPTION[LocalizedString.LANGUAGE,0]+" ! "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,11];
			}
			a_popup.infoPopupData[a_popup.cnt, 1] = adGemReward;
			a_popup.infoPopupData[a_popup.cnt, 2] = "gem";
			a_popup.MakePopup();
			dataSet.setGemES2(dataSet.getGemES2()+Convert.ToInt32(adGemReward));
			rightTxt_3.text = dataSet.getGemES2().ToString();
		}
	}

	/// <summary>
	/// Collects characters up to the first "x": "15x15" gives "15", which becomes 15. A name
	/// without "x" returns 0, and a name starting with "x" throws, because Convert.ToInt32("")
	/// fails.
	/// </summary>
	int getSingleMapSize(int tNum) {
		string _tString = SINGLE_MAP_INFO_NAME[tNum, 0];
		string rString = string.Empty;
		for(int i=0; i<_tString.Length; i++) {
			if(_tString.Substring(i, 1) != "x") {
				rString += _tString.Substring(i, 1);
			} else {
				return Convert.ToInt32(rString);
			}
		}
		return 0;
	}

	/// <summary>
	/// For each pet, sends ownership and level to PlayerData, then shows pips 0 to level-1 and
	/// either the skill image or its dimmed version. Only rows 0–3 have pip arrays, so a level
	/// above an array's length throws.
	/// </summary>
	public void titlePetsRefresh() {
		for(int i=0; i<PET_INFO_NAME.GetLength(0); i++) {
			PlayerData.instance.SetMySkillUsable(i, esm.getMyPetDictionary(esm.MY_PETS_INFOMATION)[PET_INFO_NAME[i, 0]].isPurchase);
			PlayerData.instance.SetMySkillLevels(i, dataSet.getPetLevelES2(i));
			if(esm.getMyPetDictionary(esm.MY_PETS_INFOMATION)[PET_INFO_NAME[i, 0]].isPurchase) {
				for(int j=0; j<dataSet.getPetLevelES2(i); j++) {
					if(i == 0) {
						skillUpgradeImg_0[j].gameObject.SetActive(true);
					} else if(i == 1) {
						skillUpgradeImg_1[j].gameObject.SetActive(true);
					} else if(i == 2) {
						skillUpgradeImg_2[j].gameObject.SetActive(true);
					} else if(i == 3) {
						skillUpgradeImg_3[j].gameObject.SetActive(true);
					}
				}
				skillImg[i].gameObject.SetActive(true);
				skillDimImg[i].gameObject.SetActive(false);
			} else {
				// For an unowned pet only the pips up to the stored level are hidden; pips beyond
				// it keep their state.
				for(int j=0; j<dataSet.getPetLevelES2(i); j++) {
					if(i == 0) {
						skillUpgradeImg_0[j].gameObject.SetActive(false);
					} else if(i == 1) {
						skillUpgradeImg_1[j].gameObject.SetActive(false);
					} else if(i == 2) {
						skillUpgradeImg_2[j].gameObject.SetActive(false);
					} else if(i == 3) {
						skillUpgradeImg_3[j].gameObject.SetActive(false);
					}
				}
				skillImg[i].gameObject.SetActive(false);
				skillDimImg[i].gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Valid only after the character list view exists; LCcs is null before that.
	/// </summary>
	public int listCharacterIndex() {
		return LCcs.characterIndex;
	}

	/// <summary>
	/// Refreshes the list and the collected counter, for example after a character purchase.
	/// </summary>
	public void listCharacterRefresh() {
		LCcs.listRefresh();
		rightTxt_0.text = dataSet.getCollectedCharacter()+"/30";
	}

	/// <summary>
	/// Same reward pattern as the ads, with message 12 and an int amount.
	/// </summary>
	public void setBuyInAppGold(int val) {
		a_popup.cnt ++;
		if(LocalizedString.LANGUAGE != 1) {
			a_popup.infoPopupData[a_popup.cnt, 0] = LocalizedString.GAME_OVER_DESCRIPTION[LocalizedString.LANGUAGE,0]+" "+val+" "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,9]+" ! "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,12];
		} else {
			a_popup.infoPopupData[a_popup.cnt, 0] = val+" "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,9]+" "+LocalizedString.GAME_OVER_DESCRIPTION[LocalizedString.LANGUAGE,0]+" ! "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,12];	
		}
		a_popup.infoPopupData[a_popup.cnt, 1] = val.ToString();
		a_popup.infoPopupData[a_popup.cnt, 2] = "gold";
		a_popup.MakePopup();
		dataSet.setGoldES2(dataSet.getGoldES2()+val);
		rightTxt_2.text = dataSet.getGoldES2().ToString();
	}

	public void setBuyInAppGem(int val) {
		a_popup.cnt ++;
		if(LocalizedString.LANGUAGE != 1) {
			a_popup.infoPopupData[a_popup.cnt, 0] = LocalizedString.GAME_OVER_DESCRIPTION[LocalizedString.LANGUAGE,0]+" "+val+" "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,10]+" ! "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,12];
		} else {
			a_popup.infoPopupData[a_popup.cnt, 0] = val+" "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,10]+" "+LocalizedString.GAME_OVER_DESCRIPTION[LocalizedString.LANGUAGE,0]+" ! "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,12];	
		}
		a_popup.infoPopupData[a_popup.cnt, 1] = val.ToString();
		a_popup.infoPopupData[a_popup.cnt, 2] = "gem";
		a_popup.MakePopup();
		dataSet.setGemES2(dataSet.getGemES2()+val);
		rightTxt_3.text = dataSet.getGemES2().ToString();
	}

	/// <summary>
	/// Adds to the stored gems and refreshes the label, with no popup.
	/// </summary>
	public void setRouletteGem(int val) {
		dataSet.setGemES2(dataSet.getGemES2()+val);
		rightTxt_3.text = dataSet.getGemES2().ToString();
	}

	public void sendClearTimeData(float val) {
		parseManagerClass.SendDataToParse(val);
	}

	/// <summary>
	/// The 0.5 second wait delays the popup after the return to the map list; notTouched is cleared
	/// just before it opens.
	/// </summary>
	IEnumerator SetSNSPopup() { 
		yield return new WaitForSeconds(0.5f);
		notTouched = false;
		n_popup.MakePopup(9);
	}

	IEnumerator SetReviewRatingPopup() {
		yield return new WaitForSeconds(0.5f);
		notTouched = false;
		n_popup.MakePopup(10);
	}

	/// <summary>
	/// Success adds a fixed 3000 gold. Failure shows a notice only while the map list is open.
	/// </summary>
	public void setSNSCallbackPopup(bool tf) {
		if(tf) {
			a_popup.cnt ++;
			if(LocalizedString.LANGUAGE != 1) {
				a_popup.infoPopupData[a_popup.cnt, 0] = LocalizedString.GAME_OVER_DESCRIPTION[LocalizedString.LANGUAGE,0]+" "+3000+" "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,9]+" ! "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,13];
			} else {
				a_popup.infoPopupData[a_popup.cnt, 0] = 3000+" "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,9]+" "+LocalizedString.GAME_OVER_DESCRIPTION[LocalizedString.LANGUAGE,0]+" ! "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,13];
			}
			a_popup.infoPopupData[a_popup.cnt, 1] = "3000";
			a_popup.infoPopupData[a_popup.cnt, 2] = "gold";
			a_popup.MakePopup();
			dataSet.setGoldES2(dataSet.getGoldES2()+3000);
			rightTxt_2.text = dataSet.getGoldES2().ToString();
		} else {
			if(currentMode == "listMap") {
				n_popup.infoPopupData[0] = LocalizedString.SNS_REVIEW_TITLE[LocalizedString.LANGUAGE,0];
				n_popup.infoPopupData[1] = LocalizedString.SNS_REVIEW_DESCRIPTION[LocalizedString.LANGUAGE,2];
				n_popup.infoPopupData[2] = string.Empty;
				n_popup.MakePopup(0);
			}
		}
	}

	/// <summary>
	/// Grants val gold with message 14, then refreshes the label.
	/// </summary>
	public void setReviewRatingGold(int val) {
		a_popup.cnt ++;
		if(LocalizedString.LANGUAGE != 1) {
			a_popup.infoPopupData[a_popup.cnt, 0] = LocalizedString.GAME_OVER_DESCRIPTION[LocalizedString.LANGUAGE,0]+" "+val+" "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,9]+" ! "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,14];
		} else {
			a_popup.infoPopupData[a_popup.cnt, 0] = val+" "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,9]+" "+LocalizedString.GAME_OVER_DESCRIPTION[LocalizedString.LANGUAGE,0]+" ! "+LocalizedString.UI_BUTTON_DESCRIPTION[LocalizedString.LANGUAGE,14];
		}
		a_popup.infoPopupData[a_popup.cnt, 1] = val.ToString();
		a_popup.infoPopupData[a_popup.cnt, 2] = "gold";
		a_popup.MakePopup();
		dataSet.setGoldES2(dataSet.getGoldES2()+val);
		rightTxt_2.text = dataSet.getGoldES2().ToString();
	}

	/// <summary>
	/// Closes whatever popup is open, and drops friend mode back to listMap so the play button
	/// works again.
	/// </summary>
	public void setNetworkErrorPopup() {
		n_popup.closePopup();
		if(currentMode == "friend") {
			currentMode = "listMap";
		}
		n_popup.infoPopupData[0] = LocalizedString.NOTIFICATION_TITLE[LocalizedString.LANGUAGE];
		n_popup.infoPopupData[1] = LocalizedString.NOTIFICATIO_DESCRIPTION[LocalizedString.LANGUAGE,6];
		n_popup.infoPopupData[2] = string.Empty;
		n_popup.MakePopup(0);
	}

	/// <summary>
	/// Back-key handling closes n_popup first, then s_popup. Otherwise it goes back, except during
	/// a spin, a stopped spin, or a first-pick roulette where the back button is hidden.
	/// </summary>
	public void SetBackSceneTranslate() {
		if(n_popup.isPopupOpen) {
			n_popup.closePopup();
		} else if(s_popup.isPopupOpen) {
			s_popup.closePopup();
		} else if(currentMode == "roulette" && leftBtn_0.gameObject.activeSelf) {
			onUiBtnClick(0);
		} else if(currentMode != "roulette" && currentMode != "roulettePlay" && currentMode != "rouletteStop") {
			onUiBtnClick(0);
		}
	}
}
