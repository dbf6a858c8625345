/*
 * Finishes when the ColliderTriggerListenerComponent on the marker named StringArg1 reports a trap
 * destructor entering its trigger. A missing marker or a missing listener logs an error and ends
 * the step at once. Undo and the callback both unsubscribe, so the listener keeps no handler from
 * this step after either one runs.
 */
namespace SollaRix.Client.Tutorial
{
    using UnityEngine;

    public sealed class CommandWaitForColliderEnter:BaseCommand,ITutorialCommand
    {
        private readonly IMarkerStaticLibrary _library;
        private bool _started;
        private ColliderTriggerListenerComponent _listener;
        public CommandWaitForColliderEnter(ICommandRecord cmd, ITutorialCommandLinks links):base(cmd)
        {
            _library = links.MarkerLibrary;
        }

        void ITutorialCommand.Execute()
        {
            if (_started)
            {
                return;
            }

            _started = true;
            // The marker must be present under the exact key StringArg1 in the library's
            // GameObjectMarkers.
            if (!_library.GameObjectMarkers.ContainsKey(_args.StringArg1))
            {
                Debug.LogError("Cant find marker with name = " + _args.StringArg1+" in library");
                _isDone = true;
                return;
            }

            IMarker marker = _library.GameObjectMarkers[_args.StringArg1];
            _listener = marker.Target.GetComponent<ColliderTriggerListenerComponent>();
            if(_listener==null)
            {
                Debug.LogError("cant find listener at "+_args.StringArg1);
                _isDone = true;
                return;
            }

            _listener.Triggered += CallBackFunc;
        }

        /// <summary>
        /// Undo only removes the handler; a step that is already done stays done.
        /// </summary>
        void ITutorialCommand.Undo()
        {
            if (_listener != null)
            {
                _listener.Triggered -= CallBackFunc;
            }
        }

        /// <summary>
        /// Unsubscribes first so that a second entry does not call back again.
        /// </summary>
        private void CallBackFunc()
        {
            if (_listener != null)
            {
                _listener.Triggered -= CallBackFunc;
            }

            _isDone = true;
        }
    }
}
