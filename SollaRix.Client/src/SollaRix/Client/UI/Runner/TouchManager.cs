/*
 * Routes EasyTouch swipe-end and simple-tap events to the active character input policy during a
 * raid, passing the raid's commands marshall. It is a plain object, so its subscriptions last only
 * from OpenScreenRaid to CloseScreenRaid.
 */
using SollaRix.Client.Mechanics.Raid;

namespace SollaRix.Client.UI.Runner
{
    internal sealed class TouchManager
    {
        public TouchManager()
        {
        }

        public void OpenScreenRaid()
        {
            // Each call adds another handler, so repeated opens without a close make each gesture
            // reach the policy more than once.
            EasyTouch.On_SwipeEnd += OnSwipeEnd;
            EasyTouch.On_SimpleTap += OnSimpleTap;
        }

        public void CloseScreenRaid()
        {
            EasyTouch.On_SwipeEnd -= OnSwipeEnd;
            EasyTouch.On_SimpleTap -= OnSimpleTap;
        }

        //-------------------------------------------------------------------------------------------------------------------------------------
        private void OnSwipeEnd(Gesture gesture)
        {
            // The policy is read on every event, so a policy change between gestures is picked up.
            Character.InputHandling.IInputHandlingPolicy inputHandler = SollaRix.Client.Character.CharacterManager.Instance.
                                                                                                            ActiveInputHandlingPolicy;

            Mechanics.Raid.CommandsHandling.RaidCommandsMarshall commandsMarshall = RaidController.Instance.RaidCommandsMarshall;

            // A missing policy logs an error and drops the gesture.
            if (inputHandler == null)
            {
                UnityEngine.Debug.LogError("CharacterManager.Instance.ActiveInputHandlingPolicy is null");
                return;
            }
            // Only the four directions are handled; any other swipe type is ignored.
            switch (gesture.swipe)
            {
                case SwipeType.Up:
                    inputHandler.OnSwipeUp(commandsMarshall);
                    break;
                case SwipeType.Down:
                    inputHandler.OnSwipeDown(commandsMarshall);
                    break;
                case SwipeType.Left:
                    inputHandler.OnSwipeLeft(commandsMarshall);
                    break;
                case SwipeType.Right:
                    inputHandler.OnSwipeRight(commandsMarshall);
                    break;
            }
        }
        private void OnSimpleTap(Gesture gesture)
        {
            Character.InputHandling.IInputHandlingPolicy inputHandler = SollaRix.Client.Character.CharacterManager.Instance.
                                                                                                            ActiveInputHandlingPolicy;

            if (inputHandler == null)
            {
                UnityEngine.Debug.LogError("CharacterManager.Instance.ActiveInputHandlingPolicy is null");
                return;
            }
            // Every simple tap goes to OnSingleTap, with no check on its position.
            inputHandler.OnSingleTap(RaidController.Instance.RaidCommandsMarshall);
        }
    }
}
