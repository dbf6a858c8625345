/*
 * Keeps the city camera's ground view inside the building grid and derives the zoom ceiling from
 * that grid. LimitCameraPosition first widens the grid bounds by a dead zone. It then flattens the
 * camera's forward ray, up axis and right axis onto the ground plane. Lines along those axes are
 * drawn through the bounds corners and intersected, which gives a rectangle aligned to the view;
 * this is shrunk by half the camera's ground footprint, and the view center is clamped into what
 * remains. Along the way it writes MaxHeight and MinHeight on the active preset, which the
 * movement controllers read, and records per axis whether the view still has room to move.
 */
using System;
using SollaRix.Client.CityBuilder.Controllers;
using UnityEngine;

namespace SollaRix.Client.Camera
{
    public class CameraLimitsController
    {
        /// <summary>
        /// Created by Instance on first access and reused after that.
        /// </summary>
        static CameraLimitsController _instance;

        public float          SensivityThresholdInMeters;
        /// <summary>
        /// Both flags are recomputed on every LimitCameraPosition call. A false flag means that
        /// side of the allowed region has collapsed to zero length, so the matching clamp parameter
        /// stays 0 and its zero squared length is never divided by.
        /// </summary>
        bool                  _canMoveHorizontally;
        bool                  _canMoveVertically;

        public static CameraLimitsController Instance
        {
            get { return _instance ?? (_instance = new CameraLimitsController()); }
        }

        /// <summary>
        /// These three properties resolve through the other singletons on every access, so nothing
        /// is cached here; preset writes go to whichever preset is active at call time.
        /// </summary>
        protected GridController GridController
        {
            get { return GridController.Instance; }
        }

        protected CameraController CameraController
        {
            get { return CameraController.Instance; }
        }

        protected CityBuilderPreset ActiveCameraPreset
        {
            get { return CameraController.CityBuilder.ActivePreset; }
        }

        public void LimitCameraPosition(Vector3 cameraSpeed)
        {
            LimitCameraPosition(cameraSpeed, GridController.Bounds);
        }

