/*
 * Converts between world positions or rotations and the tile grid, and adds small geometry
 * helpers: dead-zone thresholds, rotation in the XZ plane, point-in-shape tests, point-to-line
 * distance and projectile arcs as Bezier control points. Grid rotations are bytes 0 to 3, each a
 * quarter turn about Y, and RotateClockwise, RotateCounterclockwise, RealRotation and
 * DirectionToRotation all use that encoding. Tile size comes from GameConst. GridPosition cuts its
 * X value toward zero, while MapPosition rounds to the nearest cell. No method keeps any state.
 */
using UnityEngine;
using SollaRix.Services;

namespace SollaRix.Client
{
    /// <summary>
    /// This class is used to make mathematical operations and conversions in game.
    /// </summary>
    public sealed class GameMath
    {
        #region GridPosition
        /// <summary>
        /// Calculates the Vector position of an object using the GridPosition.
        /// </summary>
        public static Vector3 RealPosition(IntVector2 position)
        {
            // y stays 0. For example, with tile size (2, 2), grid (3, 4) gives (6, 0, 8).
            IntVector2 tileSize = GameConst.SizeTile;
            Vector3 vPos = new Vector3();
            vPos.x = position.X * tileSize.X;
            vPos.z = position.Z * tileSize.Z;
            return vPos;
        }

        /// <summary>
        /// Turns the grid rotation one step clockwise.
        /// </summary>
        /// <param name="rotation">Grid rotation.</param>
        public static byte RotateClockwise(byte rotation)
        {
            rotation++;
            // Wraps 3 back to 0. Inputs above 3 also end at 0, e.g. 5 becomes 6 and then 0.
            if (rotation > 3)
                rotation = 0;
            return rotation;
        }

        /// <summary>
        /// Turns the grid rotation one step counterclockwise.
        /// </summary>
        /// <param name="rotation">Grid rotation.</param>
        public static byte RotateCounterclockwise(byte rotation)
        {
            // 0 wraps to 3. Values above 3 are only decremented, so 5 gives 4.
            if (rotation == 0)
                rotation = 3;
            else
                rotation--;
            return rotation;
        }

        /// <summary>
        /// Calculates the Quaternion rotation of an object using the GridRotation.
        /// </summary>
        /// <param name="rot">Grid position rotation.</param>
        public static Quaternion RealRotation(byte rot)
        {
            // Values outside 0..3 fall back to no rotation.
            switch (rot)
            {
                case 0: return Quaternion.identity;
                case 1: return Quaternion.Euler(0, 90, 0);
                case 2: return Quaternion.Euler(0, 180, 0);
                case 3: return Quaternion.Euler(0, 270, 0);
                default: return Quaternion.identity;
            }
        }

        /// <summary>
        /// Calculates the grid position of an object using the Vector position.
        /// </summary>
        public static IntVector2 GridPosition(Vector3 position)
        {
            IntVector2 tileSize = GameConst.SizeTile;
            // RoundToInt sends exact halves to the even integer, so 2.5 becomes 2.
            int xRound = Mathf.RoundToInt(position.x);
            int zRound = Mathf.RoundToInt(position.z);

            // For X, subtracting the remainder before dividing truncates toward zero. With tile
            // size 2, x 5.4 rounds to 5, then 5 - 1 = 4 and 4 / 2 = 2. x -5 gives -5 - (-1) = -4,
            // which is -2.
            return new IntVector2()
            {
                X = (xRound - xRound % tileSize.X) / tileSize.X,
                Z = (zRound - zRound % tileSize.Z) / tileSize.X
            };
        }

        /// <summary>
        /// Calculates the grid rotation of an object using the Quaternion rotation.
        /// </summary>
        public static byte GridRotation(Quaternion rotation)
        {
            // eulerAngles.y lies in 0..360. A yaw of 350 gives 3.89, which rounds to 4, and
            // RealRotation treats 4 as no rotation. A yaw of 225 gives 2.5, which rounds to the
            // even 2.
            return (byte)Mathf.RoundToInt(rotation.eulerAngles.y / 90.0f);
        }

