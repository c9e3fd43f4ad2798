/*
 * Runs the title screen. Awake looks up shared scene objects, registers the popup result handler
 * with N_Popup, and hides every popup panel and each iOS button; Init, once called, shows the
 * title panel and applies the stored quality level and sound state. uiBtnClick is one dispatcher
 * keyed by an integer button code: it swaps between the title panel and one popup panel at a time,
 * records which is open in currentMode, and writes settings changes through to DataSet while
 * mirroring them in on/off sprites. parseNoticeCheck decides whether a notice pops up on its own.
 * SetBackSceneTranslate maps the back action onto closing a popup, returning to the title, or
 * opening popup type 5, whose confirmation the handler treats as quitting the game.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

public class TitleScene : MonoBehaviour
{
    public RectTransform TitlePanel;
    public RectTransform PopupPanel;
    public RectTransform InfoPanel;
    public RectTransform AchievePanel;
    public RectTransform SetPanel;
    public Text titleTxt;
    public Text descriptionTxt;
    public Text nameSettingTxt;
    public Text nameTxt;
    public Text soundSettingTxt;
    public Text qualitySettingTxt;
    public Text qualitySettingTxt_0;
    public Text qualitySettingTxt_1;
    public Text qualitySettingTxt_2;
    public Button noticeBtn_0;
    public Button soundBtn_0;
    public Button soundBtn_1;
    public Button qualityBtn_0;
    public Button qualityBtn_1;
    public Button qualityBtn_2;
    public Button[] androidBtns;
    /// <summary>
    /// Hidden one by one in Awake; the Android buttons are left as the scene sets them up.
    /// </summary>
    public Button[] iosBtns;

    private DataSet dataSet;
    private EasySaveManager esm;
    private Main main;
    private N_Popup n_popup;
    private OpenSocialServiceManager openSocialServiceManager;
    private ParseManagerClass parseManagerClass;
    public GameObject playBtn;
    /// <summary>
    /// 1 means sound on and 0 means off, the same values read from and written to DataSet; Init and
    /// button codes 7 and 8 reload it from storage before using it.
    /// </summary>
    int soundIdx = 1;
    /// <summary>
    /// Holds a Unity quality level; the settings panel offers only levels 0, 2 and 4, shown by
    /// qualityBtn_0, qualityBtn_1 and qualityBtn_2.
    /// </summary>
    int qualityIdx = 2;
    /// <summary>
    /// Is "title" while the title panel shows, otherwise "achieve", "info" or "setting";
    /// SetBackSceneTranslate treats any value other than "title" as an open panel to close.
    /// </summary>
    string currentMode = "title";
    /// <summary>
    /// Last notice text passed to parseNoticeCheck, shown again by button code 14; it is null until
    /// parseNoticeCheck runs.
    /// </summary>
    string noticeContents;

    private GoogleAdMob ADMobClass;


    void Awake()
    {
        // Objects are found by name, so each of these names must exist in the scene when Awake
        // runs; GameObject.Find returns null for a missing one and the GetComponent call after it
        // would then throw.
        dataSet = GameObject.Find("DataObject").GetComponent<DataSet>();
        esm = GameObject.Find("DataObject").GetComponent<EasySaveManager>();
        main = GameObject.Find("GameMain").GetComponent<Main>();
        main._titleScene = this;
        n_popup = GameObject.Find("N_PopupObject").GetComponent<N_Popup>();
        // Hands N_Popup the handler for confirmed popups; it must be in place before a popup of
        // type 5 or 8 can report a result.
        n_popup.NickNameChangedCallBack(OnNickNameChangedPopupResult);
        openSocialServiceManager = GameObject.Find("OpenSocialObject").GetComponent<OpenSocialServiceManager>();
        parseManagerClass = GameObject.Find("ParseInitializeBehaviour").GetComponent<ParseManagerClass>();

        ADMobClass = GameObject.Find("ADMobObject").GetComponent<GoogleAdMob>();

        // All four panels start hidden, so only the title panel can be seen until a button opens
        // one.
        PopupPanel.gameObject.SetActive(false);        
        InfoPanel.gameObject.SetActive(false);
        AchievePanel.gameObject.SetActive(false);
        SetPanel.gameObject.SetActive(false);

        for (int i = 0; i < iosBtns.Length; i++)
        {
            iosBtns[i].gameObject.SetActive(false);
        }
    }

    void Start()
    {
        // Start runs after every Awake, so this stored version is in place for the info panel text
        // and for the comparison in parseNoticeCheck.
        dataSet.setVersionES2("1.7.9");    
    }

    public void Init()
    {
        TitlePanel.gameObject.SetActive(true);        

        // Quality and sound are read from storage, so choices saved in the settings panel carry
        // over to later sessions.
        qualityIdx = dataSet.getQualityES2();
        QualitySettings.SetQualityLevel(qualityIdx);

        playBtn.SetActive(true);

        SoundManager.instance.MainSoundPlay();

        soundIdx = dataSet.getSoundES2();
        // Only 0 and 1 change the sound; any other stored value leaves SoundManager as it was.
        if (soundIdx == 0)
            SoundManager.instance.SetWholeSound(false);
        else if (soundIdx == 1)
            SoundManager.instance.SetWholeSound(true);
    }

    /// <summary>
    /// Button codes: 0 passes the view change to Main; 1, 2 and 5 open the achievement, info and
    /// settings panels; 3 opens a web page; 4 a gift input popup; 6 returns to the title; 7 and 8
    /// turn sound off and on; 9 to 11 pick quality 0, 2 or 4; 12 starts a nickname change; 13 shows
    /// the gold ranking; 14 replays the notice. The click sound plays first for every code,
    /// including ones that match no branch.
    /// </summary>
    public void uiBtnClick(int tNum)
    {
        SoundManager.instance.ClickSoundPlay();
        if (tNum == 0) {
            main.OnChangeView(tNum);
        }
        // 업적
        else if (tNum == 1)
        {
            currentMode = "achieve";
            TitlePanel.gameObject.SetActive(false);
            PopupPanel.gameObject.SetActive(true);
            AchievePanel.gameObject.SetActive(true);
            titleTxt.text = LocalizedString.ACHIEVEMENT_TITLE[LocalizedString.LANGUAGE];
            // The achievement list is refreshed each time the panel opens, so it reflects progress
            // made since it was last shown.
            AchievePanel.GetComponent<PopupList>().Refresh();
        }
        // 인포
        else if (tNum == 2)
        {
            currentMode = "info";
            TitlePanel.gameObject.SetActive(false);
            PopupPanel.gameObject.SetActive(true);
            InfoPanel.gameObject.SetActive(true);
            titleTxt.text = LocalizedString.INFORMATION_TITLE[LocalizedString.LANGUAGE];
            // The credits text begins with the version stored through DataSet, so it follows
            // whatever Start saved.
            descriptionTxt.text = "Maze Craft : Mine Heroes v" + dataSet.getVersionES2() + "\n" +
                                  "\n"      +
                                  "by Mibemex Co.,Ltd.\n" +
                                  "\n"      +
                                  "CEO - Alex Morgan\n" +
                                  "\n"      + 
                                  "\n"      +
                                  "Credits\n" +
                                  "\n"      +
                                  "Executive Producer - Jordan Reyes\n" +
                                  "\n"      +
                                  "Game - Cynera\n" +
                                  "\n"      +
                                  "QA Tester - Sam Taylor\n" +
                                  "\n"      +
                                  "\n"      +
                                  "Main Theme Song\n" +
                                  "\n"      +
                                  "DJ Skyline , ‘Fresh’";
        }
        else if (tNum == 3) 
        {
            Application.OpenURL("https://community.example/game-page");
        }
        else if (tNum == 4)
        {
            // The three slots carry title, description and a tag, here "gift", that tells the
            // input popup what it is for; MakePopup(6) is the type this file uses for every input
            // popup.
            n_popup.inputPopupData[0] = LocalizedString.GIFT_TITLE[LocalizedString.LANGUAGE];
            n_popup.inputPopupData[1] = LocalizedString.GIFT_DESCRIPTION[LocalizedString.LANGUAGE, 0];
            n_popup.inputPopupData[2] = "gift";
            n_popup.MakePopup(6);
        }
        else if (tNum == 5)
        {
            currentMode = "setting";
            TitlePanel.gameObject.SetActive(false);
            PopupPanel.gameObject.SetActive(true);
            SetPanel.gameObject.SetActive(true);
            titleTxt.text = LocalizedString.SETTING_TITLE[LocalizedString.LANGUAGE];
            nameSettingTxt.text = LocalizedString.SETTING_NICKNAME[LocalizedString.LANGUAGE];
            nameTxt.text = dataSet.getNameES2();
            soundSettingTxt.text = LocalizedString.SETTING_SOUND[LocalizedString.LANGUAGE];
            qualitySettingTxt.text = LocalizedString.SETTING_QUALITY[LocalizedString.LANGUAGE];
            qualitySettingTxt_0.text = LocalizedString.SETTING_QUALITY_LEVEL[LocalizedString.LANGUAGE, 0];
            qualitySettingTxt_1.text = LocalizedString.SETTING_QUALITY_LEVEL[LocalizedString.LANGUAGE, 1];
            qualitySettingTxt_2.text = LocalizedString.SETTING_QUALITY_LEVEL[LocalizedString.LANGUAGE, 2];
            // Sprites mirror the stored state: soundBtn_0 is the "off" button and is lit when
            // soundIdx is 0, soundBtn_1 is lit when it is 1.
            if (soundIdx == 1)
            {
                soundBtn_0.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
                soundBtn_1.image.sprite = Resources.Load<Sprite>("Textures/ui/red_on");
            }
            else if (soundIdx == 0)
            {
                soundBtn_0.image.sprite = Resources.Load<Sprite>("Textures/ui/red_on");
                soundBtn_1.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
            }

            // Levels 0, 2 and 4 light buttons 0, 1 and 2; any other level leaves all three sprites
            // as they were.
            if (qualityIdx == 0)
            {
                qualityBtn_0.image.sprite = Resources.Load<Sprite>("Textures/ui/red_on");
                qualityBtn_1.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
                qualityBtn_2.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
            }
            else if (qualityIdx == 2)
            {
                qualityBtn_0.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
                qualityBtn_1.image.sprite = Resources.Load<Sprite>("Textures/ui/red_on");
                qualityBtn_2.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
            }
            else if (qualityIdx == 4)
            {
                qualityBtn_0.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
                qualityBtn_1.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
                qualityBtn_2.image.sprite = Resources.Load<Sprite>("Textures/ui/red_on");
            }
        }
        else if (tNum == 6)
        {
            // Every panel is hidden, not just the open one, so this code works from any mode and
            // also serves as the back target in SetBackSceneTranslate.
            currentMode = "title";
            TitlePanel.gameObject.SetActive(true);
            PopupPanel.gameObject.SetActive(false);
            InfoPanel.gameObject.SetActive(false);
            AchievePanel.gameObject.SetActive(false);
            SetPanel.gameObject.SetActive(false);
            // Moves the achievement list content back to the origin so the list starts from its
            // top the next time it opens.
            AchievePanel.GetComponent<PopupList>().contentPanel.GetComponent<RectTransform>().localPosition = Vector3.zero;
        }
        else if (tNum == 7)
        {
            // Re-reads stored state so that pressing "off" while already off does nothing; only a
            // real change is applied, shown and saved.
            soundIdx = dataSet.getSoundES2();
            if (soundIdx == 1)
            {
                soundIdx = 0;
                soundBtn_0.image.sprite = Resources.Load<Sprite>("Textures/ui/red_on");
                soundBtn_1.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
                SoundManager.instance.SetWholeSound(false);
                dataSet.setSoundES2(soundIdx);
            }
        }
        else if (tNum == 8)
        {
            soundIdx = dataSet.getSoundES2();
            if (soundIdx == 0)
            {
                soundIdx = 1;
                soundBtn_0.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
                soundBtn_1.image.sprite = Resources.Load<Sprite>("Textures/ui/red_on");
                SoundManager.instance.SetWholeSound(true);
                dataSet.setSoundES2(soundIdx);
            }
        }
        else if (tNum == 9)
        {
            // Same pattern for quality. With 2 stored, button 9 sets 0, lights button 0, applies
            // level 0 and saves 0; pressing 9 again reads 0 and skips every step.
            qualityIdx = dataSet.getQualityES2();
            if (qualityIdx != 0)
            {
                qualityIdx = 0;
                qualityBtn_0.image.sprite = Resources.Load<Sprite>("Textures/ui/red_on");
                qualityBtn_1.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
                qualityBtn_2.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
                QualitySettings.SetQualityLevel(qualityIdx);
                dataSet.setQualityES2(qualityIdx);
            }

        }
        else if (tNum == 10)
        {
            qualityIdx = dataSet.getQualityES2();
            if (qualityIdx != 2)
            {
                qualityIdx = 2;
                qualityBtn_0.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
                qualityBtn_1.image.sprite = Resources.Load<Sprite>("Textures/ui/red_on");
                qualityBtn_2.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
                QualitySettings.SetQualityLevel(qualityIdx);
                dataSet.setQualityES2(qualityIdx);
            }
        }
        else if (tNum == 11) 
        {
            qualityIdx = dataSet.getQualityES2();
            if (qualityIdx != 4)
            {
                qualityIdx = 4;
                qualityBtn_0.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
                qualityBtn_1.image.sprite = Resources.Load<Sprite>("Textures/ui/red_off");
                qualityBtn_2.image.sprite = Resources.Load<Sprite>("Textures/ui/red_on");
                QualitySettings.SetQualityLevel(qualityIdx);
                dataSet.setQualityES2(qualityIdx);
            }
        }
        else if (tNum == 12)
        {
            // A flag of "0" opens the nickname input right away; "1" means a name change costs 30
            // gems, and the flag is reset to "0" once that is paid.
            string nameChanged = dataSet.getNameChangedES2();
            if (nameChanged == "0")
            {
                n_popup.inputPopupData[0] = LocalizedString.NICKNAME_TITLE[LocalizedString.LANGUAGE, 0];
                n_popup.inputPopupData[1] = LocalizedString.NICKNAME_DESCRIPTION[LocalizedString.LANGUAGE, 0];
                n_popup.inputPopupData[2] = "nick";
                n_popup.MakePopup(6);
            }
            else if (nameChanged == "1")
            {
                // With 45 gems the confirm popup of type 8 opens, and confirming it in
                // OnNickNameChangedPopupResult leaves 15; with 29 gems only a notification is
                // shown.
                if (dataSet.getGemES2() >= 30)
                {
                    n_popup.infoPopupData[0] = LocalizedString.NICKNAME_TITLE[LocalizedString.LANGUAGE, 1];
                    n_popup.infoPopupData[1] = LocalizedString.NICKNAME_DESCRIPTION[LocalizedString.LANGUAGE, 3];
                    n_popup.infoPopupData[2] = "gem";
                    n_popup.MakePopup(8);
                }
                else
                {
                    n_popup.infoPopupData[0] = LocalizedString.NOTIFICATION_TITLE[LocalizedString.LANGUAGE];
                    n_popup.infoPopupData[1] = LocalizedString.NOTIFICATIO_DESCRIPTION[LocalizedString.LANGUAGE, 0];
                    n_popup.infoPopupData[2] = "gem";
                    n_popup.MakePopup(0);
                }
            }
        }
        else if (tNum == 13)
        {
            openSocialServiceManager.showGoldRanking();                                             
        }
        else if (tNum == 14)
        {
            n_popup.infoPopupData[0] = LocalizedString.NOTIFICATION_TITLE[LocalizedString.LANGUAGE];
            // Shows whatever parseNoticeCheck last stored; before that call this is null.
            n_popup.infoPopupData[1] = noticeContents;
            n_popup.infoPopupData[2] = string.Empty;
            n_popup.MakePopup(0);
        }
    }


    /// <summary>
    /// Shows the notice button whenever contents is non-empty, and pops the notice up on its own
    /// only while the stored MY_NOTICE index is 0. After an automatic popup it saves 1, so later
    /// calls leave the button visible without popping up again.
    /// </summary>
    public void parseNoticeCheck(string contents, string version)
    {
        noticeContents = contents;
        int noticeIndex = 0;
        // A missing MY_NOTICE entry counts as 0, the "not yet shown" state.
        if (esm.checkMyStuffExist(esm.MY_NOTICE))
        {
            noticeIndex = esm.getMyStuffIndex(esm.MY_NOTICE);
        }

        if (contents != null && contents != string.Empty)
        {
            noticeBtn_0.gameObject.SetActive(true);
            if (noticeIndex == 0)
            {
                // A version that starts with "all" targets every app version. Any other version
                // pops up only when it differs from the stored app version; if it matches, the
                // button is hidden again.
                if (version.Substring(0, 3) == "all")
                {
                    n_popup.infoPopupData[0] = LocalizedString.NOTIFICATION_TITLE[LocalizedString.LANGUAGE];
                    n_popup.infoPopupData[1] = contents;
                    n_popup.infoPopupData[2] = string.Empty;
                    n_popup.MakePopup(0);
                    esm.saveMyStuffIndex(esm.MY_NOTICE, 1);
                }
                else
                {
                    if (version != dataSet.getVersionES2())
                    {
                        n_popup.infoPopupData[0] = LocalizedString.NOTIFICATION_TITLE[LocalizedString.LANGUAGE];
                        n_popup.infoPopupData[1] = contents;
                        n_popup.infoPopupData[2] = string.Empty;
                        n_popup.MakePopup(0);
                        esm.saveMyStuffIndex(esm.MY_NOTICE, 1);
                    }
                    else
                    {
                        noticeBtn_0.gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            noticeBtn_0.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Acts only on confirmed results; when tf is false nothing happens. Type 5 quits the app and
    /// type 8 pays for a nickname change.
    /// </summary>
    public void OnNickNameChangedPopupResult(bool tf, int type)
    {
        if (tf)
        {
            if (type == 5) //게임 종료
            {
                ((PlayGamesPlatform)Social.Active).SignOut();            
                // Signs out of the Play Games session before the Android activity is finished. It
                // then sends the task to the back and kills the process, so the game ends at once.
                AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo= jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("finish");
                jo.Call<bool>("moveTaskToBack", true);
                System.Diagnostics.Process.GetCurrentProcess().Kill();          
            }
            else if (type == 8)
            {
                // Takes the 30 gems checked under button code 12 and resets the flag to "0", the
                // state in which the nickname input popup opens without a charge, and then opens
                // that input popup.
                dataSet.setGemES2(dataSet.getGemES2() - 30);
                dataSet.setNameChangedES2("0");
                n_popup.inputPopupData[0] = LocalizedString.NICKNAME_TITLE[LocalizedString.LANGUAGE, 1];
                n_popup.inputPopupData[1] = LocalizedString.NICKNAME_DESCRIPTION[LocalizedString.LANGUAGE, 0];
                n_popup.inputPopupData[2] = "nick";
                n_popup.MakePopup(6);
            }
        }
    }    


    /// <summary>
    /// Updates both the name shown in the settings panel and the stored name. The value is used as
    /// given, with no check here.
    /// </summary>
    public void setChangeNickName(string val) 
    {
        nameTxt.text = val;
        dataSet.setNameES2(val);
    }


    /// <summary>
    /// Back action in order of priority: an open popup closes first, then any open panel returns to
    /// the title through code 6, and on the bare title screen popup type 5 opens, whose
    /// confirmation the handler treats as quitting.
    /// </summary>
    public void SetBackSceneTranslate() 
    {
        if (n_popup.isPopupOpen) {
            n_popup.closePopup ();
        } else if (currentMode != "title") {
            uiBtnClick (6);
		} else {
			n_popup.MakePopup (5);
		}
    }    
}
