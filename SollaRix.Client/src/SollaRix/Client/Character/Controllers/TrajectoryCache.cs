/*
 * Follows a cubic Bezier between a start and end point in either direction. The sign of the speed
 * passed to Evaluate0 sets _direction, and the curve parameter _time moves forward or backward by
 * bisection, so that each call covers a chord of speed * deltaTime. The constructor and Reset set
 * the control points and put the runner at the start. Evaluate forwards to Evaluate0, while the
 * single-argument Evaluate, StackWith and ContinuePrevious do nothing. Completion is detected from
 * a slightly pushed-ahead copy of the parameter, and the runner then snaps to whichever end it was
 * heading for.
 */
using UnityEngine;

namespace SollaRix.Client.Character.Controllers
{
    // Cached trajectory
    public sealed class TrajectoryCache : ITrajectory
    {
        private Vector3 _startPosition;
        /// <summary>
        /// Copies of the ends that Plot reads; the constructor and Reset set them equal to
        /// _startPosition and _endPosition.
        /// </summary>
        private Vector3 _startPositionContinueing;

        private Vector3 _endPosition;
        private Vector3 _endPositionContinueing;

        private Vector3 _inTangPos;
        private Vector3 _outTangPos;
        private Quaternion _rotationCorrection = Quaternion.identity;
        private Plane _zeroLevelPlane;

        // Bezier stuff
        private float _time;
        /// <summary>
        /// _time nudged 0.001 in the travel direction; IsComplete checks whether it lies outside
        /// [0, 1], and it is set to -1 for a degenerate curve.
        /// </summary>
        private float _interpolatedTime;
        private float _mn;
        private float _mx;
        private Vector3 _step;
        /// <summary>
        /// Current runner position.
        /// </summary>
        private Vector3 _p1 = Vector3.zero;
        private Vector3 _posBuffer;
        private Vector3 _angFactor;
        private float _inTime;
        private float _outTime;
	    /// <summary>
	    /// Becomes 1 or -1 in Evaluate0 from the sign of speed, with 0 counting as forward; it
	    /// picks the search bracket and the Plot weighting.
	    /// </summary>
	    private float _direction = 1;

        // Following stuff
        private bool _firstCall = true;

        public TrajectoryCache()
        {
        }

        public TrajectoryCache(Vector3 startPos, Vector3 inTangPos, Vector3 endPos, Vector3 outTangPos, Plane zeroLevel, Quaternion rotationCorrection)
        {
            _startPosition = startPos;
            _inTangPos = inTangPos;
            _endPosition = endPos;
            _outTangPos = outTangPos;
            _p1 = _startPosition;
            _zeroLevelPlane = zeroLevel;
            _startPositionContinueing = _startPosition;
            _endPositionContinueing = _endPosition;
            // _direction still has its initial value of 1 here, so the initial heading is the
            // in-tangent.
            _step = _direction > 0 ? inTangPos : outTangPos;
            _rotationCorrection = rotationCorrection;

        }

        bool ITrajectory.IsComplete
        {
            get { return IsComplete; }
        }

	    public bool DrawGizmo { get; set; }

        internal bool IsComplete
        {
            // True when the nudged parameter falls outside [0, 1]; for example, _time 0.9995 going
            // forward gives 1.0005, which clamps to 1 and differs from it by more than
            // Approximately's tolerance.
            get
            {
                // if gotten closer than a point to end, we are ok
                return !Mathf.Approximately(Mathf.Clamp01(_interpolatedTime), _interpolatedTime);
            }
        }

        public Vector3 LookDirecton
        {
            // Uses the _rotationCorrection field set by the constructor or SetRotationCorrection,
            // not the RotationCorrection property; LookRotation applies no correction.
            get { return _rotationCorrection * _step.normalized; }
        }

        public Quaternion LookRotation
        {
            get { return Quaternion.LookRotation(_step); }
        }

        public Vector3 RunnerPosition
        {
            get { return _p1; }
        }

        public Vector3 ZeroLevelRunnerPosition
        {
            get { return _p1 - Vector3.Project(_p1, _zeroLevelPlane.normal); }
        }

        public float DistanceTraveled
        {
            get
            {
                return _step.magnitude;
            }
        }

        public float ZeroLevelDistanceTraveled
        {
            get
            {
                return (_step - Vector3.Project(_step, _zeroLevelPlane.normal)).magnitude;
            }
        }

        public Vector3 TargetPosition
        {
            get
            {
                return _endPosition;
            }
        }

        public Vector3 InTang
        {
            get
            {
                return _inTangPos;
            }
        }

        public Vector3 OutTang
        {
            get
            {
                return _outTangPos;
            }
        }

        public Vector3 StartPosition
        {
            get
            {
                return _startPosition;
            }
        }

        public Vector3 Step
        {
            get
            {
                return _step;
            }
        }