        public static byte DirectionToRotation(IntVector2 direction)
        {
            direction = direction.ChopOff();

            // Forward, right, back and left map to 0, 1, 2 and 3, matching RealRotation. Any other
            // direction left after ChopOff throws.
            if (direction == IntVector2.Forward)
                return 0;

            if (direction == IntVector2.Right)
                return 1;

            if (direction == -IntVector2.Forward)
                return 2;

            if (direction == -IntVector2.Right)
                return 3;

            throw new System.NotImplementedException();
        }
        #endregion
        
        #region Map
        /// <summary>
        /// Rounds to the nearest cell, so each index marks a cell centre. With size 2, x 2.9 gives
        /// 1.45, which is 1, and x 3.1 gives 1.55, which is 2.
        /// </summary>
        public static IntVector2 MapPosition(Vector3 position)
        {
            var cellSize = GameConst.SizeTileVector;
            return new IntVector2()
            {
                X = Mathf.RoundToInt(position.x / cellSize.x),
                Z = Mathf.RoundToInt(position.z / cellSize.z)
            };
        }

        /// <summary>
        /// Subtracting offset first puts cell 0 at offset instead of at the world origin.
        /// </summary>
        public static IntVector2 MapPosition(Vector3 position, Vector3 offset)
        {
            var cellSize = GameConst.SizeTileVector;
            return new IntVector2()
            {
                X = Mathf.RoundToInt((position.x - offset.x) / cellSize.x),
                Z = Mathf.RoundToInt((position.z - offset.z) / cellSize.z)
            };
        }

        public static byte MapRotation(Vector3 eulerRotation)
        {
            // Uses the same rounding as GridRotation, so a yaw near 360 also yields 4.
            byte rotation = (byte)Mathf.RoundToInt(eulerRotation.y / 90.0f);

            return rotation;
        }
        
        public static byte MapRotation(Quaternion rotation)
        {
            return MapRotation(rotation.eulerAngles);
        }
        #endregion

        #region Threshold
        public static float Threshold(float value, float lowThreshold, float highThreshold, float holdValue)
        {
            // Both bounds are exclusive. With range (-0.1, 0.1) and hold 0, 0.05 snaps to 0, while
            // 0.1 and -0.1 pass through unchanged.
            if (value > lowThreshold && value < highThreshold)
                return holdValue;
            else
                return value;
        }

        public static float Threshold(float value, float deltaThreshold, float holdValue)
        {
            // Abs makes a negative delta give the same band, so delta -0.2 around 1 gives (0.8,
            // 1.2).
            deltaThreshold = Mathf.Abs(deltaThreshold);

            return Threshold(value, holdValue - deltaThreshold, holdValue + deltaThreshold, holdValue);
        }

        public static Vector3 Threshold(Vector3 value, Vector3 threshold, Vector3 holdValue)
        {
            return new Vector3
            {
                x = Threshold(value.x, threshold.x, holdValue.x),
                y = Threshold(value.y, threshold.y, holdValue.y),
                z = Threshold(value.z, threshold.z, holdValue.z),
            };
        }
        #endregion

        #region Rotation
        public static Vector3 RotateXZ(Vector3 point, Vector3 center, float angle)
        {
            // Rotates the offset from center in the XZ plane, with angle in radians, and keeps y.
            // Point (1, 5, 0) about the origin by PI/2 gives (0, 5, 1).
            return new Vector3()
            {
                x = Mathf.Cos(angle) * (point.x - center.x) - Mathf.Sin(angle) * (point.z - center.z) + center.x,
                y = point.y,
                z = Mathf.Sin(angle) * (point.x - center.x) + Mathf.Cos(angle) * (point.z - center.z) + center.z
            };
        }

        public static Vector3[] RotateAllXZ(Vector3[] points, Vector3 center, float angle)
        {
            Vector3[] result = new Vector3[points.Length];
            for (int i = 0, length = points.Length; i < length; ++i)
            {
                result[i] = RotateXZ(points[i], center, angle);
            }
            return result;
        }
        #endregion

        #region Point relations
        public static bool SameSide(Vector3 p1, Vector3 p2, Vector3 a, Vector3 b)
        {
            // Both cross products are normal to the plane of line ab and each point. A
            // non-negative dot means p1 and p2 are on the same side, and a point on the line
            // counts as being on that side.
            return Vector3.Dot(Vector3.Cross(b - a, p1 - a), Vector3.Cross(b - a, p2 - a)) >= 0;
        }

