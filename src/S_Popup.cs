/*
 * Runs the skill upgrade panel for four pets. MakePopup opens it, and dspSkillUpgrade fills each
 * row from saved gold, pet levels and the saved pet dictionary. An upgrade press goes through
 * uiBtnClick, which spends gold, raises the saved level in setSkillUpgrade, plays the star effect
 * and redraws the panel. Awake must run first: it finds the shared data objects and allocates the
 * level cache.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class S_Popup : MonoBehaviour
{
	public RectTransform panSkill;

	public Button[] btnSkillUpgrade;
	
	public Text txtSkillTitle;
	public Text[] txtSkillName;
	public Text[] txtSkillDescription;
	public Text[] txtSkillTime;
	public Text[] txtSkillRequire;
	public Text[] txtSkillUnlock;

	public Image[] imgShieldUpgrade;
	public Image[] imgSpeedUpgrade;
	public Image[] imghintUpgrade;
	public Image[] imgGiantUpgrade;
	public Image[] imgGold;

	public Image starEffect;
	public Image lightEffect;

	/* 능력치 강화 팝업의 유무 */
	public bool isPopupOpen;
	/// <summary>
	/// Last loaded copy of the saved pet records, keyed by dataSet.PET_INFO_NAME[i, 0]. It is
	/// replaced only when a saved dictionary exists; otherwise it keeps its previous content, which
	/// is empty at first.
	/// </summary>
	Dictionary<string, PetInfoClass> petInfoDictionary = new Dictionary<string, PetInfoClass>();
	/* 내 정보를 얻어내기 위해... */
	DataSet dataSet;
	EasySaveManager esm;
	MainScene mainScene;
	/// <summary>
	/// Levels of the four skills as read by the last dspSkillUpgrade. uiBtnClick prices an upgrade
	/// from this cache, so the panel must have been drawn before any upgrade press.
	/// </summary>
	int[] skillUpgrade;
	int myTotalGold;
	
	private void Awake()
	{
		dataSet = GameObject.Find("DataObject").GetComponent<DataSet>();
		esm = GameObject.Find("DataObject").GetComponent<EasySaveManager>();
		mainScene = GameObject.Find("MainSceneCanvas").GetComponent<MainScene>();
		skillUpgrade = new int[4];

		// Each skill has five star images, one per level from 1 to 5. All start hidden, and
		// dspSkillUpgrade turns on as many as the skill's level.
		for(int i = 0; i < 5; i++)
		{
			imgShieldUpgrade[i].gameObject.SetActive(false);
			imgSpeedUpgrade[i].gameObject.SetActive(false);
			imghintUpgrade[i].gameObject.SetActive(false);
			imgGiantUpgrade[i].gameObject.SetActive(false);
		}

	}

	public void MakePopup()
	{
		isPopupOpen = true;
		panSkill.gameObject.SetActive(true);
		dspSkillUpgrade();
	}
	
	void dspSkillUpgrade()
	{
		if(esm.checkMyStuffExist(esm.MY_PETS_INFOMATION))
		{	
			petInfoDictionary = esm.getMyPetDictionary(esm.MY_PETS_INFOMATION);
		}

		myTotalGold = dataSet.getGoldES2();

		for(int i = 0; i < 4; i++)
		{
			skillUpgrade[i] = dataSet.getPetLevelES2(i);
			txtSkillName[i].text = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, i];

			// A button is usable only when the skill is below level 5, the gold covers the price
			// at the current level and the pet is purchased. The gold test comes first, so the
			// dictionary is not read when gold is short. Disabled buttons are dimmed to half
			// alpha.
			if(skillUpgrade[i] < 5)
			{
				if(myTotalGold >= dataSet.SKILL_UPGRADE_REQUIRE[i, skillUpgrade[i]] && petInfoDictionary[dataSet.PET_INFO_NAME[i, 0]].isPurchase == true)
				{
					btnSkillUpgrade[i].GetComponent<CanvasGroup>().alpha = 1.0f;
					btnSkillUpgrade[i].enabled = true;
				}
				else 
				{
					btnSkillUpgrade[i].GetComponent<CanvasGroup>().alpha = 0.5f;
					btnSkillUpgrade[i].enabled = false;
				}
			}
			else
			{
				btnSkillUpgrade[i].GetComponent<CanvasGroup>().alpha = 0.5f;
				btnSkillUpgrade[i].enabled = false;
			}
			

			if(skillUpgrade[i] == 5)
			{
				// At level 5 only the current time is shown, and price, gain and gold icon are
				// cleared because there is no next level.
				txtSkillDescription[i].text = dataSet.SKILL_UPGRADE_SKILLTIME[i, skillUpgrade[i]] + LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 6];
				txtSkillTime[i].text = string.Empty;
				txtSkillRequire[i].text = string.Empty;
				txtSkillUnlock[i].text = string.Empty;
				imgGold[i].gameObject.SetActive(false);
			}
			else
			{
				/* 잠김 */
				if(skillUpgrade[i] == 0)
				{
					// A level 0 skill whose pet is not bought shows only the unlock hint, built
					// from two localized parts around dataSet.ACHIEVEMENT_COLLECT_CHARACTER[i, 0].
					if(petInfoDictionary[dataSet.PET_INFO_NAME[i, 0]].isPurchase == false)
					{
						txtSkillDescription[i].text = string.Empty;
						txtSkillTime[i].text = string.Empty;
						txtSkillRequire[i].text = string.Empty;
						txtSkillUnlock[i].text = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 4]
													+ dataSet.ACHIEVEMENT_COLLECT_CHARACTER[i, 0] + LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 5];
						imgGold[i].gameObject.SetActive(false);
					}
					else
					{
						txtSkillDescription[i].text = dataSet.SKILL_UPGRADE_SKILLTIME[i, skillUpgrade[i]] + LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 6];
						// The gain is the difference between the next and the current time
						// entries. For example, times 3 and 5 give "+ 2". This needs a level below
						// 5, so that index level + 1 exists.
						txtSkillTime[i].text = "+ " + (dataSet.SKILL_UPGRADE_SKILLTIME[i, skillUpgrade[i]+1] - dataSet.SKILL_UPGRADE_SKILLTIME[i, skillUpgrade[i]]);
						txtSkillRequire[i].text = dataSet.SKILL_UPGRADE_REQUIRE[i, skillUpgrade[i]].ToString();
						txtSkillUnlock[i].text = string.Empty;
						imgGold[i].gameObject.SetActive(true);
					}
				}
				else /* 강화 가능 */
				{
					txtSkillDescription[i].text = dataSet.SKILL_UPGRADE_SKILLTIME[i, skillUpgrade[i]] + LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 6];
					txtSkillTime[i].text = "+ " + (dataSet.SKILL_UPGRADE_SKILLTIME[i, skillUpgrade[i]+1] - dataSet.SKILL_UPGRADE_SKILLTIME[i, skillUpgrade[i]]);
					txtSkillRequire[i].text = dataSet.SKILL_UPGRADE_REQUIRE[i, skillUpgrade[i]].ToString();
					txtSkillUnlock[i].text = string.Empty;
					imgGold[i].gameObject.SetActive(true);
				}
			}

			for(int j = 0; j < skillUpgrade[i]; j++)
			{
				if(i == 0)
					imgShieldUpgrade[j].gameObject.SetActive(true);
				else if(i == 1)
					imgSpeedUpgrade[j].gameObject.SetActive(true);
				else if(i == 2)
					imghintUpgrade[j].gameObject.SetActive(true);
				else if(i == 3)
					imgGiantUpgrade[j].gameObject.SetActive(true);
			}
		}

		mainScene.rightTxt_2.text = dataSet.getGoldES2().ToString();

	}

	/// <summary>
	/// Button 0 closes the panel, and buttons 1 to 4 upgrade skill tNum - 1. Any id below 9 also
	/// plays the click sound.
	/// </summary>
	public void uiBtnClick(int tNum)
	{
		/* 처음은 예외(back, skill, Multimode) */
		if(tNum < 9)
			SoundManager.instance.ClickSoundPlay();

		if(tNum == 0)
		{
			/* 뒤로가기 */
			isPopupOpen = false;
			panSkill.gameObject.SetActive(false);
		}
		else if(tNum >= 1 && tNum <= 4)
		{
			SoundManager.instance.PickedGemSoundPlay(0.5f, true);
			// The price is read from skillUpgrade before setSkillUpgrade raises the level, so it
			// is the price the row displayed; at level 2 that is SKILL_UPGRADE_REQUIRE[i, 2]. The
			// redraw comes last so that row, stars and gold all show the new state.
			dataSet.setGoldES2(dataSet.getGoldES2() - dataSet.SKILL_UPGRADE_REQUIRE[tNum - 1, skillUpgrade[tNum - 1]]);
			setSkillUpgrade(tNum - 1);
			dspSkillEffect(tNum - 1);
			dspSkillUpgrade();
		}
		else if(tNum == 9)
		{
		}
	}

	public void closePopup()
	{
		isPopupOpen = false;
		panSkill.gameObject.SetActive(false);
	}

	/// <summary>
	/// Places the star and light effects on the star of the level just reached. After an upgrade to
	/// level 3 it reads index 2, the third star. The level must be at least 1 here.
	/// </summary>
	void dspSkillEffect(int petIndex)
	{
		float starXPos = 0;
		float starYPos = 0;

		if(petIndex == 0)
		{
			starXPos = imgShieldUpgrade[dataSet.getPetLevelES2(petIndex) - 1].GetComponent<RectTransform>().localPosition.x;
			starYPos = imgShieldUpgrade[dataSet.getPetLevelES2(petIndex) - 1].GetComponent<RectTransform>().localPosition.y;
		}
		else if(petIndex == 1)
		{
			starXPos = imgSpeedUpgrade[dataSet.getPetLevelES2(petIndex) - 1].GetComponent<RectTransform>().localPosition.x;
			starYPos = imgSpeedUpgrade[dataSet.getPetLevelES2(petIndex) - 1].GetComponent<RectTransform>().localPosition.y;
		}
		else if(petIndex == 2)
		{
			starXPos = imghintUpgrade[dataSet.getPetLevelES2(petIndex) - 1].GetComponent<RectTransform>().localPosition.x;
			starYPos = imghintUpgrade[dataSet.getPetLevelES2(petIndex) - 1].GetComponent<RectTransform>().localPosition.y;
		}
		else if(petIndex == 3)
		{
			starXPos = imgGiantUpgrade[dataSet.getPetLevelES2(petIndex) - 1].GetComponent<RectTransform>().localPosition.x;
			starYPos = imgGiantUpgrade[dataSet.getPetLevelES2(petIndex) - 1].GetComponent<RectTransform>().localPosition.y;
		}

		starEffect.gameObject.SetActive(true);
		lightEffect.gameObject.SetActive(true);
		starEffect.GetComponent<RectTransform>().localPosition = new Vector3(starXPos, starYPos, 0);
		lightEffect.GetComponent<RectTransform>().localPosition = new Vector3(starXPos, starYPos, 0);
		starEffect.GetComponent<Animation>().Play();
		lightEffect.GetComponent<Animation>().Play();
	}
		
	void Update()
	{
		// The star animation alone decides when both effects are hidden. The activeSelf test stops
		// the hiding from repeating every frame.
		if(!starEffect.GetComponent<Animation>().isPlaying)
		{
			if(starEffect.gameObject.activeSelf)
			{
				starEffect.gameObject.SetActive(false);
				lightEffect.gameObject.SetActive(false);
			}
		}
	}

	/* 샾에서 스킬을 강화시킨다. */
	void setSkillUpgrade(int petIndex)
	{
		if(esm.checkMyStuffExist(esm.MY_PETS_INFOMATION))
		{	
			petInfoDictionary = esm.getMyPetDictionary(esm.MY_PETS_INFOMATION);
		}

		// Builds a fresh record with the saved id, the level parsed and raised by one ("2" becomes
		// "3") and isPurchase set true. It then overwrites the pet's entry, saves the whole
		// dictionary and refreshes the title pets.
		PetInfoClass singlePetInfo = new PetInfoClass();

		singlePetInfo.name = dataSet.PET_INFO_NAME[petIndex, 0];
		singlePetInfo.id = esm.getMyPetDictionary(esm.MY_PETS_INFOMATION)[dataSet.PET_INFO_NAME[petIndex, 0]].id;
		singlePetInfo.level = System.Convert.ToString(System.Convert.ToInt32(esm.getMyPetDictionary(esm.MY_PETS_INFOMATION)[dataSet.PET_INFO_NAME[petIndex, 0]].level) + 1);
		singlePetInfo.isPurchase = true;

		petInfoDictionary[dataSet.PET_INFO_NAME[petIndex, 0]] = singlePetInfo;

		esm.saveMyPetDictionary(esm.MY_PETS_INFOMATION, petInfoDictionary);

		mainScene.titlePetsRefresh();
	}
}
