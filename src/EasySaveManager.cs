/*
 * Wraps the ES2 save API in instance methods so other components read and write saved data through
 * one object. The public string fields are the tags. Callers pass one of them, such as
 * MY_CHARACTERS_INFOMATION, to the exists, load, save and delete methods. ListCharacter tests
 * checkMyStuffExist on a tag before loading it. A tag must be loaded with the same type it was
 * saved with, since each loader asks ES2 for one fixed type.
 */
using UnityEngine;

public class EasySaveManager : MonoBehaviour
{
				/// <summary>
				/// Tag fields are public, so Unity serializes them. A value set on the component in
				/// a scene or prefab replaces the initializer, and every caller reading the field
				/// gets that value.
				/// </summary>
				public string MY_VERSION = "myVersion";
				
				public string MY_NOTICE = "myNotice";

				public string MY_BRONZE_WIN_BOARD = "myBronzeWinBoard";
				public string MY_SILVER_WIN_BOARD = "mySilverWinBoard";
				public string MY_GOLD_WIN_BOARD = "myGoldWinBoard";
				public string MY_RATING = "myRating";

				public string MY_NAME = "myName";
				public string MY_NAME_CHANGED = "myNameChanged";
				public string MY_SOCIAL_LOGINED = "mySocialLogined";
				public string MY_SOUND = "mySound";
				public string MY_QUALITY = "myQuality";
				public string MY_GEM = "myGem";
				public string MY_GOLD = "myGold";
				public string MY_TOTAL_GAME= "myTotalGame";
				
				public string MY_CHARACTER_INDEX = "myCharIdx";
				
				public string MY_CHARACTERS_INFOMATION = "myCharsInfo";
				
				public string MY_PETS_INFOMATION = "myPetsInfo";
				
				public string MY_SINGLE_MAP_INDEX = "mySingleMapIdx";

				public string MY_SINGLE_MAP_INFOMATION = "mySingleMapInfo";

				public string MY_MULTI_GAME_INDEX = "myMultiGameIdx";
				
				public string MY_ZOMBIE_KILL_INDEX = "myZombieKillIdx";

				public string MY_DINOSAUR_KILL_INDEX = "myDinosaurKillIdx";
				
				public string MY_ACHIVEMENT_CLEAR_SINGLE_MAP_INFOMATION = "myAchievementClearSingleMapInfo";

				public string MY_ACHIVEMENT_WIN_MULTI_GAME_INFOMATION = "myAchievementWinMultiGameInfo";
				
				public string MY_ACHIVEMENT_KILL_ZOMBIE_INFOMATION = "myAchievementKillZombieInfo";

				public string MY_ACHIVEMENT_KILL_DINOSAUR_INFOMATION = "myAchievementKillDinosaurInfo";

				public string MY_ACHIVEMENT_EARN_GOLD_INFOMATION = "myAchievementEarnGoldInfo";
				
				public string MY_ACHIVEMENT_COLLECT_CHARACTER_INFOMATION = "myAchievementCollectCharacterInfo";
				
				/// exist check ///
				
				public bool checkMyStuffExist(string myStuffTag)
				{
								// ListCharacter calls this first and keeps the dictionary it
								// already held when the tag is absent.
								return ES2.Exists (myStuffTag);
				}
				
				/// load ////////////
				
				public int getMyStuffIndex(string myStuffIdxTag)
				{
								// Reads the tag as an int, so it pairs with saveMyStuffIndex or
								// any other int save.
								return ES2.Load<int> (myStuffIdxTag);
				}

				public string getMyStuffString(string myStuffStrTag)
				{
								return ES2.Load<string> (myStuffStrTag);
				}

				public bool[] getMyStuffBoolArray(string myStuffBoolArrayTag)
				{
								// Reads back the whole array that saveMyStuffBoolArray wrote under
								// one tag.
								return ES2.LoadArray<bool> (myStuffBoolArrayTag);
				}
				
				public System.Collections.Generic.Dictionary<string, CharacterInfoClass> getMyCharacterDictionary(string myCharsInfoTag)
				{
								// Each call runs a new ES2.LoadDictionary on the tag.
								// ListCharacter keys this dictionary by the names in column 0 of
								// CHARACTER_INFO_NAME.
								return ES2.LoadDictionary<string, CharacterInfoClass> (myCharsInfoTag);
				}

				public System.Collections.Generic.Dictionary<string, PetInfoClass> getMyPetDictionary(string myPetsInfoTag)
				{
								return ES2.LoadDictionary<string, PetInfoClass> (myPetsInfoTag);
				}

				public System.Collections.Generic.Dictionary<string, SingleMapInfoClass> getMySingleMapDictionary(string mySingleMapInfoTag)
				{
								return ES2.LoadDictionary<string, SingleMapInfoClass> (mySingleMapInfoTag);
				}
				
				///  save ////////////

				public void saveMyStuffIndex(string myStuffIdxTag, int myStuffIdx)
				{
								// ES2.Save takes the value first and the tag second, the reverse
								// of this method's own parameter order.
								ES2.Save<int>(myStuffIdx, myStuffIdxTag);
				}

				public void saveMyStuffString(string myStuffStrTag, string myStuffStr)
				{
								ES2.Save<string>(myStuffStr, myStuffStrTag);
				}

				public void saveMyStuffBoolArray(string myStuffBoolArrayTag, bool[] myStuffBoolArray)
				{
								// Save<bool> given a bool[] stores the whole array under the tag,
								// to be read with LoadArray<bool>.
								ES2.Save<bool> (myStuffBoolArray, myStuffBoolArrayTag);
				}

				public void saveMyCharacterDictionary(string myCharsInfoTag, System.Collections.Generic.Dictionary<string, CharacterInfoClass> myCharsInfoDictionary)
				{
								ES2.Save<string,CharacterInfoClass>(myCharsInfoDictionary, myCharsInfoTag);
				}

				public void saveMyPetDictionary(string myPetsInfoTag, System.Collections.Generic.Dictionary<string, PetInfoClass> myPetInfoDictionary)
				{
								ES2.Save<string,PetInfoClass>(myPetInfoDictionary, myPetsInfoTag);
				}

				public void saveMySingleMapDictionary(string mySingleMapInfoTag, System.Collections.Generic.Dictionary<string, SingleMapInfoClass> mySingleMapInfoDictionary)
				{
								ES2.Save<string,SingleMapInfoClass>(mySingleMapInfoDictionary, mySingleMapInfoTag);
				}
				
				///  delete///////////
				
				public void deleteMyStuff(string myStuffTag)
				{
								ES2.Delete(myStuffTag);
				}
}
