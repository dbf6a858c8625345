using System;
using UnityEngine;

namespace SollaRix.Client.Tutorial.UI
{
    /// <summary>
    /// The tutorial's overlay: the input blocker, the hero with his message, the bouncing arrow and
    /// the swipe hint.
    /// </summary>
    public interface ITutorialScreenController
    {
        /// <summary>
        /// Raised on a tap on the input blocker.
        /// </summary>
        event Action OnBlockPanelClick;

        /// <summary>
        /// Raised when the hero has finished sliding in or out.
        /// </summary>
        event Action HeroMovementDone;

        Transform Transform { get; }

        void BlockInput(bool block);

        bool IsInputBlocked();

        /// <summary>
        /// Slides the hero in, from the right side when fromRight is set, with the icon
        /// ("Atlas.Sprite") and the text.
        /// </summary>
        void ShowHeroWithText(string heroIcon, string text, bool fromRight);

        /// <summary>
        /// Slides the hero out, to the right side when toRight is set, or takes him away at once
        /// when immediately is set.
        /// </summary>
        void HideHeroWithText(bool toRight, bool immediately);

        /// <summary>
        /// Shows the arrow over target, bouncing between the two offsets from it.
        /// </summary>
        void SetArrowToObject(GameObject target, Vector3 localStart, Vector3 localEnd);

        void HideArrow();

        /// <summary>
        /// Shows or hides the swipe hint, which runs from start to end over and over.
        /// </summary>
        void SetSwipeArrowActive(bool active, Vector2 start, Vector2 end);
    }
}
