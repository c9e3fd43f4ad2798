/*
 * An enemy that wanders between random open maze cells. Init loads the open-cell world positions
 * from GameData, so SetEmptyBlocksPosition must have run first, and then requests a first path.
 * Each finished path schedules another search through the SearchingPath coroutine after
 * searchingTime, and each failed search retries after reSearchingTime. In multiplayer only the
 * owner runs the base update, and only the master client marks a path as found.
 */
using UnityEngine;
using System.Collections;

public class EnemyControl : NPCController {


    public float searchingTime;
    public float reSearchingTime;
  

    public Vector3[] EmptyBlocksPositions;
    public PhotonView pView;


	public override void Init(){
		base.Init();
        Type = "Enemy";

        pView = GetComponent<PhotonView> ();



       EmptyBlocksPositions = GameData.instance.GetEmptyBlocksPosition ();

        SetRandomPath ();


	}

     IEnumerator SearchingPath(float wTime){


        yield return new WaitForSeconds (wTime);

        SetRandomPath ();

    }


    public override void Update ()
    {

      


        if (StateManager.instance.ViewState == ViewState.MultiGame && !pView.isMine) {

            return;
        }


    
        base.Update ();
    }

	public void SetRandomPath(){
        // The positions array must not be empty; with int arguments the upper bound is excluded,
        // so every drawn index is valid.
        int useIndex = Random.Range (0, EmptyBlocksPositions.Length);

        Vector3 Target = EmptyBlocksPositions [useIndex];


        bool result = SetTargetPath (Target);


        if (!result) { // fail find path

            StartCoroutine ("SearchingPath", reSearchingTime);

            return;
        }

        if(StateManager.instance.ViewState == ViewState.SingleGame){

            isFindPath = true;
        }else{

            if (PhotonNetwork.isMasterClient) {

                isFindPath = true;

            } 

        }


      
	}

	public override void OnFinishFindPath(){

		isFindPath = false;
		StartCoroutine("SearchingPath",searchingTime);
		
	}

    public virtual void DestroyObj(bool isMine, float vol){


        SoundManager.instance.BlockCrashSoundPlay (vol, isMine);
        PlayFlagments ();

        // In multiplayer the object is not destroyed here; OnDestroyObj removes it through Photon
        // on the master client.
        if (StateManager.instance.ViewState == ViewState.SingleGame) {
            Destroy (gameObject);

        } 
    }

    [RPC]
    public void OnDestroyObj(){

        if (PhotonNetwork.isMasterClient) {
            PhotonNetwork.Destroy (pView);
        }

    }


    public void SetEnable(bool value){

        GetComponent<CapsuleCollider> ().enabled = value;

    }


    public virtual void  PlayFlagments (){


    }


}
