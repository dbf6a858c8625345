namespace SollaRix.Client.Mechanics.Raid.Champions
{
    /// <summary>
    /// What the raid screen's palette may ask of the raid: switching champions and starting the
    /// current champion's ultimate.
    /// </summary>
    public interface IRaidChampionsController
    {
        RaidChampionsCollection ChampionsCollection { get; }
        UltimatesCooldownController UltimatesCooldownController { get; }

        void TryChangeChampion(string championClass);
        void TryStartUltimateOfCurrentChampion(string championClass);
        void ChangeChampionForced(string championClass);
    }
}
