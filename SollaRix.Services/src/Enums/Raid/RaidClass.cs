/*
 * Raid kinds numbered from 0 (Tutorial) to 5 (EditorMap).
 */
namespace SollaRix.Services.Enums.Raid
{
    public enum RaidClass
    {
        Tutorial,
        Pvp,
        Pve,
        Own,
        Replay,
        EditorMap
    }
}
