/// <summary>The details of a mission, as its briefing shows them.</summary>
public class Sniper3DLevelData {
    public string Title;
    public string Objective;
    public string Target;
    public string Intel;
    public string WinCaseMessage;
    public string FailCaseMessage;
    public int CashCost;
    public string Message1;
    public int MinimumXP;
}