        /// <summary>
        /// Bounds is a struct, so widening gridBounds below leaves the caller's bounds unchanged.
        /// </summary>
        public void LimitCameraPosition(Vector3 cameraSpeed, Bounds gridBounds)
        {
            // Handles to variables frenquently used in this method
            var  cam         = CameraController.Camera.transform;
            // x and z both get CameraDeadZoneInTiles * SizeTileX, e.g. 2 tiles * 1.5 = 3, so the x
            // and z extents grow by 3 and the width grows by 6.
            var  deadZoneVec = new Vector3(GameConst.Instance.CameraDeadZoneInTiles * GameConst.Instance.SizeTileX,
                                           0,
                                           GameConst.Instance.CameraDeadZoneInTiles * GameConst.Instance.SizeTileX);

            // This is a rectangle bounding all buildings
            gridBounds.extents += deadZoneVec;

            var  gridBoundsMin = gridBounds.min;
            var  gridBoundsMax = gridBounds.max;
            var  height        = gridBounds.center;
            // The corners run min, (max.x, min.z), max, (min.x, max.z) around the rectangle. The
            // two inserted corners take the center's y.
            var  boundsRect    = new[]
                                       {
                                               gridBoundsMin,
                                               new Vector3(gridBoundsMax.x, height.y, gridBoundsMin.z),
                                               gridBoundsMax,
                                               new Vector3(gridBoundsMin.x, height.y, gridBoundsMax.z)
                                       };

            // Green outline: grid bounds plus the dead zone.
            DebugDrawRect(boundsRect, Color.green);

            // Get cameras projection on the plain 
            var   projection        = CalculateCameraProjection(cam);

            // Get projected cameras bounds
            float cameraProjectionV = CameraController.Camera.orthographicSize / projection.ProjectedUp.sqrMagnitude;
            // The two scales make ProjectedUp * V have length orthographicSize / |ProjectedUp|,
            // the half view height stretched over the ground. For example, size 10 and
            // |ProjectedUp| 0.5 give V = 40 and a 20-unit half extent. The right axis works the
            // same way with size * aspect.
            float cameraProjectionH = CameraController.Camera.aspect * CameraController.Camera.orthographicSize /
                                      projection.ProjectedRight.sqrMagnitude;
            // Yellow footprint corners, walked in the same cyclic order as boundsRect.
            var   projected = new[]
                                      {
                                              projection.ProjectedCenter - projection.ProjectedRight * cameraProjectionH - projection.ProjectedUp * cameraProjectionV,
                                              projection.ProjectedCenter - projection.ProjectedRight * cameraProjectionH + projection.ProjectedUp * cameraProjectionV,
                                              projection.ProjectedCenter + projection.ProjectedRight * cameraProjectionH + projection.ProjectedUp * cameraProjectionV,
                                              projection.ProjectedCenter + projection.ProjectedRight * cameraProjectionH - projection.ProjectedUp * cameraProjectionV
                                      };

            // Yellow line from the bounds center to the camera's ground center.
            Debug.DrawLine(height, projection.ProjectedCenter, Color.yellow);
            DebugDrawRect(projected, Color.yellow);

            // Chooses which flattened axis counts as running along the first edge. If
            // ProjectedRight fails either test (a positive dot with that edge, and a positive y in
            // their cross product), the roles are swapped so that the corner lines below stay
            // consistent.
            var  firstSide = boundsRect[1] - boundsRect[0];
            var  normalA   = projection.ProjectedRight;
            var  normalB   = projection.ProjectedUp;

            // Order of the points must coincide 
            if(!(Vector3.Dot(Vector3.Cross(firstSide, normalA), Vector3.up) > 0 && Vector3.Dot(firstSide, normalA) > 0))
            {
                normalA = projection.ProjectedUp;
                normalB = projection.ProjectedRight;
            }

            // pA is where the line through corner 0 along normalA meets the line through corner 1
            // along normalB. pB, pC and pD repeat this around the rectangle with the axes
            // alternating, so each side of the result follows a view axis and passes through one
            // bounds corner.
            var point1N    = new Vector2(normalA.x, normalA.z);
            var dir1P1     = new Vector2(boundsRect[0].x, boundsRect[0].z);
            var dir2P1     = new Vector2(normalB.x, normalB.z);
            var dir2P2     = new Vector2(boundsRect[1].x, boundsRect[1].z);
            var pA         = IntersectLines(point1N, dir1P1, dir2P1, dir2P2);

            var point1N1   = new Vector2(normalB.x, normalB.z);
            var dir1P11    = new Vector2(boundsRect[1].x, boundsRect[1].z);
            var dir2P11    = new Vector2(normalA.x, normalA.z);
            var dir2P21    = new Vector2(boundsRect[2].x, boundsRect[2].z);
            var pB         = IntersectLines(point1N1, dir1P11, dir2P11, dir2P21);

            var point1N2   = new Vector2(normalA.x, normalA.z);
            var dir1P12    = new Vector2(boundsRect[2].x, boundsRect[2].z);
            var dir2P12    = new Vector2(normalB.x, normalB.z);
            var dir2P22    = new Vector2(boundsRect[3].x, boundsRect[3].z);
            var pC         = IntersectLines(point1N2, dir1P12, dir2P12, dir2P22);

            var point1N3   = new Vector2(normalB.x, normalB.z);
            var dir1P13    = new Vector2(boundsRect[3].x, boundsRect[3].z);
            var dir2P13    = new Vector2(normalA.x, normalA.z);
            var dir2P23    = new Vector2(boundsRect[0].x, boundsRect[0].z);
            var pD         = IntersectLines(point1N3, dir1P13, dir2P13, dir2P23);

            var intersectRect = new[]
                                        {
                                                new Vector3(pA.x, 0, pA.y),
                                                new Vector3(pB.x, 0, pB.y),
                                                new Vector3(pC.x, 0, pC.y),
                                                new Vector3(pD.x, 0, pD.y)
                                        };

            // Magenta outline: the view-aligned rectangle, flattened to y = 0.
            DebugDrawRect(intersectRect, Color.magenta);

            // These are the side lengths measured from corner 0 to its two neighbours.
            float rectWidth          = (intersectRect[1] - intersectRect[0]).magnitude;
            float rectHeight         = (intersectRect[3] - intersectRect[0]).magnitude;

            // Room left for the view center on each axis is half a side minus half the footprint
            // along it. For example, rectWidth 30 with a 20-unit half footprint gives -5, which is
            // clamped to 0 below and locks that axis.
            var   offsetFromRectEdge = new Vector2(rectWidth / 2 - cameraProjectionV * projection.ProjectedUp.magnitude,
                                                   rectHeight / 2 - cameraProjectionH * projection.ProjectedRight.magnitude);

            _canMoveHorizontally     = _canMoveVertically = true;

            if(offsetFromRectEdge.x < 0)
            {
                offsetFromRectEdge.x = 0;
                _canMoveHorizontally = false;
            }

            if(offsetFromRectEdge.y < 0)
            {
                offsetFromRectEdge.y = 0;
                _canMoveVertically   = false;
            }

            // ProjectedUp and ProjectedRight carry no y, so the allowed region lies at the bounds
            // center's height.
            var rectDir = projection.ProjectedRight.normalized;
            
            var vertDir = projection.ProjectedUp.normalized;

            // Red outline: allowed positions for the view center, centred on the bounds center
            // held in height.
            var limitedRect = new[]
                                      {
                                              height - vertDir * offsetFromRectEdge.x - rectDir * offsetFromRectEdge.y,
                                              height - vertDir * offsetFromRectEdge.x + rectDir * offsetFromRectEdge.y,
                                              height + vertDir * offsetFromRectEdge.x + rectDir * offsetFromRectEdge.y,
                                              height + vertDir * offsetFromRectEdge.x - rectDir * offsetFromRectEdge.y
                                      };

            DebugDrawRect(limitedRect, Color.red);

            // MaxHeight is the smaller of the two half-sides converted back through the axis
            // lengths and aspect, rounded up. For example, rectHeight 40, |ProjectedRight| 1 and
            // aspect 2 give 10; rectWidth 30 and |ProjectedUp| 0.5 give ceil(7.5) = 8; the result
            // is 8.
            var height1 = Mathf.Min(Mathf.CeilToInt(rectHeight * projection.ProjectedRight.magnitude / (2 * CameraController.Camera.aspect)),
                                    Mathf.CeilToInt(rectWidth * projection.ProjectedUp.magnitude / 2));

            // These values are overwritten on every call, and the movement controllers clamp their
            // zoom against them.
            ActiveCameraPreset.MaxHeight = height1;
            ActiveCameraPreset.MinHeight = GameConst.MinCityCameraHeight;

            // p0
            var rectLineBase    = limitedRect[0];
            // p0 + s * V
            var rectLineDir1    = limitedRect[1] - rectLineBase;
            // p0 + r * U
            var rectLineDir2    = limitedRect[3] - rectLineBase;
            // In local coordinates of Rect
            var posV            = projection.ProjectedCenter - rectLineBase;
            // posV is projected onto each side and divided by that side's squared length, then
            // clamped to 0..1. For example, a center 25 along a 20-long side gives 1.25, which is
            // clamped to 1, the far edge.
            float uLen          = 0;
            if(_canMoveVertically)
            {
                // Map n = p0 + s * V + r * U
                // Ln - p0 = s * V + r * U
                // s * V = Ln - p0 - r* U
                // s = Ln * V / |V|^2
                uLen = Mathf.Clamp01(Vector3.Dot(posV, rectLineDir1) / rectLineDir1.sqrMagnitude);
            }

            float vLen = 0;
            if(_canMoveHorizontally)
            {
                // Map n = p0 + s * V + r * U
                // n - p0 = s * V + r * U
                // r * U = n - p0 - s * V
                // r = n * U / |U|^2
                vLen = Mathf.Clamp01(Vector3.Dot(posV, rectLineDir2) / rectLineDir2.sqrMagnitude);
            }

            // Ln = p0 + r * U  + s * V
            var newPosition = rectLineBase + uLen * rectLineDir1 + vLen * rectLineDir2;
            
            // Slides the camera by the gap between its ground center and the clamped point;
            // rotation and orthographic size are untouched.
            cam.position -= projection.ProjectedCenter - newPosition;
        }

