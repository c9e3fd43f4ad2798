using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Connects in Update while ConnectInUpdate is set, then joins a random room of the map or the room
/// by name. The player who finds no room builds the maze and creates the room as master; the room
/// properties carry the maze that MultiConnector.OnJoinedRoom rebuilds on the guest.
/// </summary>
public class ConnectAndJoinRandom : MonoBehaviour
{
    private Main main;
    private ShowStatusWhenConnecting SSWC;

    public bool ConnectInUpdate = false;
    public bool ReTypeRoomName = false;

    private int mapIndex;
    private string roomName;

    void Start()
    {
        main = GameObject.Find("GameMain").GetComponent<Main>();
        SSWC = GetComponent<ShowStatusWhenConnecting>();
    }

    void Update()
    {
        if (ConnectInUpdate && !PhotonNetwork.connected)
        {
            ConnectInUpdate = false;
            PhotonNetwork.ConnectUsingSettings("1");
        }
    }

    public void OnConnect(int mapIndex)
    {
        this.mapIndex = mapIndex;
        roomName = null;
    }

    public void OnConnect(string roomName)
    {
        this.roomName = roomName;
    }

    void OnConnectedToMaster()
    {
        GameData.instance.IsConnect = true;

        if (roomName != null)
        {
            PhotonNetwork.JoinRoom(roomName);
        }
        else
        {
            Hashtable expected = new Hashtable();
            expected.Add(RoomProperty.MapIndex, mapIndex);
            PhotonNetwork.JoinRandomRoom(expected, 2);
        }
    }

    void OnFailedToConnectToPhoton()
    {
        SSWC.IsServerFull = true;
    }

    void OnPhotonRandomJoinFailed()
    {
        CreateRoom(null);
    }

    /// <summary>
    /// The friend's room does not exist yet, so the name is asked again; Main.CreateJoinRoom then
    /// calls ReTypeCreateRoom.
    /// </summary>
    void OnPhotonJoinRoomFailed()
    {
        ReTypeRoomName = true;
        main._mainScene.reOpenMakeRoomPopup();
    }

    public void ReTypeCreateRoom(string roomName)
    {
        CreateRoom(roomName);
    }

    /// <summary>
    /// Builds the maze and the pickups here, as MultiConnector.OnJoinedRoom does on the guest, then
    /// creates the room with them. A named room stays out of random matching.
    /// </summary>
    void CreateRoom(string name)
    {
        main.CreateMap(PlayMode.Multi);
        main.SetEarnObject(PlayMode.Multi);

        GameData data = GameData.instance;
        int index = data.MultiMapIndex;
        Hashtable props = new Hashtable();
        props.Add(RoomProperty.MapIndex, index);
        props.Add(RoomProperty.MapName, data.GetMapName());
        props.Add(RoomProperty.TileSize, data.GetTileSize());
        props.Add(RoomProperty.Width, data.GetWidth());
        props.Add(RoomProperty.Height, data.GetHeight());
        props.Add(RoomProperty.StartIdx, data.GetStartIdx());
        props.Add(RoomProperty.FinishIdx, data.GetFinishIdx());
        props.Add(RoomProperty.GrowthAxis, (int)data.GetGrowAxis());
        props.Add(RoomProperty.MazeType, (int)data.GetMazeType());
        props.Add(RoomProperty.MazeData, data.GetOneDimensionMazeData());
        props.Add(RoomProperty.BackGroundType, data.GetBackGoundType());
        props.Add(RoomProperty.WeatherType, data.GetWeatherType());
        props.Add(RoomProperty.MazeX, data.GetMazeX());
        props.Add(RoomProperty.MazeY, data.GetMazeY());
        // SetEarnObject has shuffled these in place, and the guest places its pickups in this order.
        props.Add(RoomProperty.EmptyBlocks, data.GetEmptyBlocksPosition());
        props.Add(RoomProperty.MatTypes, data.GetMatTypes());
        // The stake, as Main.SetGameResultData counts it.
        props.Add(RoomProperty.EntryFee, index == 0 ? 1000 : 5000 * index);

        PhotonNetwork.CreateRoom(name, name == null, true, 2, props, new string[] { RoomProperty.MapIndex });
    }

    /// <summary>
    /// The guest finds the master already in the room.
    /// </summary>
    void OnJoinedRoom()
    {
        if (!PhotonNetwork.isMasterClient)
        {
            foreach (PhotonPlayer player in PhotonNetwork.playerList)
            {
                if (player != PhotonNetwork.player)
                {
                    SetOpponent(player);
                }
            }
        }
    }

    /// <summary>
    /// The master sees the guest join. The enemies were made in MultiConnector.OnJoinedRoom, so
    /// their types are known by now.
    /// </summary>
    void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        if (PhotonNetwork.isMasterClient)
        {
            Hashtable props = new Hashtable();
            props.Add(RoomProperty.DinosaurTypes, GameData.instance.GetDinosaurTypes());
            PhotonNetwork.room.SetCustomProperties(props);
            SetOpponent(player);
        }
    }

    void OnDisconnectedFromPhoton()
    {
        ReTypeRoomName = false;
    }

    /// <summary>
    /// Reads what MultiConnector.CreatePlayerObject wrote into the other player's properties.
    /// </summary>
    void SetOpponent(PhotonPlayer player)
    {
        GameData.instance.OpProfileName = (string)player.customProperties["myProfileName"];
        Texture2D tex = new Texture2D(2, 2);
        tex.LoadImage((byte[])player.customProperties["myTexture"]);
        GameData.instance.OpProfileImg = tex;
        GameData.instance.OpCountryCode = (string)player.customProperties["myCountryCode"];
        GameData.instance.OpContryImg = Resources.Load<Texture>("FlagsRoundingImg/" + GameData.instance.OpCountryCode);

        main.OnJoinClient();
    }
}
