namespace SollaRix.Client.Collections.Syncronized.Providers
{
    /// <summary>
    /// Which of an asset's prefabs is wanted: the city builder one or the raid (runner) one.
    /// </summary>
    public enum PrefabMode
    {
        CityBuilder,
        Runner
    }
}
