namespace SollaRix.Client.Collections.Syncronized.Providers.Assets
{
    /// <summary>
    /// Source of the assets a SyncAssetCollection is built from.
    /// </summary>
    public interface IAssetsProvider
    {
        SyncAsset[] Assets { get; }
    }
}
