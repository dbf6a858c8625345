/*
 * Builds an IInputHandlingPolicy out of delegate fields, one per interface method. Each explicit
 * interface method checks its field and, when it is set, calls it with the same marshall.
 * InputHandlingPolicy uses an empty relay for RaidStart. For InvertInput it fills one with lambdas
 * that forward to the default policy with the directions swapped.
 */
using System;
using SollaRix.Client.Mechanics.Raid.CommandsHandling;

namespace SollaRix.Client.Character.InputHandling
{
    /// <summary>
    /// Forwards each input to an optional delegate; an unset delegate ignores that input, so a
    /// relay with none set blocks all input.
    /// </summary>
    public sealed class RelayInputHandlingPolicy : IInputHandlingPolicy
    {
        /// <summary>
        /// The fields carry the interface method names, which is why the methods below are
        /// implemented explicitly. The handlers are reachable only through an IInputHandlingPolicy
        /// reference, while the fields are set directly.
        /// </summary>
        public Action<RaidCommandsMarshall> OnSwipeUp;
        public Action<RaidCommandsMarshall> OnSwipeDown;
        public Action<RaidCommandsMarshall> OnSwipeLeft;
        public Action<RaidCommandsMarshall> OnSwipeRight;
        public Action<RaidCommandsMarshall> OnSingleTap;
        /// <summary>
        /// InvertInput leaves this, OnStandUp and OnDebuggingHalt unset, so those inputs are
        /// dropped under it.
        /// </summary>
        public Action<RaidCommandsMarshall> OnStandDown;
        public Action<RaidCommandsMarshall> OnStandUp;
        public Action<RaidCommandsMarshall> OnDebuggingHalt;
        public Action<RaidCommandsMarshall> OnActivateUlt;

        #region POLICY ---- METHODS

        void IInputHandlingPolicy.OnSwipeUp(RaidCommandsMarshall marshall)
        {
            // Without the null check, an unset field would throw NullReferenceException.
            if (OnSwipeUp != null) OnSwipeUp(marshall);
        }
        void IInputHandlingPolicy.OnSwipeDown(RaidCommandsMarshall marshall)
        {
            if (OnSwipeDown != null) OnSwipeDown(marshall);
        }
        void IInputHandlingPolicy.OnSwipeLeft(RaidCommandsMarshall marshall)
        {
            if (OnSwipeLeft != null) OnSwipeLeft(marshall);
        }
        void IInputHandlingPolicy.OnSwipeRight(RaidCommandsMarshall marshall)
        {
            if (OnSwipeRight != null) OnSwipeRight(marshall);
        }
        void IInputHandlingPolicy.OnSingleTap(RaidCommandsMarshall marshall)
        {
            if (OnSingleTap != null) OnSingleTap(marshall);
        }
        void IInputHandlingPolicy.OnStandDown(RaidCommandsMarshall marshall)
        {
            if (OnStandDown != null) OnStandDown(marshall);
        }
        void IInputHandlingPolicy.OnStandUp(RaidCommandsMarshall marshall)
        {
            if (OnStandUp != null) OnStandUp(marshall);
        }
        void IInputHandlingPolicy.OnDebuggingHalt(RaidCommandsMarshall marshall)
        {
            if (OnDebuggingHalt != null) OnDebuggingHalt(marshall);
        }
        void IInputHandlingPolicy.OnActivateUlt(RaidCommandsMarshall marshall)
        {
            if (OnActivateUlt != null) OnActivateUlt(marshall);
        }

        #endregion
    }
}
