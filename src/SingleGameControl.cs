/*
 * Sets up and starts a single-player round. Init builds the map, player, entry box, enemies and
 * earn objects through Main, then resets PlayerData's round state. OnReadyOk then runs a
 * one-second countdown that ends in main.StartGame. Start must have found Main before Init is
 * called, and OnFinishMaze ends the round.
 */
using UnityEngine;
using System.Collections;

public class SingleGameControl : MonoBehaviour
{
    private const string CharacterPath = "Prefabs/character/";

    private Main main;
    private GameObject prefab;

    // 시작 전 준비 시간
	private int ReadyCount;
    
    private jPlayerControl jpc;


    void Start()
    {
        main = GameObject.Find("GameMain").GetComponent<Main>();
    }


    public void Init()
    {
        // The body prefab is loaded from Resources once and reused by later rounds.
        if (prefab == null)
        {
            LoadCharacterPrefab();
        }

        // The map is built first because CreatePlayerObject needs objects named pyramid0 and
        // pyramid1 to exist. PlayerData.init runs after the player is built and does not reset the
        // skin or name the player used.
        main.CreateMap(PlayMode.Single);
        CreatePlayerObject();
        DynamicMapController.SetEntryBox(main.GameSceneObjects);
		main.CreateEnemyObject (PlayMode.Single);
        main.SetEarnObject(PlayMode.Single);
        PlayerData.instance.init();

        OnReadyOk();        
    }

    void LoadCharacterPrefab()
    {
        prefab = Resources.Load(CharacterPath + "MazeCraft_Body") as GameObject;
    }

    void CreatePlayerObject()
    {
        // Single Game 플레이하는 플레이어 오브젝트를 생성한다.
        Vector3 myStartPosition = new Vector3(0, 0, 0);
        Quaternion myStartRotaion = Quaternion.identity;
        GameObject startPyramid = GameObject.Find("pyramid0");
        GameObject ceremonyPyramid = GameObject.Find("pyramid1");
        // The player starts 10 units up over pyramid0's x and z, facing -90° about y. The ceremony
        // camera is placed 6 units up over pyramid1.
        myStartPosition = new Vector3(startPyramid.transform.position.x, 10, startPyramid.transform.position.z);
        myStartRotaion = Quaternion.Euler(0, -90, 0);
        GameData.instance.SingleCeremonyCameraPosition = new Vector3(ceremonyPyramid.transform.position.x, 6, ceremonyPyramid.transform.position.z);
        
        Texture2D img = PlayerData.instance.MyProfileImg;

        GameObject player = Instantiate(prefab, myStartPosition, myStartRotaion) as GameObject;
        main.setTexture(player, CharacterSkinSets.GetCharacterSkin(PlayerData.instance.PlayerSkinIndex));

        player.name = "player";
        main.player = player.GetComponent<Transform>();
        player.transform.position = myStartPosition;
        player.transform.rotation = myStartRotaion;
        player.transform.localScale = GameVar.ThirdPersonCharacterScale;
        // The local body takes input, and its network sync component is disabled for single play.
        player.GetComponent<jPlayerControl>().isControllable = true;
        player.GetComponent<NetworkCharacterControl>().enabled = false;

        main.SetCameraObject(player);
        player.transform.SetParent(main.GameSceneObjects.transform);

        GameObject nameObject = Resources.Load<GameObject>(CharacterPath + "nameText");
        GameObject newName = Instantiate(nameObject, Vector3.zero, Quaternion.identity) as GameObject;
        newName.transform.SetParent(player.transform);
        // The name label is parented to the player and sits 2.5 units above its origin.
        newName.transform.localPosition = new Vector3(0, 2.5f, 0);
        newName.transform.localRotation = Quaternion.identity;
        newName.GetComponent<TextMesh>().text = PlayerData.instance.MyProfileName;
        newName.GetComponent<NameText>().SetImage(PlayerData.instance.MyCountryImg);
    }

    public void OnReadyOk()
    {
        StateManager.instance.ViewState = ViewState.SingleGame;
        StateManager.instance.IsReadyMine = false;
        PopupManager.instance.State = PopupState.GameStart;
        PopupManager.instance.IsActive = true;
        // The count starts at 6 because OnReadyGame decrements before reporting. Ticks then run 5,
        // 4, 3, 2, 1, 0, -1, one second apart: OnReadyAnim plays for 3 down to 0, and StartGame
        // fires at -1, about six seconds after this call.
        ReadyCount = 6;
        // 시작할 시간을 화면에 표시하고 음악 연주 시간을 시작 시간에 맞게 조절한다.
        main.ReadyGame();
        StartCoroutine("OnReadyGame", 1.0f);
    }

    // 시작전 준비 시간이 흘러간다.
    private IEnumerator OnReadyGame(float wtime)
    {
        ReadyCount -= 1;
        OnReadyCount(ReadyCount);

        yield return new WaitForSeconds(wtime);

        // Each pass starts a fresh coroutine instead of looping, and the chain stops after the -1
        // tick.
        if (ReadyCount >= 0)
        {
            StartCoroutine("OnReadyGame", 1.0f);
        }
    }

    private void OnReadyCount(int count)
    {

        main.ReadyTime = count;

        if (count <= 3)
        {
            if (count == -1)
            {
                // 게임 시작~!
                main.StartGame();
            }
            else
            {
                main.OnReadyAnim(count);
            }
        }
        
    }

    // 플레이어가 미로의 끝에 도달했을때 실행된다.
    public void OnFinishMaze(Transform player)
    {
		// Marks the ceremony on the player's jPlayerControl before Main ends the game.
		player.gameObject.GetComponent<jPlayerControl>().isCeremony = true;
		main.GameOver();
    }
}
