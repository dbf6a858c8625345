/*
 * Waits for a swipe in the direction named by StringArg1. With BoolArg1 it also sends the matching
 * character command: Up jumps, Down sends Thumble, and Left and Right turn. The first Execute
 * parses the direction and subscribes to EasyTouch.On_Swipe; later calls do nothing. A parse
 * failure or None ends the step at once without subscribing. A matching swipe or Undo removes the
 * handler.
 */
namespace SollaRix.Client.Tutorial
{
    using System;
    using Character;
    using Mechanics.Raid.CommandsHandling;
    using UnityEngine;

    public sealed class CommandWaitForSwipeInput : BaseCommand, ITutorialCommand
    {
        private SwipeType _waitingSwipeType;
        private readonly CharacterManager _characterManager;
        private bool _isStarted;

        public CommandWaitForSwipeInput(ICommandRecord cmd, ITutorialCommandLinks links) : base(cmd)
        {
            _characterManager = links.CharacterManager;
        }

        void ITutorialCommand.Execute()
        {
            // Setup runs only on the first call; after that, the swipe handler drives completion.
            if (!_isStarted)
            {
                _waitingSwipeType = SwipeType.None;
                _isStarted = true;
                try
                {
                    // The parse is case-sensitive, and an unknown name throws; the catch below
                    // logs this.
                    _waitingSwipeType = (SwipeType) Enum.Parse(typeof (SwipeType), _args.StringArg1);
                }
                catch (Exception ex)
                {
                    Debug.LogError("cant parse enum value from string = " + _args.StringArg1 + " " + ex.Message +
                                   ex.StackTrace);
                    _isDone = true;
                    return;
                }

                if (_waitingSwipeType == SwipeType.None)
                {
                    Debug.LogError("cant parse enum value from string = " + _args.StringArg1);
                    _isDone = true;
                    return;
                }

                EasyTouch.On_Swipe += Swiped;
            }
        }

        void ITutorialCommand.Undo()
        {
            EasyTouch.On_Swipe -= Swiped;
        }


        private void Swiped(Gesture gesture)
        {
            // Swipes in other directions are ignored and leave the step waiting.
            if (gesture.swipe == _waitingSwipeType && _waitingSwipeType == SwipeType.Up)
            {
                if (_args.BoolArg1)
                {
                    // With BoolArg1, the character also receives the command for this swipe.
                    _characterManager.SetCommand(InputCommandType.Jump);
                }

                StopWaiting();
            }
            else if (gesture.swipe == _waitingSwipeType && _waitingSwipeType == SwipeType.Down)
            {
                if (_args.BoolArg1)
                {
                    _characterManager.SetCommand(InputCommandType.Thumble);
                }

                StopWaiting();
            }
            else if (gesture.swipe == _waitingSwipeType && _waitingSwipeType == SwipeType.Left)
            {
                if (_args.BoolArg1)
                {
                    _characterManager.SetCommand(InputCommandType.LeftTurn);
                }

                StopWaiting();
            }
            else if (gesture.swipe == _waitingSwipeType && _waitingSwipeType == SwipeType.Right)
            {
                if (_args.BoolArg1)
                {
                    _characterManager.SetCommand(InputCommandType.RightTurn);
                }

                StopWaiting();
            }
        }

        /// <summary>
        /// Shared exit for all four directions: unsubscribe, then mark the step done.
        /// </summary>
        private void StopWaiting()
        {
            EasyTouch.On_Swipe -= Swiped;
            _isDone = true;
        }
    }
}
