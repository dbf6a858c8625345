/*
 * Serializable perspective settings that ThirdPerson.Start copies onto the camera, after switching
 * the camera out of orthographic mode.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Camera
{
    [Serializable]
    public sealed class ThirdPersonCameraSettings
    {
        public float NearCliipingPlane = 0.3f;
        public float FarClippingPlane = 5000f;
        /// <summary>
        /// Угол обзора камеры.
        /// </summary>
        [Range(1.0f, 179.0f)]
        public float FieldOfView = 45f;
    }
}
