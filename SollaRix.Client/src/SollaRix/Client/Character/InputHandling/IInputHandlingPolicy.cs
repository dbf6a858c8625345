using SollaRix.Client.Mechanics.Raid.CommandsHandling;

namespace SollaRix.Client.Character.InputHandling
{
    /// <summary>
    /// Turns the player's gestures and keys into raid commands; the one in
    /// CharacterManager.ActiveInputHandlingPolicy receives every input event.
    /// </summary>
    public interface IInputHandlingPolicy
    {
        void OnSwipeUp(RaidCommandsMarshall marshall);
        void OnSwipeDown(RaidCommandsMarshall marshall);
        void OnSwipeLeft(RaidCommandsMarshall marshall);
        void OnSwipeRight(RaidCommandsMarshall marshall);
        void OnSingleTap(RaidCommandsMarshall marshall);
        void OnStandDown(RaidCommandsMarshall marshall);
        void OnStandUp(RaidCommandsMarshall marshall);
        void OnDebuggingHalt(RaidCommandsMarshall marshall);
        void OnActivateUlt(RaidCommandsMarshall marshall);
    }
}
