/*
 * Holds priority numbers that trap effects pass to the controls manager when they request a
 * controls change. For example, FreezeEffect uses Freeze and BoulderStunEffect uses BoulderStun.
 * These are mutable static fields, not constants.
 */
namespace SollaRix.Client.Mechanics
{
    public static class TrapControlsChangePriority
    {
        public static int BoulderStun = 1000;
        public static int Polymorph = 995;
        public static int Freeze = 990;
        public static int ChainTrap = 985;
        public static int Spring = 980;
        public static int HiddenBeam = 975;
        public static int Electroshock = 970;
        public static int Door = 965;
        public static int SteamTraps = 960;
        public static int StupefyGas = 500;
        public static int Treadmill = 490;
        
    }
}
