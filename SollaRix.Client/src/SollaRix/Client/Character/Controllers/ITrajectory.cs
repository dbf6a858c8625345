/*
 * Path a runner follows from a start to a target position, shaped by in and out tangents and
 * measured both in space and against a zero-level plane. Reset takes the endpoints, tangents and
 * plane, with an optional previous trajectory. Evaluate takes a time step, optionally with a speed
 * and a correction.
 */
using UnityEngine;

namespace SollaRix.Client.Character.Controllers
{
    public interface ITrajectory
    {
        bool DrawGizmo { get; set; }
        bool IsComplete { get; }
        Vector3 LookDirecton { get; }
        Quaternion LookRotation { get; }
        Vector3 RunnerPosition { get; }
        /// <summary>
        /// Zero-level members pair with the plain ones and are measured against the plane given to
        /// Reset.
        /// </summary>
        Vector3 ZeroLevelRunnerPosition { get; }
        float DistanceTraveled { get; }
        float ZeroLevelDistanceTraveled { get; }
        Vector3 StartPosition { get; }
        Vector3 TargetPosition { get; }
        Vector3 InTang { get; }
        Vector3 OutTang { get; }
        Vector3 Step { get; }
        float TimeNormalized { get; }
        float Time { get; }
        Vector3 ZeroLevelStep { get; }
        Vector3 AngularFactor { get; }
        Quaternion RotationCorrection { get; set; }
        void Reset(Vector3 startPos, Vector3 inTang, Vector3 endPos, Vector3 outTang, Plane zeroPlane, ITrajectory previous = null);
        void Evaluate(float speed, float deltaTime, float correction = 0f);
        void Evaluate(float deltaTime);
        void StackWith(ITrajectory previous);
    }
}
