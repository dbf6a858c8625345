namespace SollaRix.Services
{
    /// <summary>
    /// The last member, None, marks that no screen is set.
    /// </summary>
    public enum Screen
    {
        PlayerСastle,
        LevelsSelect,
        Raid,
        PreviewPveCastle,
        PreviewPvpCastle,
        Tutorial,
        None
    }
}
