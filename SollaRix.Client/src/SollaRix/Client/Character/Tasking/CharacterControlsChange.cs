using SollaRix.Client.Character.InputHandling;

namespace SollaRix.Client.Character.Tasking
{
    /// <summary>
    /// One override of the input policy held by CharacterControlsManager; it is also the handle
    /// passed back to CancelChange.
    /// </summary>
    public sealed class CharacterControlsChange
    {
        /// <summary>
        /// NaN means the change is not time-limited and lasts until it is cancelled.
        /// </summary>
        public float OperationTime = float.NaN;
        public IInputHandlingPolicy Policy;
        /// <summary>
        /// The change with the highest priority is the active one.
        /// </summary>
        public int Priority;
        /// <summary>
        /// Stamped by CharacterControlsManager when the change is applied.
        /// </summary>
        public float StartTime;

        public float EndTime
        {
            get { return StartTime + OperationTime; }
        }

        public bool OperationTimeLimited
        {
            get { return !float.IsNaN(OperationTime); }
        }
    }
}
