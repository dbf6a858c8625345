/*
 * Moves a runner along the straight segment from StartPosition to TargetPosition. Reset sets the
 * endpoints and the starting parameter, optionally carrying over the previous trajectory's last
 * step. Each Evaluate adds speed times deltaTime to a distance counter, divides it by the segment
 * length to get the parameter, and plots the point. It records the frame's displacement as Step
 * and the change of direction as AngularFactor. The tangents only seed the first Step and the
 * first AngularFactor, and StackWith must run before the first Evaluate after a Reset.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers
{
    /// <summary>
    /// Straight path parameterised by distance: t equals travelled distance over total length.
    /// </summary>
    sealed class LiniarTrajectory : ITrajectory
    {
        // Bezier stuff
        private Vector3 _previousNonzeroStep;
        /// <summary>
        /// Only its normal is used: the ZeroLevel members subtract the component along it, ignoring
        /// the plane's distance.
        /// </summary>
        private Plane _zeroLevelPlane;
        /// <summary>
        /// Can pass 1 on the frame that overshoots, because Plot does not clamp; TimeNormalized
        /// clamps it.
        /// </summary>
        private float _time;
        private Vector3 _posBuffer;
	    /// <summary>
	    /// Distance covered along the segment; always kept equal to _time times _totalDistance.
	    /// </summary>
	    private float _distance;
	    private float _totalDistance;

        // Following stuff
        private bool _firstCall = true;

		public bool DrawGizmo
	    {
		    get;
		    set;
	    }

	    public bool IsComplete
	    {
            // A zero-length segment is complete as soon as Evaluate runs, since that branch sets
            // _time to 1.
            get { return _time >= 1; }
	    }

	    /// <summary>
	    /// Caches the last nonzero step so the facing holds when the runner stops.
	    /// </summary>
	    public Vector3 LookDirecton
	    {
            get
            {
                if (Step.normalized.sqrMagnitude > 0)
                {
                    _previousNonzeroStep = Step;
                    return RotationCorrection*Step.normalized;
                }
                // The cached step is not normalized, so this direction keeps the last step's
                // length.
                return RotationCorrection*_previousNonzeroStep;
            }
	    }

	    public Quaternion LookRotation
	    {
            get { return RotationCorrection * Quaternion.LookRotation(Step.normalized); }
	    }

	    public Vector3 RunnerPosition { get; private set; }

	    public Vector3 ZeroLevelRunnerPosition
	    {
            // With an up normal, (3,5,2) becomes (3,0,2).
            get { return RunnerPosition - Vector3.Project(RunnerPosition, _zeroLevelPlane.normal); }
	    }

        public float DistanceTraveled
        {
            get
            {
                // This is the length of the last frame's step, not the total distance covered
                // since Reset.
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

	    public Vector3 StartPosition { get; private set; }

	    public Vector3 TargetPosition { get; private set; }

	    public Vector3 InTang { get; private set; }

	    public Vector3 OutTang { get; private set; }

	    public Vector3 Step { get; private set; }

	    public Vector3 ZeroLevelStep
	    {
            get { return Step - Vector3.Project(Step, _zeroLevelPlane.normal); }
	    }

	    public float TimeNormalized
	    {
	        get { return Mathf.Clamp01(_time); }
	    }

	    public float Time { 
            get
            {
                return _time;
            }
        }

	    public Vector3 AngularFactor { get; private set; }

	    public Quaternion RotationCorrection { get; set; }

        public void Reset(Vector3 startPos, Vector3 inTang, Vector3 endPos, Vector3 outTang, Plane zeroPlane, ITrajectory previous = null)
        {
			// if the prev frame step zero, we start from previous points
			// that is target position and that is it! 
			Vector3 previousTraget = previous != null ? previous.TargetPosition : Vector3.zero;
            StartPosition = startPos;
            TargetPosition = endPos;
            InTang = inTang;
            OutTang = outTang;
			_zeroLevelPlane = zeroPlane;
            RotationCorrection = Quaternion.identity;
	        _distance = 0;
	        _totalDistance = (TargetPosition - StartPosition).magnitude;
            // Exact zero check here, while Evaluate uses Mathf.Approximately for the same test.
            _time = (TargetPosition - StartPosition).sqrMagnitude == 0 ? 1 : 0;
            // custom hermeit/bezier curve step
            if (previous != null)
            {
				// create fake distance
                var previousVector = previous.RunnerPosition + previous.Step - previousTraget;
                // The previous runner's offset from its own target after one more step, compared
                // by squared length against that step.
                var previousMagnitude = previousVector.sqrMagnitude;
                if (previousMagnitude == 0)
                {
                    // A zero offset restarts at 0, even after a zero-length segment set 1 above;
                    // Evaluate then sets 1 again.
                    _time = 0;
                }
                else
					if (previousMagnitude < previous.Step.sqrMagnitude)
					{
						// approx, find t solving | Plot(t) - startPos |.Magni = prevmgn
						_time = previousMagnitude/_totalDistance;
					}
                
                Step = previous.Step;
            }
            else
            {
                Step = inTang;
            }
            
            // Keeps the distance counter in step with the chosen parameter so Evaluate continues
            // from it.
            _distance = _time*_totalDistance;
            RunnerPosition = Plot(_time);
            // Makes the next Evaluate measure AngularFactor against InTang, and allows StackWith
            // again.
            _firstCall = true;
        }

	    public void Evaluate(float speed, float deltaTime, float correction)
	    {
	        if (Mathf.Approximately((TargetPosition - StartPosition).sqrMagnitude, 0))
	        {
	            _time = 1;
	            RunnerPosition = TargetPosition;
                AngularFactor = Vector3.zero;
                return;
	        }

            // Once complete, the runner stays pinned and Step and AngularFactor keep their last
            // values.
            if (_time >= 1)
            {
                RunnerPosition = TargetPosition;
                return;
            }

            // Advancing
	        _distance += speed*deltaTime;
	        // With a length of 10, speed 4 and deltaTime 0.5, the distance grows by 2 and t by
	        // 0.2.
	        _time = _distance/_totalDistance;
            _posBuffer = Plot(_time);
            // Difference of unit vectors: zero while the heading is unchanged, and up to length 2
            // on a reversal.
            AngularFactor = _firstCall
                                ? (_posBuffer - StartPosition).normalized - InTang.normalized
                                : (_posBuffer - RunnerPosition).normalized - Step.normalized;
            Step = _posBuffer - RunnerPosition;
            RunnerPosition = _posBuffer;

            _firstCall = false;
	    }

	    /// <summary>
	    /// Intentionally empty; motion needs a speed.
	    /// </summary>
	    public void Evaluate(float deltaTime)
	    {
	    }

	    public void StackWith(ITrajectory previous)
	    {
            if (!_firstCall)
            {
                throw new Exception("Cant stack trajectories because of evaluation starts already");
            }
            // Uses the previous trajectory's out-tangent, reversed, as this one's entry direction
            // for the first AngularFactor.
            InTang = -previous.OutTang;
	    }

	    private Vector3 Plot(float t)
        {
            // Unclamped linear interpolation, so t above 1 plots past the target.
            return StartPosition + (TargetPosition - StartPosition) * t;
        }
    }
}
