/*
 * Debug drawing helpers built on Debug.DrawLine and Gizmos. The public methods carry
 * Conditional("UNITY_EDITOR"), so calls to them are dropped when that symbol is not defined; each
 * draws its lines for duration seconds. The region below sketches a turn at a tile corner.
 * TurnGizmos computes a centre, then calls the drawing and Bezier steps in order, passing
 * positions through static fields, so BezierSetup relies on the positions DrawTurnModif stored.
 * The Gizmos calls draw only inside a gizmo drawing callback.
 */
using UnityEngine;
using SollaRix.Client.Character.Controllers;
using SollaRix.Services;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace SollaRix.Client.Character
{
    public static class GizmosDrawer
    {
        /// <summary>
        /// Waypoint links stop 1.2 times this value, 0.24 units, short of each end, so lines from
        /// neighbouring points don't meet at the points.
        /// </summary>
        const float WAYPOINTS_CROSS_SCALE_FACTOR = 0.2f;
        const float DIM = 1.0f;
        /// <summary>
        /// Share of each positive half-axis drawn in the given colour; the outer 30 percent is
        /// drawn in the axis colour.
        /// </summary>
        const float AXIS_GAP = 0.7f;

        [Conditional("UNITY_EDITOR")]
        public static void WayGizmos(UnitController controller, Pointer[] wayPoints)
        {
            foreach (Pointer point in wayPoints)
            {
                if (point.ID == 0)
                {
                    continue; // Это точка "звезда"
                }

                // Grid position is scaled to world units by the tile size; the height comes from
                // controller.Offset.
                IntVector2 pos = point.Position * GameConst.SizeTile;
                Vector3 pointPos = new Vector3(pos.X, controller.Offset, pos.Z);
                foreach (ushort neigh in point.Nabers)
                {
                    // Neighbour values are indices into the same wayPoints array.
                    IntVector2 nPos = wayPoints[neigh].Position * GameConst.SizeTile;
                    Vector3 neighPos = new Vector3(nPos.X, controller.Offset, nPos.Z);

                    Vector3 cross = (neighPos - pointPos).normalized * WAYPOINTS_CROSS_SCALE_FACTOR;
                    // No duration is passed, so the line lasts only one frame and this must be
                    // called every frame.
                    Debug.DrawLine(pointPos + cross * 1.2f, neighPos - cross * 1.2f, Color.red * .8f);
                }
            }
        }

        [Conditional("UNITY_EDITOR")]
        public static void DrawCross(Vector3 pt, Quaternion rotation, Color color, float duration = 40.0f, float size = 0.05f)
        {
            // For each axis, the positive half is split at AXIS_GAP: the inner part uses color and
            // the outer part uses green, red or blue for y, x or z. The negative half is drawn
            // fully in color.
            Debug.DrawLine(pt + rotation * Vector3.up * size * AXIS_GAP, pt + rotation * Vector3.up * size, Color.green * DIM, duration);
            Debug.DrawLine(pt, pt + rotation * Vector3.up * size * AXIS_GAP, color, duration);
            Debug.DrawLine(pt, pt - rotation * Vector3.up * size, color, duration);
            Debug.DrawLine(pt + rotation * Vector3.right * size * AXIS_GAP, pt + rotation * Vector3.right * size, Color.red * DIM, duration);
            Debug.DrawLine(pt, pt + rotation * Vector3.right * size * AXIS_GAP, color, duration);
            Debug.DrawLine(pt, pt - rotation * Vector3.right * size, color, duration);
            Debug.DrawLine(pt + rotation * Vector3.forward * size * AXIS_GAP, pt + rotation * Vector3.forward * size, Color.blue * DIM, duration);
            Debug.DrawLine(pt, pt + rotation * Vector3.forward * size * AXIS_GAP, color, duration);
            Debug.DrawLine(pt, pt - rotation * Vector3.forward * size, color, duration);
        }

        [Conditional("UNITY_EDITOR")]
        public static void DrawCircle(Vector3 pt, Color color, float duartion = 40f, float size = 0.05f)
        {
            // Steps of π/8 give 16 chords around a horizontal circle with radius size.
            for (float a = 0; a < Mathf.PI * 2; a += Mathf.PI * 0.125f)
            {
                Debug.DrawLine(pt + Quaternion.Euler(0, Mathf.Rad2Deg * a, 0) * Vector3.forward * size, pt + Quaternion.Euler(0, Mathf.Rad2Deg * (a + Mathf.PI * 0.125f), 0) * Vector3.forward * size, color, duartion);
            }
        }

        [Conditional("UNITY_EDITOR")]
        public static void DrawPie(Vector3 centerVector, Vector3 startVector, Color startColor, Vector3 endVector, Color endColor, float duration = 40.0f, float size = 0.05f)
        {
            float NUM_PIE_SEGMENTS = 6.0f;
            // Splits the angle between the vectors into 6 equal steps; each step rotates the
            // previous end point about their common normal.
            float angle = Vector3.Angle(startVector, endVector) / NUM_PIE_SEGMENTS;
            Vector3 axis = Vector3.Cross(startVector, endVector);
            Vector3 start = startVector * size;
            for (int i = 0; i < Mathf.FloorToInt(NUM_PIE_SEGMENTS); i++)
            {
                Vector3 end = Quaternion.AngleAxis(angle, axis) * start;
                // The colour moves from startColor toward endColor and reaches 5/6 of the way on
                // the last segment.
                Debug.DrawLine(centerVector + start, centerVector + end, Color.Lerp(startColor, endColor, i / NUM_PIE_SEGMENTS), duration);
                start = end;
            }
            // Two radii close the pie shape.
            Debug.DrawLine(centerVector, centerVector + startVector * size, startColor, duration);
            Debug.DrawLine(centerVector, centerVector + endVector * size, endColor, duration);
        }

        [Conditional("UNITY_EDITOR")]
        public static void DrawPoint(Vector3 pt, Color color, float duration = 40.0f, float size = 0.05f)
        {
            // The two-argument Vector3 constructor sets z to 0, so this diagonal lies in the xy
            // plane while the other runs along (1,1,1).
            Vector3 start_vec = new Vector3(-1, 1);
            Debug.DrawLine(pt + Vector3.one * size, pt - Vector3.one * size, color, duration);
            Debug.DrawLine(pt + start_vec * size, pt - start_vec * size, color, duration);
        }

        [Conditional("UNITY_EDITOR")]
        public static void DrawSplineControls(ITrajectory trajectory, Color color, float duration, float size, float verticalOffset = 0.0f)
        {
            // Draws the three legs of the cubic control polygon: start to start plus InTang,
            // across to target plus OutTang, then to target.
            Vector3 verticalOffsetVect = Vector3.up * verticalOffset;
            Debug.DrawLine(trajectory.StartPosition + verticalOffsetVect, trajectory.StartPosition + trajectory.InTang + verticalOffsetVect, color, duration);
            Debug.DrawLine(trajectory.StartPosition + trajectory.InTang + verticalOffsetVect, trajectory.TargetPosition + trajectory.OutTang + verticalOffsetVect, color, duration);
            Debug.DrawLine(trajectory.TargetPosition + trajectory.OutTang + verticalOffsetVect, trajectory.TargetPosition + verticalOffsetVect, color, duration);
        }

        #region Dirty Turn Debug
        /// <summary>
        /// Public values for tuning the turn sketch. TileSize is an int, so the half shift uses
        /// integer division; 12 gives 6.
        /// </summary>
        public static int TileSize = 12;
        public static float TangentsMult = 0;
        public static float EndTurn = 10;
        public static float StartTurn = 10;
        public static float SwipeReceiveDist = 16;
        public static float CharPosDebug = 13;
        
        static Vector3 _leftEndPos;
        static Vector3 _rightEndPos;
        static Vector3 _charPos;
        static Vector3 _startPos;
        static Vector3 _endPos;
        static Vector3 _inTang;
        static Vector3 _outTang;

        static void TurnGizmos(UnitController controller)
        {
            Vector3 position = controller.Transform.position;
            Quaternion rotation = controller.Transform.rotation;

            int shiftX = TileSize / 2; 
            // Corner centre: half a tile right and half a tile back in the unit's rotated frame.
            var centerShift = new Vector3(shiftX, 0, -shiftX);
            Vector3 centerPos = position + rotation * centerShift;
            DrawTilesArea(position, rotation, centerPos);
            DrawTurnModif(centerPos, rotation);
            DrawPath(centerPos, rotation);
            BezierSetup(centerPos, rotation);
            TurnBezier();
        }

        static void DrawTilesArea(Vector3 position, Quaternion rotation, Vector3 centerPos)
        {
            Gizmos.color = Color.white;
            DrawTile(position, rotation);
            // Four tiles: the one under the unit, and one each to its left, right and back. Each
            // is drawn from its corner toward right and back.
            DrawTile(position + rotation * Vector3.left * TileSize, rotation);
            DrawTile(position + rotation * Vector3.right * TileSize, rotation);
            DrawTile(position + rotation * Vector3.back * TileSize, rotation);
            Gizmos.DrawSphere(centerPos, 0.3f);
        }

        static void DrawTile(Vector3 position, Quaternion rotation)
        {
            Vector3 forward = rotation * Vector3.right * TileSize;
            Vector3 right = position + forward;
            Vector3 down = position + rotation * Vector3.back * TileSize;
            Vector3 diag = down + forward;
            Gizmos.DrawLine(position, right);
            Gizmos.DrawLine(position, down);
            Gizmos.DrawLine(down, diag);
            Gizmos.DrawLine(right, diag);
        }

        static void DrawTurnModif(Vector3 centerPos, Quaternion rotation)
        {
            Gizmos.color = Color.red;
            // A red marker at SwipeReceiveDist behind the centre; blue markers at StartTurn behind
            // and at EndTurn left and right. The returned positions feed DrawPath and BezierSetup.
            DrawModif(centerPos, rotation, Vector3.back, SwipeReceiveDist);
            Gizmos.color = Color.blue;
            _startPos = DrawModif(centerPos, rotation, Vector3.back, StartTurn);
            _leftEndPos = DrawModif(centerPos, rotation, Vector3.left, EndTurn);
            _rightEndPos = DrawModif(centerPos, rotation, Vector3.right, EndTurn);
            _charPos = centerPos + rotation * Vector3.back * CharPosDebug;
            Gizmos.DrawSphere(_charPos, 0.3f);
        }

        static Vector3 DrawModif(Vector3 centerPos, Quaternion rotation, Vector3 dir, float mod)
        {
            Vector3 dirPos = centerPos + rotation * dir * mod;
            // Crossing a horizontal dir with down or up gives a unit vector across it in the
            // horizontal plane; for back, this is -x and +x. The marker is therefore a 2-unit
            // line.
            Vector3 _1stCross = dirPos + rotation * Vector3.Cross(dir, Vector3.down);
            Vector3 _2ndCross = dirPos + rotation * Vector3.Cross(dir, Vector3.up);
            Gizmos.DrawLine(_1stCross, _2ndCross);
            return dirPos;
        }

        static void DrawPath(Vector3 centerPos, Quaternion rotation)
        {
            // Approach lines start three tiles out along each direction.
            var leftWayPos = centerPos + rotation * Vector3.left * TileSize * 3;
            var rightWayPos = centerPos + rotation * Vector3.right * TileSize * 3;
            var forwardWayPos = centerPos + rotation * Vector3.back * TileSize * 3;
            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(leftWayPos, _leftEndPos);
            Gizmos.DrawLine(rightWayPos, _rightEndPos);
            Gizmos.DrawLine(forwardWayPos, _startPos);
            Gizmos.DrawLine(_charPos, _startPos);
        }

        private static void BezierSetup(Vector3 centerPos, Quaternion rotation)
        {
            _endPos = _leftEndPos;
            // With the defaults of 13 and 10, this branch is skipped. If CharPosDebug were 8, the
            // start would become the character position and the end would move (8-10) = -2 along
            // the centre-to-end direction, which is 2 units further out.
            if (CharPosDebug < StartTurn)
            {
                _startPos = _charPos;
                // Создаем плавный разворот
                Vector3 centerPosInTile = (_endPos - centerPos).normalized;
                _endPos = _endPos - centerPosInTile * (CharPosDebug - StartTurn);
            }
            // Unit tangents. With TangentsMult at 0, the inner control points equal the end points
            // and the curve is a straight line.
            _inTang = (centerPos - _startPos).normalized;
            _outTang = (_endPos - centerPos  ).normalized;
        }

        private static void TurnBezier()
        {
            Vector3 prevPoint = _startPos;
            // 100 segments, with t running from 0.01 to 1.
            for (int i = 1; i <= 100; i++)
            {
                Vector3 nextPoint = CubicBezier(_startPos, _startPos + _inTang * TangentsMult, _endPos - _outTang * TangentsMult, _endPos, i / 100f);
                Gizmos.DrawLine(prevPoint, nextPoint);
                prevPoint = nextPoint;
            }
        }

        private static Vector3 CubicBezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            t = Mathf.Clamp01(t);
            float oneMinusT = 1 - t;
            // Bernstein form of the cubic Bezier: t = 0 gives p0 and t = 1 gives p3.
            return oneMinusT * oneMinusT * oneMinusT * p0 + 3 * oneMinusT * oneMinusT * t * p1 + 3 * oneMinusT * t * t * p2 + t * t * t * p3;
        }
        #endregion // Dirty Turn Debug
    }
}
