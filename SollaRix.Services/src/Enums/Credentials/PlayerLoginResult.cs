/*
 * Byte-sized login outcomes numbered from zero. The two obsolete members still hold their
 * positions, so removing them would renumber every later result.
 */
namespace SollaRix.Services.Enums.Credentials
{
    public enum PlayerLoginResult : byte
    {
        Success,
        Banned,
        AlreadyLogin,
        [System.Obsolete(message:"Устарело после введения логина по deviceId", error:false)]
        InvalidPassword,
        [System.Obsolete(message:"Устарело после введения логина по deviceId", error:false)]
        PlayerNotFound,
        PlayerUnderAttack,
        AttackEnded,
        IncorrectClientVersion,
        IncorrectClientPlatform,
        NeedToSetName
    }
}
