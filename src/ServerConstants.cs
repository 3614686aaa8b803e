/// <summary>The game server's answers.</summary>
public class ServerConstants {
    public enum ResponceStatusCodes { Success, NotEnoughEnergy }
}
