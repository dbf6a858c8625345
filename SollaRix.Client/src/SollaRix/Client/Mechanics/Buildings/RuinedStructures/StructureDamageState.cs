namespace SollaRix.Client.Mechanics.Buildings.RuinedStructures
{
    /// <summary>
    /// Damage flag for one player building, keyed by its client and catalog ids.
    /// </summary>
    public sealed class StructureDamageState
    {
        /// <summary>
        /// player's building id
        /// </summary>
        public int ClientId;

        /// <summary>
        /// catalog id
        /// </summary>
        public int CatalogId;

        /// <summary>
        /// is current state damaged
        /// </summary>
        public bool IsDamaged;
    }
}
