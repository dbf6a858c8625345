using System;
using UnityEngine;

namespace SollaRix.Client.Camera
{
    /// <summary>
    /// Обеспечивает работу системы преследования цели.
    /// </summary>
    [Serializable]
    public sealed class ThirdPerson
    {
        /// <summary>
        /// Параметры камеры.
        /// </summary>
        public ThirdPersonCameraSettings Camera;
        /// <summary>
        /// Модификатор вращения.
        /// </summary>
        public Quaternion AddRot;
        /// <summary>
        /// Смещение цели.
        /// </summary>
        public Vector3 Displacement;
        /// <summary>
        /// Цель следования.
        /// </summary>
        [HideInInspector]
        public Transform Target;
        /// <summary>
        ///  Использовать динамичную камеру.
        /// </summary>
        public bool CamJump;
        /// <summary>
        /// Скорость смещения камеры.
        /// </summary>
        public float DampFactor = 0.5f;

        /// <summary>
        /// Активный трансформ камеры.
        /// </summary>
        internal Transform CamTransform;
        /// <summary>
        /// Smoothed rotation that trails the target's real rotation.
        /// </summary>
        private Quaternion _rotation;

        internal void Start()
        {
            // Seeds the smoothed rotation with the target's current one so the first frames do not
            // swing in from identity; Target must be set before Start.
            _rotation = Target.transform.rotation;
            UnityEngine.Camera camera = CamTransform.camera;
            camera.isOrthoGraphic = false;
            camera.nearClipPlane = Camera.NearCliipingPlane;
            camera.farClipPlane = Camera.FarClippingPlane;
            camera.fieldOfView = Camera.FieldOfView;
        }

        internal void Update()
        {
            if (Target == null || Target.gameObject == null)
            {
                return;
            }
            // Time-scaled slerp fraction; with DampFactor 0.5 at 60 fps each frame covers about
            // 0.8% of the remaining angle, so the camera lags noticeably.
            _rotation = Quaternion.Slerp(_rotation, Target.transform.rotation, Time.deltaTime * DampFactor);
            Vector3 pos = Target.transform.position;
            if (!CamJump)
            {
                pos.y = 0; // stops camera from following avatar in the y axis
            }
            // Offset is rotated with the smoothed rotation, so the camera orbits behind the target
            // as it turns.
            CamTransform.position = pos + _rotation * Displacement;
            CamTransform.rotation = _rotation * AddRot;
        }
    }
}
