using UnityEngine;

/// <summary>
/// Enemy variant with its own scale, walk animation, turning and search timings. It also counts the
/// local player's kills and gives its debris effect its own colours.
/// </summary>
public class Dinosaur : EnemyControl {

	float animationSpeed =  0.5f;
	public override void Init() { 
		base.Init (); 
		Type = "Dinosaur";
		transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		WalkAnimName = "Walk"; 
		// The walk animation plays at half the move speed, so a moveSpeed of 4 gives an animator
		// speed of 2.
		anim.speed = moveSpeed * animationSpeed; 
		ratationSpeed = 2;
		searchingTime = 3.0f;
		reSearchingTime = 0.5f;
	}
	public override void DestroyObj (bool isMine, float vol) { 
		if (isMine) {
			// The kill is credited only when isMine is true, before the base destruction runs.
			PlayerData.instance.KillDino += 1;
		}
		base.DestroyObj (isMine, vol);
	} 
	public override void PlayFlagments(){
		GameObject flagments = Instantiate (Singleton<AnimResourcesManager>.GetInstance.GetFlagmentsPrefab (), this.transform.position, Quaternion.identity) as GameObject;
		// The Flagments prefab must have children named "item1" and "item2" with particle
		// renderers. They get a dark brown and an off-white tint, and the effect is destroyed
		// after 5 s.
		flagments.transform.FindChild("item1").transform.GetComponent<ParticleSystemRenderer>().material.color = new Color32(59,34,36,255);
		flagments.transform.FindChild("item2").transform.GetComponent<ParticleSystemRenderer>().material.color = new Color32(235,237,230,255);
		Destroy (flagments, 5.0f);
	}

}
