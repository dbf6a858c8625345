/*
 * Lists boost operation codes as bytes, numbered implicitly from zero.
 */
namespace SollaRix.Services.Enums.Boost
{
    public enum BoostOpTypes : byte
    {
        TbCheckBoost,
        TbBoost,
        TbBoostFinished,
        GetBoostInfo,
        BoostHasBeenCanceled
    }
}
