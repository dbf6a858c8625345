/*
 * Shows or hides the tutorial swipe arrow. With BoolArg1 true it parses StringArg1 into a
 * SwipeType and places the arrow symmetrically about the origin, FloatArg1 out on each side; with
 * false it hides the arrow. Every path finishes at once, and there is no Undo.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    // Imported here, not at the top, so that its SwipeType wins over EasyTouch's global one.
    using UI;

    public sealed class CommandSetSwipeArrowTip : BaseCommand, ITutorialCommand
    {
        private readonly ITutorialScreenController _tutorialScreen;
        private SwipeType _parsedSwipeType;

        /// <summary>
        /// This default is replaced by FloatArg1 on every Execute, before any branch runs.
        /// </summary>
        private float _arrowDistance = 100f;

        public CommandSetSwipeArrowTip(ICommandRecord cmd, ITutorialCommandLinks links)
            :base(cmd)
        {
            _tutorialScreen = links.TutorialScreen;
        }

        void ITutorialCommand.Execute()
        {
            _arrowDistance = _args.FloatArg1;
            if (! _args.BoolArg1)
            {
                _tutorialScreen.SetSwipeArrowActive(_args.BoolArg1,Vector2.zero,Vector2.zero);
                _isDone = true;
                return;
            }


            _parsedSwipeType = default(SwipeType);
            try
            {
                // Enum.Parse throws on a name that is not in SwipeType; that case is logged, and
                // the command finishes without showing an arrow.
                _parsedSwipeType = (SwipeType)Enum.Parse(typeof (SwipeType), _args.StringArg1);
            }
            catch (Exception e)
            {
                Debug.LogError("cant parse enum value from string = " 
                    + _args.StringArg1+" "+e.Message + e.StackTrace);
                _isDone = true;
                return;
            }

            // A string that parses to the type's default value, such as "0", is refused as well.
            if (_parsedSwipeType == default(SwipeType))
            {
                Debug.LogError("cant parse enum value from string = "+_args.StringArg1);
                _isDone = true;
                return;
            }

            SetArrowSwipe();

            _isDone = true;
        }

        private void SetArrowSwipe()
        {
            // Start and end mirror each other about the origin, so SwipeLeft with distance 100
            // runs from (100, 0) to (-100, 0); a type outside the four handled ones keeps both
            // points at zero.
            var start = Vector2.zero;
            var end = Vector2.zero;

            if (_parsedSwipeType == SwipeType.SwipeUp)
            {
                start = new Vector2(0f, -_arrowDistance);
                end = new Vector2(0f, _arrowDistance);
            }
            else if (_parsedSwipeType == SwipeType.SwipeDown)
            {
                start = new Vector2(0f, _arrowDistance);
                end = new Vector2(0f, -_arrowDistance);
            }
            else if (_parsedSwipeType == SwipeType.SwipeLeft)
            {
                start = new Vector2(_arrowDistance, 0f);
                end = new Vector2(-_arrowDistance, 0f);
            }
            else if (_parsedSwipeType == SwipeType.SwipeRight)
            {
                start = new Vector2(-_arrowDistance, 0f);
                end = new Vector2(_arrowDistance, 0f);
            }

            // BoolArg1 is always true here, since the false case returned earlier in Execute.
            _tutorialScreen.SetSwipeArrowActive(_args.BoolArg1, start, end);
        }
    }
}
