/*
 * Makes the tutorial wait for a click on the target's BoxCollider. It builds a proxy object under
 * the tutorial screen that has a copy of that collider, a UI widget at a fixed depth anchored to
 * the target, and an InputColliderListenerComponent whose click ends the step. A RelayActivity
 * copies the target collider's enabled state to the proxy on each update. The click callback
 * restores the input block state, stops that activity and destroys the proxy, and with BoolArg2 it
 * forwards OnClick to the target.
 */
namespace SollaRix.Client.Tutorial
{
    using Assets.Scripts.Client.Tutorial.UI;
    using Extensions;
    using UI;
    using UnityEngine;

    public sealed class CommandWaitColliderToPress : BaseCommand, ITutorialCommand
    {
        private const string ClickWaiterName = "ClickWaiter";
        private const int BestLayerDepthValue = 417;
        private readonly ITutorialScreenController _tutorialScreen;

        private BoxCollider _colliderToClick;
        private GameObject _tempColliderProxy;
        private bool _lastBlockState;
        private bool _started;
        private readonly GameLogic gameLogic;
        private IGameLogicActivity _activity;

        public CommandWaitColliderToPress(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {
            _tutorialScreen = links.TutorialScreen;
            gameLogic = links.GameLogic;
        }

        void ITutorialCommand.Execute()
        {
            // Setup runs only on the first call; after that, the click callback drives completion.
            if (_started)
            {
                return;
            }

            _started = true;
            if (_args.Target == null)
            {
                Debug.LogError("Target is null");
                _isDone = true;
                return;
            }

            // With BoolArg1, other input is blocked until the click, and the earlier block state
            // is saved so it can be restored.
            if (_args.BoolArg1)
            {
                _lastBlockState = _tutorialScreen.IsInputBlocked();
                _tutorialScreen.BlockInput(true);
            }
            _colliderToClick = _args.Target.GetComponent<BoxCollider>();

            // A target without a BoxCollider ends the step right away.
            if (_colliderToClick == null)
            {
                _isDone = true;
                Debug.LogError("Null Ref");
                return;
            }

            _tempColliderProxy = new GameObject(ClickWaiterName){ layer = 8 };

            var widget = _tempColliderProxy.AddComponent<UIWidget>();
            widget.depth = BestLayerDepthValue;

            var col = _tempColliderProxy.AddComponent<BoxCollider>();
            // Uses the same size and center as the target collider, so the clickable area matches
            // it.
            col.size = _colliderToClick.size;
            col.center = _colliderToClick.center;
            
            // The proxy is parented to the target's parent first, so position, rotation and local
            // scale are copied in the same space. It is then moved under the tutorial screen; the
            // parent setter keeps its world placement.
            _tempColliderProxy.transform.parent = _colliderToClick.transform.parent;
            _tempColliderProxy.transform.position = _colliderToClick.transform.position;
            _tempColliderProxy.transform.rotation = _colliderToClick.transform.rotation;
            _tempColliderProxy.transform.localScale = _colliderToClick.transform.localScale;
            _tempColliderProxy.transform.parent = _tutorialScreen.Transform;
            // Anchoring the widget to the target with zero offsets keeps the proxy over the target
            // after re-parenting.
            widget.SetAnchor(_colliderToClick.gameObject, 0, 0, 0, 0);

            var listener = _tempColliderProxy.AddComponent<InputColliderListenerComponent>();
            listener.ClickEvent += ClickCallBack;
            // Keeps the proxy clickable only while the target's collider is enabled. The null
            // checks cover either object being destroyed.
            _activity = new RelayActivity
            {
                Update = () =>
                {
                    if (col != null && _colliderToClick != null)
                    {
                        col.enabled = _colliderToClick.enabled;
                    }
                }
            };

            _activity.StartExecution();
        }

        /// <summary>
        /// Runs on a click on the proxy. It unsubscribes and destroys the proxy, so it does not
        /// fire again.
        /// </summary>
        private void ClickCallBack(InputColliderListenerComponent ctr)
        {
            if (_args.BoolArg1)
            {
                _tutorialScreen.BlockInput(_lastBlockState);    
            }
            
            _isDone = true;
            _activity.StopExecution();
            ctr.ClickEvent -= ClickCallBack;
            _tempColliderProxy.Destroy();
            if (_args.BoolArg2)
            {
                // Forwards the click to the real target after the proxy is gone.
                // DontRequireReceiver avoids an error when the target has no OnClick handler.
                _colliderToClick.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
