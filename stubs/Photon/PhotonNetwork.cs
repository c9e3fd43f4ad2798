// Stands in for Photon PUN (the client) and Photon Cloud (its server): an in-process server, no network.
using System;
using System.Collections.Generic;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Holds connection and room state in static fields: each request checks the state, sets a pending
/// one, and queues its answer on PhotonMono, whose Update later runs it and broadcasts the outcome
/// through SendCallback.
/// </summary>
public enum PeerState { Disconnected, ConnectingToMasterserver, ConnectedToMaster, Joining, Joined }

public enum PhotonTargets { All, Others }

public class NetworkingPeer
{
    // The in-process server's clock runs with the frames.
    public int ServerTimeInMilliSeconds { get { return (int)(Time.time * 1000); } }
}

public static class PhotonNetwork
{
    /// <summary>
    /// sendRate is not read in this stub; only sendRateOnSerialize paces the writes, whereas in PUN
    /// sendRate sets how often packages go out.
    /// </summary>
    public static int sendRate = 20;
    public static int sendRateOnSerialize = 10;
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
    static PhotonPlayer localPlayer = new PhotonPlayer();
    static Room currentRoom;
    static PeerState state;

    public static PhotonPlayer player { get { return localPlayer; } }
    public static Room room { get { return currentRoom; } }
    public static PeerState connectionStateDetailed { get { return state; } }
    public static bool connected { get { return state >= PeerState.ConnectedToMaster; } }
    public static bool connectedAndReady { get { return state == PeerState.ConnectedToMaster || state == PeerState.Joined; } }
    public static bool inRoom { get { return currentRoom != null; } }
    public static bool isMasterClient { get { return currentRoom != null && currentRoom.master == localPlayer; } }
    public static PhotonPlayer[] playerList { get { return currentRoom == null ? new PhotonPlayer[0] : currentRoom.players.ToArray(); } }
    public static double time { get { return networkingPeer.ServerTimeInMilliSeconds / 1000.0; } }

    // Nothing travels, so there is no round trip.
    public static int GetPing() { return 0; }

    // The peer reads the in-process server's clock directly, so there is no offset to fetch.
    public static void FetchServerTimestamp() { }

    /// <summary>
    /// The gameVersion is not read here, whereas PUN uses it to keep clients of different versions
    /// apart.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (state != PeerState.Disconnected) return false;
        state = PeerState.ConnectingToMasterserver;
        PhotonMono.Queue(() =>
        {
            if (state != PeerState.ConnectingToMasterserver) return;
            if (PhotonCloud.Refuse)
            {
                state = PeerState.Disconnected;
                SendCallback("OnFailedToConnectToPhoton", null);
                return;
            }
            state = PeerState.ConnectedToMaster;
            SendCallback("OnConnectedToMaster", null);
        });
        return true;
    }

    public static void Disconnect()
    {
        if (state == PeerState.Disconnected) return;
        if (currentRoom != null)
        {
            // Leaving a room removes every networked object of it here.
            PhotonView.DestroyInstantiated(null);
            PhotonCloud.RemovePlayer(currentRoom, localPlayer);
            currentRoom = null;
        }
        state = PeerState.Disconnected;
        PhotonMono.Queue(() => SendCallback("OnDisconnectedFromPhoton", null));
    }

    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        return Join("OnPhotonRandomJoinFailed", () => PhotonCloud.FindRandom(expectedCustomRoomProperties, expectedMaxPlayers));
    }

    public static bool JoinRoom(string roomName)
    {
        return Join("OnPhotonJoinRoomFailed", () => PhotonCloud.rooms.Find(r => r.name == roomName && r.open && r.playerCount < r.maxPlayers));
    }

    public static bool CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers, Hashtable customRoomProperties, string[] propsToListInLobby)
    {
        return Join(null, () => PhotonCloud.NewRoom(roomName, isVisible, isOpen, maxPlayers, customRoomProperties, propsToListInLobby));
    }

    // The server answers in a later frame: the room found (or made) is joined, else the failure (if any) is sent.
    static bool Join(string failure, Func<Room> find)
    {
        if (state != PeerState.ConnectedToMaster) return false;
        state = PeerState.Joining;
        PhotonMono.Queue(() =>
        {
            if (state != PeerState.Joining) return;
            Room found = find();
            if (found == null)
            {
                state = PeerState.ConnectedToMaster;
                if (failure != null) SendCallback(failure, null);
                return;
            }
            PhotonCloud.AddPlayer(found, localPlayer);
            currentRoom = found;
            state = PeerState.Joined;
            SendCallback("OnJoinedRoom", null);
        });
        return true;
    }

    /// <summary>
    /// The group is not read here, whereas PUN puts the object's updates in that interest group.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
    {
        return PhotonView.Instantiate(prefabName, position, rotation, data, localPlayer, localPlayer);
    }

    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
    {
        return PhotonView.Instantiate(prefabName, position, rotation, data, null, localPlayer);
    }

    /// <summary>
    /// Unlike PUN, this stub does not check that the view is this client's or that this is the
    /// master client before destroying it.
    /// </summary>
    public static void Destroy(PhotonView targetView)
    {
        PhotonCloud.Send("Destroy " + targetView.viewID);
        UnityEngine.Object.Destroy(targetView.gameObject);
    }

    // PUN's way of calling back: the message goes by name to every object that has a MonoBehaviour.
    internal static void SendCallback(string methodName, object value)
    {
        HashSet<GameObject> targets = new HashSet<GameObject>();
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
        {
            targets.Add(((MonoBehaviour)o).gameObject);
        }
        foreach (GameObject go in targets)
        {
            if (go != null) go.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    internal static void Reset()
    {
        localPlayer = new PhotonPlayer();
        currentRoom = null;
        state = PeerState.Disconnected;
        sendRate = 20;
        sendRateOnSerialize = 10;
    }
}

// The client's service loop: runs the server's answers a frame later and serializes the views.
public class PhotonMono : MonoBehaviour
{
    static PhotonMono instance;
    readonly List<Action> queue = new List<Action>();
    float nextSerialize;

    internal static void Queue(Action action)
    {
        if (instance == null)
        {
            GameObject go = new GameObject("PhotonMono");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<PhotonMono>();
        }
        instance.queue.Add(action);
    }

    // Serializes first, so that objects made by this frame's answers have started by their first write.
    void Update()
    {
        if (PhotonNetwork.inRoom && Time.time >= nextSerialize)
        {
            nextSerialize = Time.time + 1f / PhotonNetwork.sendRateOnSerialize;
            PhotonView.SerializeOwn();
        }

        Action[] due = queue.ToArray();
        queue.Clear();
        foreach (Action action in due) action();
    }
}
