using UnityEngine;

/// <summary>The player's energy: each play spends one, and it is full at first.</summary>
public static class EnergyManager {
    const string ENERGY = "ENERGY";
    const int FullEnergy = 5;

    public static int EnergyValue {
        get { return PlayerPrefs.GetInt(ENERGY, FullEnergy); }
    }

    public static bool HasEnoughEnergyToPlay () {
        return EnergyValue >= 1;
    }

    public static void UseEnergy () {
        PlayerPrefs.SetInt(ENERGY, EnergyValue - 1);
    }
}
