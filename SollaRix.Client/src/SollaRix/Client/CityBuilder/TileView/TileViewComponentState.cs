namespace SollaRix.Client.CityBuilder.TileView
{
    /// <summary>
    /// Look shown by a tile view. Built is the default value, so a new view counts as built.
    /// </summary>
    public enum TileViewComponentState
    {
        Built,
        Construction,
        Upgrading,
        Ruined
    }
}
