/*
 * Drags a unit back along the path it has just run. After activation the unit keeps moving while
 * its speed is lerped toward MinSpeed over ChainLength of travel, and its position and rotation
 * are sampled into a list about every TraceSampleInterval. Each track pointer the unit leaves is
 * pushed with the distance at which it was left. When ChainLength is covered the unit is stopped,
 * its input is ignored and it is set falling. Rollback then walks the samples backwards at
 * RollbackSpeed, restores the pushed pointers in reverse order, returns the unit to its start
 * pointer running, and raises Elapsed.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.Character;
using SollaRix.Client.Character.Tasking;
using SollaRix.Client.Character.Tasking.Effects;
using SollaRix.Services;
using UnityEngine;
using SollaRix.Client.Mechanics.TrapEffects.General;

namespace SollaRix.Client.Mechanics.TrapEffects.Specific
{
    public sealed class ChainTrapEffect : TrapEffectBase
    {
        public float ChainLength;
        public float Deceleration;
        public float RollbackSpeed;
        public float MinSpeed;
        public float TraceSampleInterval;
        private readonly Stack<PointerChange> _pointers = new Stack<PointerChange>();
        private readonly List<TracePoint> _points = new List<TracePoint>();
        /// <summary>
        /// Holds the current phase, SlowDownAndTracePath and then Rollback, so Update needs no
        /// state checks.
        /// </summary>
        private Action<UnitController> _update;
        private float _startSpeed;
        private float _sampleDistance;
        private float _totalDistance;
        private float _deltaDistance;
        private Vector3 _unitPosition;
        private int _pointIndex;
        private Pointer _startPointer;
        private CharacterControlsChange _change;

        /// <summary>
        /// True only from the end of the slowdown until the rollback finishes.
        /// </summary>
        public bool IsDragging { get; private set; }

        protected override void Activate(UnitController unitController)
        {
            // With a target frame rate set, the interval is the mean of the start and end speeds
            // over one frame, so each frame adds about one sample: speed 10, MinSpeed 2 and 60
            // frames per second give 12/120 = 0.1.
            if (Application.targetFrameRate > 0)
                TraceSampleInterval = (unitController.CurrSpeed + MinSpeed)/(2 * Application.targetFrameRate);

            // Presizes the list to the expected sample count, which is 50 for ChainLength 5 at an
            // interval of 0.1.
            _points.Capacity = Mathf.RoundToInt(ChainLength/TraceSampleInterval);

            unitController.PreviewNextPointerChange = OnPreviewNextPointerChange;

            var t = unitController.Transform;
            _unitPosition = t.position;

            // The first sample keeps the real height, and it is where the rollback ends.
            _points.Add(new TracePoint { Position = _unitPosition, Rotation = t.rotation });
            _sampleDistance = 0f;
            _startPointer = unitController.NextPointer;
            _startSpeed = unitController.CurrSpeed;
            _update = SlowDownAndTracePath;
        }

        private void OnPreviewNextPointerChange(Pointer oldPointer, Pointer newPointer)
        {
            // Stack order matches the rollback: the last pointer left is the first one restored.
            _pointers.Push(new PointerChange {Distance = _totalDistance, Pointer = oldPointer});
        }

        protected override void Update(UnitController unitController)
        {
            var u = _update;
            if (u != null) u(unitController);
        }

        protected override void Interrupt(UnitController unitController)
        {
        }

        private void SlowDownAndTracePath(UnitController unitController)
        {
            var unitTransform = unitController.transform;

            // Distance is measured from last frame's position, so it counts movement in any
            // direction.
            var distance = Vector3.Distance(_unitPosition, unitTransform.position);
            _totalDistance += distance;
            _sampleDistance += distance;

            _unitPosition = unitTransform.position;

            // At most one sample is added per frame; any excess stays in _sampleDistance for the
            // next frame.
            if (_sampleDistance >= TraceSampleInterval)
            {
                // Traced samples after the first store a height of 0.
                _points.Add(new TracePoint { Position = new Vector3(_unitPosition.x, 0f, _unitPosition.z), Rotation = unitTransform.rotation });
                _sampleDistance -= TraceSampleInterval;
            }

            // Mathf.Lerp clamps its factor, so speed stays at MinSpeed once tMul reaches 1; with
            // start speed 10, MinSpeed 2 and ChainLength 5, speed is 6 after 2.5 units.
            var tMul = _totalDistance / ChainLength;
            var newSpeed = Mathf.Lerp(_startSpeed, MinSpeed, tMul);
            unitController.CurrSpeed = newSpeed;
            unitController.TargetSpeed = newSpeed;

            if (tMul < 1f) return;

            unitController.CurrSpeed = 0f;
            unitController.TargetSpeed = 0f;

            unitController.PreviewNextPointerChange = OnPreviewNextPointerChange;

            // Active tumbles are flagged to finish instead of being left running while the unit is
            // held.
            var tumbleIn = unitController.TumbleIn;
            if (tumbleIn.IsActive) tumbleIn.FinalizationPending = true;
            var tumbleOut = unitController.TumbleOut;
            if (tumbleOut.IsActive) tumbleOut.FinalizationPending = true;

            unitController.Effects.Discard<BurningEffect>();
            _change = unitController.ControlsManager.IgnoreInput(float.NaN, TrapControlsChangePriority.ChainTrap);

            var polymorphEffect = unitController.Effects.Find<PolymorphEffect>();
            if (polymorphEffect != null) polymorphEffect.BlockJumps = true;

            // A frozen unit is made to stand and only falls once the freeze elapses.
            var freezeEffect = unitController.Effects.Find<FreezeEffect>();
            if (freezeEffect == null)
            {
                CharacterManager.Instance.SetFall();
            }
            else
            {
                CharacterManager.Instance.StartStand();
                freezeEffect.Elapsed += ChainFreezeEffectOnElapsed;
            }

            // Rollback subtracts the step from the travelled distance, so a negative setting is
            // made positive here.
            RollbackSpeed = Mathf.Abs(RollbackSpeed);

            IsDragging = true;
            _deltaDistance = 0f;
            // The walk starts at the last sample and moves toward index 0.
            _pointIndex = _points.Count - 1;
            _update = Rollback;
        }

        private static void ChainFreezeEffectOnElapsed(IUnitEffect effect)
        {
            CharacterManager.Instance.SetFall();
            // Removing itself inside the call does not disturb the current run, because OnElapsed
            // iterates a copy.
            effect.Elapsed -= ChainFreezeEffectOnElapsed;
        }

        private void Rollback(UnitController unitController)
        {
            var step = RollbackSpeed*Time.deltaTime;
            _deltaDistance += step;
            // _deltaDistance is the distance into the current segment. Taking this frame's step
            // from the total puts the pointer restore in step with the path walk.
            _totalDistance -= step;

            // At most one pointer is restored per frame, once the remaining distance has fallen to
            // the distance at which that pointer was left.
            if (_pointers.Count > 0)
            {
                var p = _pointers.Peek();
                if (p.Distance >= _totalDistance)
                {
                    unitController.NextPointer = p.Pointer;
                    _pointers.Pop();
                }
            }

            // p2 is the later sample and p1 the earlier one, so t = 0 sits at p2; this indexing
            // expects at least two traced samples.
            var p2 = _points[_pointIndex];
            var p1 = _points[_pointIndex - 1];
            var d = Vector3.Distance(p2.Position, p1.Position);

            // Consumes whole segments when one frame's step is longer than the current segment.
            // Once the index drops below 2 it is set to 0 and the pair stays on the last segment
            // read, which ends the walk below.
            while (_deltaDistance >= d)
            {
                _deltaDistance -= d;
                _pointIndex--;
                if (_pointIndex > 1)
                {
                    p2 = _points[_pointIndex];
                    p1 = _points[_pointIndex - 1];
                }
                else
                {
                    _pointIndex = 0;
                }

                d = Vector3.Distance(p2.Position, p1.Position);
            }

            var t = Mathf.Clamp01(_deltaDistance / d);

            var tr = unitController.Transform;
            tr.position = Vector3.Lerp(p2.Position, p1.Position, t);
            tr.rotation = Quaternion.Lerp(p2.Rotation, p1.Rotation, t);

            // At index 1 or below the drag is finished: the unit is snapped to the first sample
            // and its movement is restored.
            if (_pointIndex > 1) return;

            var last = _points[0];
            tr.position = last.Position;
            tr.rotation = last.Rotation;

            unitController.CurrSpeed = 0f;
            // Speed restarts at 0 and accelerates back toward the unit's normal speed.
            unitController.TargetSpeed = unitController.Speed;
            unitController.CurrAcceleration = unitController.Acceleration;

            // The start pointer replaces whatever pointer the stack restored last.
            unitController.NextPointer = _startPointer;
            unitController.TargetPosition = GameMath.RealPosition(_startPointer.Position);

            unitController.ControlsManager.CancelChange(_change);

            unitController.Effects.Discard<FreezeEffect>();

            var polymorphEffect = unitController.Effects.Find<PolymorphEffect>();
            if (polymorphEffect != null)
            {
                // Under polymorph the unit is put at full speed at once, and clearing BlockJumps
                // lets its setter try a jump immediately.
                unitController.CurrSpeed = unitController.TargetSpeed;
                unitController.SpeedRegulator.UpdateDistance(unitController);
                polymorphEffect.BlockJumps = false;
            }

            CharacterManager.Instance.StartRun();

            IsDragging = false;
            OnElapsed(this);
        }

        /// <summary>
        /// One traced sample of the unit's transform.
        /// </summary>
        private struct TracePoint
        {
            public Vector3 Position;
            public Quaternion Rotation;

            public override string ToString()
            {
                return string.Format("Position: {0}, Rotation: {1}", Position, Rotation);
            }
        }

        /// <summary>
        /// The distance travelled when a pointer was left, paired with that pointer.
        /// </summary>
        private struct PointerChange
        {
            public float Distance;
            public Pointer Pointer;
        }
    }
}
