/*
 * Holds the local player's state in one lazily created instance: skin, profile name and pictures,
 * skill settings, active-skill flags, and the gold, gems and kills counted during a round. init
 * clears only the round counters, the multi type and the status flags. Skin, profile and skill
 * arrays therefore carry over between games.
 */
using UnityEngine;

public class PlayerData
{
	private int playerSkinIndex;
	private string playerSkinType;
	private int multiType;
	private string[] playerSkins;
	private float speed;
    private float jumpSpeed;
	private Texture2D myProfileImg;
	private string myProfileName;
	private Texture myCountryImg;
	private string myCountryCode;

	/// <summary>
	/// skillNames, mySkillUsable, skillCoolTimes and mySkillLevels each have four entries, while
	/// skillDuringTimes has six.
	/// </summary>
	private string[] skillNames = new string[] { "Power", "Fast", "Hint", "Giant" };
    private bool[] mySkillUsable = new bool[4];
	private float[] skillDuringTimes = new float[] { 5, 7, 9, 11, 13, 15 };
    private float[] skillCoolTimes = new float[] { 40,40,60,60 };
    private int[] mySkillLevels = new int[4];

    private bool isSpawn = false;
    private bool isHint = false;
	private bool isFast = false;
    private bool isBlink = false;
	private bool isPower = false;
	private bool isGiant = false;
                                          
    private int earnGold = 0;
    private int earnGem = 0;
    private int killDino = 0;
    private int killZombie = 0;


    private static PlayerData s_instance = null;
    public static PlayerData instance
    {
        get
        {
            // The instance is created and initialised on first access, and every later call
            // returns that same object.
            if (s_instance == null)
            {
                s_instance = new PlayerData();
                s_instance.init();
            }

            return s_instance;
        }
    }

    /// <summary>
    /// SingleGameControl.Init calls this again before each single game, so round earnings and kills
    /// start at zero.
    /// </summary>
    public void init()
    {
        earnGold = 0;
        earnGem = 0;
        killDino = 0;
        killZombie = 0;

        multiType = 0;
        isHint = false;
        isPower = false;
        isFast = false;
        isGiant = false;

        isSpawn = false;
        isBlink = false;

    }

    public string GetPlayerSkinType()
    {
        // Reads column 0 of the skin table row chosen by PlayerSkinIndex, not the playerSkinType
        // field. An index outside the table throws.
        return CharacterSkinSets.CHARACTER_INFO_NAME[playerSkinIndex, 0];
    }
    public int PlayerSkinIndex
    {
        get { return playerSkinIndex; }
        set { playerSkinIndex = value; }
    }

    public int MultiType
    {
        get { return multiType; }
        set { multiType = value; }
    }

    public Texture2D MyProfileImg
    {
        get { return myProfileImg; }
        set { myProfileImg = value; }
    }

    public string MyProfileName
    {
        get { return myProfileName; }
        set { myProfileName = value; }
    }

    public Texture MyCountryImg
    {
        get { return myCountryImg; }
        set { myCountryImg = value; }
    }

    public string MyCountryCode
    {
        get { return myCountryCode; }
        set { myCountryCode = value; }
    }
	public bool IsHint
	{
		get { return isHint; }
		set { isHint = value; }
	}

	public bool IsFast
	{
		get { return isFast; }
		set { isFast = value; }
	}

	public bool IsPower
	{
		get { return isPower; }
		set { isPower = value; }
	}

	public bool IsGiant
	{
		get { return isGiant; }
		set { isGiant = value; }
	}

    public float[] SkillDuringTimes
    {
        get { return skillDuringTimes; }
        set { skillDuringTimes = value; }
    }

    public float[] SkillCoolTimes
    {
        get { return skillCoolTimes; }
        set { skillCoolTimes = value; }
    }          

    /// <summary>
    /// These getters return the stored arrays themselves, so a caller that writes into one changes
    /// PlayerData's state.
    /// </summary>
    public string[] GetSkillNames()
    {
        return skillNames;
    }

    public bool[] GetMySkillUsable()
    {
        return mySkillUsable;
    }

    /// <summary>
    /// index must be 0 to 3, within the four-entry array, or an IndexOutOfRangeException is thrown.
    /// </summary>
    public void SetMySkillUsable(int index, bool value)
    {
        mySkillUsable[index] = value;
    }

    public int[] GetMySkillLevels()
    {
        return mySkillLevels;
    }

    /// <summary>
    /// Takes the same 0 to 3 index range as SetMySkillUsable.
    /// </summary>
    public void SetMySkillLevels(int index, int level)
    {
        mySkillLevels[index] = level;
    }

    public bool IsSpawn
	{
		get { return isSpawn; }
		set { isSpawn = value; }
	}

	public bool IsBlink
	{
		get { return isBlink; }
		set { isBlink = value; }
	}

    public int EarnGold
    {
        get { return earnGold; }
        set { earnGold = value; }
    }

    public int EarnGem
    {
        get { return earnGem; }
        set { earnGem = value; }
    }

    public int KillDino
    {
        get { return killDino; }
        set { killDino = value; }
    }

    public int KillZombie
    {
        get { return killZombie; }
        set { killZombie = value; }
    }
}
