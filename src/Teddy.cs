/*
 * NPC that sets itself up as a half-size "Teddy" and acts as a hint guide by filling its target
 * path for the movement code it inherits.
 */
using UnityEngine;

public class Teddy : NPCController
{
    Vector3 scale = new Vector3(0.5f, 0.5f, 0.5f);
    float animationSpeed = 2f;

    public override void Init()
    {
        base.Init();

        Type = "Teddy";
        WalkAnimName = "Walk";
        IdleAnimName = "idle_1";
        moveSpeed = 2f;
        transform.localScale = scale;
        // Animation speed follows walking speed: 2 × 2 gives 4.
        anim.speed = (moveSpeed * animationSpeed);
        
    }

    public Vector3[] PlayHint()
    {
        // Inside the maze the path is searched toward the finish, and isFindPath is set only if
        // SetTargetPath succeeds. Outside it, the map path from GameData is taken as is. The array
        // is returned so it can be handed to the other overload.
        if (GameData.instance.IsPlayerEnterMaze)
        {
            if (SetTargetPath(GameData.instance.GetFinishPosition()))
                isFindPath = true;
        }
        else
        {
            targetPositionArray = GameData.instance.GetMapPathPosition();

            isFindPath = true;
        }
        
         return targetPositionArray;
    }

    /// <summary>
    /// Takes a ready-made path instead of computing one.
    /// </summary>
    public void PlayHint(Vector3[] targetPathArray)
    {
        targetPositionArray = targetPathArray;
        isFindPath = true;
    }   

    public override void OnFinishFindPath()
    {     
    }
}
