/*
 * Trigger-box logic for the maze start and finish boxes, picked by the name of the object this
 * component sits on. On each trigger exit it compares the absolute x of the box with that of the
 * object leaving it to tell which side it left toward. It then calls Main, which it finds on
 * "GameMain" in Start, or sets the maze entry flags in GameData.
 */
using UnityEngine;

public class StartController : MonoBehaviour {

    public Main main;
    string Time;

	// Use this for initialization
	void Start () {
        main = GameObject.Find("GameMain").GetComponent<Main>();
	}
	
	void OnTriggerEnter(Collider other)
    {
    }

    void OnTriggerExit(Collider other)
    {
        // Player leaving the finish box counts only after entering the maze. For example, with the
        // box at x = -10, leaving at x = -11 gives 11 > 10 and calls OnExitFinish, while leaving
        // at x = -9 does nothing.
        if (name == "FinishBox" && other.name == "player")
        {
            if (GameData.instance.IsPlayerEnterMaze)
            {
                float fTriggerBox = Mathf.Abs(transform.position.x);
                float fColliderObject = Mathf.Abs(other.GetComponent<Transform>().position.x);

                if (fColliderObject > fTriggerBox)
                    main.OnExitFinish();
            }
        }
        else if (name == "StartBox" && other.name == "player")
        {
            float fTriggerBox = Mathf.Abs(transform.position.x);
            float fColliderObject = Mathf.Abs(other.GetComponent<Transform>().position.x);

            // Leaving the start box on the smaller-|x| side starts the run; leaving on the other
            // side clears IsPlayerEnterMaze.
            if (fColliderObject < fTriggerBox)
                main.OnEnterStart();
            else
                GameData.instance.IsPlayerEnterMaze = false;
        }
        else if (name == "FinishBox" && other.name == "other")
        {
            float fTriggerBox = Mathf.Abs(transform.position.x);
            float fColliderObject = Mathf.Abs(other.GetComponent<Transform>().position.x);

            // For the other character the finish box only sets IsOtherEnterMaze: true when it
            // exits on the smaller-|x| side, false otherwise.
            if (fColliderObject < fTriggerBox)
                GameData.instance.IsOtherEnterMaze = true;
            else
                GameData.instance.IsOtherEnterMaze = false;
        }
    }
}
