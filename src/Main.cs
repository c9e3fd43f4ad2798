/*
 * Runs the game's screen flow and match lifecycle from one MonoBehaviour. Start builds a demo maze
 * for the title backdrop, hides the menu panels, finds the controller, camera and network
 * components and picks a weather. After the first frame it loads character, skin and sound
 * resources. OnChangeView moves StateManager.ViewState among Title, Main, Matching, SingleGame and
 * MultiGame, swapping panels and placing the camera through SetCameraObject. CreateMap,
 * SetEarnObject and CreateEnemyObject build a match from maze data kept in GameData, and
 * OnStartGame counts down to StartGame, which turns on the pads. Deaths, revivals and results go
 * through N_Popup, whose answers return to OnPopUpResult, and GameDestroy tears the match down and
 * goes back through OnChangeView(0).
 */
using UnityEngine;
using System.Collections;
using DopplerInteractive.TidyTileMapper.LevelGeneration;
using UnityEngine.UI;
using DopplerInteractive.TidyTileMapper.Examples.SimpleDungeon;
using DopplerInteractive.TidyTileMapper.Utilities;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.FirstPerson;

public class Main : MonoBehaviour
{
	/// <summary>
	/// Holds the maze of the current game. CreateMap destroys the previous one before building, and
	/// in Demo mode hands the new map to DemoMap and sets this field to null, so GameDestroy and
	/// ClearGameObjects never destroy the title backdrop.
	/// </summary>
	private BlockMap map;
	private DynamicMapController mapController;

	private float StartTime = 0f;
	private float FinishTime = 0f;
	private float CurrentTime = 0f;

	/// <summary>
	/// Countdown counter for OnReadyGame. OnStartGame sets it to 4, and each pass of the coroutine
	/// lowers it by one.
	/// </summary>
	public int ReadyTime = 0;
	public Text TimeText;

	public StartController scr;

	public GameObject UIboard;

	/// <summary>
	/// The "MobilePadcraftControls" object found in Init. SetController reads its InGameUIControl
	/// and buttons, and ControllerInit passes it on to the player's jPlayerControl.
	/// </summary>
	private GameObject jController;
	private MazeGenerator mg;

	private Button SingleBtn;
	private Button MultiBtn;
    
    //카메라의 시점을 바꾸기 위해 필요
    private Button viewPointButton;    
    //분류를 위한 구분자
    private int PlayerType;

    public GUISkin Skin;    
    /// <summary>
    /// Assigned by CameraAnimInit only when it is still unset. SetCameraObject reparents it among
    /// the scene root, this object's transform and the player.
    /// </summary>
    private GameObject cameraObject;
    /// <summary>
    /// CameraMoveMent on "CameraObject", looked up in Init after CameraAnimInit has already called
    /// Init on the same component.
    /// </summary>
    private CameraMoveMent cmm;
    /// <summary>
    /// Set by SetCameraObject when the camera attaches to a player. The single-mode ReSpawnPlayer
    /// and RevivalPlayer use this field, so they depend on an earlier attach.
    /// </summary>
    private jPlayerControl jpc;
    public bool GamePopupIsActive;


	/// <summary>
	/// Local player character. ControllerInit, GameOver, OnExitFinish and the activate and
	/// deactivate helpers all act on it.
	/// </summary>
	public Transform player;

	/// <summary>
	/// Opponent character. It is used for the sound-distance volume and is reactivated by
	/// ActivePlayer when the revived player is not the local one.
	/// </summary>
	public Transform other;

	public DataSet _dataSet;

	public GameObject TitleCanvas;
	public GameObject MainCanvas;
	public GameObject MatchingCanvas;

	public TitleScene _titleScene;
	public MainScene _mainScene;
	public MatchingScene _matchingScene;

	public GameObject MobilePad;
	public GameObject MultiControl;
	public GameObject SingleControl;
	public GameObject AnimControl;

	public InGameUIControl iguc;

	public MultiConnector mc;
	public SingleGameControl sc;
	public AnimCanvasControl animCC;

	/// <summary>
	/// Three weather effect objects. SetWeather switches them on and off in fixed combinations, so
	/// the array needs all three slots filled.
	/// </summary>
	public GameObject[] WeatherObjects = new GameObject[3];

	/// <summary>
	/// Title-screen maze. CreateMap with PlayMode.Demo stores its map here. CreateMap hides it when
	/// a game map is built, and OnChangeView shows it again on return to Title.
	/// </summary>
	private BlockMap DemoMap;

	public GameObject EarnObjects;
	public GameObject NPCObjects;
	public GameObject GameSceneObjects;

	public GameObject StartDia;
	public GameObject FinishDia;

	private N_Popup _n_popup;

	/// <summary>
	/// Rebuilt by SetEarnObject on each call. The index of each entry equals the ID given to that
	/// coin or gem.
	/// </summary>
	public EarnObjectControl[] EarnObjectControls;

	private ShowStatusWhenConnecting SSWC;
	private ConnectAndJoinRandom connectAJR;
	public OpenSocialServiceManager OSSM;
    public SocialShareManager SSM;

	public CountryManagerClass CMC;
    private CarmeraState viewMode = CarmeraState.UIViewMode;
    /// <summary>
    /// Extra gap between the maze edge and each tower, added to the maze half-width in MakeTower
    /// and SetTower.
    /// </summary>
    private float TowerDistance = 10f;
    /// <summary>
    /// Bounds for the multi-mode random maze size. Random.Range with int arguments excludes the
    /// maximum, so width and height come out from 10 to 19.
    /// </summary>
    private int MultiMazeRangeMin = 10;
    private int MultiMazeRangeMax = 20;
    /// <summary>
    /// Delay in seconds before OnGameOver calls GameDestroy after the result popup is answered.
    /// </summary>
    private float TermFinishTime = 1f;

    //데모에서 사용하는 맵 크기
    private float DemoMapMazeX;
    #region 기본 실행
    /// <summary>
    /// Frame settings applied before any Start. vSyncCount 0 is needed for targetFrameRate to take
    /// effect, the frame rate is capped at 30, and the screen never dims during play.
    /// </summary>
    private void Awake()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void Start()
    {
        // StartCoroutine runs LoadInit up to its first yield at once. LoadInit waits for the end
        // of the frame, so its resource loading happens after Init below has finished.
        StartCoroutine("LoadInit");
		Init();
	}

	/// <summary>
	/// Order matters here. CameraAnimInit builds the demo map and finds cameraObject first.
	/// SetController needs jController, which is found just above it. SetPopUp registers the popup
	/// callback that later deaths and results rely on.
	/// </summary>
	private void Init()
	{
		CameraAnimInit();
		
		_mainScene.UiPanel.gameObject.SetActive(false);
		_matchingScene.UiPanel.gameObject.SetActive(false);
		animCC.UiPanel.gameObject.SetActive(false);

		// GameObject.Find only finds active objects with exactly this name. A missing or inactive
		// object throws a null reference on GetComponent.
		sc = GameObject.Find("SingleGameController").GetComponent<SingleGameControl>();
		mc = GameObject.Find ("MultiController").GetComponent<MultiConnector> ();
		SSWC = GameObject.Find("MultiController").GetComponent<ShowStatusWhenConnecting>();
		connectAJR = GameObject.Find("MultiController").GetComponent<ConnectAndJoinRandom>();
		
		cmm = GameObject.Find("CameraObject").GetComponent<CameraMoveMent>();
		jController = GameObject.Find("MobilePadcraftControls");

		SetController();
		SetWeather(GetRandomWeatherType());
		SetPopUp();
	}

    /// <summary>
    /// 씬 로딩후 초기값 조정
    /// </summary>
	IEnumerator LoadInit()
	{
		// Waiting until the end of the first frame lets every other object's Start finish before
		// resources load and the title, share and country managers initialise.
		yield return new WaitForEndOfFrame();
		OnResourcesLoad ();
		_titleScene.Init();
		SSM.Init ();
		CMC.Init ();
	}

    /// <summary>
    /// 리소스 불러오기
    /// </summary>
	private void OnResourcesLoad()
	{
		// Character prefabs and skins are loaded before the title scene initialises, which happens
		// right after this method returns in LoadInit.
		CharacterSkinSets.LoadCharacterPrefab ();
		CharacterSkinSets.LoadCharacterSkin ();
		CharacterSkinSets.LoadPetSkin ();
		CharacterSkinSets.LoadDragonSkin ();
		LoadAudioSource();
		Singleton<AnimResourcesManager>.GetInstance.GetTeddyPrefab();
	}
	/// <summary>
    /// 효과음 불러오기
    /// </summary>
	private void LoadAudioSource()
	{
		SoundManager.instance.OnLoad();
	}

