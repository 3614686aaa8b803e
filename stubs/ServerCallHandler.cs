// Plain stand-in for the game's server. No network: it answers at once, as the server would, and
// does on the client what the server's answer does there.
using System;
using UnityEngine;

public static class ServerCallHandler
{
    const int EnergyPerPlay = 1;

    /// <summary>NotEnoughEnergy when the energy is below one play, else Success.</summary>
    public static void SyncMissionStart(MonoBehaviour caller, int energy, int health, float timeout, int mode, int level,
        Action<ServerConstants.ResponceStatusCodes, string> reply)
    {
        if (energy < EnergyPerPlay) reply(ServerConstants.ResponceStatusCodes.NotEnoughEnergy, "Not enough energy");
        else reply(ServerConstants.ResponceStatusCodes.Success, "");
    }

    /// <summary>Pays the cash and adds the XP to the player's data.</summary>
    public static void SyncMissionComplete(MonoBehaviour caller, int energy, int health, float timeout, int killPoints, int xp,
        int gold, int cash, int mode, int level, Action<ServerConstants.ResponceStatusCodes, string> reply)
    {
        Constants.incrementPlayerCash(cash);
        Constants.CachedServerData_GangBO.experiencePoints += xp;
        reply(ServerConstants.ResponceStatusCodes.Success, "");
    }
}
