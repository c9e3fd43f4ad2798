/*
 * An EnemyControl variant with its own scale, speed and search timings. It counts the local
 * player's kills and plays a break-apart effect tinted in two colours.
 */
using UnityEngine;

public class Ghost : EnemyControl {

    float animationSpeed = 3f;



	/// <summary>
	/// base.Init runs first and already requests the first path, so if that first search fails, the
	/// retry waits for the reSearchingTime value set before this override assigns 0.5.
	/// </summary>
	public override void Init () {
        base.Init();

        Type = "Ghost";

        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        WalkAnimName = "Walk";
        moveSpeed = 0.5f;
        // The animation plays at 0.5 * 3 = 1.5 times normal speed, tied to movement speed.
        anim.speed = moveSpeed * animationSpeed;
        ratationSpeed = 2f;
        searchingTime = 1f;
        reSearchingTime = 0.5f;



    }

    public override void DestroyObj(bool isMine, float vol)
    {

        // Only the owner's own kill raises the counter.
        if (isMine) {

            PlayerData.instance.KillZombie++;

        }
        base.DestroyObj (isMine, vol);

    }

    public override void  PlayFlagments ()
    {
		
        // The fragments prefab must have children named item1 and item2 with particle components;
        // FindChild returns null otherwise and the lines below throw. Reading renderer.material
        // gives each spawned effect its own material copy, so the tint does not change the shared
        // asset.
        GameObject flagments = (GameObject)Instantiate(Singleton<AnimResourcesManager>.GetInstance.GetFlagmentsPrefab(), transform.position, Quaternion.identity);



        ParticleSystemRenderer rend = flagments.transform.FindChild ("item1").transform.GetComponent<ParticleSystemRenderer> ();
        rend.material.color = new Color32 (0,175,175,255);
        ParticleSystem ps =flagments.transform.FindChild ("item1").transform.GetComponent<ParticleSystem> ();
        ps.startSize = 0.1f;

        ParticleSystemRenderer rend1 = flagments.transform.FindChild ("item2").transform.GetComponent<ParticleSystemRenderer> ();
        rend1.material.color = new Color32 (70,58,165,255);
        ParticleSystem ps1 =flagments.transform.FindChild ("item2").transform.GetComponent<ParticleSystem> ();
        ps1.startSize = 0.1f;
        // The whole effect is removed after 5 seconds.
        Destroy (flagments, 5f);
    }

}