	/// <summary>
	/// Changes screens by current ViewState and a command: type 0 moves back or forward (Title to
	/// Main, Main to Title, and Matching, SingleGame or MultiGame to Main), and type 1 from Main
	/// starts multi matching. Other combinations change nothing except the camera. Every call ends
	/// with SetCameraObject(null), which places the camera for the new state; in a game state with
	/// no spawn and no game over it only stops the camera animation.
	/// </summary>
	public void OnChangeView(int type)
	{
		if (StateManager.instance.ViewState == ViewState.Title)
		{
			if (type==0)
			{
				StateManager.instance.ViewState = ViewState.Main;
				_titleScene.TitlePanel.gameObject.SetActive(false);
				_mainScene.UiPanel.gameObject.SetActive(true);

				_mainScene.Init();
                // Title to Main hides the demo maze rather than destroying it, and clears the
                // weather effects.
                DemoMap.gameObject.SetActive(false);
                SetWeather((int)WeatherType.NONE);
			}
		}
		else if (StateManager.instance.ViewState == ViewState.Main)
		{
			if (type==0)
			{
				StateManager.instance.ViewState = ViewState.Title;
				_mainScene.UiPanel.gameObject.SetActive(false);
				_titleScene.TitlePanel.gameObject.SetActive(true);
                // Main to Title shows the kept demo maze again, resets the camera, restarts
                // background sound and rolls a new weather.
                DemoMap.gameObject.SetActive(true);
                //카메라 초기화
                cameraObject.GetComponent<CameraMoveMent>().Reset();

				SoundManager.instance.InGameBackSound();
                SetWeather(GetRandomWeatherType());
            }
			else if (type==1)		//멀티매칭
			{
                // IsNetwork shows the network error popup itself when offline. The state stays
                // Main and matching never starts.
                if (!IsNetwork())
                {
                    StateManager.instance.ViewState = ViewState.Main;
                    _matchingScene.UiPanel.gameObject.SetActive(false);
                    _mainScene.UiPanel.gameObject.SetActive(true);

                    _mainScene.setGameClear();
                    return;
                }
				// The chosen multi map index sets both the matching screen's gold type and the
				// room requested from the matchmaker.
				int mapIndex = GameData.instance.MultiMapIndex;

                StateManager.instance.ViewState = ViewState.Matching;
                _mainScene.UiPanel.gameObject.SetActive(false);
                _matchingScene.UiPanel.gameObject.SetActive(true);

                _matchingScene.goldType = mapIndex;
                _matchingScene.Init();
                MultiJoin(mapIndex);
            }
		}

		else if (StateManager.instance.ViewState == ViewState.Matching)
		{
			if (type==0)
			{
				StateManager.instance.ViewState = ViewState.Main;
				_matchingScene.UiPanel.gameObject.SetActive(false);
				_mainScene.UiPanel.gameObject.SetActive(true);

				_mainScene.setGameClear();
			}
        }
		
		else if (StateManager.instance.ViewState == ViewState.SingleGame)
		{
			// Returning from a game only shows the main panel. Game objects are cleared separately
			// by GameDestroy, which calls this method.
			if (type==0)
			{
				StateManager.instance.ViewState = ViewState.Main;
				_mainScene.UiPanel.gameObject.SetActive(true);
				_mainScene.setGameClear();
			}
		}
        else if (StateManager.instance.ViewState == ViewState.MultiGame)
        {
            if (type == 0)
            {
                StateManager.instance.ViewState = ViewState.Main;
                _mainScene.UiPanel.gameObject.SetActive(true);
                _mainScene.setGameClear();
            }
        }

        //각 씬에서 카메라 초기화하기
        SetCameraObject(null);
	}
    #endregion

    #region 조이스틱 및 시점변경 버튼 컨트롤
    /// <summary>
    /// Looks up viewPointButton by name among all buttons under the pad; if several match, the last
    /// one wins. It then hides every pad panel, so the pads stay off until StartGame shows them and
    /// ControllerInit binds the player.
    /// </summary>
    public void SetController()
	{
		iguc = jController.GetComponent<InGameUIControl>();
		Button[] buttons = jController.GetComponentsInChildren<Button>();
		//MainController에 있는 버튼 불러오기
        foreach (Button btn in buttons)
        {
			if (btn.name == "viewPointButton")
			{
				viewPointButton = btn;
			}

		}
		
		//버튼 및 조이스틱들 비활성화
		//조이스틱 세팅을 따로 해주지 않으니 조이스틱 이동 불가.
		//작동시키고 싶다면 SetController에서 ControllerInit() 를 쓰면 된다.
		SetControllerActive (false);
	}
	/// <summary>
	/// Needs player and other to be assigned beforehand. It gives both transforms to the in-game
	/// UI, fills the gold and gem labels from saved data, turns on player control, links the look
	/// pad to the same control and finally initialises it with this object and the pad.
	/// </summary>
	public void ControllerInit()
	{
		iguc.playerTr = player;
		iguc.otherTr = other;

		iguc.SetGoldText(_dataSet.getGoldES2().ToString());
		iguc.SetGemText(_dataSet.getGemES2().ToString());

		jPlayerControl _jpc = player.GetComponent<jPlayerControl>();
		_jpc.controlEnable = true;
		
		// The look pad is found by name on every call, so it has to be active when the game
		// starts.
		GameObject.Find("JpadLook").GetComponent<Jpad>().playerControl = _jpc;
		_jpc.Init(this, jController);
	}
    #endregion

    #region 분위기 설정
    /// <summary>
    /// Random.Range(0, 20) yields 0 to 19. Values 15 to 19 map to 20 - Type, giving types 5 down to
    /// 1, and 0 to 14 give NONE. Each of types 1 to 5 therefore has a 5% chance, and NONE has 75%.
    /// Example: a roll of 17 returns 3.
    /// </summary>
    private int GetRandomWeatherType()
    {
        int Type = UnityEngine.Random.Range(0, 20);
        if (Type > 14)
        {
            Type = 20 - Type;
        }
        else
        {
            Type = (int)WeatherType.NONE;
        }

        return Type;
    }

    /// <summary>
    /// All three objects are switched on first, and each case then switches off the ones not used.
    /// TORNADO keeps only slot 0, THUNDER keeps only slot 1, SMOKE keeps 1 and 2, SMOGGY keeps 0
    /// and 2, and RIVER_FROG keeps only 2. A type with no case leaves all three on.
    /// </summary>
    public void SetWeather(int type)
    {
        WeatherObjects[0].SetActive(true);
        WeatherObjects[1].SetActive(true);
        WeatherObjects[2].SetActive(true);
        switch (type)
        {
            case (int)WeatherType.NONE:
                WeatherObjects[0].SetActive(false);
                WeatherObjects[1].SetActive(false);
                WeatherObjects[2].SetActive(false);
                break;
            case (int)WeatherType.TORNADO:
                WeatherObjects[1].SetActive(false);
                WeatherObjects[2].SetActive(false);
                break;
            case (int)WeatherType.THUNDER:
                WeatherObjects[0].SetActive(false);
                WeatherObjects[2].SetActive(false);
                break;
            case (int)WeatherType.SMOKE:
                WeatherObjects[0].SetActive(false);
                break;
            case (int)WeatherType.SMOGGY:
                WeatherObjects[1].SetActive(false);
                break;
            case (int)WeatherType.RIVER_FROG:
                WeatherObjects[0].SetActive(false);
                WeatherObjects[1].SetActive(false);
                break;
        }
    }
    #endregion

    public void SetControllerActive(bool value)
    {
        // Shows or hides the in-game UI panel, the move pad and the look pad together.
        iguc.UiPanel.gameObject.SetActive(value);
        iguc.PadPanel.gameObject.SetActive(value);
        iguc.PadLook.gameObject.SetActive(value);
    }

	#region 타이틀 화면 구성
	//타이틀 화면구성 중 시점변경 버튼
	void AddTitleBoard()
	{
		// Hooks the view-point button to OnChangeViewPoint, which has an empty body, so the click
		// has no effect here.
		viewPointButton.onClick.AddListener(OnChangeViewPoint);
	}

    public void SetTitleBoardActive(bool value)
	{
	}
    #endregion

    #region 배경 변경
    //배경변경
    public void SetBackGround(int type)
	{
		// Finds the object named "Ground" on every call and throws if it is absent.
		GameObject ground = GameObject.Find("Ground");
		Renderer materialRenderer = ground.GetComponent<Renderer>();
		if (materialRenderer != null)
		{
			// Changing sharedMaterial affects every renderer using that material, not only the
			// ground. The type is an index into the ground texture list.
			materialRenderer.sharedMaterial.mainTexture = TextureSets.GetGroundTextures()[type];
			// A 200 by 200 scale tiles the texture across the large ground plane.
			materialRenderer.sharedMaterial.mainTextureScale = new Vector2(200, 200);
		}
	}
    #endregion

