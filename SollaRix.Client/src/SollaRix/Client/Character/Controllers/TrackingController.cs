/*
 * Base for the unit's movement modes. Each subclass owns an ITrajectory, starts it from the
 * previous mode's trajectory and advances it in Update. It queues the next mode through
 * NextExecutingController and FinalizationPending.
 */
using System;
using SollaRix.Client;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers
{
    public abstract class TrackingController
    {
		// interal
        internal TrackingController NextExecutingController;
        internal bool FinalizationPending;

	    protected Plane ZeroLevelPlane;
		private bool _isActive;
        protected ITrajectory _trajectory;
        private UnitController _controller;

        /// <summary>
        /// Starts as an empty delegate, so it can be invoked without a null check.
        /// </summary>
        internal System.Action Complete = () => { };

	    internal Vector3 TranslationMask = Vector3.one;
	    internal Vector3 RotationDirectionMask = Vector3.one;

        public bool IsActive
        {
            get { return _isActive; }
            internal set { _isActive = value; }
        }

        internal ITrajectory Trajectory
        {
            get { return _trajectory; }
        }

        public UnitController Controller
        {
            get { return _controller; }
            // Rebuilds ZeroLevelPlane with an upward normal through the new unit's Offset, so the
            // plane is only valid after Controller is assigned.
            set
            {
                _controller = value;
                ZeroLevelPlane = new Plane(Vector3.up, Controller.Offset);
            }
        }

        public float SmoothedDeltaTime
        {
            // Returns Unity's frame delta as it is, with no smoothing.
            get { return Time.deltaTime; }
        }

		protected Vector3 ProjectToZeroLevel(Vector3 vector)
		{
            return vector - Vector3.Project(vector, ZeroLevelPlane.normal);
		}

        internal abstract bool IsIndependantFromController(TrackingController controller);

        protected abstract bool IsControlerComplete { get; }

        internal abstract void Start(ITrajectory previous);
        internal abstract void Update(float speed);
        internal abstract void ProcessInput(Command command);
        internal abstract void ForceRemove();

	    public void ReleaseController(UnitController controller)
	    {
		    // Clears the reference only when it matches, so releasing a different unit has no
		    // effect.
		    if (_controller == controller)
		    {
                _controller = null;
		    }
	    }
    }
}
