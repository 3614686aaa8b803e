/// <summary>A weapon offered to the player.</summary>
public class WeaponInfo {
    public int id;
}
