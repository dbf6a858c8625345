using System;
using UnityEngine;

namespace SollaRix.Client.Camera
{
    /// <summary>
    /// Пресет параметров для камеры обзора.
    /// </summary>
    [Serializable]
    public sealed class CityBuilderPreset
    {
        /// <summary>
        /// Название пресета.
        /// </summary>
        public string Name;
        /// <summary>
        /// Угол обзора камеры.
        /// </summary>
        [Range(1.0f, 179.0f)]
        public float FieldOfView;
        /// <summary>
        /// Дальняя граница видимости камеры.
        /// </summary>
        public float FarClippingPlane = 500.0f;
        /// <summary>
        /// Использовать ортографический режим камеры.
        /// </summary>
        public bool IsOrthographic;
        /// <summary>
        /// Максимальное приближение в ортографическом режиме.
        /// </summary>
        public float MaxHeight = 75.0f;
        /// <summary>
        /// Минимальное отдаление в ортографическом режиме.
        /// </summary>
        public float MinHeight = 5.0f;
        /// <summary>
        /// Смещение границ игрового поля внутрь.
        /// </summary>
        public float CameraMovementZoneOffset;
        /// <summary>
        /// Ближняя граница видимости камеры.
        /// </summary>
        public float NearClippingPlane = 0.3f;
        /// <summary>
        /// Угол поворота камеры.
        /// </summary>
        public Vector3 Rotation = Vector3.zero;
    }
}
