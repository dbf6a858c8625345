using System;


namespace SollaRix.Client.Mechanics.Buildings.Riggers
{
    public sealed class StructureRestoreProgress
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
        /// time remains
        /// </summary>
        public TimeSpan Remains;

        /// <summary>
        /// total time required for restore
        /// </summary>
        public TimeSpan Required;

        /// <summary>
        /// is restore finished
        /// </summary>
        public bool IsFinished { get { return Remains <= TimeSpan.Zero; } }

        /// <summary>
        /// Time already spent, for example 10 min required and 4 min remaining gives 6 min elapsed.
        /// It goes past Required if Remains is negative.
        /// </summary>
        public TimeSpan Elapsed { get { return Required - Remains; } }
    }
}
