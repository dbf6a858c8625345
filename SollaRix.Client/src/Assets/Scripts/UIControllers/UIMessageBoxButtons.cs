/*
 * Flag set of message box buttons that combine bitwise, with All joining the three single buttons.
 */
using System;

namespace Assets.Scripts.UIControllers
{
    [Flags]
    public enum UIMessageBoxButtons
    {
        None = 0x0,
        Close = 0x1,
        Accept = 0x2,
        Discard = 0x4,
        All = Close | Accept | Discard
    }
}
