/*
 * Serializable storage panel widgets, handed to StorageInfoWindow in the controller's Awake.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Info
{
    [Serializable]
    public sealed class StorageInfoWindowControls
    {
        public UIWidget Window;
        public UILabel StorageCapacity;
        public UISprite ResourceIcon;
    }
}
