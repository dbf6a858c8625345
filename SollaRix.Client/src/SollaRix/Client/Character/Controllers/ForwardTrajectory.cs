/*
 * Moves a runner point along a cubic Bezier curve from StartPosition to TargetPosition, with
 * control points StartPosition + InTang and TargetPosition + OutTang, and on past the target along
 * a straight line. Reset sets up the curve and can place the runner partway along it, so that it
 * carries on the overshoot of a previous trajectory. Evaluate(speed, deltaTime, correction) then
 * advances the curve parameter _time by bisection, so that each call moves the runner a chord of
 * speed * deltaTime and rewrites Step, AngularFactor and RunnerPosition. The look and distance
 * properties are all derived from Step.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Character.Controllers
{
    sealed class ForwardTrajectory : ITrajectory
    {
        // Bezier stuff
        private Plane _zeroLevelPlane;
        /// <summary>
        /// Lower and upper bounds of the bisection over the curve parameter; Reset and Evaluate
        /// both reuse them.
        /// </summary>
        private float _mn;
        private float _mx;
        private float _time;
        /// <summary>
        /// Bisection stops once the bracket is no wider than this; at 0.00001 a bracket one unit
        /// wide needs 17 halvings.
        /// </summary>
        private float _approxDeltaTime;
        private Vector3 _posBuffer;
        /// <summary>
        /// Scratch weights that Plot writes on each call: the fractional part of t and one minus
        /// it.
        /// </summary>
        private float _inTime;
        private float _outTime;

        // Following stuff
        private bool _firstCall = true;

		public bool DrawGizmo
	    {
		    get;
		    set;
	    }

	    public bool IsComplete
	    {
            // Becomes true once the parameter reaches 1, including searches that ran past the
            // target onto the straight extension.
            get { return _time >= 1; }
	    }

	    public Vector3 LookDirecton
	    {
            // Unity normalizes near-zero vectors to zero, so a zero Step falls back to world
            // forward before the correction is applied.
            get { return Step.normalized.sqrMagnitude > 0 ? RotationCorrection * Step.normalized : RotationCorrection * Vector3.forward; }
	    }

	    public Quaternion LookRotation
	    {
            get { return RotationCorrection * Quaternion.LookRotation(Step.normalized); }
	    }

	    public Vector3 RunnerPosition { get; private set; }

	    public Vector3 ZeroLevelRunnerPosition
	    {
            // Removes the component along the plane's normal; the plane's distance is not used, so
            // this projects onto the parallel plane through the origin.
            get { return RunnerPosition - Vector3.Project(RunnerPosition, _zeroLevelPlane.normal); }
	    }

        public float DistanceTraveled
        {
            get
            {
                // Length of the last chord only, not a running total.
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

	    /// <summary>
	    /// Reset puts this back to identity, so it has to be set after each Reset to take effect.
	    /// </summary>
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

            // A curve whose ends coincide starts complete; otherwise it starts at parameter 0,
            // which the previous-trajectory branch below may replace.
            _time = Mathf.Approximately((TargetPosition - StartPosition).sqrMagnitude, 0) ? 1 : 0;
            // custom hermeit/bezier curve step
            if (previous != null)
            {

                // Where the previous runner would sit past its old target after one more step of
                // the same size; its squared length is later compared against squared distances.
                var previousVector = previous.RunnerPosition + previous.Step - previousTraget;
                var previousMagnitude = previousVector.sqrMagnitude;
                if (previousMagnitude == 0)
                {
                    // No overshoot, so the runner starts at the beginning of the curve.
                    _time = 0;
                }
                else
                if (previousMagnitude < previous.Step.sqrMagnitude)
                {
                    // approx, find t solving | Plot(t) - startPos |.Magni = prevmgn
                    _mn = 0;
                    _mx = 1;
                    _approxDeltaTime = 0.00001f;
                    if (_approxDeltaTime == 0)
				    {
                        throw new Exception(string.Format("Approximation delta is zero in trajectory start while delta is {0}", previousMagnitude));
				    }
                    // Only an overshoot shorter than the previous step is carried over, at the
                    // parameter whose chord from StartPosition has the same squared length.
                    // Example: an overshoot of 0.3 with a last step of 0.5 gives 0.09 < 0.25, so
                    // the runner starts 0.3 in a straight line from the start.
                    while (_mx - _mn > _approxDeltaTime)
                    {
                        _time = (_mn + _mx) / 2f;
                        if ((Plot(_time) - StartPosition).sqrMagnitude > previousMagnitude)
                        {
                            _mx = _time;
                        }
                        else
                        {
                            _mn = _time;
                        }
                    }
                }
                // Step is carried over, so LookDirecton and LookRotation keep the previous heading
                // until the first advance.
                Step = previous.Step;
            }
            else
            {
                // With no predecessor, the initial heading is the in-tangent.
                Step = inTang;
            }
            
            RunnerPosition = Plot(_time);
            // Re-arms the first-call branch of AngularFactor and allows StackWith again.
            _firstCall = true;
        }

	    /// <summary>
	    /// Brackets [_time, _time + 1] and keeps the largest parameter whose chord from
	    /// RunnerPosition is no longer than speed * deltaTime. The parameter only grows, and speed
	    /// is squared, so its sign has no effect.
	    /// </summary>
	    public void Evaluate(float speed, float deltaTime, float correction)
	    {
	        // Coincident ends: snap to the target and report no turning.
	        if (Mathf.Approximately((TargetPosition - StartPosition).sqrMagnitude, 0))
	        {
	            _time = 1;
	            RunnerPosition = TargetPosition;
                AngularFactor = Vector3.zero;
                return;
	        }
            // A finished curve keeps the runner on the target, and Step and AngularFactor keep
            // their last values.
            if (_time >= 1)
            {
                RunnerPosition = TargetPosition;
                return;
            }

            // Advancing
            _mn = _time;
            _mx = _time + 1f;
            _approxDeltaTime = 0.00001f;
            if (_approxDeltaTime == 0)
            {
                throw new Exception("Approximation delta is zero in trajectory start");
            }
            while (_mx - _mn > _approxDeltaTime)
            {
                _time = (_mn + _mx) / 2f;
                // Squared chord is compared with the squared step; for example, speed 5 and
                // deltaTime 0.02 give a 0.1 chord, compared as 0.01.
                if ((Plot(_time) - RunnerPosition).sqrMagnitude > speed * deltaTime * (speed*deltaTime))
                {
                    _mx = _time;
                }
                else
                {
                    _mn = _time;
                }
            }

            _posBuffer = Plot(_time);
            // On the first advance this compares the direction travelled from the start with the
            // in-tangent direction; afterwards it compares the new chord direction with the
            // previous Step direction, so the result grows with how sharply the path turns.
            AngularFactor = _firstCall
                                ? (_posBuffer - StartPosition).normalized - InTang.normalized
                                : (_posBuffer - RunnerPosition).normalized - Step.normalized;
            Step = _posBuffer - RunnerPosition;
            RunnerPosition = _posBuffer;

            _firstCall = false;
	    }

	    /// <summary>
	    /// Advances the parameter by deltaTime directly, not by distance, and clamps it to [0, 1],
	    /// so the runner's speed follows the curve's parameterization.
	    /// </summary>
	    public void Evaluate(float deltaTime)
	    {
	        _time = Mathf.Clamp01(_time + deltaTime);
	        RunnerPosition = _time < 1 ? Plot(_time) : TargetPosition;
	    }

	    public void StackWith(ITrajectory previous)
	    {
	        // Allowed only before the first speed-based Evaluate after Reset.
	        if (!_firstCall)
	        {
                throw new Exception("Cant stack trajectories because of evaluation starts already");
	        }
	        // The previous curve's last control point is its target plus OutTang, so it arrives
	        // along -OutTang; mirroring that as InTang makes this curve leave in the same
	        // direction.
	        InTang = -previous.OutTang;
	    }

	    /// <summary>
	    /// For t up to 1 this is the cubic Bezier in Bernstein form; above 1 the point moves from
	    /// the target along -OutTang, one unit per unit of t.
	    /// </summary>
	    private Vector3 Plot(float t)
        {
            // have to recalc in and out easing factors since time is abstr.
            _inTime = Mathf.Clamp01(t - Mathf.Floor(t));
            _outTime = 1 - _inTime;
            return t > 1
                       ? -OutTang.normalized*(t - 1) + TargetPosition
                       : _outTime*_outTime*_outTime*StartPosition +
                         3*_outTime*_outTime*_inTime*(StartPosition + InTang) +
                         3*_outTime*_inTime*_inTime*(TargetPosition + OutTang) +
                         _inTime*_inTime*_inTime*TargetPosition;
        }

        private float Length()
        {
            return 1;
        }
    }
}
