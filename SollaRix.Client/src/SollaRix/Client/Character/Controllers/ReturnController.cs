/*
 * Turns the runner around. Start plays the Return animation, selects the track pointer closest to
 * the runner's backward direction, and points the third-person camera at a helper object kept on
 * the runner. The helper's yaw is taken from the skeleton root bone, and Update refreshes its
 * position and facing every frame. OnReturnFinished marks completion and hands the camera back to
 * the runner. At the end of that frame it flips the trajectory's rotation correction by 180
 * degrees and resumes running. The next Update then sets FinalizationPending, and Straight
 * follows.
 */
using SollaRix.Client.Camera;
using SollaRix.Client.Extensions;
using System.Collections;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers {
    [System.Serializable]
    public class ReturnController : TrackingController {
        public bool DrawGizmos = true;
        public Color GizmoColor = Color.red;
        public float GizmoColorInfluence = 0.5f;
        public float GizmoSize = 1.0f;
        public float GizmoTimeBeforeDelete = 20.0f;

        private GameObject _cameraTarget;
        private Transform _rootBone;

        private bool _finalize;
        private bool _set;
        private bool _returnFinished;

        protected override bool IsControlerComplete {
            get { return _returnFinished; }
        }

        /// <summary>
        /// Does the same camera target setup as Start, but without positioning or orienting the
        /// target.
        /// </summary>
        public void ResetSettings() {
            _cameraTarget = new GameObject("CameraTarget");
            _cameraTarget.transform.parent = Controller.transform;
            _cameraTarget.transform.localScale = Vector3.one;
            _rootBone = Controller.Renderer.rootBone;

            CameraController.Instance.ThirdPerson.Target = _cameraTarget.transform;
        }

        protected void SetTrigger() {
            // Latches _finalize once a layer 0 transition named ReturnToRun is seen; after that
            // the animator is no longer queried.
            if (!_finalize && Controller.Animator.IsInTransition(0)) {
                _finalize = Controller.Animator.GetAnimatorTransitionInfo(0).IsUserName("ReturnToRun");
            }
        }
        protected void AddEvent() {
            // Adds an OnAnimationFinished event to the first clip of the Return state being
            // entered. Unity then calls that function on the animated object at the clip's end.
            // _set makes sure the event is added only once.
            if (!_set && Controller.Animator.IsInTransition(0)) {
                AnimatorStateInfo state = Controller.Animator.GetNextAnimatorStateInfo(0);
                if (state.IsName("Return")) {
                    AnimationEvent myEvent = new AnimationEvent() {
                        functionName = "OnAnimationFinished",
                        time = Controller.AnimatorController.Animator.GetNextAnimationClipState(0)[0].clip.length
                    };
                    Controller.AnimatorController.Animator.GetNextAnimationClipState(0)[0].clip.AddEvent(myEvent);
                    _set = true;
                }
            }
        }
        internal override void Start(ITrajectory previous) {
            if (_trajectory == null) { _trajectory = new LiniarTrajectory(); }

            IsActive = true;

            var runnerPosition = Controller.transform.position;
            var returnDirectionEnd = Controller.transform.position;
            // Start and end coincide and both tangents are zero, so the trajectory has no length
            // of its own.
            _trajectory.Reset(runnerPosition, Vector3.zero, returnDirectionEnd, Vector3.zero, ZeroLevelPlane, previous);

            Controller.MovementDirection = Vector3.forward;
            RotationDirectionMask = Vector3.forward + Vector3.right;
            TranslationMask = Vector3.forward + Vector3.right;
            _returnFinished = false;

            Controller.AnimatorController.SetState(AnimatorController.States.Return);
            NextExecutingController = Controller.Straight;
            // The backward direction is relative to the runner's current facing. If no such
            // pointer is reported, the controller finalizes at once and Straight follows.
            if (!Controller.ContainsPointerClosestToDirection(-Controller.transform.forward, 10.0f)) {
                Debug.LogError("SelectPreviousPointerClosestToDirection = false");
                FinalizationPending = true;
            }
            else {
                Controller.SelectPointerClosestToDirection(-Controller.transform.forward, 10.0f);
            }

            // The camera target is created once and reused by later returns.
            if (_cameraTarget == null) {
                _cameraTarget = new GameObject("CameraTarget");
            }
            _cameraTarget.transform.parent = Controller.transform;
            _cameraTarget.transform.localScale = Vector3.one;
            _rootBone = Controller.Renderer.rootBone;
            // The camera target faces along the horizontal part of the root bone's up axis.
            // Zeroing y gives LookRotation a level direction.
            Vector3 a = _rootBone.up;
            _cameraTarget.transform.position = Controller.transform.position;
            _cameraTarget.transform.rotation = Quaternion.LookRotation(new Vector3(a.x, 0.0f, a.z));
            CameraController.Instance.ThirdPerson.Target = _cameraTarget.transform;
        }
        internal override void Update(float speed) {
            // Completion is checked before evaluating, so the update after OnReturnFinished
            // finalizes without moving the runner.
            if (IsControlerComplete) {
                FinalizationPending = true;
                return;
            }
            _trajectory.Evaluate(speed, SmoothedDeltaTime, 0.0f);
            Vector3 up = _rootBone.up;
            _cameraTarget.transform.position = Controller.transform.position;
            _cameraTarget.transform.rotation = Quaternion.LookRotation(new Vector3(up.x, 0.0f, up.z));
        }
        internal override void ProcessInput(Command command) { }

        /// <summary>
        /// Sets the flag that Update turns into finalization, then starts the rotation coroutine on
        /// the runner and retargets the camera to the runner itself.
        /// </summary>
        public void OnReturnFinished() {
            _returnFinished = true;
            Controller.StartCoroutine(RotateAtEnd());
            CameraController.Instance.ThirdPerson.Target = Controller.transform;
        }
        internal override bool IsIndependantFromController(TrackingController controller) {
            return !Equals(controller);
        }
        internal override void ForceRemove() { }

        private IEnumerator RotateAtEnd() {
            // The runner's rotation is read only after the current frame has finished.
            yield return new WaitForEndOfFrame();
            Vector3 forward = Controller.transform.rotation * Vector3.forward;
            // FromToRotation from forward to its reverse is a half turn, which is applied through
            // the trajectory.
            _trajectory.RotationCorrection = Quaternion.FromToRotation(forward, -forward);
            Controller.AnimatorController.SetState(AnimatorController.States.Run);
            // Re-registers this handler on the runner for a later return.
            Controller.ReturnFinished = OnReturnFinished;
        }
    }
}
