/*
 * Inspector references for a castle in the current state.
 */
using System;

namespace Assets.Scripts.UIScreens.BattleMap.PVE
{
    [Serializable]
    public sealed class CastleCurrentStateControls
    {
        public UISprite Active;
        public UISprite Inactive;
        public UIButtonController AttackButton;
    }
}
