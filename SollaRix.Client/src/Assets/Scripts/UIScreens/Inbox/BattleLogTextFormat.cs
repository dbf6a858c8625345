/*
 * Pairs the text of a battle result with the color its label is drawn in.
 */
namespace Assets.Scripts.UIScreens.Inbox {
    using System;
    using UnityEngine;

    [Serializable]
    public sealed class BattleLogTextFormat {
        public string Text;
        public Color Color;
    }
}
