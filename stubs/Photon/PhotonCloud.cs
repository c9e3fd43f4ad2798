// Stands in for Photon PUN (the client) and Photon Cloud (its server): the rooms and players, and the remote
// peer ("the opponent") that the Host and tests play through PhotonCloud.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace ExitGames.Client.Photon
{
    // A missing key reads as null.
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object value; TryGetValue(key, out value); return value; }
            set { base[key] = value; }
        }

        internal void Merge(Hashtable other)
        {
            if (other != null) foreach (KeyValuePair<object, object> p in other) base[p.Key] = p.Value;
        }
    }
}

public class PunTeams
{
    public enum Team : byte { none }
}

public class PhotonPlayer
{
    public int ID { get; internal set; } = -1;
    public readonly Hashtable customProperties = new Hashtable();

    public void SetCustomProperties(Hashtable propertiesToSet) { customProperties.Merge(propertiesToSet); }
}

public class Room
{
    public string name { get; internal set; }
    public bool open;
    public readonly Hashtable customProperties = new Hashtable();
    public int playerCount { get { return players.Count; } }
    internal bool visible;
    internal int maxPlayers;
    internal string[] lobbyProperties;
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal PhotonPlayer master;
    internal int lastID;

    public void SetCustomProperties(Hashtable propertiesToSet) { customProperties.Merge(propertiesToSet); }
}

public static class PhotonCloud
{
    // Setting: the server is full and refuses every connect.
    public static bool Refuse;
    // What the local side sent to the opponent (RPCs, instantiations, destroys); each is printed too.
    public static readonly List<string> Sent = new List<string>();
    internal static readonly List<Room> rooms = new List<Room>();
    // The opponent while it is in a room.
    static PhotonPlayer opponent;
    static Room opponentRoom;

    public static void Reset()
    {
        Refuse = false;
        Sent.Clear();
        rooms.Clear();
        opponent = null;
        opponentRoom = null;
        PhotonNetwork.Reset();
        PhotonView.Reset();
    }

    // The opponent joins the local player's room (null when there is none or it is closed or full).
    public static PhotonPlayer Join(Hashtable playerProps)
    {
        Room room = PhotonNetwork.room;
        if (room == null || !room.open || room.playerCount >= room.maxPlayers) return null;
        EnterOpponent(room, playerProps);
        PhotonNetwork.SendCallback("OnPhotonPlayerConnected", opponent);
        return opponent;
    }

    // The opponent makes a visible room of its own, as its master, for the local player to join.
    public static Room CreateRoom(string name, Hashtable roomProps, string[] lobbyProps, bool open, Hashtable playerProps)
    {
        Leave();
        Room room = NewRoom(name, true, open, 2, roomProps, lobbyProps);
        if (room != null) EnterOpponent(room, playerProps);
        return room;
    }

    public static void Leave()
    {
        if (opponent == null) return;
        PhotonPlayer gone = opponent;
        Room room = opponentRoom;
        bool wasMaster = room.master == gone;
        RemovePlayer(room, gone);
        opponent = null;
        opponentRoom = null;
        if (room != PhotonNetwork.room) return;
        PhotonView.DestroyInstantiated(gone);
        if (wasMaster) PhotonNetwork.SendCallback("OnMasterClientSwitched", PhotonNetwork.player);
        PhotonNetwork.SendCallback("OnPhotonPlayerDisconnected", gone);
    }

    // Calls the [RPC] method on that view here, as the opponent's RPC arriving.
    public static void Rpc(int viewID, string methodName, params object[] args)
    {
        PhotonView view = PhotonView.Find(viewID);
        if (view == null) Debug.LogWarning("No PhotonView " + viewID + " for RPC " + methodName);
        else view.Run(methodName, args);
    }

    // The opponent's copy of its character (or, with sceneObject, of a scene object it made as master).
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, object[] data, bool sceneObject = false)
    {
        return PhotonView.Instantiate(prefabName, position, rotation, data, sceneObject ? null : opponent, opponent);
    }

    // The opponent's serialized values for one of its views, read at once by the view's OnPhotonSerializeView.
    public static void Serialize(int viewID, params object[] values)
    {
        PhotonView.Find(viewID).Serialize(values, opponent);
    }

    static void EnterOpponent(Room room, Hashtable playerProps)
    {
        Leave();
        opponent = new PhotonPlayer();
        opponent.customProperties.Merge(playerProps);
        AddPlayer(room, opponent);
        opponentRoom = room;
    }

    internal static void Send(string message)
    {
        if (!PhotonNetwork.inRoom) return;
        Sent.Add(message);
        Console.WriteLine("to opponent: " + message);
    }

    internal static string Format(object[] values)
    {
        return values == null ? "" : string.Concat(values.Select(v => " " + Text(v)));
    }

    static string Text(object v)
    {
        if (v == null) return "null";
        IEnumerable list = v as Array;
        return list != null ? "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]" : Convert.ToString(v, CultureInfo.InvariantCulture);
    }

    internal static Room NewRoom(string name, bool visible, bool open, int maxPlayers, Hashtable props, string[] lobbyProps)
    {
        if (name != null && rooms.Exists(r => r.name == name)) return null;
        Room room = new Room { name = name ?? Guid.NewGuid().ToString(), visible = visible, open = open, maxPlayers = maxPlayers, lobbyProperties = lobbyProps ?? new string[0] };
        room.customProperties.Merge(props);
        rooms.Add(room);
        return room;
    }

    // An open visible room of that size whose lobby properties hold every expected value.
    internal static Room FindRandom(Hashtable expected, byte maxPlayers)
    {
        return rooms.Find(r => r.open && r.visible && r.playerCount < r.maxPlayers && (maxPlayers == 0 || r.maxPlayers == maxPlayers)
            && (expected == null || expected.All(p => r.lobbyProperties.Contains(p.Key as string) && Equals(r.customProperties[p.Key], p.Value))));
    }

    internal static void AddPlayer(Room room, PhotonPlayer player)
    {
        player.ID = ++room.lastID;
        room.players.Add(player);
        if (room.master == null) room.master = player;
    }

    internal static void RemovePlayer(Room room, PhotonPlayer player)
    {
        room.players.Remove(player);
        if (room.players.Count == 0) rooms.Remove(room);
        else if (room.master == player) room.master = room.players[0];
    }
}