        public static bool PointInTriangle(Vector3 point, Vector3 a, Vector3 b, Vector3 c)
        {
            // A point is inside when, for each edge, it lies on the same side as the opposite
            // vertex. Points on an edge count as inside.
            return SameSide(point, a, b, c) && SameSide(point, b, a, c) && SameSide(point, c, a, b);
        }

        public static bool PointInRect(Vector3 p, Vector3 a, Vector3 b, Vector3 c, Vector3 d)
        {
            // Corners must be given in order around the shape. Each check pairs one edge with a
            // corner that is not on it, which holds for any convex quadrilateral, not only a
            // rectangle.
            return SameSide(p, a, c, d) && SameSide(p, b, d, a) && SameSide(p, c, a, b) && SameSide(p, d, b, c);
        }

        public static bool PointInRect(Vector3 point, Vector3[] rectPoints, int startIndex = 0)
        {
            // Reads four consecutive corners, so rectPoints needs startIndex + 4 elements.
            return PointInRect(point, rectPoints[startIndex + 0], rectPoints[startIndex + 1], rectPoints[startIndex + 2], rectPoints[startIndex + 3]);
        }

        /// <summary>
        /// Get a distance between point and line
        /// </summary>
        public static float DistanceToLine(Vector3 p, Vector3 a, Vector3 b)
        {
            // Removes the part of ap that runs along the line and keeps the perpendicular rest.
            // The line is infinite, so points past a or b measure to its extension. If a equals b,
            // normalized is zero and the result is the distance from p to a.
            Vector3 ab = b - a;
            Vector3 abNorm = ab.normalized;
            Vector3 ap = a - p;
            return (ap - Vector3.Dot(ap, abNorm) * abNorm).magnitude;
        }

        /// <summary>
        /// Get a distance between point and line
        /// </summary>
        public static float DistanceToLine(Vector3 p, Vector3[] line, int startIndex = 0)
        {
            if (line == null)
                throw new System.ArgumentNullException("line");
            if (startIndex < 0)
                throw new System.IndexOutOfRangeException();

            // Needs startIndex + 2 elements.
            return DistanceToLine(p, line[startIndex + 0], line[startIndex + 1]);
        }
        #endregion

        /// <summary>
        /// Convert euler angles to a direction vector starting
        /// from <![CDATA[(0, 0, 1)]]>, pitched by the X angle and rotated around the up vector (0, 1, 0) by the Y angle.
        /// <para>NOTE: Angles are assumed to be in degrees.</para>
        /// </summary>
        /// <returns>Direction vector.</returns>
        public static Vector3 EulerAnglesToDirection(Vector3 eulerAngles)
        {
            // 0.017453292 converts degrees to radians. Pitch is negated, so a positive X angle
            // points the vector down. (0, 90, 0) gives (1, 0, 0), and (90, 0, 0) gives (0, -1, 0).
            float AngleToRad = -0.017453292f * eulerAngles.x;
            float HeadingToRad = 0.017453292f * eulerAngles.y;

            float cosAngleToRad = Mathf.Cos(AngleToRad);
            Vector3 Direction = new Vector3(cosAngleToRad * Mathf.Sin(HeadingToRad), Mathf.Sin(AngleToRad), cosAngleToRad * Mathf.Cos(HeadingToRad));
            return Direction;
        }

        public static int Sign(float s)
        {
            // Mathf.Sign returns 1 for 0, so this never returns 0.
            return Mathf.RoundToInt(Mathf.Sign(s));
        }

        public static int Range(int value, int min, int max)
        {
            // Clamps to [min, max]. If min is greater than max, min is returned.
            return System.Math.Max(System.Math.Min(value, max), min);
        }

        public static bool IsInsideThreshold(float value, float baseValue, float thresValue)
        {
            // Accepts a relative band around baseValue, bounds included, so base 100 with
            // thresValue 0.1 accepts 90 to 110. With a negative baseValue and a positive
            // thresValue the bounds swap, and no value passes.
            return ((1 - thresValue) * baseValue <= value) && (value <= (1 + thresValue) * baseValue);
        }

