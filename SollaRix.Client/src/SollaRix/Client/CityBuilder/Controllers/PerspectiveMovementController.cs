/*
 * Pans and zooms a perspective camera from touch input by moving it in world space. A
 * single-finger drag keeps the grid point under the finger fixed by shifting the camera in x and
 * z. A two-finger drag moves the camera toward or away from the fingers' center in proportion to
 * the change in their spread, adds the pan of that center, and holds the camera's height inside
 * the active preset's limits. Each move can then be clamped by CameraLimitsController, and the
 * anchor and spread are captured again for the next frame.
 */
using System;
using SollaRix.Client.Camera;
using UnityEngine;

namespace SollaRix.Client.CityBuilder.Controllers
{
    public class PerspectiveMovementController : MovementControllerBase
    {
        static PerspectiveMovementController _instance;
        /// <summary>
        /// The camera and its transform are cached when Instance is first read, so
        /// CameraController.Camera must already exist by then.
        /// </summary>
        readonly UnityEngine.Camera _camera;
        readonly Transform _cameraTransform;
        Vector3 _touchPosition;
        float _touchDistance;
        PerspectiveMovementController()
        {
            this._camera = Camera.CameraController.Camera;
            this._cameraTransform = Camera.CameraController.CamTransform;
        }

        public static PerspectiveMovementController Instance
        {
            get { return _instance ?? (_instance = new PerspectiveMovementController()); }
        }

        #region SingleTouch

        public override sealed void OnSingleTouchStart(Vector2 touchPosition)
        {
            this._touchPosition = this.GridController.ProjectToGrid(this._camera.ScreenPointToRay(touchPosition), out this._touchDistance);
        }
        #endregion
        #region MultiTouch

        public override sealed void OnMultiTouchStart(Vector2[] touchPositions)
        {
            this._touchDistance = this.GridController.GetDistanceBetweenScreenPoints(touchPositions[0], touchPositions[1], this._camera);
            this._touchPosition = this.GridController.GetCenterPointBetweenScreenPoints(touchPositions[0], touchPositions[1], this._camera);
        }
        #endregion
        #region OnSingleTouchDown
        public override sealed void OnSingleTouchDown(Vector2 touchPosition, bool moveCamera)
        {
            if(moveCamera)
            {
                Vector3 newCameraPosition = this._cameraTransform.position;
                Vector3 newTouchPosition = this.GridController.ProjectToGrid(this._camera.ScreenPointToRay(touchPosition));
                // The offset is old anchor minus new point. Only x and z are applied, so the
                // height is unchanged.
                Vector3 cameraPositionOffset = this._touchPosition - newTouchPosition;
                newCameraPosition.x += cameraPositionOffset.x;
                newCameraPosition.z += cameraPositionOffset.z;
                this._cameraTransform.position = newCameraPosition;

                if (this.LimitsCameraPosition)
                {
                    CameraLimitsController.Instance.LimitCameraPosition(cameraPositionOffset);
                }
            }
            // Re-anchors after the move, so the next offset is measured from the finger's new grid
            // point.
            this._touchPosition = this.GridController.ProjectToGrid(this._camera.ScreenPointToRay(touchPosition), out this._touchDistance);
        }
        #endregion
        #region OnMultiTouchDown
        public override sealed void OnMultiTouchDown(Vector2[] touchPositions)
        {
            var cameraTransform = this._camera.transform;
            Vector3 cameraTransformPosition = cameraTransform.position;
            float touchDistance;

            Vector3 centerPoint = this.GridController.GetCenterPointAndDistanceBetweenScreenPoints(touchPositions, this._camera, out touchDistance);
            // Pan part: how far the fingers' center has moved since the last frame.
            var cameraPositionOffsetMove = this._touchPosition - centerPoint;

            float touchDifference = touchDistance - _touchDistance;
            // The change in spread is taken relative to the new spread. For example, 100 to 125
            // gives 25 / 125 = 0.2, so the camera moves to 80% of its distance from the center
            // point. Shrinking from 100 to 80 gives -0.25, which puts the camera at 125%.
            float touchMultiplier = touchDifference / touchDistance;

            Vector3 toCamera = cameraTransformPosition - centerPoint;
            Vector3 newCameraPosition = centerPoint + toCamera * (1f - touchMultiplier);
            newCameraPosition.x += cameraPositionOffsetMove.x;
            newCameraPosition.z += cameraPositionOffsetMove.z;

            // An out-of-range height is replaced: the camera steps from its current position along
            // toCamera's direction by (limit - y) times the sine of its pitch. For example, y 48,
            // MaxHeight 50 and a pitch of 30 degrees give a step of 1. A step shorter than
            // SensivityThresholdInMeters keeps the old position, which also drops this frame's
            // pan.
            if(newCameraPosition.y > this.ActiveCameraPreset.MaxHeight)
            {
                Ray ray = new Ray(cameraTransformPosition, toCamera.normalized);
                float newYPositionFactor = (this.ActiveCameraPreset.MaxHeight - cameraTransformPosition.y) * Mathf.Sin(cameraTransform.rotation.eulerAngles.x * Mathf.Deg2Rad);
                newCameraPosition = Mathf.Abs(newYPositionFactor) < this.SensivityThresholdInMeters ? cameraTransformPosition : ray.GetPoint(newYPositionFactor);
            }
            else if (newCameraPosition.y < this.ActiveCameraPreset.MinHeight)
            {
                Ray ray = new Ray(cameraTransformPosition, toCamera.normalized);
                float newYPositionFactor = (this.ActiveCameraPreset.MinHeight - cameraTransformPosition.y) * Mathf.Sin(cameraTransform.rotation.eulerAngles.x * Mathf.Deg2Rad);
                newCameraPosition = Mathf.Abs(newYPositionFactor) < this.SensivityThresholdInMeters ? cameraTransformPosition : ray.GetPoint(newYPositionFactor);
            }
            cameraTransform.position = newCameraPosition;

            if (this.LimitsCameraPosition)
            {
                // Passes this frame's total displacement.
                CameraLimitsController.Instance.LimitCameraPosition(newCameraPosition - cameraTransformPosition);
            }
            
            float newDistance;
            // The fresh center and spread become the baseline for the next frame.
            this._touchPosition = this.GridController.GetCenterPointAndDistanceBetweenScreenPoints(touchPositions, this._camera, out newDistance);
            this._touchDistance = newDistance;
        }
        #endregion
        #region OnSingleTouchUpAndOnMultiTouchUp

        public override sealed void OnSingleTouchUp(Vector2 touchPosition)
        {
            // NaN marks that no spread is recorded until the next start call.
            this._touchDistance = Single.NaN;
            this._touchPosition = Vector3.zero;
        }

        public override sealed void OnMultiTouchUp(Vector2[] touchPositions) {}
        #endregion
    }
}
