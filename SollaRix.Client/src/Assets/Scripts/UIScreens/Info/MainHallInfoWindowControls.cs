/*
 * Serializable group of town hall panel widgets, filled by MainHallInfoWindow and handed to it in
 * the controller's Awake.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Info
{
    [Serializable]
    public sealed class MainHallInfoWindowControls
    {
        public UIWidget Window;
        public UILabel ElixirStorageCapacity;
        public UILabel GoldStorageCapacity;
        public UILabel Energy;
        public UIWidget EnergyContainer;
        public UILabel EnergyMax;
        public UILabel EnergyRestoreSpeed;
    }

}
