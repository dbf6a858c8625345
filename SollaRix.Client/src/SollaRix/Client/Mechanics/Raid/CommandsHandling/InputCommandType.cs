namespace SollaRix.Client.Mechanics.Raid.CommandsHandling
{
    /// <summary>
    /// A player command to the champion. Replays store it as an int, so the order of the members
    /// must not change.
    /// </summary>
    public enum InputCommandType
    {
        None = 0,
        Stand = 1,
        StartRun = 2,
        LeftTurn = 3,
        RightTurn = 4,
        Jump = 5,
        Thumble = 6,
        UltStart = 7,
        UltStop = 8
    }
}
