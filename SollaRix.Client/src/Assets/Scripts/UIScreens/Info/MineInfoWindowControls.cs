/*
 * Serializable group of mine panel widgets, including the boost row that MineInfoWindow toggles
 * and two resource icon sprites.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Info
{
    [Serializable]
    public sealed class MineInfoWindowControls
    {
        public UIWidget Window;
        public UILabel StorageCapacity;
        public UILabel ProductionRate;
        public UIWidget BoostControls;
        public UILabel BoostPrice;
        public UISprite StorageCapacityIcon;
        public UISprite ProductionRateIcon;
    }

}