        /// <summary>
        /// Each line is written as dir.y*x - dir.x*y = -c and the 2x2 system is solved by Cramer's
        /// rule. For example, dir1 (1,0) through (0,2) and dir2 (0,1) through (3,0) give c0 = 2, c1
        /// = -3, det = 1 and the point (3,2). Parallel directions make det zero, and the float
        /// division then yields infinity or NaN.
        /// </summary>
        private Vector2 IntersectLines(Vector2 dir1, Vector2 point1, Vector2 dir2, Vector2 point2)
        {
            var c0  = point1.y * dir1.x - point1.x * dir1.y; // Determines line 1
            var c1  = point2.y * dir2.x - point2.x * dir2.y; // Determines line 2
            var a10 = dir1.y;
            var a11 = dir2.y;
            var a01 = -dir1.x;
            var a00 = -dir2.x;
            var det = a10 * a00 - a01 * a11;

            return new Vector2 { x = (a01 * c1 - a00 * c0) / det, y = (a11 * c0 - a10 * c1) / det };
        }

        /// <summary>
        /// Uses the same determinant as IntersectLines and returns false when the directions are
        /// nearly parallel. The points do not affect the result.
        /// </summary>
        private bool CanIntersectLines(Vector2 dir1, Vector2 point1, Vector2 dir2, Vector2 point2)
        {
            var a10 = dir1.y;
            var a11 = dir2.y;
            var a01 = -dir1.x;
            var a00 = -dir2.x;

            var det = a10 * a00 - a01 * a11;
            return !Mathf.Approximately(det, 0);
        }

