/*
 * A collectible that turns through BaseRoateObject. When OnPick is called, it spawns the glitter
 * effect chosen by its Type string at its own position, removes that effect after
 * glitterDuringTime seconds and destroys itself.
 */
using UnityEngine;

public class EarnObjectControl : BaseRoateObject {

    public string Type;
    PhotonView pView;
    public int ID;
    float glitterDuringTime =1f;
    public int earnValue = 1;



    public override void Start ()
    {
        base.Start ();
        pView = GetComponent<PhotonView> ();


    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "player") {

        }
    }

    public void OnPick()
    {

        GameObject glitter = (GameObject)Instantiate(Singleton<AnimResourcesManager>.GetInstance.GetGlitterPrefab (Type), transform.position, Quaternion.identity);

        Destroy (glitter, glitterDuringTime);

        Destroy (this.gameObject );

    }



    public void OnPhotonInstantiate( PhotonMessageInfo info)
    {


    }

    public virtual void PlaySound(float vol, bool isMine){

    }



}
