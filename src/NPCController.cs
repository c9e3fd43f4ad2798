/*
 * Moves a character along a tile path on the current BlockMap. SetTargetPath turns world positions
 * into grid coordinates, asks the tile mapper for a path, and turns each step back into a world
 * point offset by the map's horizontal position. Each frame UpdateMove steps toward the current
 * waypoint, turns toward it, and moves to the next one within 0.05 units, calling the overridable
 * OnFinishFindPath at the last. isFindPath, set by callers, switches between walk and idle
 * animation.
 */
using UnityEngine;

public class NPCController : MonoBehaviour
{
    [SerializeField]
    public bool isFindPath = false;
    private BlockMap map;
    private Vector3 mapPosition;
    private Transform npcTr;
    public Vector3 [] targetPositionArray;
    public Vector3 targetPosition;
    private int PositionIndex;
    [SerializeField]
    public float moveSpeed = 1f;
    public float ratationSpeed = 5f;
    float checkTargetDistance = 0.05f;
    public Animator anim;

    public string IdleAnimName;
    public string WalkAnimName;
    public string RunAnimName;

    public string Type;
    public int AniState=0;
    void Awake()
    {
        npcTr = GetComponent<Transform>();
        map = GameData.instance.GetMap();
        // Height is dropped, so only the map's X and Z offset is added to path points.
        mapPosition = new Vector3(map.transform.position.x, 0, map.transform.position.z);
        anim = GetComponent<Animator>();
    }

    void Start()
    {
        Init();
    }

    public virtual void Init()
    {
        PositionIndex = 0;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        UpdateMove();
    }

    public void UpdateMove()
    {
        if (isFindPath)
        {
            // SetTargetPath returns false when no path exists. isFindPath should be set only after
            // a true result, because an empty array cannot be indexed here.
            targetPosition = targetPositionArray[PositionIndex];

            npcTr.position = Vector3.MoveTowards(npcTr.position, targetPosition, Time.deltaTime * moveSpeed);

            Quaternion targetRotation = Quaternion.LookRotation(targetPosition - npcTr.position);

            // Lerp with deltaTime times ratationSpeed gives an eased turn, not one of fixed
            // length.
            npcTr.rotation = Quaternion.Lerp(npcTr.rotation, targetRotation, Time.deltaTime * ratationSpeed);

            if (Vector3.Distance(npcTr.position, targetPosition) <= checkTargetDistance)
            {
                // At the final waypoint the index stays put. OnFinishFindPath then runs every
                // frame while in range until isFindPath is cleared.
                if (PositionIndex < targetPositionArray.Length - 1)
                {
                    PositionIndex++;
                }
                else
                {
                    OnFinishFindPath();
                }
            }

            anim.Play(WalkAnimName);
            AniState = 1;
            
        }
        else
        {
            anim.Play(IdleAnimName);
            AniState = 0;
            
        }
       

    }

    public bool SetTargetPath(Vector3 pos)
    {

        bool pathFound = true;

        Vector3 startPos = DopplerInteractive.TidyTileMapper.Utilities.BlockUtilities.GetMathematicalCoordinates(map, npcTr.position);
        Vector3 goalPos = DopplerInteractive.TidyTileMapper.Utilities.BlockUtilities.GetMathematicalCoordinates(map, pos);

        System.Collections.Generic.List<Vector3> path = DopplerInteractive.TidyTileMapper.Utilities.BlockUtilities.GetPath(map, (int)startPos.x, (int)startPos.y, (int)goalPos.x, (int)goalPos.y, 0, false);
        if (path.Count == 0)
        {
            pathFound = false;
        }
        targetPositionArray = new Vector3[path.Count];

        for (int i = 0; i < targetPositionArray.Length; i++)
        {
            // Grid cells are turned back into world points and shifted by the map's horizontal
            // position.
            targetPositionArray[i] = DopplerInteractive.TidyTileMapper.Utilities.BlockUtilities.GetMathematicalPosition(map, (int)path[i].x, (int)path[i].y, 0) + mapPosition;

        }

        // A new path always starts from its first waypoint.
        PositionIndex = 0;

        return pathFound;

    }
    public virtual void OnFinishFindPath()
    {

    }

}