        /// <summary>
        /// Flattens the camera onto the y = 0 plane by keeping only the x and z parts of position,
        /// up, right and forward. The center then follows forward until it has dropped the camera's
        /// height. For example, a camera at (0,10,0) with forward (0,-0.6,0.8) gives yScale =
        /// 10/0.6 ≈ 16.7 and a center of (0,0,≈13.3). A level forward has no vertical part, so the
        /// division gives infinity.
        /// </summary>
        public static CameraProjectionPoints CalculateCameraProjection(Transform cameraTransform)
        {
            var p = cameraTransform.position;
            var up = cameraTransform.up;
            var right = cameraTransform.right;
            var forward = cameraTransform.forward;

            Vector3 projectedOrigin = Vector3.Project(p, Vector3.right) + Vector3.Project(p, Vector3.forward);
            Vector3 projectedUp = Vector3.Project(up, Vector3.right) + Vector3.Project(up, Vector3.forward);
            Vector3 projectedRight = Vector3.Project(right, Vector3.right) + Vector3.Project(right, Vector3.forward);
            Vector3 projectedDirection = Vector3.Project(forward, Vector3.right) + Vector3.Project(forward, Vector3.forward);

            float yScale = p.y / Vector3.Project(forward, Vector3.up).magnitude;
            return new CameraProjectionPoints
            {
                ProjectedCenter = projectedOrigin + yScale * projectedDirection,
                ProjectedUp = projectedUp,
                ProjectedRight = projectedRight
            };
        }

        /// <summary>
        /// ProjectedUp and ProjectedRight are not renormalized; they keep the length of their
        /// flattened parts, which drops below 1 when the axis is tilted, and LimitCameraPosition
        /// relies on those lengths.
        /// </summary>
        public struct CameraProjectionPoints
        {
            public Vector3 ProjectedCenter;
            public Vector3 ProjectedUp;
            public Vector3 ProjectedRight;
        }

        /// <summary>
        /// Draws a closed four-sided outline for one frame as debug lines. It needs at least four
        /// points, and any extra points are ignored.
        /// </summary>
        public static void DebugDrawRect(Vector3[] points, Color color)
        {
            if(points == null)
            {
                throw new ArgumentNullException("points");
            }

            Debug.DrawLine(points[0], points[1], color);
            Debug.DrawLine(points[1], points[2], color);
            Debug.DrawLine(points[2], points[3], color);
            Debug.DrawLine(points[3], points[0], color);
        }
    }
}
