namespace SollaRix.Client.CityBuilder
{
    /// <summary>
    /// Kind of object placed on the city grid. Tile, Trap and Building start at 0 because
    /// EditController indexes its validators and correctors by this value; NotDetected is below
    /// them, so it gets neither.
    /// </summary>
    public enum TileType
    {
        NotDetected = -1,
        Tile,
        Trap,
        Building,
        RoadBlock,
        ResourceSack,
        ChampionGrave
    }
}
