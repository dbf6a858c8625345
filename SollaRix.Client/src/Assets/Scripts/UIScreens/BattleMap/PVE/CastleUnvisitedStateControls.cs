/*
 * Inspector reference for the lock icon of a locked level.
 */
using System;

namespace Assets.Scripts.UIScreens.BattleMap.PVE
{
    [Serializable]
    public sealed class CastleUnvisitedStateControls
    {
        public UISprite LockedIcon;
    }
}
