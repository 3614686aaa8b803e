/// <summary>The player's data as the game's server last sent it.</summary>
public class GangBO {
    public int experiencePoints;
}
