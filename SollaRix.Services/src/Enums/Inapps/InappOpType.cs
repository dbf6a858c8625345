/*
 * Byte codes for in-app purchase operations; verification is the only one.
 */
namespace SollaRix.Services.Enums.Inapps
{
    public enum InappOpType : byte
    {
        VerifyInapp
    }
}
