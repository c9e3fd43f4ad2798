/*
 * Runs a Photon multiplayer match for two players. On joining a room, the master client shows the
 * ready popup and creates enemies, while any other client rebuilds the map from the room's custom
 * properties; then each client spawns its own networked character. A ready handshake follows:
 * JoinReady, JoinReadyOk, OnJoinReady, then OnReadyOk. After it, the master runs a countdown, and
 * OnReadyCount delivers each tick to every client until the game starts. The remaining RPC
 * handlers turn view IDs back into objects and pass in-game events to Main or the character's
 * controller: maze finish, pickups, enemy kills, attacks, revival, respawn and skills.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class MultiConnector : MonoBehaviour
{
    private const string CharacterPath = "Prefabs/character/";
    private Main main;
    public GameObject cameraObject;
    private BlockMap map;
    /// <summary>
    /// Set in Start and used by every RPC call in this class, including the static TagPlayer, so
    /// Start must run before any of them.
    /// </summary>
    public static PhotonView ScenePhotonView; // 동일한 씬에 있는 PhotonView (scenePhotonView)

    /// <summary>
    /// Holds the tagged player's ID. A client alone in the room sets it to its own ID, and the
    /// TaggedPlayer RPC overwrites it on all clients.
    /// </summary>
    public static int playerWhoIsIt = 0;

    int ReadyTime = 0;
    /// <summary>
    /// OnReadyOk sets this countdown value to 6, and OnReadyGame lowers it before each broadcast.
    /// </summary>
    int ReadyCount = 0;
    float ReadyWaitTime = 0.5f;

    void Start()
    {
        main = GameObject.Find("GameMain").GetComponent<Main>();

        ScenePhotonView = GetComponent<PhotonView>();


    }

    void OnJoinedRoom()
    {
        Room room = PhotonNetwork.room;

        if (PhotonNetwork.inRoom)
        {
            // The master client only shows the ready popup and creates enemies. Every other client
            // rebuilds the shared map from the room's custom properties instead.
            if (PhotonNetwork.isMasterClient)
            {
                PopupManager.instance.State = PopupState.GameReady;
                main.CreateEnemyObject(PlayMode.Multi);
            }

            else
            {
                // Each property is unboxed directly, so a missing key or a value of another type
                // throws here. The room must have been created with all of these keys.
                int MapIndex = (int)room.customProperties["MapIndex"];
                string MapName = (string)room.customProperties["MapName"];
                Vector3 TileSize = (Vector3)room.customProperties["TileSize"];
                int Width = (int)room.customProperties["Width"];
                int Height = (int)room.customProperties["Height"];
                int StartIdx = (int)room.customProperties["StartIdx"];
                int FinishIdx = (int)room.customProperties["FinishIdx"];
                // The growth axis and maze type are read as ints and then cast to their enums.
                BlockMap.GrowthAxis GrowthAxis = (BlockMap.GrowthAxis)(int)room.customProperties["GrowthAxis"];
                DopplerInteractive.TidyTileMapper.LevelGeneration.MazeGenerator.MazeType MazeType = (DopplerInteractive.TidyTileMapper.LevelGeneration.MazeGenerator.MazeType)(int)room.customProperties["MazeType"];
                int BackGroundType = (int)room.customProperties["BackGroundType"];
                int WeatherType = (int)room.customProperties["WeatherType"];
                int[] DinoIndexs = (int[])room.customProperties["DinosaurTypes"];
                bool[] MazeData = (bool[])room.customProperties["MazeData"];
                int cols = (int)room.customProperties["MazeX"];
                int rows = (int)room.customProperties["MazeY"];
                // MazeData is a flat bool array that is turned into a two-dimensional grid, using
                // MazeX as columns and MazeY as rows.
                bool[,] data = DynamicMapController.TotwoDimension(MazeData, cols, rows);
                Vector3[] EmptyBlocks = (Vector3[])room.customProperties["EmptyBlocks"];
                // Empty block positions and material types go into GameData before SetGameData and
                // CreateMap run below.
                GameData.instance.SetEmptyBlocksPosition(EmptyBlocks);
                int[] MatTypes = (int[])room.customProperties["MatTypes"];
                GameData.instance.SetMatTypes(MatTypes);
                GameData.instance.SetGameData(MapName, TileSize, Width, Height, StartIdx, FinishIdx, GrowthAxis, MazeType, data, BackGroundType, MazeData, cols, rows, WeatherType);
                PlayerData.instance.MultiType = 1;
                main.CreateMap(PlayMode.Multi);
                main.SetEarnObject(PlayMode.Multi);
                main.SetWeather(WeatherType);

            }
        }

        // A client alone in the room tags itself. Otherwise playerWhoIsIt comes from the master's
        // TaggedPlayer broadcast.
        if (PhotonNetwork.playerList.Length == 1)
        {
            MultiConnector.playerWhoIsIt = PhotonNetwork.player.ID;
        }

        // Runs for the master and for joiners alike after the map branch. GameObject.Find in
        // CreatePlayerObject needs the pyramid markers to exist by this point.
        CreatePlayerObject();
        main.SetTitleBoardActive(false);

        DynamicMapController.SetEntryBox(main.GameSceneObjects);

        PlayerData.instance.init();

    }

    /// <summary>
    /// 캐릭터에 이름과 프로필을 할당한다.
    /// </summary>
    void CreatePlayerObject()
    {
        Vector3 SpawnPoint = new Vector3(0, 0, 0);
        Quaternion SpawnDir = Quaternion.identity;

        // The master spawns above pyramid0 facing -90 degrees of yaw, and others spawn above
        // pyramid1 facing +90 degrees, both at height 10. A missing marker makes obj null and
        // throws.
        if (PhotonNetwork.isMasterClient)
        {
            GameObject obj = GameObject.Find("pyramid0");
            SpawnPoint = new Vector3(obj.transform.position.x, 10, obj.transform.position.z);
            SpawnDir = Quaternion.Euler(0, -90, 0);
        }
        else
        {
            GameObject obj = GameObject.Find("pyramid1");
            SpawnPoint = new Vector3(obj.transform.position.x, 10, obj.transform.position.z);
            SpawnDir = Quaternion.Euler(0, 90, 0);
        }

        // Skin index, profile name, profile image as PNG bytes and country code are published as
        // player custom properties, so other clients can read them.
        ExitGames.Client.Photon.Hashtable playerCustomValue = new ExitGames.Client.Photon.Hashtable();

        playerCustomValue.Add("skinIndex", PlayerData.instance.PlayerSkinIndex);
        playerCustomValue.Add("myProfileName", PlayerData.instance.MyProfileName);
        playerCustomValue.Add("myTexture", PlayerData.instance.MyProfileImg.EncodeToPNG());
        playerCustomValue.Add("myCountryCode", PlayerData.instance.MyCountryCode);

        PhotonNetwork.player.SetCustomProperties(playerCustomValue);

        // The skin index travels as instantiation data. Scale, position and rotation are then set
        // again locally on the returned object.
        GameObject player = PhotonNetwork.Instantiate(CharacterPath + "MazeCraft_Body", SpawnPoint, SpawnDir, 0, new object[] { PlayerData.instance.PlayerSkinIndex });

        player.transform.localScale = GameVar.ThirdPersonCharacterScale;
        player.transform.position = SpawnPoint;
        player.transform.rotation = SpawnDir;

        // Only the character this client instantiates is made controllable here. Copies that
        // Photon creates for other players do not pass through this line.
        player.GetComponent<UnityStandardAssets.Characters.FirstPerson.JfirstPersonController>().isControllable = true;
        main.SetCameraObject(player);

    }
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {

    }

    //-----------------------------------------이전준비---------------------------------
    public void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        // The master tags the newcomer and closes the room, so no further players can join the
        // match.
        if (PhotonNetwork.isMasterClient)
        {
            TagPlayer(player.ID);
            PhotonNetwork.room.open=false;

        }
    }
    public static void TagPlayer(int playerID)
    {
        // PhotonTargets.All includes the sender, so the master also runs TaggedPlayer.
        ScenePhotonView.RPC("TaggedPlayer", PhotonTargets.All, playerID);
    }
    [RPC]
    public void TaggedPlayer(int playerID)
    {
        playerWhoIsIt = playerID;

        if (PhotonNetwork.room.playerCount > 1)
        {
            if (!PhotonNetwork.isMasterClient)
            {

            }
        }
    }

    /// <summary>
    /// Announces readiness to the other client. A non-master client also starts polling after 1
    /// second for the other side's readiness.
    /// </summary>
    public void JoinReady()
    {
        ScenePhotonView.RPC("JoinReadyOk", PhotonTargets.Others, PhotonNetwork.player.ID);

        if (PhotonNetwork.room.playerCount > 1)
        {
            if (!PhotonNetwork.isMasterClient)
            {
                StartCoroutine("OnJoinReady", 1);
            }
        }
    }

    [RPC]
    public void JoinReadyOk(int playerID)
    {
        StateManager.instance.IsReadyOther = true;
    }


    /// <summary>
    /// Only a non-master client acts here. Once it has received JoinReadyOk, which sets
    /// IsReadyOther, it tells every client to run OnReadyOk; until then it checks again every 0.5
    /// seconds. The start is therefore decided by the guest once both sides are ready.
    /// </summary>
    IEnumerator OnJoinReady(float wtime)
    {
        yield return new WaitForSeconds(wtime);

        if (!PhotonNetwork.isMasterClient)
        {
            if (StateManager.instance.IsReadyOther)
            {
                ScenePhotonView.RPC("OnReadyOk", PhotonTargets.All);
            }
            else
            {
                StartCoroutine("OnJoinReady", 0.5f);
            }
        }
    }

    [RPC]
    public void OnReadyOk()
    {
        // Runs on every client. Only the master starts the countdown coroutine, so there is a
        // single source of ticks.
        StateManager.instance.ViewState = ViewState.MultiGame;
        StateManager.instance.IsReadyMine = false;
        PopupManager.instance.State = PopupState.GameStart;
        PopupManager.instance.IsActive = true;
        main.ReadyGame();
        // From 6 the master broadcasts 5, 4, 3, 2, 1, 0, then -1. After sending -1 the check -1 >=
        // 0 fails and the loop ends.
        ReadyCount = 6;
        if (PhotonNetwork.isMasterClient)
        {
            StartCoroutine("OnReadyGame", 1f);
        }

    }

    IEnumerator OnReadyWait(float wtime)
    {
        yield return new WaitForSeconds(wtime);
        OnReadyOk();
        
    }

    IEnumerator OnReadyGame(float wtime)
    {
        // The value is lowered before it is sent, so the first tick carries 5, not 6.
        ReadyCount--;
        ScenePhotonView.RPC("OnReadyCount", PhotonTargets.All, ReadyCount);
        yield return new WaitForSeconds(wtime);
        // Scheduling stops after the -1 tick, or as soon as this client is no longer master.
        if(ReadyCount >= 0 && PhotonNetwork.isMasterClient)
        {
            StartCoroutine("OnReadyGame", 1f);
        }

    }

    [RPC]
    public void OnReadyCount(int count)
    {
        main.ReadyTime = count;
        // Ticks 5 and 4 only update ReadyTime. Ticks 3 down to 0 play the ready animation, and -1
        // starts the game.
        if (count <= 3)
        {
            if (count == -1)
            {
                main.StartGame();
            }
            else
            {
                main.OnReadyAnim(count);
            }
        }
    }


    //------------------------------------------------------------------------------------



    public void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        // If the departing player held the tag, the master tags itself. Every client then calls
        // DisconnectPlayer whatever the tag.
        if (PhotonNetwork.isMasterClient)
        {
            if (player.ID == playerWhoIsIt)
            {
                TagPlayer(PhotonNetwork.player.ID);
            }
        }
        
        main.DisconnectPlayer();

    }
    public void OnMasterClientSwitched()
    {

    }

    public void OnFinishMaze(int playerID)
    {
        // OnFisnishedMaze clears IsPlaying, so a client that has already received a finish sends
        // no further reports.
        if (GameData.instance.IsPlaying)
        {
            ScenePhotonView.RPC("OnFisnishedMaze", PhotonTargets.All, playerID);
        }
    }

    [RPC]
    public void OnFisnishedMaze(int playerID)
    {
        GameData.instance.IsPlaying = false;

        // The reported player wins, and every other client records a loss.
        if (playerID == PhotonNetwork.player.ID)
        {
            GameData.instance.IsWin = true;
            
        }
        else
        {
            GameData.instance.IsWin = false;
        }
        main.GameOver();

    }

    [RPC]
    public void OnPickedObject(int playerID, int ID)
    {
        // ElementAtOrDefault gives null for an out-of-range index instead of throwing. The null
        // checks also skip entries whose Unity object has been destroyed.
        EarnObjectControl EarnObject = main.EarnObjectControls.ElementAtOrDefault(ID);
        if (EarnObject != null && EarnObject.gameObject != null)
        {
            try
            {
                float volume = main.GetMulti3DSoundVolume();
                EarnObject.PlaySound(volume, false);
                EarnObject.OnPick();
            }
            catch (UnityException) { }
        }
    }

    [RPC]
    public void OnDestroyedEnemy(bool isPower)
    {
        // Received only by non-master clients, sent from the master's branch below, and clears the
        // power flag when the kill used it.
        if (isPower)
        {
            PlayerData.instance.IsPower = false;
        }
        
    }

    [RPC]
    public void OnDestroyEnemy(int playerID, int viewID, bool isPower)
    {
        // The view may already be gone after a network destroy, and the handler then does nothing.
        PhotonView view = PhotonView.Find(viewID);
        if (view == null)
        {
            return;
        }

        GameObject enemy = view.gameObject;
        EnemyControl EnemyCtrl = enemy.GetComponent<EnemyControl>();
        if (EnemyCtrl == null)
        {
            return;
        }

        // The killer's own client plays the destroy at fixed volume 1 and drops its own shield.
        // Every other client uses the multiplayer 3D volume and removes the other character's
        // shield.
        if (PhotonNetwork.player.ID == playerID)
        {
            EnemyCtrl.DestroyObj(true, 1f);
            if (isPower)
            {               
                Destroy(main.player.FindChild("shield").gameObject);
                PlayerData.instance.IsPower = false;
               
            }
            // In both branches only the master calls PhotonNetwork.Destroy, so the enemy is
            // removed once across the network.
            if(PhotonNetwork.isMasterClient)
            {
                PhotonNetwork.Destroy(view);
            }
            
        }
        else
        {
            float volume = main.GetMulti3DSoundVolume();
            EnemyCtrl.DestroyObj(false, volume);

            if (isPower)
            {
                Destroy(main.other.FindChild("shield").gameObject);
            }
            if (PhotonNetwork.isMasterClient)
            {
                PhotonNetwork.Destroy(view);
                // In this branch the killer is not the master, so the master tells the other
                // clients to clear IsPower through OnDestroyedEnemy.
                ScenePhotonView.RPC("OnDestroyedEnemy", PhotonTargets.Others, isPower);
            }
        }


    }

    [RPC]
    public void OnAttackedCharacter(int playerID, int viewID)
    {
        PhotonView view = PhotonView.Find(viewID);
        if (view == null)
        {
            return;
        }
        GameObject character = view.gameObject;

        jPlayerControl jPlayerCtrl = character.GetComponent<jPlayerControl>();
        if (jPlayerCtrl == null)
        {
            return;
        }
        // view.isMine tells the handler whether the attacked character belongs to this client.
        // Stale view IDs and objects without jPlayerControl are ignored.
        jPlayerCtrl.OnAttackedMe(main, view.isMine);
    }

    [RPC]
    public void OnRevivalPlayer(int playerID, int viewID)
    {
        PhotonView view = PhotonView.Find(viewID);
        if (view == null)
        {
            return;
        }
        GameObject character = view.gameObject;

        jPlayerControl jPlayerCtrl = character.GetComponent<jPlayerControl>();
        if (jPlayerCtrl == null)
        {
            return;
        }
        // Same lookup as the attack handler: the revived character's controller and ownership flag
        // are passed to Main.
        main.RevivalPlayer(jPlayerCtrl, view.isMine);
    }

    [RPC]
    public void OnReSpawnPlayer(int playerID, int viewID)
    {
        PhotonView view = PhotonView.Find(viewID);
        if (view == null)
        {
            return;
        }
        GameObject character = view.gameObject;

        jPlayerControl jPlayerCtrl = character.GetComponent<jPlayerControl>();
        if (jPlayerCtrl == null)
        {
            return;
        }
        // Same lookup again, this time passing the respawned character to Main.ReSpawnPlayer.
        main.ReSpawnPlayer(jPlayerCtrl, view.isMine);
    }

    [RPC]
    public void OnUseSkill(string type, float skillDuringTime, int viewID, Vector3[] targetPathArray)
    {
        PhotonView view = PhotonView.Find(viewID);
        if (view == null)
        {
            return;
        }
        GameObject obj = view.gameObject;

        jPlayerControl jPlayerCtrl = obj.GetComponent<jPlayerControl>();
        if (jPlayerCtrl == null)
        {
            return;
        }
        // Passes the skill type, duration and path points to the character's controller, together
        // with its ownership flag.
        jPlayerCtrl.OnUseSkill(type, skillDuringTime, main, targetPathArray, view.isMine);
    }
}
