/*
 * Sequence operation codes 0 to 3, with the default int type.
 */
namespace SollaRix.Services.Enums.Sequences
{
    public enum SequenceOpTypes
    {
        GetSequencesMainTable,
        GetSeqTiles,
        GetSeqTraps,
        GetSeqBuildings
    }
}