        public float TimeNormalized
        {
            get
            {
                return Mathf.Clamp01(_time);
            }
        }

        public float Time
        {
            get
            {
                return _time;
            }
        }

        public Vector3 ZeroLevelStep
        {
            get
            {
                return _step - Vector3.Project(_step, _zeroLevelPlane.normal);
            }
        }

        public Vector3 AngularFactor
        {
            get
            {
                return _angFactor;
            }
        }

        public Quaternion RotationCorrection { 
            get; 
            set; 
        }

        public void Reset(Vector3 startPos, Vector3 inTang, Vector3 endPos, Vector3 outTang, Plane zeroPlane, ITrajectory previous = null)
        {
            _startPosition = startPos;
            _inTangPos = inTang;
            _endPosition = endPos;
            _outTangPos = outTang;
            _p1 = _startPosition;
            _zeroLevelPlane = zeroPlane;
            _startPositionContinueing = _startPosition;
            _endPositionContinueing = _endPosition;
            // Keeps the last direction, so after a backward run the heading starts as the
            // out-tangent; _time and _firstCall keep their values.
            _step = _direction > 0 ? inTang : outTang;
        }
			


        public void Evaluate(float speed, float deltaTime, float correction = 0)
        {
            Evaluate0(speed, deltaTime);
        }

        public void ContinuePrevious(TrajectoryCache previous)
        {
        }

        public void SetRotationCorrection(Quaternion correction)
        {
            _rotationCorrection = correction;
        }

        public void Evaluate0(float speed, float deltaTime)
        {
		    _direction = Mathf.Sign(speed);
            // Coincident ends make IsComplete true at once and leave the runner in place.
            if (Mathf.Approximately((_endPosition - _startPosition).sqrMagnitude, 0))
            {
                _interpolatedTime = -1;
                return;
            }

		    // Forward travel searches the unit of parameter above _time, and backward travel the
		    // unit below it.
		    if (_direction > 0)
		    {
			    _mn = _time;
			    _mx = _time + 1f;
		    }
		    else
		    {
			    _mn = _time - 1f;
			    _mx = _time;
		    }

            // Stops at a bracket of 0.0001, reached after 14 halvings of the unit bracket.
            while (_mx - _mn > 0.0001f)
            {
                _time = (_mn + _mx) / 2f;
                // In both directions the bracket closes on the parameter where the chord from _p1
                // matches the step length; the comparison flips for backward travel because chords
                // grow as the parameter moves down.
                if (_direction > 0 ? (Plot(_time) - _p1).sqrMagnitude > speed * deltaTime * (speed * deltaTime) : (Plot(_time) - _p1).sqrMagnitude < speed * deltaTime * (speed * deltaTime))
                {
                    _mx = _time;
                }
                else
                {
                    _mn = _time;
                }
            }

            // Example: _time 0.0004 going backward gives -0.0006, which is outside [0, 1], so the
            // run ends at the start.
            _interpolatedTime = _time + 0.001f * _direction;

            if (IsComplete)
            {
                // Snaps to the end in the travel direction, and Step and AngularFactor keep their
                // previous values.
                _p1 = _direction > 0 ? _endPosition : _startPosition;
                return;
            }

            _posBuffer = Plot(_time);
            // The first call compares the first chord with the tangent at the end being left,
            // measured from the start going forward or toward the end going backward; later calls
            // compare the new chord direction with the previous one.
            _angFactor = _firstCall 
                ? _direction > 0 ? (_posBuffer - _startPosition).normalized - _inTangPos.normalized : (_endPosition - _posBuffer).normalized - _outTangPos.normalized
                : (_posBuffer - _p1).normalized - _step.normalized;
            _step = _posBuffer - _p1;
            _p1 = _posBuffer;

            _firstCall = false;
        }

        public void Evaluate(float deltaTime)
        {
        }

        public void StackWith(ITrajectory previous)
        {
        }

        private Vector3 Plot(float t)
        {
		    if (_direction > 0)
            {
                // Forward travel weights by the fractional part of t, and backward travel by the
                // distance up to the next integer; these give the same weights except at whole
                // numbers, where forward gives the start and backward the end.
                _inTime = Mathf.Clamp01(t - Mathf.Floor(t));
                _outTime = 1 - _inTime;
            }
		    else
		    {
                _outTime = Mathf.Clamp01(Mathf.Ceil(t) - t);
                _inTime = 1 - _outTime;
		    }

		    // Cubic Bezier with control points start, start plus in-tangent, end plus out-tangent,
		    // and end.
		    return 
				_outTime * _outTime * _outTime * _startPositionContinueing
				+ 3 * _outTime * _outTime * _inTime * (_startPositionContinueing + _inTangPos)
				+ 3 * _outTime * _inTime * _inTime * (_endPositionContinueing + _outTangPos)
				+ _inTime * _inTime * _inTime * _endPositionContinueing;
        }
    }
}
