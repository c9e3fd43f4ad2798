// Stands in for Photon PUN's SupportLogging component: logs the connection's steps for support.
using UnityEngine;

public class SupportLogging : MonoBehaviour
{
    public bool LogTrafficStats;

    void OnConnectedToMaster() { Log("OnConnectedToMaster"); }
    void OnJoinedRoom() { Log("OnJoinedRoom " + PhotonNetwork.room.name + " as player " + PhotonNetwork.player.ID); }
    void OnDisconnectedFromPhoton() { Log("OnDisconnectedFromPhoton"); }

    void Log(string what)
    {
        Debug.Log("SupportLogger " + what + " state: " + PhotonNetwork.connectionStateDetailed + (LogTrafficStats ? " messages sent: " + PhotonCloud.Sent.Count : ""));
    }
}
