/*
 * Inspector references for a castle in the visited state.
 */
using System;

namespace Assets.Scripts.UIScreens.BattleMap.PVE
{
    [Serializable]
    public sealed class CastleVisitedStateControls
    {
        public UISprite Active;
        public UISprite Inactive;
        public UIButtonController AttackButton;
        public UITable TopTable;
        public UIWidget StarsContainer;
    }
}
