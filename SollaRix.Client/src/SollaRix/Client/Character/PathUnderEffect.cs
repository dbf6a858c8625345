using UnityEngine;

namespace SollaRix.Client.Character
{
    /// <summary>
    /// A strip of the ground left under an effect, e.g. the ice a snowball leaves behind, from one
    /// zero-level point to another.
    /// </summary>
    public sealed class PathUnderEffect
    {
        public enum EffectType
        {
            Freezed
        }

        private readonly Vector3 _from;
        private readonly Vector3 _to;
        private readonly EffectType _effect;

        public PathUnderEffect(Vector3 from, Vector3 to, EffectType effect)
        {
            _from = from;
            _to = to;
            _effect = effect;
        }

        public EffectType Effect
        {
            get { return _effect; }
        }

        /// <summary>
        /// True when the unit stands on the strip: its ground position lies within half a tile of
        /// the segment between the two ends.
        /// </summary>
        public bool IsInFreezedRange(UnitController unit)
        {
            Vector3 position = unit.ProjectToZeroLevel(unit.transform.position);
            Vector3 segment = _to - _from;
            float t = segment.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(position - _from, segment) / segment.sqrMagnitude) : 0f;
            Vector3 closest = _from + segment * t;
            return (position - closest).magnitude <= GameConst.SizeTileVector.x * 0.5f;
        }
    }
}
