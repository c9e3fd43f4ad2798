/*
 * Creates missing player-save entries with default values on Awake, then acts as the single
 * gateway through which other components read and write those saved values via the EasySaveManager
 * on the same GameObject. Counter setters (games, multiplayer wins, zombie and dinosaur kills) add
 * to the stored total, then run the matching achievement check and, for wins and kills, send a
 * score through OpenSocialServiceManager. Each achievement check compares a stored counter with a
 * threshold table, records the award in a saved bool array, queues a popup in A_Popup and grants
 * gold, or for early character-collection tiers a pet. Granting gold goes through setGoldES2,
 * which itself runs the gold achievement check, so rewards can chain.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using LitJson;
using Parse;


/// <summary>
/// Requires an EasySaveManager on its own GameObject and scene objects named "A_PopupObject" and
/// "OpenSocialObject", all looked up in Awake.
/// </summary>
public class DataSet : MonoBehaviour
{    
	//2014년 안드로이드 & 아이폰 상점에서 인앱결제상품 설정할 때 만든 데이터
	public string[,] INAPP_PRODUCT_SKU = new string [8,4] 
	{
		{"gold_10000", 	"mazeheroes.gold.10000", 	"$0.99", 	"10000"}, 
	 	{"gold_30000", 	"mazeheroes.gold.30000", 	"$1.99", 	"30000"}, 
	 	{"gold_80000", 	"mazeheroes.gold.80000", 	"$4.99", 	"80000"}, 
	 	{"gold_200000", "mazeheroes.gold.200000", 	"$9.99", 	"200000"},
	 	{"gem_30", 		"mazeheroes.gem.30", 		"$0.99", 	"30"}, 
	 	{"gem_80", 		"mazeheroes.gem.80", 		"$1.99", 	"80"}, 
	 	{"gem_200", 	"mazeheroes.gem.200", 		"$4.99", 	"200"}, 
	 	{"gem_500", 	"mazeheroes.gem.500", 		"$9.99", 	"500"}
	};
	 
	//2014년 안드로이드 & 아이폰 상점에서 인앱결제상품 설정할 때 만든 데이터
	public string[,] PET_INFO_NAME = new string [4,2] 
	{
		{"Shield", 		"mazecraft.pet.shield"}, 
	 	{"Speed", 		"mazecraft.pet.speed"}, 
	 	{"Hint", 		"mazecraft.pet.hint"}, 
	 	{"Giant", 		"mazecraft.pet.giant"}
	};
	 
	//2014년 안드로이드 & 아이폰 상점에서 인앱결제상품 설정할 때 만든 데이터
	public string[,] SINGLE_MAP_INFO_NAME = new string [14,2] 
	{
		{"6x6", 		"mazecraft.singlemap.6x6"}, 
	 	{"8x8", 		"mazecraft.singlemap.8x8"}, 
	 	{"10x10", 		"mazecraft.singlemap.10x10"}, 
	 	{"12x12", 		"mazecraft.singlemap.12x12"}, 
	 	{"14x14", 		"mazecraft.singlemap.14x14"}, 
	 	{"16x16", 		"mazecraft.singlemap.16x16"}, 
	 	{"18x18", 		"mazecraft.singlemap.18x18"}, 
	 	{"20x20", 		"mazecraft.singlemap.20x20"}, 
	 	{"22x22", 		"mazecraft.singlemap.22x22"}, 
	 	{"24x24", 		"mazecraft.singlemap.24x24"}, 
	 	{"26x26", 		"mazecraft.singlemap.26x26"},		 
	 	{"28x28", 		"mazecraft.singlemap.28x28"}, 
	 	{"30x30", 		"mazecraft.singlemap.30x30"}, 
		{"?x", 			"mazecraft.singlemap.?x"}
	};
	/// <summary>
	/// Four rows of five increasing values; the matching SKILL_UPGRADE_SKILLTIME rows have one more
	/// column than these.
	/// </summary>
	public int[,] SKILL_UPGRADE_REQUIRE = new int[4,5] {
		{5000, 10000, 20000, 50000, 100000}, 
		{5000, 10000, 20000, 50000, 100000},
		{10000, 20000, 50000, 100000, 200000}, 
		{10000, 20000, 50000, 100000, 200000}					
	}	;
	
	/// <summary>
	/// Every row holds the same six values, rising by 2 from 5 to 15.
	/// </summary>
	public int[,] SKILL_UPGRADE_SKILLTIME = new int[4,6] {
		{5, 7, 9, 11, 13, 15 }, 
		{5, 7, 9, 11, 13, 15 },
		{5, 7, 9, 11, 13, 15 }, 
		{5, 7, 9, 11, 13, 15 }					
	}	;
	
	/// <summary>
	/// Column 0 is a threshold compared with MY_SINGLE_MAP_INDEX and column 1 the gold reward. Row
	/// i matches slot i of the saved clear-single-map flag array.
	/// </summary>
	public int[,] ACHIEVEMENT_CLEAR_SINGLEGAME = new int[6,2] {
		{1, 500}, 
		{3, 1000},
		{6, 1500}, 
		{9, 2000},
		{11, 2500},
		{13, 3000}
	};
	
		/// <summary>
		/// Column 0 is a threshold on total multiplayer wins and column 1 the gold reward; row i
		/// matches flag slot i.
		/// </summary>
		public int[,] ACHIEVEMENT_WIN_MULTIGAME = new int[6,2] {
		{5, 1000}, 
		{10, 2000},
		{15, 3000}, 
		{20, 4000},
		{25, 5000},
		{30, 6000}
	};
	
	/// <summary>
	/// Column 0 is a threshold on the stored zombie kill count and column 1 the gold reward; the
	/// dinosaur table below has the same values.
	/// </summary>
	public int[,] ACHIEVEMENT_KILL_ZOMBIE = new int[6,2] {
		{10, 500}, 
		{20, 1000},
		{30, 1500}, 
		{50, 2500},
		{100, 5000},
		{500, 25000}
	};
	
	public int[,] ACHIEVEMENT_KILL_DINOSAUR = new int[6,2] {
		{10, 500}, 
		{20, 1000},
		{30, 1500}, 
		{50, 2500},
		{100, 5000},
		{500, 25000}
	};
	
	/// <summary>
	/// Column 0 is compared with the current gold balance, not a lifetime total, so spending gold
	/// lowers progress toward these tiers.
	/// </summary>
	public int[,] ACHIEVEMENT_EARN_GOLD = new int[6,2] {
		{10000, 2000}, 
		{30000, 3000},
		{50000, 5000}, 
		{100000, 10000},
		{500000, 50000},
		{1000000, 100000}
	};
	
	/// <summary>
	/// For rows 0 to 3 the reward is the pet with the same row index and column 1 is not granted as
	/// gold; only rows 4 and 5 pay gold.
	/// </summary>
	public int[,] ACHIEVEMENT_COLLECT_CHARACTER = new int[6,2] {
		{2, 0}, 
		{5, 1},
		{10, 2}, 
		{20, 3},
		{25, 500000},
		{30, 1000000}
	};
	
	/// <summary>
	/// Entry k is the map edge length for MY_SINGLE_MAP_INDEX value k+1, used to print "NxN" in the
	/// clear-map popup.
	/// </summary>
	public string[] SINGLE_MAP_TEXT = new string [14] {"6", "8", "10", "12", "14", "16", "18", "20", "22", "24", "26", "28", "30", "?"};

	/// <summary>
	/// Cached copies of the saved dictionaries; the methods that change them reload from storage
	/// first and save the whole dictionary back.
	/// </summary>
	private Dictionary<string, CharacterInfoClass> characterInfoDictionary;  
	private Dictionary<string, PetInfoClass> petInfoDictionary;  
	private Dictionary<string, SingleMapInfoClass> singleMapInfoDictionary;    
	/// <summary>
	/// Stays null until setEasySaveCharacterInfo runs in Awake; every character method indexes it.
	/// </summary>
	private string[,] CHARACTER_INFO_NAME;    
	/// <summary>
	/// Ten false entries used as the starting value for each achievement flag array; the checks
	/// only touch indexes 0 to 5, the row counts of their tables.
	/// </summary>
	private bool[] achievementBoolArrayFlag = new bool [10];
	private EasySaveManager esm;
	private A_Popup a_popup;
	private OpenSocialServiceManager openSocialServiceManager;
	
	/// <summary>
	/// SetLanguage runs first so popup text picks the right language, and esm must be assigned
	/// before any setEasySave call. The popup and social references are found last, so no
	/// achievement check can run during Awake.
	/// </summary>
	void Awake () 
	{
    	LocalizedString.SetLanguage ();
		esm = gameObject.GetComponent<EasySaveManager>();
		
		setEasySaveVersion();
		setEasySaveNotice();
		setEasySaveBronzeWinBoard();
		setEasySaveSilverWinBoard();
		setEasySaveGoldWinBoard();
		setEasySaveRating();
		setEasySaveName();
		setEasySaveNameChanged();
		setEasySaveSocialLogined();
		setEasySaveSound();
		setEasySaveQuality();
		setEasySaveGem();
		setEasySaveGold();
		setEasySaveTotalGame();
		setEasySaveCharacterInfo();
		setEasySavePetInfo();
		setEasySaveSingleMapIndex();
		setEasySaveSingleMapInfo();
		setEasySaveMultiWinIndex();
		setEasySaveZombieKillIndex();
		setEasySaveDinosaurKillIndex();
		setEasySaveClaerSingleMapAchievementData();
		setEasySaveWinMultiGameAchievementData();
		setEasySaveKillZombieAchievementData();	
		setEasySaveKillDinosaurAchievementData();	
		setEasySaveEarnGoldAchievementData();
		setEasySaveCollectCharacterAchievementData();
		// GameObject.Find returns null if the named object is missing, and the achievement checks
		// and leaderboard sends would then fail on first use.
		a_popup = GameObject.Find("A_PopupObject").GetComponent<A_Popup>();
		openSocialServiceManager = GameObject.Find("OpenSocialObject").GetComponent<OpenSocialServiceManager>();
	}
	
	/// <summary>
	/// Each of these six methods seeds an achievement's flag array only when its key is absent, so
	/// awards already earned survive restarts.
	/// </summary>
	private void setEasySaveClaerSingleMapAchievementData() 
	{
		if(!esm.checkMyStuffExist(esm.MY_ACHIVEMENT_CLEAR_SINGLE_MAP_INFOMATION))
		{
			esm.saveMyStuffBoolArray(esm.MY_ACHIVEMENT_CLEAR_SINGLE_MAP_INFOMATION, achievementBoolArrayFlag);	
		}
	}
	
	private void setEasySaveWinMultiGameAchievementData() 
	{
		if(!esm.checkMyStuffExist(esm.MY_ACHIVEMENT_WIN_MULTI_GAME_INFOMATION))
		{
			esm.saveMyStuffBoolArray(esm.MY_ACHIVEMENT_WIN_MULTI_GAME_INFOMATION, achievementBoolArrayFlag);	
		}
	}	
	
	private void setEasySaveKillZombieAchievementData() 
	{
		if(!esm.checkMyStuffExist(esm.MY_ACHIVEMENT_KILL_ZOMBIE_INFOMATION))
		{
			esm.saveMyStuffBoolArray(esm.MY_ACHIVEMENT_KILL_ZOMBIE_INFOMATION, achievementBoolArrayFlag);	
		}
	}

	private void setEasySaveKillDinosaurAchievementData() 
	{
		if(!esm.checkMyStuffExist(esm.MY_ACHIVEMENT_KILL_DINOSAUR_INFOMATION))
		{
			esm.saveMyStuffBoolArray(esm.MY_ACHIVEMENT_KILL_DINOSAUR_INFOMATION, achievementBoolArrayFlag);	
		}
	}
	
	private void setEasySaveEarnGoldAchievementData() 
	{
		if(!esm.checkMyStuffExist(esm.MY_ACHIVEMENT_EARN_GOLD_INFOMATION))
		{
			esm.saveMyStuffBoolArray(esm.MY_ACHIVEMENT_EARN_GOLD_INFOMATION, achievementBoolArrayFlag);	
		}
	}	
	
	private void setEasySaveCollectCharacterAchievementData() 
	{
		if(!esm.checkMyStuffExist(esm.MY_ACHIVEMENT_COLLECT_CHARACTER_INFOMATION))
		{
			esm.saveMyStuffBoolArray(esm.MY_ACHIVEMENT_COLLECT_CHARACTER_INFOMATION, achievementBoolArrayFlag);	
		}
	}
	
	/// <summary>
	/// The scalar setups follow the same rule: write a default only when the key is missing,
	/// leaving existing player values untouched.
	/// </summary>
	private void setEasySaveVersion() 
	{
		if(!esm.checkMyStuffExist(esm.MY_VERSION))
		{
			esm.saveMyStuffString(esm.MY_VERSION, string.Empty);	
		}
	}
	
	private void setEasySaveNotice()
	{
		if(!esm.checkMyStuffExist(esm.MY_NOTICE))
		{
			esm.saveMyStuffIndex(esm.MY_NOTICE, 0);	
		}
	}
	
	private void setEasySaveBronzeWinBoard() 
	{
		if(!esm.checkMyStuffExist(esm.MY_BRONZE_WIN_BOARD))
		{
			esm.saveMyStuffIndex(esm.MY_BRONZE_WIN_BOARD, 0);	
		}
	}
	
	private void setEasySaveSilverWinBoard() 
	{
		if(!esm.checkMyStuffExist(esm.MY_SILVER_WIN_BOARD))
		{
			esm.saveMyStuffIndex(esm.MY_SILVER_WIN_BOARD, 0);	
		}
	}

	private void setEasySaveGoldWinBoard() 
	{
		if(!esm.checkMyStuffExist(esm.MY_GOLD_WIN_BOARD))
		{
			esm.saveMyStuffIndex(esm.MY_GOLD_WIN_BOARD, 0);	
		}
	}
	
	private void setEasySaveRating() 
	{
		if(!esm.checkMyStuffExist(esm.MY_RATING))
		{
			esm.saveMyStuffIndex(esm.MY_RATING, 0);	
		}
	}	
		
	private void setEasySaveName() 
	{
		if(!esm.checkMyStuffExist(esm.MY_NAME))
		{
			esm.saveMyStuffString(esm.MY_NAME, string.Empty);	
		}
	}
	
	private void setEasySaveNameChanged() 
	{
		if(!esm.checkMyStuffExist(esm.MY_NAME_CHANGED))
		{
			esm.saveMyStuffString(esm.MY_NAME_CHANGED, "0");	
		}
	}
	
	private void setEasySaveSocialLogined() 
	{
		if(!esm.checkMyStuffExist(esm.MY_SOCIAL_LOGINED))
		{
			esm.saveMyStuffString(esm.MY_SOCIAL_LOGINED, "0");	
		}
	}
	
	private void setEasySaveSound() 
	{
		if(!esm.checkMyStuffExist(esm.MY_SOUND))
		{
			esm.saveMyStuffIndex(esm.MY_SOUND, 1);	
		}
	}
	
	private void setEasySaveQuality() 
	{
		if(!esm.checkMyStuffExist(esm.MY_QUALITY))
		{
			esm.saveMyStuffIndex(esm.MY_QUALITY, 2);	
		}
	}	
	
	/// <summary>
	/// New players start with 60 gems and 5000 gold; existing saves keep their balance.
	/// </summary>
	private void setEasySaveGem() 
	{
		if(!esm.checkMyStuffExist(esm.MY_GEM))
		{
			esm.saveMyStuffIndex(esm.MY_GEM, 60);	
		}
	}
	
	private void setEasySaveGold() 
	{
		if(!esm.checkMyStuffExist(esm.MY_GOLD))
		{
			esm.saveMyStuffIndex(esm.MY_GOLD, 5000);	
		}
	}	
	
	private void setEasySaveTotalGame() 
	{
		if(!esm.checkMyStuffExist(esm.MY_TOTAL_GAME))
		{
			esm.saveMyStuffIndex(esm.MY_TOTAL_GAME, 0);	
		}
	}
	
	private void setEasySaveCharacterInfo() 
	{
		// Must run before setInventoryCharacter, getCollectedCharacter or
		// checkAchievementCollectCharacter, which all index this table.
		CHARACTER_INFO_NAME = CharacterSkinSets.CHARACTER_INFO_NAME;

		if(esm.checkMyStuffExist(esm.MY_CHARACTERS_INFOMATION))
		{
			characterInfoDictionary = esm.getMyCharacterDictionary(esm.MY_CHARACTERS_INFOMATION);		
		}
		else
		{
	        // First run: one unpurchased entry per table row, keyed by its name. A duplicate name
	        // in the table would make Add throw.
	        characterInfoDictionary = new Dictionary<string, CharacterInfoClass>();    
	        for (int i = 0; i < CHARACTER_INFO_NAME.GetLength(0); i++) 
	        {	
	    		CharacterInfoClass characterInfo = new CharacterInfoClass();    
	        	characterInfo.name = CHARACTER_INFO_NAME[i, 0];
	        	characterInfo.id = CHARACTER_INFO_NAME[i, 1];
	        	characterInfo.price = "$0.99";
	        	characterInfo.isPurchase = false;
	        	characterInfoDictionary.Add(CHARACTER_INFO_NAME[i, 0], characterInfo);  
	        }
			
			esm.saveMyCharacterDictionary(esm.MY_CHARACTERS_INFOMATION, characterInfoDictionary);
		}      
	}
	
	private void setEasySavePetInfo()
	{
		// Same load-or-create pattern as characters: load when saved, otherwise build one
		// unpurchased level "0" entry per PET_INFO_NAME row and save it.
		if(esm.checkMyStuffExist(esm.MY_PETS_INFOMATION))
		{
			petInfoDictionary = esm.getMyPetDictionary(esm.MY_PETS_INFOMATION);		
		}
		else
		{
	        petInfoDictionary = new Dictionary<string, PetInfoClass>();              
	        for (int i = 0; i < PET_INFO_NAME.GetLength(0); i++) 
	        {	
	    		PetInfoClass petInfo = new PetInfoClass();    
	        	petInfo.name = PET_INFO_NAME[i, 0];
	        	petInfo.id = PET_INFO_NAME[i, 1];
	        	petInfo.level = "0";
	        	petInfo.isPurchase = false;
	        	petInfoDictionary.Add(PET_INFO_NAME[i, 0], petInfo);  
	        }
			esm.saveMyPetDictionary(esm.MY_PETS_INFOMATION, petInfoDictionary);
		}
	}
	
	private void setEasySaveSingleMapIndex() 
	{
		if(!esm.checkMyStuffExist(esm.MY_SINGLE_MAP_INDEX))
		{
			esm.saveMyStuffIndex(esm.MY_SINGLE_MAP_INDEX, 0);	
		}
	}
	private void setEasySaveSingleMapInfo() 
	{
		// Loads the saved map dictionary, or builds 14 closed entries with maxTime "0" and saves
		// them on first run.
		if(esm.checkMyStuffExist(esm.MY_SINGLE_MAP_INFOMATION))
		{
			singleMapInfoDictionary = esm.getMySingleMapDictionary(esm.MY_SINGLE_MAP_INFOMATION);
		}
		else
		{
	        singleMapInfoDictionary = new Dictionary<string, SingleMapInfoClass>();   
	        for (int i = 0; i < SINGLE_MAP_INFO_NAME.GetLength(0); i++) 
	        {	
	    		SingleMapInfoClass singleMapInfo = new SingleMapInfoClass();    
	        	singleMapInfo.name = SINGLE_MAP_INFO_NAME[i, 0];
	        	singleMapInfo.id = SINGLE_MAP_INFO_NAME[i, 1];
	        	singleMapInfo.maxTime = "0";
	        	singleMapInfo.isOpen = false;
	        	singleMapInfoDictionary.Add(SINGLE_MAP_INFO_NAME[i, 0], singleMapInfo);  
	        }
			esm.saveMySingleMapDictionary(esm.MY_SINGLE_MAP_INFOMATION, singleMapInfoDictionary);
		}
	}
	
	private void setEasySaveMultiWinIndex() 
	{
		if(!esm.checkMyStuffExist(esm.MY_MULTI_GAME_INDEX))
		{
			esm.saveMyStuffIndex(esm.MY_MULTI_GAME_INDEX, 0);	
		}
	}

	private void setEasySaveZombieKillIndex() 
	{
		if(!esm.checkMyStuffExist(esm.MY_ZOMBIE_KILL_INDEX))
		{
			esm.saveMyStuffIndex(esm.MY_ZOMBIE_KILL_INDEX, 0);	
		}
	}
		
	private void setEasySaveDinosaurKillIndex() 
	{
		if(!esm.checkMyStuffExist(esm.MY_DINOSAUR_KILL_INDEX))
		{
			esm.saveMyStuffIndex(esm.MY_DINOSAUR_KILL_INDEX, 0);	
		}
	}
	
    /// <summary>
    /// Marks character val as purchased, records it as the current character index and runs the
    /// collection achievement. Does nothing if no character dictionary is saved; val must be a
    /// valid CHARACTER_INFO_NAME row.
    /// </summary>
    public void setInventoryCharacter(int val)
    {
		if(esm.checkMyStuffExist(esm.MY_CHARACTERS_INFOMATION))
		{
			characterInfoDictionary = esm.getMyCharacterDictionary(esm.MY_CHARACTERS_INFOMATION);	
	    	
	    	CharacterInfoClass characterInfo = new CharacterInfoClass();    
	    	characterInfo.name = CHARACTER_INFO_NAME[val, 0];
	    	characterInfo.id = CHARACTER_INFO_NAME[val, 1];
	    	characterInfo.price = "$0.99";
	    	characterInfo.isPurchase = true;
	    	// Replaces the whole entry, so any other field stored on it is reset to these values.
	    	characterInfoDictionary[CHARACTER_INFO_NAME[val, 0]] = characterInfo;

			esm.saveMyCharacterDictionary(esm.MY_CHARACTERS_INFOMATION, characterInfoDictionary);
			// Saved after the dictionary so the achievement check below counts this purchase.
			esm.saveMyStuffIndex(esm.MY_CHARACTER_INDEX, val);
	    	checkAchievementCollectCharacter();	
		}
    }

    /// <summary>
    /// The get/set pairs below read or overwrite one stored value by key; only the setters noted
    /// add to the old value or trigger side effects.
    /// </summary>
    public string getVersionES2()
    {
         return esm.getMyStuffString(esm.MY_VERSION);            
    }
    
    public void setVersionES2(string val)
    {
        esm.saveMyStuffString(esm.MY_VERSION, val);
    } 
    
    public int getNoticeES2()
    {
         return esm.getMyStuffIndex(esm.MY_NOTICE);            
    }
    
    public void setNoticeES2(int val)
    {
        esm.saveMyStuffIndex(esm.MY_NOTICE, val);
    }

    public int getBronzeWinBoardES2()
    {
         return esm.getMyStuffIndex(esm.MY_BRONZE_WIN_BOARD);            
    }
    
    public void setBronzeWinBoardES2(int val)
    {
        esm.saveMyStuffIndex(esm.MY_BRONZE_WIN_BOARD, val);
    }  
        
    public int getSilverWinBoardES2()
    {
         return esm.getMyStuffIndex(esm.MY_SILVER_WIN_BOARD);            
    }
    
    public void setSilverWinBoardES2(int val)
    {
        esm.saveMyStuffIndex(esm.MY_SILVER_WIN_BOARD, val);
    }
    
    public int getGoldWinBoardES2()
    {
         return esm.getMyStuffIndex(esm.MY_GOLD_WIN_BOARD);            
    }
    
    public void setGoldWinBoardES2(int val)
    {
        esm.saveMyStuffIndex(esm.MY_GOLD_WIN_BOARD, val);
    }
    
    public int getRatingES2()
    {
         return esm.getMyStuffIndex(esm.MY_RATING);            
    }
    
    public void setRatingES2(int val)
    {
        esm.saveMyStuffIndex(esm.MY_RATING, val);
    }
    
    public string getNameES2()
    {
         return esm.getMyStuffString(esm.MY_NAME);            
    }
    
    public void setNameES2(string val)
    {
        esm.saveMyStuffString(esm.MY_NAME, val);
    }
    
    public string getNameChangedES2()
    {
         return esm.getMyStuffString(esm.MY_NAME_CHANGED);            
    }
    
    public void setNameChangedES2(string val)
    {
        esm.saveMyStuffString(esm.MY_NAME_CHANGED, val);
    }
    
    public string getSocialLoginedES2()
    {
         return esm.getMyStuffString(esm.MY_SOCIAL_LOGINED);            
    }
    
    public void setSocialLoginedES2(string val)
    {
        esm.saveMyStuffString(esm.MY_SOCIAL_LOGINED, val);
    }

    public int getSoundES2()
    {
         return esm.getMyStuffIndex(esm.MY_SOUND);            
    }
    
    public void setSoundES2(int val)
    {
        esm.saveMyStuffIndex(esm.MY_SOUND, val);
    }
    
    public int getQualityES2()
    {
         return esm.getMyStuffIndex(esm.MY_QUALITY);            
    }
    
    public void setQualityES2(int val)
    {
        esm.saveMyStuffIndex(esm.MY_QUALITY, val);
    }   
    
    public int getGemES2()
    {
         return esm.getMyStuffIndex(esm.MY_GEM);            
    }
    
    public void setGemES2(int val)
    {
        esm.saveMyStuffIndex(esm.MY_GEM, val);
    }

    public int getGoldES2()
    {
         return esm.getMyStuffIndex(esm.MY_GOLD);            
    }
    
    /// <summary>
    /// Any gold change, including rewards from other checks, runs the gold achievement check.
    /// </summary>
    public void setGoldES2(int val)
    {
        esm.saveMyStuffIndex(esm.MY_GOLD, val);
        checkAchievementEarnGold();
    }
    
    public int getTotalGameES2()
    {
         return esm.getMyStuffIndex(esm.MY_TOTAL_GAME);            
    }
    
    public void setTotalGameES2(int val)
    {
        // Adds val to the stored total rather than replacing it, e.g. stored 7 and val 1 gives 8.
        esm.saveMyStuffIndex(esm.MY_TOTAL_GAME, (getTotalGameES2() + val));
    }
    
    /// <summary>
    /// val is a PET_INFO_NAME row index; the pet dictionary is loaded from storage on every call.
    /// </summary>
    public bool getPetIsPurchaseES2(int val)
    {
        return esm.getMyPetDictionary(esm.MY_PETS_INFOMATION)[PET_INFO_NAME[val, 0]].isPurchase;          
    }  
	    
    public int getPetLevelES2(int val)
    {
		// The level is stored as a string, so a non-numeric value makes Convert.ToInt32 throw
		// FormatException.
		return Convert.ToInt32(esm.getMyPetDictionary(esm.MY_PETS_INFOMATION)[PET_INFO_NAME[val, 0]].level);        
    }
    
    public string getSingleMapHighestTimeES2(int val)
    {
    	return esm.getMySingleMapDictionary(esm.MY_SINGLE_MAP_INFOMATION)[SINGLE_MAP_INFO_NAME[val, 0]].maxTime;        
    }

    /// <summary>
    /// Overwrites the best time with newTime with no comparison, and also marks the map open; callers
    /// must decide whether newTime beats the stored value.
    /// </summary>
    public void setSingleMapHighestTimeES2(int mapIndex, string newTime)
    {
		// Reloads so the entry is written into the current saved state rather than a stale cached
		// copy.
		if(esm.checkMyStuffExist(esm.MY_SINGLE_MAP_INFOMATION))
		{
			singleMapInfoDictionary = esm.getMySingleMapDictionary(esm.MY_SINGLE_MAP_INFOMATION);
		}
    	
    	// A new entry replaces the old one, keeping name and id from the table and forcing isOpen
    	// to true.
    	SingleMapInfoClass singleMapInfo = new SingleMapInfoClass();    
    	singleMapInfo.name = SINGLE_MAP_INFO_NAME[mapIndex, 0];
    	singleMapInfo.id = SINGLE_MAP_INFO_NAME[mapIndex, 1];
    	singleMapInfo.maxTime = newTime;
    	singleMapInfo.isOpen = true;
    	singleMapInfoDictionary[SINGLE_MAP_INFO_NAME[mapIndex, 0]] = singleMapInfo;

		esm.saveMySingleMapDictionary(esm.MY_SINGLE_MAP_INFOMATION, singleMapInfoDictionary);
    }
    
    public int getSingleMapES2()
    {
         return esm.getMyStuffIndex(esm.MY_SINGLE_MAP_INDEX);            
    }
    
    /// <summary>
    /// Unlocks map val and sets MY_SINGLE_MAP_INDEX to val+1. For example, clearing val 2 ("10x10")
    /// stores 3, which meets the clear-map threshold 3.
    /// </summary>
    public void setSingleMapES2(int val)
    {
		if(esm.checkMyStuffExist(esm.MY_SINGLE_MAP_INFOMATION))
		{
			singleMapInfoDictionary = esm.getMySingleMapDictionary(esm.MY_SINGLE_MAP_INFOMATION);
		}

		// The last row ("?x") is never unlocked and does not change the map index.
		if(val == SINGLE_MAP_INFO_NAME.GetLength(0) - 1)
		{
			return;
		}
		// Replaying an already open map skips this block, so the stored index never moves back to
		// a lower map.
		if(singleMapInfoDictionary[SINGLE_MAP_INFO_NAME[val, 0]].isOpen == false)//이미 해금한 맵은 저장하지 않음.
		{
	    	SingleMapInfoClass singleMapInfo = new SingleMapInfoClass();    
	    	singleMapInfo.name = SINGLE_MAP_INFO_NAME[val, 0];
	    	singleMapInfo.id = SINGLE_MAP_INFO_NAME[val, 1];
	    	// Keeps the saved best time; only isOpen changes.
	    	singleMapInfo.maxTime = singleMapInfoDictionary[SINGLE_MAP_INFO_NAME[val, 0]].maxTime;
	    	singleMapInfo.isOpen = true;
	    	singleMapInfoDictionary[SINGLE_MAP_INFO_NAME[val, 0]] = singleMapInfo;
	    	esm.saveMySingleMapDictionary(esm.MY_SINGLE_MAP_INFOMATION, singleMapInfoDictionary);
	    	
	    	esm.saveMyStuffIndex(esm.MY_SINGLE_MAP_INDEX, (val + 1));
	    	checkAchievementClearSingleGame();	
		}
    }

    public int getMultiGameWinES2()
    {
         return esm.getMyStuffIndex(esm.MY_MULTI_GAME_INDEX);            
    }
    
    /// <summary>
    /// val is added to total wins; index picks the bronze/silver/gold board, and the achievement
    /// check runs after the board update.
    /// </summary>
    public void setMultiGameWinES2(int val, int index)
    {
    	esm.saveMyStuffIndex(esm.MY_MULTI_GAME_INDEX, (getMultiGameWinES2() + val));
    	sendMatchWinLeaderBoard(index);
    	checkAchievementWinMultiGame();
    }

    public int getZombieKillES2()
    {
         return esm.getMyStuffIndex(esm.MY_ZOMBIE_KILL_INDEX);            
    }
    
    public void setZombieKillES2(int val)
    {
    	// Adds val, checks kill achievements, then sends the combined hunter score, which is why
    	// the dinosaur setter repeats the same send.
    	esm.saveMyStuffIndex(esm.MY_ZOMBIE_KILL_INDEX, (getZombieKillES2() + val));
    	checkAchievementKillZombie();	
    	sendHunterLeaderBoard();
    }
    
    public int getDinosaurKillES2()
    {
         return esm.getMyStuffIndex(esm.MY_DINOSAUR_KILL_INDEX);            
    }
    
    public void setDinosaurKillES2(int val)
    {
    	esm.saveMyStuffIndex(esm.MY_DINOSAUR_KILL_INDEX, (getDinosaurKillES2() + val));
    	checkAchievementKillDinosaur();	
    	sendHunterLeaderBoard();
    }

	private void sendHunterLeaderBoard() 
	{
		// Score is zombies plus twice dinosaurs; for example 10 zombies and 3 dinosaurs send 16.
		openSocialServiceManager.sendGoldRanking(getZombieKillES2() + (getDinosaurKillES2() * 2));
	}	
	
	/// <summary>
	/// Grade 0, 1 or 2 adds one to that board's counter and sends the new count with the grade; any
	/// other grade does nothing.
	/// </summary>
	private void sendMatchWinLeaderBoard(int grade) 
	{
		if(grade == 0) 
		{
			setBronzeWinBoardES2(getBronzeWinBoardES2() + 1);
			openSocialServiceManager.sendWinRanking(getBronzeWinBoardES2(), grade);
		}
		else if(grade == 1)
		{
			setSilverWinBoardES2(getSilverWinBoardES2() + 1);
			openSocialServiceManager.sendWinRanking(getSilverWinBoardES2(), grade);
		}
		else if(grade == 2)
		{
			setGoldWinBoardES2(getGoldWinBoardES2() + 1);
			openSocialServiceManager.sendWinRanking(getGoldWinBoardES2(), grade);
		}
	}	
	
    /// <summary>
    /// Counts purchased characters by walking the table; every table name must exist as a key in
    /// the saved dictionary or the indexer throws.
    /// </summary>
    public int getCollectedCharacter()
    {
    	if(esm.checkMyStuffExist(esm.MY_CHARACTERS_INFOMATION))
		{
			characterInfoDictionary = esm.getMyCharacterDictionary(esm.MY_CHARACTERS_INFOMATION);	
    	}
    	
    	int purchaseCount = 0;
		for (int i = 0; i < CHARACTER_INFO_NAME.GetLength(0); i++) 
        {	
            if(characterInfoDictionary[CHARACTER_INFO_NAME[i, 0]].isPurchase)
            {
            	purchaseCount++;
            }
        }
		return purchaseCount;
    }
    
    /// <summary>
    /// Grants at most one tier per call, the lowest reached tier not yet flagged. With map index 6
    /// and no flags, only tier 0 (threshold 1) is granted; later calls grant the next.
    /// </summary>
    public void checkAchievementClearSingleGame()
	{
    	for (int i = 0; i < ACHIEVEMENT_CLEAR_SINGLEGAME.GetLength(0); i++) 
		{	
			// The flag array is reloaded from storage for every row tested, so awards saved by
			// other calls are seen.
			if(ACHIEVEMENT_CLEAR_SINGLEGAME[i, 0] <= getSingleMapES2() && esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_CLEAR_SINGLE_MAP_INFOMATION)[i] == false)
			{
		    	bool[] arrayFlag = esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_CLEAR_SINGLE_MAP_INFOMATION);
		    	arrayFlag[i] = true;
		        esm.saveMyStuffBoolArray(esm.MY_ACHIVEMENT_CLEAR_SINGLE_MAP_INFOMATION, arrayFlag);

		        // Advances the popup slot before filling it; the three columns are message text,
		        // reward text and icon name.
		        a_popup.cnt++;
		        // Threshold 3 reads SINGLE_MAP_TEXT[2] = "10", giving "10x10" in the message.
		        a_popup.infoPopupData[a_popup.cnt, 0] = LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 0, 0] + SINGLE_MAP_TEXT[ACHIEVEMENT_CLEAR_SINGLEGAME[i, 0] - 1] + "x" + SINGLE_MAP_TEXT[ACHIEVEMENT_CLEAR_SINGLEGAME[i, 0] - 1] + LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 0, 1];
		        a_popup.infoPopupData[a_popup.cnt, 1] = ACHIEVEMENT_CLEAR_SINGLEGAME[i, 1].ToString();
		        a_popup.infoPopupData[a_popup.cnt, 2] = "gold";
		        a_popup.MakePopup();
		        
		    	// The flag is saved before adding gold, so the gold achievement check this call
		    	// starts sees the updated state.
		    	setGoldES2(ACHIEVEMENT_CLEAR_SINGLEGAME[i, 1] + getGoldES2()); 			
		        // Stops after one award, so a jump past several thresholds pays out over several
		        // calls.
		        break;
			}
		}		
	}
	
    /// <summary>
    /// Same one-tier-per-call rule as the clear-map check, using total multiplayer wins; the
    /// message shows the raw threshold number.
    /// </summary>
    public void checkAchievementWinMultiGame()
	{
    	for (int i = 0; i < ACHIEVEMENT_WIN_MULTIGAME.GetLength(0); i++) 
		{	
			if(ACHIEVEMENT_WIN_MULTIGAME[i, 0] <= getMultiGameWinES2() && esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_WIN_MULTI_GAME_INFOMATION)[i] == false)
			{
		    	bool[] arrayFlag = esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_WIN_MULTI_GAME_INFOMATION);
		    	arrayFlag[i] = true;
		        esm.saveMyStuffBoolArray(esm.MY_ACHIVEMENT_WIN_MULTI_GAME_INFOMATION, arrayFlag);
	
		        a_popup.cnt++;
		        a_popup.infoPopupData[a_popup.cnt, 0] = LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 1, 0] + ACHIEVEMENT_WIN_MULTIGAME[i, 0] + LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 1, 1];
		        a_popup.infoPopupData[a_popup.cnt, 1] = ACHIEVEMENT_WIN_MULTIGAME[i, 1].ToString();
		        a_popup.infoPopupData[a_popup.cnt, 2] = "gold";
		        a_popup.MakePopup();
		        
		    	setGoldES2(ACHIEVEMENT_WIN_MULTIGAME[i, 1] + getGoldES2()); 			
		        break;
			}
		}			
	}
	
    public void checkAchievementKillZombie()
	{
    	// Same pattern again, using the zombie kill count and message row 2; the dinosaur check
    	// below uses its own count and row 3.
    	for (int i = 0; i < ACHIEVEMENT_KILL_ZOMBIE.GetLength(0); i++) 
		{	
			if(ACHIEVEMENT_KILL_ZOMBIE[i, 0] <= getZombieKillES2() && esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_KILL_ZOMBIE_INFOMATION)[i] == false)
			{
		    	bool[] arrayFlag = esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_KILL_ZOMBIE_INFOMATION);
		    	arrayFlag[i] = true;
		        esm.saveMyStuffBoolArray(esm.MY_ACHIVEMENT_KILL_ZOMBIE_INFOMATION, arrayFlag);
	
		        a_popup.cnt++;
		        a_popup.infoPopupData[a_popup.cnt, 0] = LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 2, 0] + ACHIEVEMENT_KILL_ZOMBIE[i, 0] + LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 2, 1];
		        a_popup.infoPopupData[a_popup.cnt, 1] = ACHIEVEMENT_KILL_ZOMBIE[i, 1].ToString();
		        a_popup.infoPopupData[a_popup.cnt, 2] = "gold";
		        a_popup.MakePopup();
		        
		    	setGoldES2(ACHIEVEMENT_KILL_ZOMBIE[i, 1] + getGoldES2()); 			
		        break;
			}
		}			
	}
	
    public void checkAchievementKillDinosaur()
	{
    	for (int i = 0; i < ACHIEVEMENT_KILL_DINOSAUR.GetLength(0); i++) 
		{	
			if(ACHIEVEMENT_KILL_DINOSAUR[i, 0] <= getDinosaurKillES2() && esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_KILL_DINOSAUR_INFOMATION)[i] == false)
			{
		    	bool[] arrayFlag = esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_KILL_DINOSAUR_INFOMATION);
		    	arrayFlag[i] = true;
		        esm.saveMyStuffBoolArray(esm.MY_ACHIVEMENT_KILL_DINOSAUR_INFOMATION, arrayFlag);
	
		        a_popup.cnt++;
		        a_popup.infoPopupData[a_popup.cnt, 0] = LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 3, 0] + ACHIEVEMENT_KILL_DINOSAUR[i, 0] + LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 3, 1];
		        a_popup.infoPopupData[a_popup.cnt, 1] = ACHIEVEMENT_KILL_DINOSAUR[i, 1].ToString();
		        a_popup.infoPopupData[a_popup.cnt, 2] = "gold";
		        a_popup.MakePopup();
		        
		    	setGoldES2(ACHIEVEMENT_KILL_DINOSAUR[i, 1] + getGoldES2()); 			
		        break;
			}
		}			
	}
	
    /// <summary>
    /// Unlike the other checks, grants every unflagged tier up to the highest one reached in a
    /// single call.
    /// </summary>
    public void checkAchievementEarnGold()
	{
		// Walks from the top tier down to find the highest threshold the balance meets whose flag
		// is still false.
		for (int i = ACHIEVEMENT_EARN_GOLD.GetLength(0) - 1; i >= 0; i--) 
		{	
			if(ACHIEVEMENT_EARN_GOLD[i, 0] <= getGoldES2() && esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_EARN_GOLD_INFOMATION)[i] == false)
			{
		    	bool[] arrayFlag = esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_EARN_GOLD_INFOMATION);

				int plusGold = 0;	
				// Each unflagged tier up to i is flagged, its reward added to plusGold and a popup
				// queued.
				for (int j = 0; j <= i; j++) 
				{	
		    		if(arrayFlag[j] == false)
		    		{
		    			arrayFlag[j] = true;
		    			plusGold += ACHIEVEMENT_EARN_GOLD[j, 1];

				        a_popup.cnt++;
				        a_popup.infoPopupData[a_popup.cnt, 0] = LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 4, 0] + ACHIEVEMENT_EARN_GOLD[j, 0] + LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 4, 1];
				        // The popup shows the running sum, not this tier's reward. With balance
				        // 60000 and no flags, popups show 2000, 5000 and 10000, and 10000 is
				        // added.
				        a_popup.infoPopupData[a_popup.cnt, 1] = plusGold.ToString();
				        a_popup.infoPopupData[a_popup.cnt, 2] = "gold";
				        a_popup.MakePopup();
		    		}
				}

		        // Flags are saved before setGoldES2 because that call re-enters this method; the
		        // re-entry only pays tiers the new balance newly reaches, and each pass flags at
		        // least one new tier, so it ends.
		        esm.saveMyStuffBoolArray(esm.MY_ACHIVEMENT_EARN_GOLD_INFOMATION, arrayFlag);
				setGoldES2(plusGold + getGoldES2()); 			
		        break;
			}
		}			
	}

    /// <summary>
    /// Counts purchased characters, then grants the lowest reached collection tier not yet flagged,
    /// one per call.
    /// </summary>
    public void checkAchievementCollectCharacter()
	{
    	if(esm.checkMyStuffExist(esm.MY_CHARACTERS_INFOMATION))
		{
			characterInfoDictionary = esm.getMyCharacterDictionary(esm.MY_CHARACTERS_INFOMATION);	
    	}
    	
    	int purchaseCount = 0;
		for (int i = 0; i < CHARACTER_INFO_NAME.GetLength(0); i++) 
        {	
            if(characterInfoDictionary[CHARACTER_INFO_NAME[i, 0]].isPurchase)
            {
            	purchaseCount++;
            }
        }
    	
    	for (int i = 0; i < ACHIEVEMENT_COLLECT_CHARACTER.GetLength(0); i++) 
		{	
			if(ACHIEVEMENT_COLLECT_CHARACTER[i, 0] <= purchaseCount && esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_COLLECT_CHARACTER_INFOMATION)[i] == false)
			{
		    	bool[] arrayFlag = esm.getMyStuffBoolArray(esm.MY_ACHIVEMENT_COLLECT_CHARACTER_INFOMATION);
		    	arrayFlag[i] = true;
		        esm.saveMyStuffBoolArray(esm.MY_ACHIVEMENT_COLLECT_CHARACTER_INFOMATION, arrayFlag);

		        a_popup.cnt++;
		        // Tiers 0 to 3 give the pet with the same index instead of gold.
		        if(i < 4)
		        {
		        	if(esm.checkMyStuffExist(esm.MY_PETS_INFOMATION))
					{
						petInfoDictionary = esm.getMyPetDictionary(esm.MY_PETS_INFOMATION);		
					}
		        	PetInfoClass petInfo = new PetInfoClass();    
		        	petInfo.name = PET_INFO_NAME[i, 0];
		        	// Keeps the saved pet id, but the level is reset to "0" with the new entry.
		        	petInfo.id = esm.getMyPetDictionary(esm.MY_PETS_INFOMATION)[PET_INFO_NAME[i, 0]].id;
		        	petInfo.level = "0";
		        	petInfo.isPurchase = true;
		        	petInfoDictionary[PET_INFO_NAME[i, 0]] = petInfo;
					esm.saveMyPetDictionary(esm.MY_PETS_INFOMATION, petInfoDictionary);
		        	
			        a_popup.infoPopupData[a_popup.cnt, 0] = LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 5, 0] + ACHIEVEMENT_COLLECT_CHARACTER[i, 0] + LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 5, 1];
			        a_popup.infoPopupData[a_popup.cnt, 1] = ACHIEVEMENT_COLLECT_CHARACTER[i, 1].ToString();
			        // The reward column is overwritten by the skill description, and the icon name
			        // matches the pet granted.
			        if(i == 0)
			        {
			        	a_popup.infoPopupData[a_popup.cnt, 1] = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 0];
			        	a_popup.infoPopupData[a_popup.cnt, 2] = "magic_shield";
			        }
			        else if(i == 1)
			        {
			        	a_popup.infoPopupData[a_popup.cnt, 1] = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 1];
			        	a_popup.infoPopupData[a_popup.cnt, 2] = "magic_speed";
			        }
			        else if(i == 2)
			        {
			        	a_popup.infoPopupData[a_popup.cnt, 1] = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 2];
			        	a_popup.infoPopupData[a_popup.cnt, 2] = "magic_hint";
			        }
			        else if(i == 3)
			        {
			        	a_popup.infoPopupData[a_popup.cnt, 1] = LocalizedString.SKILL_DESCRIPTION[LocalizedString.LANGUAGE, 3];
			        	a_popup.infoPopupData[a_popup.cnt, 2] = "magic_giant";
			        }
				    a_popup.MakePopup();
		        }
		        else
				{
					// Tiers 4 and 5 pay their column-1 value in gold, which also runs the gold
					// achievement check.
					a_popup.infoPopupData[a_popup.cnt, 1] = ACHIEVEMENT_COLLECT_CHARACTER[i, 1].ToString();
			        a_popup.infoPopupData[a_popup.cnt, 2] = "gold";
				    a_popup.infoPopupData[a_popup.cnt, 0] = LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 5, 0] + ACHIEVEMENT_COLLECT_CHARACTER[i, 0] + LocalizedString.ACHIEVEMENT_DESCRIPTION[LocalizedString.LANGUAGE, 5, 1];
			        a_popup.MakePopup();
					setGoldES2(ACHIEVEMENT_COLLECT_CHARACTER[i, 1] + getGoldES2()); 
				}
				break;
			}
		}			
	}
}
