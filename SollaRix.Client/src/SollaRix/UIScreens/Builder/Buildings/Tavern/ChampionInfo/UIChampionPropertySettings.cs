/*
 * Serializable display settings for one row: name, icon identifier and pixel-perfect flag.
 */
using System;

namespace SollaRix.UIScreens.Builder.Buildings.Tavern.ChampionInfo
{
    [Serializable]
    public sealed class UIChampionPropertySettings
    {
        public string Name;
        public string IconData;
        public bool PixelPerfect;
    }
}
