/*
 * Holds static, lazily loaded skins and the body prefab for characters, pets and dragons. Each
 * Load method fills its array from Resources once and does nothing while that array is non-null.
 * The Get methods only index those arrays, so the matching Load must run first or they throw
 * NullReferenceException. Resource paths are built from the name tables below, which keeps a
 * texture's array index equal to its row in the table.
 */
using UnityEngine;

public class CharacterSkinSets {

	public static GameObject CHARACTER_MODEL_PREFAB;
	/// <summary>
	/// Parallel to CHARACTER_DARK_SKIN_TEXTURE: the same index gives the normal and the dark
	/// texture of one character.
	/// </summary>
	public static Texture[] CHARACTER_SKIN_TEXTURE;
	public static Texture[] CHARACTER_DARK_SKIN_TEXTURE;
	public static Texture[] PET_SKIN_TEXTURE; 
	public static Texture[] DRAGON_SKIN_TEXTURE; 
	 
	/// <summary>
	/// Column 0 is the resource file name used by the loaders and by GetCharacterSkinType. Column 1
	/// is not read in this class. Adding a row changes the array sizes used by LoadCharacterSkin.
	/// </summary>
	public static string[,] CHARACTER_INFO_NAME = {	 
		{"Assassin_Turtle",		"mazeheroes.character.assassin_turtle2"},
		{"American_Boxer",		"mazeheroes.character.american_boxer2"},
		{"Babarian_Clan",		"mazeheroes.character.babarian_clan"},
		{"Bat_Hero",			"mazeheroes.character.bat_hero"},
		{"Captain_Hero",		"mazeheroes.character.captain_hero"},
		{"Dark_Widow",			"mazeheroes.character.dark_widow"},
		{"Dash_Runner",			"mazeheroes.character.dash_runner"},
		{"Dr_Jones",			"mazeheroes.character.dr_jones"},
		{"Dragon_Lee",			"mazeheroes.character.dragon_lee"},
		{"Eagle_Eye",			"mazeheroes.character.eagle_eye"},
		{"Green_Monster",		"mazeheroes.character.green_monster"},
		{"Green_Robin",			"mazeheroes.character.green_robin"},
		{"Giant_Clan",			"mazeheroes.character.giant_clan"},
		{"Hammer_God",			"mazeheroes.character.hammer_god"},
		{"Hell_Man",			"mazeheroes.character.hell_man"},
		{"Hell_Scream",			"mazeheroes.character.hell_scream"},
		{"Iron_Hero",			"mazeheroes.character.iron_hero"},
		{"Lala_Craft",			"mazeheroes.character.lala_craft"},
		{"Luffy_Onepiece",		"mazeheroes.character.luffy_onepiece"},
		{"Mask_Man",			"mazeheroes.character.mask_man"},
		{"Ninja_Shadow",		"mazeheroes.character.ninja_shadow"},
		{"Panda_Warrior",		"mazeheroes.character.panda_warrior"},
		{"Red_Hero",			"mazeheroes.character.red_hero"},
		{"Spartan_Warrior",		"mazeheroes.character.spartan_warrior"},
		{"Spider_Hero",			"mazeheroes.character.spider_hero"},
		{"Super_Bros.",			"mazeheroes.character.super_bros"},
		{"Super_Hero",			"mazeheroes.character.super_hero"},
		{"Toy_Astro",			"mazeheroes.character.toy_astro"},
		{"X-Hero",				"mazeheroes.character.x_hero"},
		{"Wonder_Girl",			"mazeheroes.character.wonder_girl"}
	};  


	public static string[] PET_SKIN_NAME = {	 
		"TeddyBear_bomber", "TeddyBear_hint", "TeddyBear_shield", "TeddyBear_giant"
	}; 
	public static string[] DRAGON_SKIN_NAME = {	 
		"dragon_skin_black", "dragon_skin_green", "dragon_skin_green2", "dragon_skin_red", 
		"dragon_skin_red2",  "dragon_skin_white", "dragon_skin_yellow"
	}; 





	/// <summary>
	/// Returns the texture at this index. It can be null when that file was missing at load time.
	/// </summary>
	public static Texture GetCharacterSkin(int index){
		try{
			return CHARACTER_SKIN_TEXTURE[index];
		}catch(UnityException){
			return null;
		}
	}

	public static string GetCharacterSkinType(int index){
		// An index outside the table rows throws IndexOutOfRangeException.
		return CHARACTER_INFO_NAME[index, 0];
	}


	public static void LoadCharacterPrefab(){
		// This uses Unity's object truth test, so a destroyed prefab also counts as missing and is
		// loaded again.
		if(!CHARACTER_MODEL_PREFAB){
			CHARACTER_MODEL_PREFAB = Resources.Load("Prefabs/mazecraft_body") as GameObject;
		}
	}
	 

	public static void LoadCharacterSkin(){
		// Both arrays are created together, so this one check guards the dark array as well.
		if(CHARACTER_SKIN_TEXTURE == null){
			int cnt =  CHARACTER_INFO_NAME.GetLength (0);
			CHARACTER_SKIN_TEXTURE = new Texture[cnt];
			CHARACTER_DARK_SKIN_TEXTURE = new Texture[cnt];
			for(int i=0;i<cnt;i++){
				CHARACTER_SKIN_TEXTURE[i] = Resources.Load("character_skin/"+CHARACTER_INFO_NAME[i, 0]) as Texture;
				// The dark variant is the same file name with "_2" appended. For example,
				// "Dr_Jones" loads "character_skin/Dr_Jones" and "character_skin/Dr_Jones_2". A
				// missing file leaves a null entry in the array.
				CHARACTER_DARK_SKIN_TEXTURE[i] = Resources.Load("character_skin/"+CHARACTER_INFO_NAME[i, 0]+"_2") as Texture;
			}
		}
	}



	public static Texture GetPetSkin(int index){
		return PET_SKIN_TEXTURE[index];
	}


	public static void LoadPetSkin(){
		if(PET_SKIN_TEXTURE == null){
			int cnt =  PET_SKIN_NAME.Length;
			PET_SKIN_TEXTURE = new Texture[cnt]; 
			for(int i=0;i<cnt;i++){
				// Pet and dragon skins are loaded from "Textures/" plus the table name, unlike
				// character skins, which come from "character_skin/".
				PET_SKIN_TEXTURE[i] = Resources.Load("Textures/"+PET_SKIN_NAME[i]) as Texture; 
			} 
		}
	} 



	public static Texture GetDragonSkin(int index){
		return DRAGON_SKIN_TEXTURE[index];
	}

	public static void LoadDragonSkin(){
		if(DRAGON_SKIN_TEXTURE == null){
			int cnt =  DRAGON_SKIN_NAME.Length;
			DRAGON_SKIN_TEXTURE = new Texture[cnt]; 
			for(int i=0;i<cnt;i++){
				DRAGON_SKIN_TEXTURE[i] = Resources.Load("Textures/"+DRAGON_SKIN_NAME[i]) as Texture; 
			} 
		}
	} 

}
