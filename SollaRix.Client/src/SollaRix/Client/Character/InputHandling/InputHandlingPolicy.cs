using SollaRix.Client.Mechanics.Raid.CommandsHandling;

namespace SollaRix.Client.Character.InputHandling
{
    /// <summary>
    /// The shared input policies: the normal controls, the one that ignores input, and the one
    /// with the directions inverted.
    /// </summary>
    public static class InputHandlingPolicy
    {
        private static readonly IInputHandlingPolicy _raidStart = new RelayInputHandlingPolicy();

        private static readonly IInputHandlingPolicy _invertInput = new RelayInputHandlingPolicy
            {
                OnSwipeUp = marshall => Default.OnSwipeDown(marshall),
                OnSwipeDown = marshall => Default.OnSwipeUp(marshall),
                OnSwipeLeft = marshall => Default.OnSwipeRight(marshall),
                OnSwipeRight = marshall => Default.OnSwipeLeft(marshall),
                OnSingleTap = marshall => Default.OnSingleTap(marshall),
                OnActivateUlt = marshall => Default.OnActivateUlt(marshall)
            };

        public static IInputHandlingPolicy Default
        {
            get { return DefaultInputHandlingPolicy.Instance; }
        }

        /// <summary>
        /// Ignores every input; a champion is under it until its run starts.
        /// </summary>
        public static IInputHandlingPolicy RaidStart
        {
            get { return _raidStart; }
        }

        /// <summary>
        /// The default controls with up and down, and left and right, swapped.
        /// </summary>
        public static IInputHandlingPolicy InvertInput
        {
            get { return _invertInput; }
        }
    }
}
