using UnityEngine;

/// <summary>
/// Effect component that does nothing yet; both hooks are empty.
/// </summary>
public class MagicEffectControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
