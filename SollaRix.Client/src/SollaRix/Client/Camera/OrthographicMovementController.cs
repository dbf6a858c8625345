/*
 * Pans and pinch-zooms an orthographic camera from touch input. A single-finger drag remembers the
 * grid point under the finger and, each frame, shifts the camera in x and z so that point stays
 * under the finger. A two-finger drag moves the camera by the shift of the fingers' grid center
 * and scales orthographicSize by the change in finger spread, clamped to the active preset. Two
 * flags re-anchor the gesture when input switches between one and two fingers, so the switch does
 * not make the camera jump.
 */
using UnityEngine;


namespace SollaRix.Client.Camera {
    public class OrthographicMovementController : MovementControllerBase {
        // ------------------------------------
        // Static fields
        // ------------------------------------
        public static OrthographicMovementController _instance;

        /// <summary>
        /// Position on the grid
        /// </summary>
        Vector3 _touchPositionGrid;
        
        /// <summary>
        /// Screen position
        /// </summary>
        Vector2 _touchPositionScreen;

        float _touchDistanceScreen;

        /// <summary>
        /// Set by every multi-touch call. The next single-finger drag re-anchors before computing
        /// its offset, so its first offset is zero rather than the gap between the pinch center and
        /// the finger.
        /// </summary>
        bool _resetSingleTouch = false;

        /// <summary>
        /// Set after a single-finger move. The next two-finger call then only captures a fresh
        /// start state and does not move or zoom.
        /// </summary>
        bool _resetMultiTouch = false;

        /// <summary>
        /// The constructor is private, so the only instance is the one Instance creates.
        /// </summary>
        OrthographicMovementController() {}

        public static OrthographicMovementController Instance
        {
            get { return _instance ?? (_instance = new OrthographicMovementController()); }
        }

        public override sealed void OnSingleTouchStart(Vector2 touchPosition)
        {
            Ray startRay = CameraController.Camera.ScreenPointToRay(touchPosition);
            _touchPositionGrid = this.GridController.ProjectToGrid(startRay);
        }

        public override sealed void OnSingleTouchDown(Vector2 touchPosition, bool moveCamera)
        {
            if (moveCamera)
            {
                Vector3 newCameraPosition = CameraController.Camera.transform.position;
                Vector3 touchPositionGrid = this.GridController.ProjectToGrid(CameraController.Camera.ScreenPointToRay(touchPosition));

                if(_resetSingleTouch)
                {
                    ResetTouch(touchPosition);
                }

                // The offset is old minus new grid point, so a finger moving +2 in x moves the
                // camera -2 in x. The y part is dropped below.
                Vector3 cameraMoveSpeed = _touchPositionGrid - touchPositionGrid;

                newCameraPosition.x += cameraMoveSpeed.x;
                newCameraPosition.z += cameraMoveSpeed.z;

                CameraController.Camera.transform.position = newCameraPosition;

                _resetMultiTouch = true;

                if (this.LimitsCameraPosition)
                {
                    CameraLimitsController.Instance.LimitCameraPosition(cameraMoveSpeed);
                }
            }

            float dist;
            // Re-anchors after the camera has moved, so next frame's offset is measured from where
            // the finger now points.
            _touchPositionGrid = this.GridController.ProjectToGrid(CameraController.Camera.ScreenPointToRay(touchPosition), out dist);
        }

        public override sealed void OnSingleTouchUp(Vector2 touchPosition)
        {
            // Clears the anchor; a later drag gets a new one from OnSingleTouchStart or the reset
            // flag.
            _touchPositionGrid = Vector3.zero;
        }

        public override sealed void OnMultiTouchStart(Vector2[] touchPositions)
        {
            this.GridController.GetDistanceAndCenterPointBetweenGridPoints(touchPositions[0], touchPositions[1], CameraController.Camera, out _touchPositionGrid);
            this.GridController.GetCenterPointAndDistanceBetweenScreenPoints(touchPositions, CameraController.Camera, out _touchDistanceScreen);

            _resetSingleTouch = true;
        }

        public override sealed void OnMultiTouchDown(Vector2[] touchPositions)
        {
            if (_resetMultiTouch)
            {
                OnMultiTouchStart(touchPositions);
                _resetMultiTouch = false;
            }
            else
            {
                _resetSingleTouch = true;

                Vector3 touchPositionGrid;

                UnityEngine.Camera camera = CameraController.Camera;

                this.GridController.GetDistanceAndCenterPointBetweenGridPoints(touchPositions, camera, out touchPositionGrid);
                // Unlike the single-finger path, all three axes of the offset are applied here.
                // _touchPositionGrid is not refreshed in this branch, so the pan is measured
                // against the center captured at the start.
                Vector3 cameraMoveSpeed = _touchPositionGrid - touchPositionGrid;

                camera.transform.position += cameraMoveSpeed;

                float distanceScreen = this.GridController.GetDistanceBetweenScreenPoints(touchPositions[0], touchPositions[1], camera);

                // Scales by the ratio of old to new spread. Fingers moving from 200 to 400 pixels
                // apart halve the size, which zooms in.
                camera.orthographicSize *= (_touchDistanceScreen / distanceScreen);

                // The limits are the preset values that LimitCameraPosition writes. That call runs
                // after this clamp, so it may change MaxHeight for the next frame.
                if(camera.orthographicSize > this.ActiveCameraPreset.MaxHeight)
                {
                    camera.orthographicSize = this.ActiveCameraPreset.MaxHeight;
                }
                else if (camera.orthographicSize < this.ActiveCameraPreset.MinHeight)
                {
                    camera.orthographicSize = this.ActiveCameraPreset.MinHeight;
                }

                if (this.LimitsCameraPosition)
                {
                    CameraLimitsController.Instance.LimitCameraPosition(cameraMoveSpeed);
                }

                // Stored so the next zoom step is relative to this frame's spread.
                _touchDistanceScreen = this.GridController.GetDistanceBetweenScreenPoints(touchPositions[0], touchPositions[1], camera);
            }
        }

        public override void OnMultiTouchUp(Vector2[] touchPositions) {}

        void ResetTouch(Vector2 touchPosition)
        {
            OnSingleTouchStart(touchPosition);
            _resetSingleTouch = false;
        }
    }
}