	/// <summary>
	/// Instantiates the fence prefab at the origin, then renames pyramid0 and pyramid1 to tower0
	/// and tower1 and places them mirrored around the maze. Example: GetMazeX 19 gives a half-width
	/// of 10, so with TowerDistance 10 the towers stand at x = 20 and x = -20. After the renaming,
	/// a later Find for "pyramid0" in the scene no longer finds these objects.
	/// </summary>
	public void MakeTower()
	{
		GameObject fenceObject = Instantiate(Resources.Load("Prefabs/fence_tree_pyramid") as GameObject);
		fenceObject.transform.position = Vector3.zero;
		float mazeX = (GameData.instance.GetMazeX() + 1) / 2f;

        //타워와 맵사이 거리 조절
        for (int i=0; i<2; i++)
		{
			GameObject tower = GameObject.Find("pyramid"+i);
			tower.name = "tower" + i;
			if (i == 0)
			{
                tower.transform.position = new Vector3(mazeX+ TowerDistance, 0f, 0f);
			}
			else if(i == 1)
			{
                tower.transform.position = new Vector3((-1) * mazeX - TowerDistance, 0f, 0f);
			}
		}
	}

    

    /// <summary>
    /// Moves the existing pyramid children of FenceObject instead of creating new ones. For Demo
    /// mode it caches the half-width of the first demo map in DemoMapMazeX, where 0 means none is
    /// cached yet. Returning to the title therefore puts the towers back around the demo maze even
    /// after a game map of another size. Four palm trees follow the towers at z = 7 and z = -7, in
    /// the order palmtree0 to palmtree3.
    /// </summary>
    public void SetTower(PlayMode playMode)
    {
        Transform fenceTr = GameObject.Find("FenceObject").transform;
        GameObject tower1 = fenceTr.FindChild("pyramid0").gameObject;
        GameObject tower2 = fenceTr.FindChild("pyramid1").gameObject;
        float mazeX;

        //데모맵 고정(데모->멀티/싱글->데모시 타워 위치 고정시키기)
            mazeX = (GameData.instance.GetMazeX() + 1) * 0.5f; ;
        if (playMode == PlayMode.Demo)
        {
            if (DemoMapMazeX == 0)
            {
                DemoMapMazeX = mazeX;
            }
            else
                mazeX = DemoMapMazeX;
        }
            //타워와 맵사이 거리 조절
        tower1.transform.position = new Vector3(mazeX+ TowerDistance, 0, 0);
        tower2.transform.position = new Vector3((-1) * mazeX - TowerDistance, 0, 0);
        // Entries 0 and 1 flank tower1 and entries 2 and 3 flank tower2, matching the child names
        // palmtree0 to palmtree3 in the loop below.
        Vector3[] palmTreePositions = { new Vector3(tower1.transform.position.x, 0, 7), new Vector3(tower1.transform.position.x, 0, -7),
                                      new Vector3(tower2.transform.position.x, 0, 7), new Vector3(tower2.transform.position.x, 0, -7) };

        for (int i = 0; i < 4; i++)
        {
            Transform palmTree = fenceTr.FindChild("palmtree" + i);
            palmTree.position = palmTreePositions[i];
        }
    }
	
	/// <summary>
    /// 텍스처 변경하기.
    /// 미니맵에 나오는 Dinosaur, Ghost들에게 사용된다.
    /// </summary>
    public void setTexture(GameObject o, Texture t)
	{
		// GetComponentsInChildren includes the root, so the object's own renderer is retextured
		// too. Renderer.material makes a per-object material copy, so other objects sharing the
		// original keep their texture.
		Transform[] TArray = o.GetComponentsInChildren<Transform>();
		for (int i = 0; i < TArray.Length; i++)
		{
			Renderer materialRenderer = TArray[i].GetComponent<Renderer>();
			if (materialRenderer != null)
			{
				materialRenderer.material.SetTexture("_MainTex", t);
			}
		}
	}
	