        public sealed class QuadraticBezierControlPoints
        {
            public Vector2 P0;
            public Vector2 P1;
            public Vector2 P2;
        }

        public sealed class CubicBezierControlPoints
        {
            public Vector2 P0;
            public Vector2 P1;
            public Vector2 P2;
            public Vector2 P3;
        }

        public static QuadraticBezierControlPoints EvaluateQuadraticBezierCurvePointsFromSpeedAndAngle(float speed, float angle, float gAcceleration)
        {
            float radianAngle = Mathf.PI * angle / 180;
            float sinAngle = Mathf.Sin(radianAngle);
            float cosAngle = Mathf.Cos(radianAngle);

            // P2.x = 2·maxHeight·cosθ = v²·sin2θ/g, the flat-ground landing distance. With v 10,
            // 45° and g 10, maxHeight is about 7.07, P1 is (5, 10) and P2 is (10, 0). A quadratic
            // Bezier peaks at half of P1.y, which is 5 here.
            float maxHeight = speed * speed * sinAngle / gAcceleration;

            var P0 = new Vector2(0, 0);
            var P1 = new Vector2(maxHeight * cosAngle, maxHeight * 2 * sinAngle);
            var P2 = new Vector2(maxHeight * 2 * cosAngle, 0);

            var controlPoints = new QuadraticBezierControlPoints
            {
                P0 = P0,
                P1 = P1,
                P2 = P2
            };

            return controlPoints;
        }

        public static QuadraticBezierControlPoints EvaluateQuadraticBezierCurvePointsFromHeightAndDistance(float height, float distance, float gAcceleration)
        {
            var P0 = new Vector2(0, 0);
            // Doubling height puts the apex at exactly height, since at t = 0.5 the curve's y is
            // 0.5·P1.y.
            var P1 = new Vector2(distance / 2, height * 2);
            var P2 = new Vector2(distance, 0);

            var controlPoints = new QuadraticBezierControlPoints
            {
                P0 = P0,
                P1 = P1,
                P2 = P2
            };

            return controlPoints;
        }

        public static QuadraticBezierControlPoints[] SplitQuadraticBezierCurve(QuadraticBezierControlPoints controlPoints, float splitRange)
        {
            // Splits the curve with de Casteljau at t = splitRange, clamped to 0..1. P210 lies on
            // the curve and ends the first part and starts the second. With t 0.5 and points
            // (0,0), (5,10), (10,0), this gives P10 (2.5,5), P20 (7.5,5) and P210 (5,5).
            splitRange = Mathf.Clamp01(splitRange);
            var splitRangeInverted = 1 - splitRange;

            var P0 = controlPoints.P0;
            var P10 = splitRangeInverted * P0 + splitRange * controlPoints.P1;
            var P2 = controlPoints.P2;
            var P20 = splitRangeInverted * controlPoints.P1 + splitRange * P2;
            var P210 = splitRangeInverted * P10 + splitRange * P20;
            var P210_firstPart = P210;

            var firstPart = new QuadraticBezierControlPoints
            {
                P0 = P0,
                P1 = P10,
                P2 = P210
            };

            var secondPart = new QuadraticBezierControlPoints
            {
                P0 = P210_firstPart,
                P1 = P20,
                P2 = P2
            };

            var splittedCurve = new QuadraticBezierControlPoints[] { firstPart, secondPart };
            return splittedCurve;
        }

        public static CubicBezierControlPoints EvaluateCubicBezierControlPointsFromQuadratic(QuadraticBezierControlPoints controlPoints)
        {
            var P0 = controlPoints.P0;
            // Raises the degree without changing the curve: the inner points lie two thirds of the
            // way from each end toward P1. P0 (0,0), P1 (6,9) and P2 (12,0) give (4,6) and (8,6).
            var P1 = controlPoints.P0 + 2 * (controlPoints.P1 - controlPoints.P0) / 3;
            var P2 = controlPoints.P1 + (controlPoints.P2 - controlPoints.P1) / 3;
            var P3 = controlPoints.P2;

            var cubicControlPoints = new CubicBezierControlPoints
            {
                P0 = P0,
                P1 = P1,
                P2 = P2,
                P3 = P3
            };

            return cubicControlPoints;
        }
    }
}
