/*
 * An ITrajectory that never moves on its own. Evaluate, StackWith and most of Reset do nothing,
 * and positions, tangents, Step and look direction are whatever callers assign through the public
 * setters. The zero-level properties and LookRotation are derived from those assigned values and
 * from the plane stored by Reset.
 */
using UnityEngine;

namespace SollaRix.Client.Character.Controllers.Trajectory
{
    sealed class RelayTrajectory : ITrajectory
    {
        // Bezier stuff
        private Plane _zeroLevelPlane;

		public bool DrawGizmo
	    {
		    get; set;
	    }

	    public bool IsComplete
	    {
            // Always false, so completion can't be detected through this trajectory.
            get { return false; }
	    }

	    /// <summary>
	    /// Assigned directly rather than derived from Step.
	    /// </summary>
	    public Vector3 LookDirecton { get; set; }

	    public Quaternion LookRotation
	    {
            get { return RotationCorrection * Quaternion.LookRotation(Step.normalized); }
	    }

	    public Vector3 RunnerPosition { get; set; }

	    public Vector3 ZeroLevelRunnerPosition
	    {
            get { return RunnerPosition - Vector3.Project(RunnerPosition, _zeroLevelPlane.normal); }
	    }

        public float DistanceTraveled
        {
            get
            {
                return Step.magnitude;
            }
        }

        public float ZeroLevelDistanceTraveled
        {
            get
            {
                return (Step - Vector3.Project(Step, _zeroLevelPlane.normal)).magnitude;
            }
        }

	    public Vector3 StartPosition { get; set; }

	    public Vector3 TargetPosition { get; set; }

	    public Vector3 InTang { get; set; }

	    public Vector3 OutTang { get; set; }

	    public Vector3 Step { get; set; }

	    public Vector3 ZeroLevelStep
	    {
            get { return Step - Vector3.Project(Step, _zeroLevelPlane.normal); }
	    }

	    public float TimeNormalized
	    {
	        // Reports 0 whatever has been assigned, as does Time.
	        get { return 0; }
	    }

	    public float Time { 
            get
            {
                return 0;
            }
        }

	    public Vector3 AngularFactor { get; set; }

	    public Quaternion RotationCorrection { get; set; }

        public void Reset(Vector3 startPos, Vector3 inTang, Vector3 endPos, Vector3 outTang, Plane zeroPlane, ITrajectory previous = null)
        {
			// Keeps only the plane; the position and tangent arguments are not stored.
			_zeroLevelPlane = zeroPlane;
        }

	    public void Evaluate(float speed, float deltaTime, float correction = 0)
	    {
	    }

	    public void Evaluate(float deltaTime)
	    {
	    }

	    public void StackWith(ITrajectory previous)
	    {
	    }
    }
}