	/// <summary>
    /// 맵 생성하기
    /// </summary>
	public void CreateMap(PlayMode playMode)
	{
		// Destroys the previous game map first. The demo map is only hidden, because it is kept
		// for the title screen.
		if (map != null && map.gameObject != null)
		{
			Destroy(map.gameObject);
		}
		if (DemoMap != null && DemoMap.gameObject != null)
		{
            DemoMap.gameObject.SetActive(false);
        }
		// GRAS is the default, and the block material is only changed below when another
		// background type is chosen.
		int backgroundType = (int)BackGroudType.GRAS;
        //멀티모드
        if (PlayerData.instance.MultiType != 0)
        {
            // When PlayerData.MultiType is not 0, the whole layout, including weather and start
            // and finish indices, is read from GameData instead of being generated. The weather
            // value read here is not applied by this branch.
            backgroundType = GameData.instance.GetBackGoundType();
			int weatherType = GameData.instance.GetWeatherType();

            //정보 가져오기
            string mapName = GameData.instance.GetMapName();
            Vector3 tileSize = GameData.instance.GetTileSize();
            int width = GameData.instance.GetWidth();
            int height = GameData.instance.GetHeight();
            BlockMap.GrowthAxis growAxis = GameData.instance.GetGrowAxis();
            MazeGenerator.MazeType mazeType = GameData.instance.GetMazeType();
            bool[,] maze = GameData.instance.GetMazeData();

            // The stored material types are passed on, so the blocks get the materials recorded in
            // GameData instead of fresh ones.
            map = DynamicMapController.CreateMap(mapName, tileSize, width, height, growAxis, mazeType, maze, backgroundType);

            GameData.instance.SetMap(map);
            if (backgroundType != (int)BackGroudType.GRAS)
			{
		        DynamicMapController.SetMaterialBlock(map, maze, backgroundType, GameData.instance.GetMatTypes());
            }
            int dataLength1 = maze.GetLength(0);
            int dataLength2 = maze.GetLength(1);
            int start = GameData.instance.GetStartIdx();
            int finish = GameData.instance.GetFinishIdx();
            //start finish 매쉬 제거
            BlockUtilities.RemoveBlockFromMap(map, 0, start, 0, true, false);
            // Removing the block at the first row and stored start column, and at the last row and
            // stored finish column, opens the entrance and exit of the maze.
            BlockUtilities.RemoveBlockFromMap(map, dataLength1 - 1, finish, 0, true, false);

            // Centres the map. Example: width 15 gives (15 + 1) / 2 = 8, and the map is shifted to
            // x = 8 at height 0.5.
            float width0 = (width + 1) / 2f;
            float height0 = (height + 1) / 2f;
            float MAP_INITPOSITOIN_Y = 0.5f;

            map.transform.position = new Vector3(width0, MAP_INITPOSITOIN_Y, height0);
        }
		//멀티모드 외
		else
		{
			// Random.Range(0, 10) yields 0 to 9. Rolls of 7, 8 and 9 become background types 3, 2
			// and 1, while 0 to 6 keep GRAS, so another background appears 30% of the time.
			int backgroundProb = UnityEngine.Random.Range(0, 10);
			if (backgroundProb >= 7)
			{
				backgroundType = 10 - backgroundProb;
			}
            // The weather rolled here is applied at once and also saved with SetGameData below.
            int weatherType = GetRandomWeatherType();
            SetWeather(weatherType);

			string mapName = "DynamicMap";
			Vector3 tileSize = new Vector3(1, 1, 1);
			int width = 0;
			int height = 0;
			

			if (playMode == PlayMode.Multi)
			{
				// The upper bound is exclusive, so multi mazes are 10 to 19 wide; demo mazes below
				// are 15 to 19.
				width = UnityEngine.Random.Range(MultiMazeRangeMin, MultiMazeRangeMax);
				height = UnityEngine.Random.Range(MultiMazeRangeMin, MultiMazeRangeMax);
			}
			else if (playMode == PlayMode.Demo)
			{
				width = UnityEngine.Random.Range(15, 20);
				height = UnityEngine.Random.Range(15, 20);
				mapName = "DemoMap";
			}
			else
			{
				// Other play modes take the size already stored in GameData.
				width = GameData.instance.GetWidth();
				height = GameData.instance.GetHeight();

			}

			//성장 방향
			BlockMap.GrowthAxis growAxis = BlockMap.GrowthAxis.Forward;
			//미로 알고리즘
			MazeGenerator.MazeType mazeType = MazeGenerator.MazeType.RecursiveBacktracker;
			// Each algorithm is picked with an even chance.
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				mazeType = MazeGenerator.MazeType.Prims;
			}
			
			bool[,] maze = MazeGenerator.GenerateMaze(width, height, mazeType);

			map = DynamicMapController.CreateMap(mapName, tileSize, width, height, growAxis, mazeType, maze, backgroundType);
			GameData.instance.SetMap(map);
			if (backgroundType != (int)BackGroudType.GRAS)
			{
				DynamicMapController.SetMaterialBlock(map, maze, backgroundType);
			}

			int dataLength1 = maze.GetLength(0);
			int dataLength2 = maze.GetLength(1);
			int dataLength = dataLength2;

			// The start column is chosen and its block removed before the finish column is chosen,
			// so the finish pick sees the map with the start already opened.
			int start = DynamicMapController.GetRemovableIndex(map, dataLength1, dataLength2, "start");
			BlockUtilities.RemoveBlockFromMap(map, 0, start, 0, true, false);
			int finish = DynamicMapController.GetRemovableIndex(map, dataLength1, dataLength2, "finish");
			BlockUtilities.RemoveBlockFromMap(map, dataLength1 - 1, finish, 0, true, false);
			
			//set Game Data
			bool[] mazeOneDimension = DynamicMapController.ToOneDimension(maze);
			// Saves every layout value, including a flattened copy of the maze and the weather, so
			// later calls such as GetMazeX and GetEmptyBlocksPosition describe this map.
			GameData.instance.SetGameData(mapName, tileSize, width, height, start, finish, growAxis, mazeType, maze, backgroundType, mazeOneDimension, dataLength1, dataLength2, weatherType);

			float width0 = (width + 1) / 2f;
			float height0 = (height + 1) / 2f;
			float MAP_INITPOSITOIN_Y = 0.5f;
			

			map.transform.position = new Vector3(width0, MAP_INITPOSITOIN_Y, height0);

			// Records empty block positions, which SetEarnObject and CreateEnemyObject use as
			// spawn points, then builds the path from the entrance to the exit.
			DynamicMapController.SetEmptyBlocksPosition();
			DynamicMapController.SetMapPath(0, start, dataLength1 - 1, finish);
			
		}
		// Shared by both branches: flags the map as initialised, places towers and palm trees, and
		// applies the background texture.
		map.hasInitializedBase = true;
		SetTower(playMode);
		SetBackGround(backgroundType);
        // GameDestroy destroys GameSceneObjects. Unity's null comparison treats a destroyed object
        // as null, so a new container is created for the next game.
        if (GameSceneObjects == null)
		{
			GameSceneObjects = new GameObject("GameSceneObjects");
		}
		// A demo map moves into DemoMap and map becomes null, so later game teardown leaves the
		// title backdrop alone.
		if(playMode == PlayMode.Demo)
		{
			DemoMap = map;
			map = null;
		}

	}
    #region esc 키 동작
    void Update()
	{
		// Escape acts by state. In Matching it cancels and tears down. In a game it closes an open
		// popup or else asks to quit. On Title and Main it hands off to that scene's back
		// handling.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(StateManager.instance.ViewState == ViewState.Matching)
			{
				_matchingScene.CancelMatchingScene();
                GameDestroy();
			}
			else if(StateManager.instance.ViewState == ViewState.MultiGame)
			{
                // Escape closes an already open popup first, so one press never stacks a quit
                // popup on top of another popup.
                if (_n_popup.isPopupOpen)
                {
					//popupType 5 닫기
                    _n_popup.closePopup();
                }
                else
                {
                    SetGameQuitPopup();
                }
            }
			else if(StateManager.instance.ViewState == ViewState.SingleGame)
			{
				if (_n_popup.isPopupOpen)
				{
					//popupType 5 닫기
					_n_popup.closePopup();
				}
				else
				{
					SetGameQuitPopup();
				}
			}
			else if(StateManager.instance.ViewState == ViewState.Title)
			{
				_titleScene.SetBackSceneTranslate();
			}
			else if(StateManager.instance.ViewState == ViewState.Main)
			{
				_mainScene.SetBackSceneTranslate();
			}
        }

		//타이틀랜드필드에서 광고 보고 나온 후 타이틀화면으로 돌아갈 때 연결 복구가 안되어 연결 끊김을 감지하여 메인화면으로 전환시킨다.
		if ((GameData.instance.IsConnect == true) && (!PhotonNetwork.connected))
		{
			// Runs every frame while GameData says connected but Photon reports no connection, for
			// example after returning from an advert on the title screen.
			OnLostConnect();
		}
	}
    #endregion

    #region 게임 시작
    /// <summary>
    /// In MultiGame the matching panel is the visible one; in every other state the main panel is
    /// hidden. The camera is then attached to the player.
    /// </summary>
    public void ReadyGame()
	{
        if (StateManager.instance.ViewState == ViewState.MultiGame)
        {
            _matchingScene.UiPanel.gameObject.SetActive(false);
        }
        else
        {
            _mainScene.UiPanel.gameObject.SetActive(false);
        }
		SetCameraObject (player.gameObject);
    }
    public void OnReadyAnim(int readyCount)
	{
		// Shows the animation panel on the first count and reuses it for the later counts.
		if (!animCC.UiPanel.gameObject.GetActive())
		{
			animCC.UiPanel.gameObject.SetActive(true);

		}
		animCC.SetImage(Singleton<AnimResourcesManager>.GetInstance.GetSprite(readyCount), readyCount);
	}

	public void StartGame()
	{

		// Order matters: the countdown panel is hidden, the pads are shown, and ControllerInit
		// then binds them to the player before play begins.
		animCC.UiPanel.gameObject.SetActive(false);
		SetControllerActive(true);
		ControllerInit();

		PopupManager.instance.State = PopupState.Gaming;
		PopupManager.instance.IsActive = false;

		SoundManager.instance.InGameBackSound();
		// Stores the saved gold and gem totals at the start of the match, and SetGameOverPopUp
		// later shows these values.
		GameData.instance.TotalGold = _dataSet.getGoldES2();
		GameData.instance.TotalGem = _dataSet.getGemES2();


		iguc.StartGame();
	}

	public void OnStartGame()
	{
		PopupManager.instance.State = PopupState.GameStart;
		PopupManager.instance.IsActive = true;
		// Countdown start value; OnReadyGame counts it down.
		ReadyTime = 4;
		// With a 2-second wait, OnReadyGame runs at 0, 2, 4, 6 and 8 seconds and shows counts 3,
		// 2, 1 and 0; StartGame is called at 8 seconds.
		StartCoroutine("OnReadyGame", 2f);
	}

	// Counts down like SingleGameControl: 3 to 0 show the ready animation and -1 starts the game.
	IEnumerator OnReadyGame(float wTime)
	{
		ReadyTime -= 1;
		if (ReadyTime == -1)
		{
			StartGame();
		}
		else if (ReadyTime <= 3)
		{
			OnReadyAnim(ReadyTime);
		}

		// ReadyTime is checked again after the wait, so the pass that calls StartGame (ReadyTime
		// -1) stops the chain.
		yield return new WaitForSeconds(wTime);

		if (ReadyTime >= 0)
		{
			// Each step starts a new coroutine by name, so StopAllCoroutines on this object or
			// StopCoroutine("OnReadyGame") ends the countdown.
			StartCoroutine("OnReadyGame", wTime);
		}
	}
	#endregion


	public void OnEnterStart()
	{
		SoundManager.instance.MazeEnterSoundPlay();
		// These flags mark the player as inside the maze and the game as running.
		GameData.instance.IsPlayerEnterMaze = true;
		GameData.instance.IsPlaying = true;
		if (StartDia.activeSelf)
		{
			StartDia.SetActive(false);
		}
	}

	public void OnEnterFinish()
	{
	}

	public void OnExitFinish()
	{
		SoundManager.instance.MazeEnterSoundPlay();
		// In game states this only stops the camera animation unless the player is respawning or
		// the game is over, because player is null here.
		SetCameraObject (null);
		if (FinishDia.activeSelf)
		{
			FinishDia.SetActive(false);
		}
		// Multi play reports the finish by the Photon player ID; single play passes the player
		// transform.
		if (StateManager.instance.ViewState == ViewState.MultiGame)
		{
			mc.OnFinishMaze(PhotonNetwork.player.ID);
		}
		else
		{
			sc.OnFinishMaze(player);
		}
	}

	/// <summary>
	/// Marks the game as over in both StateManager and GameData, then sends the camera into a
	/// ceremony shot at offset (0, 1.5, 3), looking half a unit above the player. The clear time
	/// comes from the in-game UI and is shown in the result popup.
	/// </summary>
	public void GameOver()
	{
        StateManager.instance.IsGaming = false;
        StateManager.instance.IsGameOver = true;
        GameData.instance.IsGameOver = true;
        
        Vector3 _position = Vector3.zero;

        _position = new Vector3(0f, 1.5f, 3f);

		cmm.enabled = true;
        cmm.CeremonyTargetLookPosition(new Vector3(player.position.x, player.position.y + .5f, player.position.z));
        cmm.CeremonyTargetPosion(_position);
        cmm.AnimStart ();


		float clearTime = 0f;
			clearTime = iguc.FinishGame ();

        SetGameOverPopUp(clearTime);
	}
	IEnumerator OnGameOver(float wTime)
    {
        // Started with TermFinishTime when the result popup is answered, so the teardown waits one
        // second.
        yield return new WaitForSeconds(wTime);
        GameDestroy();
    }

    #region 싱글모드 초기화
    //싱글모드 초기화
    public void OnSingleInit()
	{
		// Hands single-mode setup to SingleGameControl.
		sc.Init();
	}
    #endregion

    #region 멀티모드 초기화
    //멀티모드 초기화
    public void MultiInit()
	{
		// Asks the multi connector to get ready only when GameData says connected; otherwise
		// nothing happens.
		if (GameData.instance.IsConnect)
		{
			mc.JoinReady();
		}
	}
	//원하는 맵에 매치 시작
	public void MultiJoin(int mapIndex)
	{
		// Resets the connection status flags before every attempt, so a wait or server-full state
		// from an earlier try does not carry over.
		SSWC.enabled = true;
		SSWC.ConnectInUpdate = true;
		connectAJR.ConnectInUpdate = true;
		SSWC.IsWait = false;
		SSWC.IsServerFull = false;
		connectAJR.OnConnect(mapIndex);
	}
	//원하는 방이름으로 입장 or 생성할 때 사용 : Client용 메인 입장
	//opName - 7글자 보여주기 , opStatus 'Wait' 확인
	public void MultiJoin(string roomName)
    {
        SSWC.enabled = true;
        SSWC.ConnectInUpdate = true;
		connectAJR.ConnectInUpdate = true;
		// Clearing ReTypeRoomName also decides what CreateJoinRoom and popup type 6 do next.
		connectAJR.ReTypeRoomName = false;
		SSWC.IsWait = false;
        SSWC.IsServerFull = false;
		connectAJR.OnConnect(roomName);
    }

	//멀터매칭 화면에서 cancel버튼 눌렀을 경우에도 멀티매칭 취소시키기
	//Network.cs의 JoinRoom()에서 WaitRoom()을 만나 재입장 신청을 하여도 멈추지 않음
	//신청 중지를 하게 해주어야 함.
	//신청 중지를 시키지 않아도 게임은 흘러가지만, 게임 중지(Scene 이동 등) 후 다시 게임시작 시 멀티매칭 기능에서 오류26(?) 발생, Invaild OpName 'Random' 발생되어 매칭 불가함.
    public void MultiCancel()
    {
        // Stops the connect loops and the status display but does not disconnect. GameDestroy
        // disconnects Photon right after calling this in the Matching state.
        SSWC.ConnectInUpdate = false;
        SSWC.enabled = false;
        connectAJR.ConnectInUpdate = false;
        SSWC.IsWait = false;
        SSWC.IsServerFull = false;
    }

    #endregion
    #region 멀티매칭에서 플레이어를 찾은 경우 씬 전환 코드
    public void OnJoinClient()
    {
        // Fills in the opponent's profile and country images, then stops the connection status
        // display. EnemyFindSet runs after two seconds, so the found player stays on screen that
        // long.
        _matchingScene.MatchStart();
        _matchingScene.opProfileTexture = GameData.instance.OpProfileImg;
        _matchingScene.opCountryTexture = GameData.instance.OpContryImg;
        SSWC.enabled = false;
        //사람을 찾았을 때, 2초간 유지
        StartCoroutine("FindNetworkPlayer", 2f);
    }
    IEnumerator FindNetworkPlayer(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        _matchingScene.EnemyFindSet();
    }
    #endregion
    #region 분할 화면 및 1인칭, 3인칭 시점 전환
    //1인칭 / 3인칭 보기 설정
    //분할화면 / 3인칭 보기 설정
    public void OnChangeViewPoint()
    {
        //별다른 행동(스크립트 입력)이 없기 때문에 함수를 비워둔다.
        //버튼을 누르면 시점만 바꾸는 함수
    }
    #endregion
    #region 카메라 오브젝트 셋팅 (1,2,3 인칭 시점 전환)
    /// <summary>
    /// Places the camera for the current ViewState. Main puts it at the root at the main scene's x
    /// and y with z = 0. In a game it is parked under this object while the player is respawning or
    /// the game is over, and otherwise becomes a third-person child of the given player. Matching
    /// uses the canvas x and y with z = -35. Title restarts the title animation around the demo
    /// towers. The parameter hides the player field.
    /// </summary>
    public void SetCameraObject(GameObject player)
	{
		cmm.AnimEnd ();
        if (StateManager.instance.ViewState == ViewState.Main)
        {
            cameraObject.transform.SetParent(transform.root);
            cameraObject.transform.localRotation = Quaternion.identity;
            RectTransform rTr = _mainScene.gameObject.GetComponent<RectTransform>();
            cameraObject.transform.position = new Vector3(rTr.position.x, rTr.position.y, 0);
        }
        else if (StateManager.instance.ViewState == ViewState.MultiGame || StateManager.instance.ViewState == ViewState.SingleGame)
		{
            //set game camera
            if (PlayerData.instance.IsSpawn || StateManager.instance.IsGameOver)
            {
                // Setting Transform.parent keeps the world position, so the camera stays where it
                // was when the player vanished.
                cameraObject.transform.parent = transform;
            }
            else
            {
                if(player == null)
                {
                    // Without a player there is nothing to attach to, and the camera keeps its
                    // current parent.
                    return;
                }
                jpc = player.GetComponent<jPlayerControl>();
                cameraObject.transform.parent = player.transform;
                // Also caches the player's control in jpc, which the single-mode respawn and
                // revival methods use later.
                cmm.State = CarmeraState.ThirdViewMode;
                cameraObject.transform.localPosition = GameVar.ThirdPersonCameraPosition;
                cameraObject.transform.localRotation = GameVar.ThirdPersonCameraRotation;
                // Head bob is turned off for the third-person view.
                jpc.SetHeadBob(false);
            }
		}
        else if (StateManager.instance.ViewState == ViewState.Matching)
        {
            RectTransform rTr = GameObject.Find("MatchingSceneCanvas").GetComponentInParent<Canvas>().GetComponent<RectTransform>();
            cameraObject.transform.position = new Vector3(rTr.position.x, rTr.position.y, -35);
        }
        else if(StateManager.instance.ViewState == ViewState.Title)
        {
			cmm.enabled = true;
			// Restores the tower layout cached for the demo map before the title animation starts.
			SetTower (PlayMode.Demo);
			cmm.TitleAnimStart ();
		}
    }
    #endregion
    #region 게임 종료
    /// <summary>
    /// Tears down by the current state first, then does common reset, and only then calls
    /// OnChangeView(0). That call depends on ViewState still being the old state, so from Matching,
    /// SingleGame or MultiGame it goes back to Main. Only single mode destroys the player object
    /// here.
    /// </summary>
    public void GameDestroy()
	{
		if (StateManager.instance.ViewState == ViewState.MultiGame)
		{
			PhotonNetwork.Disconnect();
			GameData.instance.IsConnect = false;
		}
		else if(StateManager.instance.ViewState == ViewState.Matching)
		{
			// Matching stops the connect loops before disconnecting, so they do not reconnect on
			// the next frame.
			MultiCancel();
			PhotonNetwork.Disconnect();
            GameData.instance.IsConnect = false;
        }
        else if(StateManager.instance.ViewState == ViewState.SingleGame)
		{
			sc.StopAllCoroutines();
			if (animCC.UiPanel.gameObject.activeSelf)
			{
				animCC.UiPanel.gameObject.SetActive(false);
			}
			iTween.Stop();
			Destroy(player.gameObject);
		}
		if (animCC.UiPanel.gameObject.activeSelf)
		{
			animCC.UiPanel.gameObject.SetActive(false);
		}
		// iTween.Stop runs only when tweens exist. In single mode it has already run above.
		if (iTween.tweens.Count > 0)
		{
			iTween.Stop();
		}
		SoundManager.instance.GameSoundStop();
		cameraObject.GetComponent<CameraMoveMent>().Reset();
		StateManager.instance.IsGameOver = false;
		PopupManager.instance.IsActive = false;
		PopupManager.instance.State = PopupState.GameReady;
        SetControllerActive(false);
        if (_n_popup.isPopupOpen)
        {
            _n_popup.closePopup();
        }
			// Destroys only the game map; the demo map is not held in this field.
			if (map)
		  		{
					Destroy(map.gameObject);
					map = null;
				}
		// Destroys the parent of the coins, gems and enemies, so all of them go with it.
		Destroy(GameSceneObjects);
		// GameData and PlayerData are reset before the screen change, so the next match starts
		// from fresh values.
		GameData.instance.init();
		PlayerData.instance.init ();
		OnChangeView(0);
        // Runs after OnChangeView, so any weather that call chose is replaced with none.
        SetWeather((int)WeatherType.NONE);
	}
	#endregion
	private void CameraAnimInit()
	{
		// The demo map must exist before the camera initialises.
		CreateMap(PlayMode.Demo);

		if (!cameraObject)
		{
			cameraObject = GameObject.Find("CameraObject");
		}
		cameraObject.GetComponent<CameraMoveMent>().Init(this);
	}

	/// <summary>
	/// Places coins on 20% and gems on 1% of the empty blocks, both truncated. Example: 150 empty
	/// blocks give 30 coins and 1 gem, and 99 give 19 coins and 0 gems. Coins take the first
	/// positions and gems the next, so none share a spot. The positions are shuffled except in
	/// multi play when PlayerData.MultiType is not 0, where they are used in the order GameData
	/// returns them.
	/// </summary>
	public void SetEarnObject(PlayMode playMode)

	{
		// The container goes under GameSceneObjects, which CreateMap makes sure exists, so it is
		// destroyed with that container at teardown.
		if (EarnObjects == null)
		{
			EarnObjects = new GameObject("EarnObjects");
			EarnObjects.transform.parent = GameSceneObjects.transform;
		}

		Vector3[] emptyBlocksPosition = GameData.instance.GetEmptyBlocksPosition();
		int goldNum = (int)(emptyBlocksPosition.Length * 0.2f);
		int gemNum = (int)(emptyBlocksPosition.Length * 0.01f);
		int totalEarnObjectNum = goldNum + gemNum;
		
		GameObject earnGold = Resources.Load("Prefabs/3DCoin") as GameObject;
		GameObject earnGem = Resources.Load("Prefabs/Gem") as GameObject;

		if (PlayerData.instance.MultiType == 0 || playMode != PlayMode.Multi)
		{
			Shuffle(emptyBlocksPosition);
		}
		EarnObjectControls = new EarnObjectControl[totalEarnObjectNum];

		// The total is at most 21% of the positions, so indexing into emptyBlocksPosition stays in
		// range.
		for (int i = 0; i < totalEarnObjectNum; i++)
		{
			EarnObjectControl earnObjectControl = null;
			if (i < goldNum)
			{
				GameObject coin = null;
				coin = Instantiate(earnGold, emptyBlocksPosition[i], Quaternion.identity) as GameObject;
				earnObjectControl = coin.GetComponent<EarnObjectControl>();
				earnObjectControl.ID = i;
				coin.transform.parent = EarnObjects.transform;

			}
			else
			{
				GameObject gem = null;
				gem = Instantiate(earnGem, emptyBlocksPosition[i], Quaternion.identity) as GameObject;
				earnObjectControl = gem.GetComponent<EarnObjectControl>();
				earnObjectControl.ID = i;
				gem.transform.parent = EarnObjects.transform;
			}
			EarnObjectControls[i] = earnObjectControl;
		}
	}
    #region 적 생성하기
	public void CreateEnemyObject(PlayMode playMode)
    {
        // The enemy weight is 0.5% of the maze area, truncated. Example: 19 by 19 = 361 gives
        // 1.805, so 1; mazes under 200 cells get no enemies.
        int mazeArea = GameData.instance.GetMazeX() * GameData.instance.GetMazeY();

        GameData.instance.EnemyCountRange = (int)(mazeArea * 0.005);
		// A weight of 0 returns before any enemy is created.
		int[] enemyCount = (GameData.instance.EnemyCountRange != 0) ? GetEnemyCount(GameData.instance.EnemyCountRange) : null;
		if (enemyCount == null)
			return;
        int ghostCount = enemyCount[0];
        int dinoCount = enemyCount[1];

        //공룡,유령 스폰위치
        Vector3[] emptyBlocksPosition = GameData.instance.GetEmptyBlocksPosition();

        if (ghostCount != 0)
        {
            GameObject NPC = Resources.Load("Prefabs/Ghost") as GameObject;

            for (int i = 0; i < ghostCount; i++)
            {
                GameObject ghost = null;

				//텔레포트할 유령 배치
				int idx = UnityEngine.Random.Range(0, emptyBlocksPosition.Length);
				// Spawn indices are drawn with replacement, so two enemies can get the same block.
				// The height is forced to 0.
				Vector3 ghostPosition = new Vector3(emptyBlocksPosition[idx].x, 0, emptyBlocksPosition[idx].z);
                if (playMode != PlayMode.Multi) //데모모드인 경우 싱글로 실행 및 NetworkNPCControl false
                {
                    // Outside multi play the ghost is a local object with its network component
                    // turned off.
                    ghost = Instantiate(NPC, ghostPosition, Quaternion.identity) as GameObject;
                    ghost.GetComponent<NetworkNPCControl>().enabled = false;
                }
                else if (playMode == PlayMode.Multi)
                {
                    // In multi play the scene object is created through Photon, and the
                    // instantiation data carries the type, index and dinosaur type.
                    ghost = PhotonNetwork.InstantiateSceneObject("Prefabs/Ghost", ghostPosition, Quaternion.identity, 0, new object[] { "Ghost", i });
                }
                // The names Ghost0, Ghost1 and so on follow the loop index.
                ghost.name = "Ghost" + i;

				ghost.transform.SetParent(GameSceneObjects.transform);
            }
        }
		if (dinoCount != 0)
		{
			int[] dinoTypes = new int[dinoCount];
			GameObject NPC = Resources.Load("Prefabs/Dinosaur") as GameObject;
			for (int i = 0; i < dinoCount; i++)
			{
				GameObject dinosaur = null;
				//텔레포트할 공룡 배치
				int idx = UnityEngine.Random.Range(0, emptyBlocksPosition.Length);
				Vector3 dinoPosition = new Vector3(emptyBlocksPosition[idx].x, 0, emptyBlocksPosition[idx].z);
				if (playMode != PlayMode.Multi) //데모모드인 경우 싱글로 실행 및 NetworkNPCControl false
				{
					dinosaur = Instantiate(NPC, dinoPosition, Quaternion.identity) as GameObject;
					NetworkNPCControl nc = dinosaur.GetComponent<NetworkNPCControl>();
					// Each dinosaur gets a random type from GetDragonType. The same array is saved
					// in GameData after the loop.
					dinoTypes[i] = GetDragonType();
					nc.SetTexture(dinoTypes[i]);
					nc.enabled = false;
				}
				else if (playMode == PlayMode.Multi)
				{
					dinoTypes[i] = GetDragonType();
					// The instantiation data adds the dinosaur type, and the texture is also set
					// locally.
					dinosaur = PhotonNetwork.InstantiateSceneObject("Prefabs/Dinosaur", dinoPosition, Quaternion.identity, 0, new object[] { "Dinosaur", i, dinoTypes[i] });
					NetworkNPCControl nc = dinosaur.GetComponent<NetworkNPCControl>();
					nc.SetTexture(dinoTypes[i]);
				}
				dinosaur.name = "Dinosaur" + i;
				dinosaur.transform.SetParent(GameSceneObjects.transform);

			}
			// Saves the types in spawn order, so entry i belongs to Dinosaur i.
			GameData.instance.SetDinosaurTypes(dinoTypes);
		}
	}
    #endregion
	//int[] 유령,공룡 마릿수
	private int[] GetEnemyCount(int range)
	{
		int[] result = new int[2]; result[0] = 0; result[1] = 0;
		int count = 0;
		int checkNum = 0;
		// The loop always ends, because while count is below range a step of 1 always fits.
		// Example: range 1 discards every step of 2 until a 1 is drawn, giving one ghost.
		while (count < range)
		{
			checkNum++;
			// Random.Range with ints excludes the upper bound, so step is 1 or 2; 1 adds a ghost
			// (result[0]) and 2 adds a dinosaur (result[1]). A step that would overshoot range is
			// undone, so the total weight ends exactly at range. Example: range 3 can end as one
			// ghost and one dinosaur, or as three ghosts.
			int step = UnityEngine.Random.Range(1, 3);
			count += step;
			if (count > range)
			{
				count -= step;
			}
			else
			{
				result[step - 1]++;
			}
		}
		return result;
	}

	/// <summary>
	/// Random.Range(0, 10) yields 0 to 9. Rolls 4 to 9 become types 0 to 5, and rolls 0 to 3 become
	/// -1. Example: a roll of 6 returns 2.
	/// </summary>
	public int GetDragonType()
	{
		int dragonType = UnityEngine.Random.Range(0, 10);

		if (dragonType > 3)
		{
			dragonType = dragonType - 4;
		}
		else
			dragonType = -1;
		return dragonType;
	}
    #region 스폰 위치 조정시 쓰이는 배열정렬
    /// <summary>
    /// Shuffles in place. For each index from the last down to 0 it swaps that entry with one
    /// picked from the whole array, which may be the entry itself. An empty array is left
    /// untouched.
    /// </summary>
    private void Shuffle(Vector3[] Array)
    {
        int i, j;
        int MAX = Array.Length;


        for (i = MAX - 1; i >= 0; i--)
        {
            Vector3 temp;
            temp = new Vector3();
            j = UnityEngine.Random.Range(0, MAX);

            temp = Array[i];
            Array[i] = Array[j];
            Array[j] = temp;
        }
    }
    #endregion
	
	private void MakeFragments()
	{
		// Instantiates the particle prefab two units up, then tints the materials of its "item1"
		// and "item2" particle renderers.
		GameObject fragments = Instantiate(Resources.Load("Prefabs/Flagments")) as GameObject;
		fragments.transform.localPosition = new Vector3(0, 2, 0);

		fragments.transform.FindChild("item1").transform.GetComponent<ParticleSystemRenderer>().material.color = new Color32(0, 175, 175, 255);
		fragments.transform.FindChild("item2").transform.GetComponent<ParticleSystemRenderer>().material.color = new Color32(70, 58, 165, 255);


	}
	#region 캐릭터 파괴(몬스터에게 잡혔을 때)
	/// <summary>
	/// Single-mode version: hides the player at once and runs the revive-or-respawn choice after
	/// 1.5 seconds. The parameter is not read.
	/// </summary>
	public void OnAttackedPlayer(jPlayerControl jpc)
	{
		DeActivePlayer();
		StartCoroutine("OnDestroyCharacter", 1.5f);
	}
	/// <summary>
	/// Multi version: every client hides the attacked character, but only the owner's client goes
	/// on to the revive-or-respawn choice.
	/// </summary>
	public void OnAttackedPlayer(jPlayerControl jpc, bool isMine)
	{
		DeActivePlayer(jpc, isMine);
		if (isMine)
		{
			StartCoroutine("OnDestroyCharacter", 1.5f);
		}
	}

	IEnumerator OnDestroyCharacter(float wTime)
	{
		// With no gems left there is no revival offer. Single play starts the timed respawn popup,
		// and multi play sends OnReSpawnPlayer to all clients with the player ID and view ID. With
		// gems and no game over, the revival popup (type 1) is shown.
		yield return new WaitForSeconds(wTime);
		//게임오버일 경우에는 부활팝업 안 뜨게 하기
		if (_dataSet.getGemES2() <= 0)
		{
			if (StateManager.instance.ViewState == ViewState.SingleGame)
			{
				SetReSpawnTimePopUp();
			}
			else if (StateManager.instance.ViewState == ViewState.MultiGame)
			{
				int PlayerID = PhotonNetwork.player.ID;
				int ViewID = player.GetComponent<PhotonView>().viewID;
				MultiConnector.ScenePhotonView.RPC("OnReSpawnPlayer", PhotonTargets.All, PlayerID, ViewID);
			}
		}
		else if (!GameData.instance.IsGameOver)
		{
			SetRevivalPopUp();
		}
	}
    #endregion

    #region 팝업창
    private void SetPopUp()
	{
		// Registers OnPopUpResult as the callback for every popup type used in this class.
		_n_popup = GameObject.Find("N_PopupObject").GetComponent<N_Popup>();
		_n_popup.SetCallBack(OnPopUpResult);
	}
	private void SetRevivalPopUp()
	{
		// The revival popup uses an empty description slot. Its answer comes back as type 1.
		_n_popup.infoPopupData[0] = string.Empty;
		_n_popup.MakePopup(1);
	}
	
	/// <summary>
	/// Fills the result popup slots: 0 the result label, 1 and 2 earned and total gold, 3 and 4
	/// earned and total gems, 5 the clear time in N2 format (12.3456 becomes 12.35), 6 the single
	/// map index and 7 the multi gold change. Any popup still open is closed first.
	/// </summary>
	public void SetGameOverPopUp(float clearTime)
	{
		if (_n_popup.isPopupOpen)
		{
			_n_popup.closePopup();
		}
		if (StateManager.instance.ViewState == ViewState.MultiGame)
		{
			// A multi win records a win for this map and adds one to the game total. A loss only
			// plays its sound, though SetGameResultData still applies the gold loss.
			if (GameData.instance.IsWin)
            {
                _n_popup.mapClearPopupData[0] = "WIN";
                SoundManager.instance.GameWinSoundPlay();
                _dataSet.setMultiGameWinES2(1, GameData.instance.MultiMapIndex);
				_dataSet.setTotalGameES2(1);
            }
            else
            {
                _n_popup.mapClearPopupData[0] = "LOSE";
                SoundManager.instance.GameLoseSoundPlay();
            }
			_n_popup.mapClearPopupData[7] = SetGameResultData(GameData.instance.IsWin);

		}
		else
		{
			// Single play always shows CLEAR, counts one game and saves kills and map progress.
			_n_popup.mapClearPopupData[0] = "CLEAR";
			_n_popup.mapClearPopupData[6] = GameData.instance.SingleMapIndex.ToString();
			_dataSet.setTotalGameES2(1);
			SetGameResultData();
        }
		_n_popup.mapClearPopupData[1] = PlayerData.instance.EarnGold.ToString();
		_n_popup.mapClearPopupData[2] = GameData.instance.TotalGold.ToString();
		_n_popup.mapClearPopupData[3] = PlayerData.instance.EarnGem.ToString();
		_n_popup.mapClearPopupData[4] = GameData.instance.TotalGem.ToString();
		_n_popup.mapClearPopupData[5] = string.Format("{0:N2}", clearTime);
		_n_popup.MakePopup(2);
	}
    //싱글 게임 결과 셋팅
	public void SetGameResultData()
	{
        // Saves the kill counts, then the current single map index as the stored progress.
        _dataSet.setZombieKillES2(PlayerData.instance.KillZombie);
        _dataSet.setDinosaurKillES2(PlayerData.instance.KillDino);
        SetSingleMapLevel();
	}
    //멀티 게임 결과 셋팅
	public string SetGameResultData(bool isWin)
	{
        // Saves the kill counts, then adds or subtracts the stake. Map 0 is worth 1000 and map n
        // is worth 5000 × n. Example: losing on map 2 takes off 10000 gold and returns "-10000".
        _dataSet.setZombieKillES2(PlayerData.instance.KillZombie);
        _dataSet.setDinosaurKillES2(PlayerData.instance.KillDino);
        int gold = 0;
        if (GameData.instance.MultiMapIndex == 0)
        {
            gold = 1000;
        }
        else
        {
            gold = 5000 * (GameData.instance.MultiMapIndex);
        }
        if (!isWin)
        {
            gold = -1 * gold;
        }
        _dataSet.setGoldES2(_dataSet.getGoldES2() + gold);
		return gold.ToString();
	}

	public void SetSingleMapLevel()
	{
		// Stores the current single map index.
		_dataSet.setSingleMapES2(GameData.instance.SingleMapIndex);
	}

    #region 리스폰
    //5초후 리스폰
	public void SetReSpawnTimePopUp()
	{
		_n_popup.infoPopupData[0] = string.Empty;
		
		// Opens popup type 3 for the respawn countdown, which ReSpawnTimePlay updates each second.
		_n_popup.reMakePopup(3, 80);
		StartCoroutine("ReSpawnTimePlay", 1f);
	}
    /// <summary>
    /// Countdown value shown in the respawn popup. It is put back to 5 when the countdown ends, so
    /// the next death starts from 5 again.
    /// </summary>
    int reSpawnCount = 5;
    IEnumerator ReSpawnTimePlay(float wTime)
    {
        // Shows 5, 4, 3, 2, 1 and 0 one second apart. After 0 has been shown for its second, the
        // count reaches -1, the popup closes and the player respawns, about six seconds after the
        // popup opened.
        _n_popup.setInfoPopupDescription(reSpawnCount.ToString());
        yield return new WaitForSeconds(wTime);
        reSpawnCount--;
        if (reSpawnCount >= 0)
        {
            StartCoroutine("ReSpawnTimePlay", 1f);
        }
        else
        {
            reSpawnCount = 5;
            _n_popup.closePopup();
            ReSpawnPlayer();

        }
    }
    #endregion
    // Single         timeout, respawn
    private void ReSpawnPlayer()
    {
        // Reactivates the player and reattaches the camera; jpc was cached by that earlier attach.
        // The control is then reset and blinks.
        ActivePlayer();
        jpc.SetInitializePlayer();
        jpc.PlayBlink();
    }
	// Multi		ALL, isNonMine, isMine
	public void ReSpawnPlayer(jPlayerControl jpc, bool isMine)
	{
		// Reactivates the character. The owner resets its own control; on other clients the
		// opponent is marked as outside the maze again. Both blink.
		ActivePlayer(jpc, isMine);
		if (isMine)
		{
			jpc.SetInitializePlayer();
		}
		else
		{
			GameData.instance.IsOtherEnterMaze = false;
		}
		jpc.PlayBlink(isMine);
	}


	/// <summary>
	/// Handles popup answers by type. Type 1 is revival: yes revives and costs gems, no respawns.
	/// Type 2 is the result popup and tears down after TermFinishTime. Type 5 is the quit popup,
	/// where yes in multi records a loss first. Type 6 is the matching timeout, where no tears down
	/// only if ReTypeRoomName is set.
	/// </summary>
	private void OnPopUpResult(bool result, int type)
	{
        //부활
        if (type == 1)
		{
			if (result)
			{
				if(StateManager.instance.ViewState == ViewState.SingleGame)
				{
					RevivalPlayer();
				}
                else if(StateManager.instance.ViewState == ViewState.MultiGame)
                {
                    int PlayerID = PhotonNetwork.player.ID;
                    int ViewID = player.GetComponent<PhotonView>().viewID;
                    MultiConnector.ScenePhotonView.RPC("OnRevivalPlayer", PhotonTargets.All, PlayerID, ViewID);
                }
				// The gem cost is taken after the revive request, both from the saved total and
				// from this match's earned gems, and the label is refreshed.
				int gemCount = _dataSet.getGemES2();
				gemCount -= GameVar.RevivalGemCost;
				PlayerData.instance.EarnGem -= GameVar.RevivalGemCost;
				iguc.SetGemText(gemCount.ToString());
				_dataSet.setGemES2(gemCount);
			}
			else 
			{
				if (StateManager.instance.ViewState == ViewState.SingleGame)
				{
					ReSpawnPlayer();
				}
				else if(StateManager.instance.ViewState == ViewState.MultiGame)
				{
					int PlayerID = PhotonNetwork.player.ID;
					int ViewID = player.GetComponent<PhotonView>().viewID;
					MultiConnector.ScenePhotonView.RPC("OnReSpawnPlayer", PhotonTargets.All, PlayerID, ViewID);
				}
			}
		}
		//게임 결과창 버튼들 선택(처음으로, 승리창)
		else if(type == 2)
        {
			StartCoroutine("OnGameOver", TermFinishTime);
		}
		//게임종료버튼(좌측 상단 X버튼)
		else if(type == 5)
		{
			//게임종료(타이틀로 가기)
			if(result)
			{
				//패배로 저장하기
				if(StateManager.instance.ViewState == ViewState.MultiGame)
				{
					// Quitting a multi game counts as a loss, so the map's gold stake is taken
					// away before teardown.
					SetGameResultData(false);
				}
					GameDestroy();
			}
		}
		else if (type == 6)
        {
			//매칭중간취소(못찾을 경우 뜸)
			if (!result)
			{
				//두 번째 제외 첫시도때는 매치방 조회를 따로 처리하니 멀티매칭화면을 건너뛰게 된다.
				//(두번쨰 시도부터 매치 방 조회를 처리하도록)
				if (connectAJR.ReTypeRoomName)
				{
					// Tears down only when ReTypeRoomName is set; otherwise the matching screen
					// stays open.
					GameDestroy();
				}

			}
		}
	}

	private void RevivalPlayer()
	{
        // Same path as ReSpawnPlayer, except that the control gets SetRevivalPlayer instead of
        // SetInitializePlayer.
        ActivePlayer();
        jpc.SetRevivalPlayer();
        jpc.PlayBlink();
    }
    public void RevivalPlayer(jPlayerControl jpc, bool isMine)
    {
        // The owner restores its own control, and every client makes the character blink.
        ActivePlayer(jpc, isMine);
        if (isMine)
        {
            jpc.SetRevivalPlayer();
        }
        jpc.PlayBlink(isMine);
    }

    private void ActivePlayer()
    {
        // IsSpawn must be cleared before SetCameraObject, because that method parks the camera
        // instead of attaching it while IsSpawn is true.
        PlayerData.instance.IsSpawn = false;
        player.gameObject.SetActive(true);
        SetCameraObject(player.gameObject);
    }


    private void ActivePlayer(jPlayerControl jpc, bool isMine)
    {
        if (isMine)
        {
            PlayerData.instance.IsSpawn = false;
            player.gameObject.SetActive(true);
            SetCameraObject(player.gameObject);
        }
        else
        {
            // For the opponent only the object is shown, and the camera is not touched.
            other.gameObject.SetActive(true);
        }
    }

	private void DeActivePlayer()
	{
		// IsSpawn is set first so SetCameraObject moves the camera off the player. The player is
		// deactivated only after that, so the camera, as a child, is not deactivated with it.
		PlayerData.instance.IsSpawn = true;
		SetCameraObject(player.gameObject);
		player.gameObject.SetActive(false);
	}
	private void DeActivePlayer(jPlayerControl jpc, bool isMine)
	{
		// Only the owner moves its camera, but every client hides the attacked character.
		if (isMine)
		{
			PlayerData.instance.IsSpawn = true;
			SetCameraObject(player.gameObject);
		}
		jpc.gameObject.SetActive(false);

	}
	#endregion

	#region NoContinue
	public void ClearGameObjects()
    {
        // Removes the game map and the spawned objects without touching state, network or data.
        if (map)
        {
            Destroy(map.gameObject);
            map = null;
        }
        if (GameSceneObjects)
        {
            Destroy(GameSceneObjects);
        }
    }
    #endregion

    #region 방 이름으로 입장
    //방 이름으로 생성 또는 입장
    public bool CreateJoinRoom(string roomName)
    {
        // Always returns true, even when offline, where IsNetwork has already shown the error
        // popup.
        bool result = true;
        if (!IsNetwork())
        {
            return result;
        }
        // When ReTypeRoomName is set, the connector creates the named room directly. Otherwise the
        // matching screen opens and a join by that name starts.
        if (connectAJR.ReTypeRoomName)
        {
            connectAJR.ReTypeCreateRoom(roomName);
        }
        else
        {
            ClientJoinRoom();
            MultiJoin(roomName);
        }
        return result;
    }

    //매칭 화면으로 전환
    public void ClientJoinRoom()
    {
        // Same screen switch as OnChangeView type 1, but it also hides the main scene's child
        // object and moves the camera to the matching canvas.
        int mapIndex = GameData.instance.MultiMapIndex;
        StateManager.instance.ViewState = ViewState.Matching;
        _mainScene.UiPanel.gameObject.SetActive(false);
        _mainScene.childObj.gameObject.SetActive(false);
        _matchingScene.UiPanel.gameObject.SetActive(true);
        _matchingScene.goldType = mapIndex;
        _matchingScene.Init();
        SetCameraObject(null);
    }
    #endregion

    #region 연결 끊김
    //상대가 나간 경우
    public void DisconnectPlayer()
    {
        // Ignored once the game is over. An opponent leaving during play counts as a win; leaving
        // during matching cancels it and tears down.
        if (!StateManager.instance.IsGameOver)
        {
            if (StateManager.instance.ViewState == ViewState.MultiGame)
            {
                GameData.instance.IsWin = true;
                GameOver();
            }
            else if (StateManager.instance.ViewState == ViewState.Matching)
            {
                _matchingScene.CancelMatchingScene();
                GameDestroy();
            }
        }
    }

    //내 연결이 끊긴 경우
    private void OnLostConnect()
    {
        // Cancels matching when needed, then tears down. The following IsNetwork call only shows
        // the network error popup when the device is offline; its result is not used.
        if (StateManager.instance.ViewState == ViewState.Matching)
        {
            _matchingScene.CancelMatchingScene();
        }
        GameDestroy();
        IsNetwork();
    }
    #endregion

	public float GetMulti3DSoundVolume()
	{
		// Volume falls linearly with distance as 1 - distance × 0.1 inside
		// Multi3DSoundMaxDistance. Example: 4 units gives 0.6. At or beyond that distance it is 0.
		float dist = Vector3.Distance(player.position, other.position);
		float result = 0f;
		if (dist < GameVar.Multi3DSoundMaxDistance)
		{
			result = (1 - dist * 0.1f);
		}
		return result;
	}

	public bool IsNetwork()
	{
        bool result = true;
		// Checks only device reachability, not the Photon connection, and shows the main scene's
		// network error popup when unreachable.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			_mainScene.setNetworkErrorPopup();
			result = false;

		}
		return result;
	}


    public void SetGameQuitPopup()
    {
        // Popup type 5 is the quit prompt; OnPopUpResult handles the answer.
        _n_popup.MakePopup(5);
    }


    //게임이 포커스를 잃었을 때(휴대폰 Home버튼 직접 터치한 것 감지하게 됨)
    private void OnApplicationPause(bool pauseStatus)
    {
        // Unity calls this on both pause and resume, and pauseStatus is not checked, so any change
        // while connected tears the session down.
        if (PhotonNetwork.connected)
        {
            if(StateManager.instance.ViewState == ViewState.Matching)
            {
                _matchingScene.CancelMatchingScene();
            }
            GameDestroy();
        }
    }
    private void OnApplicationQuit()
    {
        // Closes a live matching or multi session on quit in the same way as a pause.
        if (PhotonNetwork.connected)
        {
            if (StateManager.instance.ViewState == ViewState.Matching)
            {
                _matchingScene.CancelMatchingScene();
            }
            GameDestroy();
        }

    }
}
