/*
 * Lazily loads and caches UI sprites and effect prefabs from Resources. Each getter checks its
 * cached field, runs the matching loader only while that field is null, and returns the field. A
 * missing asset leaves the field null, so the load is retried on every later call. The cache lives
 * on the single AnimResourcesManager instance reached through Singleton.
 */
using UnityEngine;

public class AnimResourcesManager : Singleton<AnimResourcesManager> {

	/// <summary>
	/// The order matters: index 0 is the "GO!" sprite and indices 1 to 3 show the digits, so a
	/// countdown value can be used directly as the index.
	/// </summary>
	private string[] SpriteName = new string[]{"GO!", "1", "2", "3"};

	Sprite[] Sprites;  
	void LoadSprites(){
		Sprites = new Sprite[SpriteName.Length];
		for (int i = 0; i < SpriteName.Length; i++) {
			Sprites [i] = Resources.Load<Sprite> ("Textures/ui/"+ SpriteName[i]);  
		} 
	}
	/// <summary>
	/// An index outside 0 to 3 throws IndexOutOfRangeException.
	/// </summary>
	public Sprite GetSprite(int index){
		// The first call loads all four sprites at once; later calls only read the array.
		if (Sprites == null) {
			LoadSprites (); 
		}
		return Sprites[index];  
	}


	GameObject GlitterPrefab0;  
	void LoadGlitterPrefab0(){
		GlitterPrefab0 = Resources.Load<GameObject> ("Prefabs/glitter0");
	}
	GameObject GlitterPrefab1;  
	void LoadGlitterPrefab1(){
		GlitterPrefab1 = Resources.Load<GameObject> ("Prefabs/glitter1");
	}
	GameObject GlitterPrefab3;
	void LoadGlitterPrefab3(){
		GlitterPrefab3 = Resources.Load<GameObject> ("Prefabs/glitter3");
	}
	GameObject GlitterPrefab4;
	void LoadGlitterPrefab4(){
		GlitterPrefab4 = Resources.Load<GameObject> ("Prefabs/glitter4");
	}
	GameObject GlitterPrefab5;
	void LoadGlitterPrefab5(){
		GlitterPrefab5 = Resources.Load<GameObject> ("Prefabs/glitter5");
	}
	GameObject FlagmentsPrefab;
	void LoadFlagmentsPrefab(){
		FlagmentsPrefab = Resources.Load <GameObject> ("Prefabs/Flagments"); 
	}


	/// <summary>
	/// Maps an item kind to a glitter effect: "gem" gives glitter0 and "coin" gives glitter1. Any
	/// other string, including null, returns null.
	/// </summary>
	public GameObject GetGlitterPrefab(string type){
		GameObject go = null; 
		if (type == "gem") { 
			go = GetGlitterPrefab0 ();
		} else if (type == "coin") {
			go = GetGlitterPrefab1 ();
		}  
		return go; 
	}
	 

	public GameObject GetGlitterPrefab0(){
		// The prefab is loaded on first use rather than at startup. Glitter3, 4 and 5 and the
		// other prefabs below follow the same pattern.
		if (GlitterPrefab0 == null) {
			LoadGlitterPrefab0 ();
		}
		return GlitterPrefab0; 
	}
	public GameObject GetGlitterPrefab1(){
		if (GlitterPrefab1 == null) { 
			LoadGlitterPrefab1 (); 
		}
		return GlitterPrefab1; 
	}
	public GameObject GetGlitterPrefab3(){
		if (GlitterPrefab3 == null) {
			LoadGlitterPrefab3 (); 
		}
		return GlitterPrefab3; 
	}
	public GameObject GetGlitterPrefab4(){
		if (GlitterPrefab4 == null) {
			LoadGlitterPrefab4 (); 
		}
		return GlitterPrefab4; 
	}
	public GameObject GetGlitterPrefab5(){
		if (GlitterPrefab5 == null) {
			LoadGlitterPrefab5 (); 
		}
		return GlitterPrefab5; 
	}   

	public GameObject GetFlagmentsPrefab(){
		if (FlagmentsPrefab == null) {
			LoadFlagmentsPrefab (); 
		}
		return FlagmentsPrefab; 
	}  
	 



	GameObject TeddyPrefab;
	void LoadTeddyPrefab(){
		TeddyPrefab = Resources.Load ("Prefabs/TeddyBear") as GameObject;
	}
	public GameObject GetTeddyPrefab(){
		if (TeddyPrefab == null) {
			LoadTeddyPrefab (); 
		}
		return TeddyPrefab; 
	}  


	GameObject ShieldPrefab;
	void LoadShieldPrefab(){
		ShieldPrefab = Resources.Load ("Prefabs/shield") as GameObject;
	}
	public GameObject GetShieldPrefab(){
		if (ShieldPrefab == null) {
			LoadShieldPrefab (); 
		}
		return ShieldPrefab; 
	}  
}
