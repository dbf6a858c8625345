namespace SollaRix.Services
{
    /// <summary>
    /// None marks that no screen is set.
    /// </summary>
    public enum Screen
    {
        PlayerCastle,
        LevelsSelect,
        Raid,
        PreviewPveCastle,
        PreviewPvpCastle,
        Tutorial,
        None,
        Loading,
        CityEditor,
        Replay
    }
}
