using UnityEngine;
using System.Collections;

internal static class TeamExtensions 
{
    /// <summary>Get a player's assigned team. If the player doesn't have one, Team.none is returned.</summary>
    /// <param name="player">The network player (a PUN PhotonPlayer).</param>
    /// <returns>A Team. Can become Team.none in the process.</returns>
    public static PunTeams.Team GetTeam(this PhotonPlayer player)
    {
        object teamId;
        if (player.customProperties.TryGetValue("team", out teamId))
        {
            return (PunTeams.Team)(byte)teamId;
        }

        return PunTeams.Team.none;
    }

    /// <summary>Change the player's team.</summary>
    public static void SetTeam(this PhotonPlayer player, PunTeams.Team team)
    {
        if (!PhotonNetwork.connectedAndReady)
        {
            Debug.LogWarning("JoinTeam was called in state: " + PhotonNetwork.connectionStateDetailed + ". Not connectedAndReady.");
        }

        PunTeams.Team currentTeam = player.GetTeam();
        if (currentTeam != team)
        {
            ExitGames.Client.Photon.Hashtable playerProps = new ExitGames.Client.Photon.Hashtable();
            playerProps.Add("team", (byte)team);
            player.SetCustomProperties(playerProps);
        }
    }
}
