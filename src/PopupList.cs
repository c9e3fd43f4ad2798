/*
 * Builds the achievement list. On Awake it reads the shared DataSet and EasySaveManager components
 * from the DataObject scene object. It flattens six achievement categories into four parallel
 * arrays, then creates one PopupListItem row per entry under contentPanel and fills it. Refresh
 * re-reads the data and refills the existing rows in place, so it relies on CreateListItems having
 * already made a child for every index. Rows are found again by their generated name, which ties
 * the naming in CreateListItems to the lookup in ResfreshListItems.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupList : MonoBehaviour {
    public Transform contentPanel;
    
    /// <summary>
    /// Loaded once in Awake and used as the template that each row is cloned from.
    /// </summary>
    private GameObject PopupListItemPrefab;

    private System.Collections.Generic.List<PopupListItem> pItemList;

    private DataSet dataSet;
    private EasySaveManager esm;
    /// <summary>
    /// Total row count across all six categories; it sizes the four parallel arrays and bounds
    /// every row loop.
    /// </summary>
    private int achievementLength;

    /// <summary>
    /// Parallel arrays indexed by row: description text, progress text ("current/target" or empty),
    /// reward code and completed flag. All four share one index, so a row's data sits at the same
    /// position in each.
    /// </summary>
    private string[] listDataArray;
    private string[] objectDataArray;
    private int[] listRewardArray;
    private bool[] listCheckArray;

    private void Awake() {
        // The template must exist before CreateListItems clones it, so it is loaded ahead of the
        // list build.
        PopupListItemPrefab = Instantiate(Resources.Load("Util/Prefabs/PopupListItem")) as GameObject;
        setDataInit();
        CreateListItems();
    }

    private void setDataInit() {
        dataSet = GameObject.Find("DataObject").GetComponent<DataSet>();
        esm = GameObject.Find("DataObject").GetComponent<EasySaveManager>();
        // Sum of the row counts of the six achievement tables, e.g. 3 + 4 + 5 + 5 + 3 + 4 = 24
        // rows.
        achievementLength = dataSet.ACHIEVEMENT_CLEAR_SINGLEGAME.GetLength(0) + dataSet.ACHIEVEMENT_WIN_MULTIGAME.GetLength(0) + dataSet.ACHIEVEMENT_KILL_ZOMBIE.GetLength(0) + dataSet.ACHIEVEMENT_KILL_DINOSAUR.GetLength(0) + dataSet.ACHIEVEMENT_EARN_GOLD.GetLength(0) + dataSet.ACHIEVEMENT_COLLECT_CHARACTER.GetLength(0);

        // The arrays are reallocated on every call, so Refresh fills fresh arrays rather than
        // reusing earlier values.
        listDataArray = new string[achievementLength];
        objectDataArray = new string[achievementLength];
        listRewardArray = new int[achievementLength];
        listCheckArray = new bool[achievementLength];

        SetListData();
    }
        
    /// <summary>
    /// Reloads all data and rewrites each existing row. The achievement tables must still have the
    /// same total length as when the rows were created, since no rows are added or removed here.
    /// </summary>
    public void Refresh() {
        setDataInit();

        for(int i = 0; i < achievementLength; i++) {
            ResfreshListItems(i);
        }
    }
        
    /// <summary>
    /// Fills the parallel arrays category by category in a fixed order. Each category's rows start
    /// at the running offset of the ones before it, and its table row and saved completion flag are
    /// read with the local index i minus that offset. Column 0 of each table is the target amount
    /// and column 1 the reward code.
    /// </summary>
    private void SetListData() {
        //싱글플레이 클리어 미션
        int type0Length = dataSet.ACHIEVEMENT_CLEAR_SINGLEGAME.GetLength(0);
        // End of the single-game block and start offset for the next block; e.g. with 3 rows here,
        // multi-game rows occupy indices 3, 4 and onward.
        int gap0 = 0 + dataSet.ACHIEVEMENT_CLEAR_SINGLEGAME.GetLength(0);
        for(int i = 0 ; i < type0Length ; i++) {
            // The map number in column 0 is 1-based, hence the minus 1 when indexing
            // SINGLE_MAP_TEXT.
            listDataArray[i] = LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 0, 0] + dataSet.SINGLE_MAP_TEXT[dataSet.ACHIEVEMENT_CLEAR_SINGLEGAME[i, 0] - 1] + "x" + dataSet.SINGLE_MAP_TEXT[dataSet.ACHIEVEMENT_CLEAR_SINGLEGAME[i, 0] - 1] + LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 0, 1];
            objectDataArray[i] = string.Empty;
            listRewardArray[i] = dataSet.ACHIEVEMENT_CLEAR_SINGLEGAME[i, 1];
            // This block starts at offset 0, so the absolute index i is also the index into the
            // saved flag array.
            listCheckArray[i] = esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_CLEAR_SINGLE_MAP_INFOMATION)[i];
        }

        //멀티플레이 승리 미션
        int gap1 = gap0 + dataSet.ACHIEVEMENT_WIN_MULTIGAME.GetLength(0);
        for(int i = gap0 ; i < gap1 ; i++) {
            listDataArray[i] = LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 1, 0] + dataSet.ACHIEVEMENT_WIN_MULTIGAME[i - gap0, 0] + LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 1, 1];
            // Progress is shown as current count over target, e.g. 7 wins against a target of 10
            // gives "7/10".
            objectDataArray[i] = dataSet.getMultiGameWinES2() + "/" + dataSet.ACHIEVEMENT_WIN_MULTIGAME[i - gap0, 0];
            listRewardArray[i] = dataSet.ACHIEVEMENT_WIN_MULTIGAME[i - gap0, 1];
            listCheckArray[i] = esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_WIN_MULTI_GAME_INFOMATION)[i - gap0];
        }

        //몹 잡기
        int gap2 = gap1 + dataSet.ACHIEVEMENT_KILL_ZOMBIE.GetLength(0);
        for(int i = gap1 ; i < gap2 ; i++) {
            listDataArray[i] = LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 2, 0] + dataSet.ACHIEVEMENT_KILL_ZOMBIE[i - gap1, 0] + LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 2, 1];
            objectDataArray[i] = dataSet.getZombieKillES2() + "/" + dataSet.ACHIEVEMENT_KILL_ZOMBIE[i - gap1, 0];
            listRewardArray[i] = dataSet.ACHIEVEMENT_KILL_ZOMBIE[i - gap1, 1];
            listCheckArray[i] = esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_KILL_ZOMBIE_INFOMATION)[i - gap1];
        }

        //룰루랭 잡기
        int gap3 = gap2 + dataSet.ACHIEVEMENT_KILL_DINOSAUR.GetLength(0);
        for(int i = gap2 ; i < gap3 ; i++) {
            listDataArray[i] = LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 3, 0] + dataSet.ACHIEVEMENT_KILL_DINOSAUR[i - gap2, 0] + LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 3, 1];
            objectDataArray[i] = dataSet.getDinosaurKillES2() + "/" + dataSet.ACHIEVEMENT_KILL_DINOSAUR[i - gap2, 0];
            listRewardArray[i] = dataSet.ACHIEVEMENT_KILL_DINOSAUR[i - gap2, 1];
            listCheckArray[i] = esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_KILL_DINOSAUR_INFOMATION)[i - gap2];
        }

        //돈 벌기
        int gap4 = gap3 + dataSet.ACHIEVEMENT_EARN_GOLD.GetLength(0);
        for(int i = gap3 ; i < gap4 ; i++) {
            listDataArray[i] = LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 4, 0] + dataSet.ACHIEVEMENT_EARN_GOLD[i - gap3, 0] + LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 4, 1];
            // No progress text is shown for gold rows, the same as for single-game rows.
            objectDataArray[i] = string.Empty;
            listRewardArray[i] = dataSet.ACHIEVEMENT_EARN_GOLD[i - gap3, 1];
            listCheckArray[i] = esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_EARN_GOLD_INFOMATION)[i - gap3];
        }

        //캐릭터 수집
        int gap5 = gap4 + dataSet.ACHIEVEMENT_COLLECT_CHARACTER.GetLength(0);
        for(int i = gap4 ; i < gap5 ; i++) {
            listDataArray[i] = LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 5, 0] + dataSet.ACHIEVEMENT_COLLECT_CHARACTER[i - gap4, 0] + LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 5, 1];
            objectDataArray[i] = dataSet.getCollectedCharacter() + "/" + dataSet.ACHIEVEMENT_COLLECT_CHARACTER[i - gap4, 0];
            listRewardArray[i] = dataSet.ACHIEVEMENT_COLLECT_CHARACTER[i - gap4, 1];
            listCheckArray[i] = esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_COLLECT_CHARACTER_INFOMATION)[i - gap4];
        }
    }

    /// <summary>
    /// Row names carry the row index, which is how ResfreshListItems finds each row later.
    /// </summary>
    private void CreateListItems() {
        for(int i = 0 ; i < achievementLength ; i++) {
            GameObject item = Instantiate(PopupListItemPrefab);
            item.name = "achievementListItem" + i;
            item.transform.SetParent(contentPanel);
            ResfreshListItems(i);
        }
    }

    /// <summary>
    /// Fails if no child named for index exists under contentPanel.
    /// </summary>
    private void ResfreshListItems(int index) {
        PopupListItem uiItem = contentPanel.transform.FindChild("achievementListItem" + index).GetComponent<PopupListItem>();

        uiItem.index = index;
        // The displayed number is 1-based while index stays 0-based.
        uiItem.mainText_1.text = Convert.ToString(uiItem.index + 1);
        uiItem.mainText_2.text = listDataArray[index];
        uiItem.subText_0.text = Convert.ToString(listRewardArray[index]);
        uiItem.subText_1.text = objectDataArray[index];

        // Reward codes 0 to 5 are special: 0 to 3 show a skill icon with its localized
        // description, and 4 and 5 show fixed amounts. Codes above 5 keep the plain number set
        // above. A code below 0 ends with an empty label, since it is cleared and no branch
        // matches.
        if (listRewardArray[index] <= 5) {
            if (listRewardArray[index] <= 3) {
                uiItem.subText_0.text = string.Empty;
            }
            if (listRewardArray[index] == 0) {
                uiItem.subImage_0.sprite = Resources.Load<Sprite>("Textures/ui/magic_shield");
                uiItem.subText_0.text = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 0];
            } else if (listRewardArray[index] == 1) {
                uiItem.subImage_0.sprite = Resources.Load<Sprite>("Textures/ui/magic_speed");
                uiItem.subText_0.text = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 1];
            } else if (listRewardArray[index] == 2) {
                uiItem.subImage_0.sprite = Resources.Load<Sprite>("Textures/ui/magic_hint");
                uiItem.subText_0.text = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 2];
            } else if (listRewardArray[index] == 3) {
                uiItem.subImage_0.sprite = Resources.Load<Sprite>("Textures/ui/magic_giant");
                uiItem.subText_0.text = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 3];
            } else if (listRewardArray[index] == 4) {
                uiItem.subText_0.text = "50000";
            } else if (listRewardArray[index] == 5) {
                uiItem.subText_0.text = "100000";
            }
        }

        // Completed rows show the localized done label and grey out the number, description and
        // reward text. The other branch only hides the label and leaves the colours as they are.
        if (listCheckArray[index]) {
            uiItem.mainText_0.gameObject.SetActive(true);
            uiItem.mainText_0.text = LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 6, 0];
            uiItem.mainText_1.color = new Color32(155, 155, 155, 255);
            uiItem.mainText_2.color = new Color32(155, 155, 155, 255);
            uiItem.subText_0.color = new Color32(155, 155, 155, 255);
        } else {
            uiItem.mainText_0.gameObject.SetActive(false);
        }
    }
}
