using SollaRix.Client.CityBuilder.Controllers;
using UnityEngine;

namespace SollaRix.Client.Camera
{
    /// <summary>
    /// Определяет интерфейс типов, управляющих перемещением внутри карты города.
    /// </summary>
    public abstract class MovementControllerBase
    {
        /// <summary>
        /// Определяет порог чувствительности движениям камеры в метрах.
        /// </summary>
        public float SensivityThresholdInMeters;

        /// <summary>
        /// Выполняется когда касание одним пальцем начинается.
        /// </summary>
        /// <param name="touchPosition">Координаты касания.</param>
        public abstract void OnSingleTouchStart(Vector2 touchPosition);

        /// <summary>
        /// Выполняется когда касание одним пальцем удерживается.
        /// </summary>
        /// <param name="touchPosition">Координаты касания.</param>
        public abstract void OnSingleTouchDown(Vector2 touchPosition, bool moveCamera);

        /// <summary>
        /// Выполняется когда касание одним пальцем завершается.
        /// </summary>
        /// <param name="touchPosition">Координаты касания.</param>
        public abstract void OnSingleTouchUp(Vector2 touchPosition);

        /// <summary>
        /// Выполняется когда касание несколькими пальцами начинается.
        /// </summary>
        /// <param name="touchPositions">Координаты касания.</param>
        public abstract void OnMultiTouchStart(Vector2[] touchPositions);

        /// <summary>
        /// Выполняется когда касание несколькими пальцами удерживается.
        /// </summary>
        /// <param name="touchPositions">Координаты касания.</param>
        public abstract void OnMultiTouchDown(Vector2[] touchPositions);

        /// <summary>
        /// Выполняется когда касание несколькими пальцами завершается.
        /// </summary>
        /// <param name="touchPositions">Координаты касания.</param>
        public abstract void OnMultiTouchUp(Vector2[] touchPositions);

        /// <summary>
        /// Возвращает значение показывающее необходимость ограничения позиции камеры.
        /// </summary>
        public bool LimitsCameraPosition { get; set; }

        /// <summary>
        /// Singleton access for derived controllers; each read goes through the static instance.
        /// </summary>
        protected GridController GridController
        {
            get
            {
                return GridController.Instance;
            }
        }

        protected CameraController CameraController
        {
            get
            {
                return CameraController.Instance;
            }
        }

        /// <summary>
        /// Reads the preset through the camera controller every time, so a preset switch takes
        /// effect without any notification to the movement controller.
        /// </summary>
        protected CityBuilderPreset ActiveCameraPreset
        {
            get
            {
                return this.CameraController.CityBuilder.ActivePreset;
            }
        }
    }
}
