/*
 * Runs the overview camera: it holds a preset list, picks one active preset and pushes that
 * preset's projection, clip planes and rotation onto the Unity camera. Start takes a one-time
 * snapshot of the camera's own settings as a "Default" preset, builds a fixed isometric preset,
 * makes the isometric one active and centres on the grid. Update then re-applies the active preset
 * every frame and clamps the orthographic size. NextPreset and PreviousPreset cycle through
 * Presets. SaveCameraOverGrid and RestoreCameraOverGrid switch between the snapshot and the active
 * preset and toggle Active. Camera and CameraTransform must be assigned before Start, and Start
 * must run before Update or MovementController.
 */
using System;
using SollaRix.Client.CityBuilder.Controllers;
using UnityEngine;

namespace SollaRix.Client.Camera
{
    /// <summary>
    /// Обеспечивает работу системы приближения и обзора на местности.
    /// </summary>
    [Serializable]
    public sealed class CityBuilder
    {
        /// <summary>
        /// Скорость передвижения в режиме обзора.
        /// </summary>
        public float MoveSpeed;
        /// <summary>
        /// Пресеты для режима обзора.
        /// </summary>
        public CityBuilderPreset[] Presets;

        /// <summary>
        /// Экземпляр Unity Camera.
        /// </summary>
        internal UnityEngine.Camera Camera;
        /// <summary>
        /// Трансформ экземпляра UnityEngine.Camera.
        /// </summary>
        [HideInInspector]
        public Transform CameraTransform;
        /// <summary>
        /// Показывает активность управления в режиме обзора.
        /// </summary>
        [HideInInspector]
        public bool Active;

        /// <summary>
        /// Read by Update and MovementController on every call, so it must be set by Start first;
        /// while it is null, reading its members throws NullReferenceException.
        /// </summary>
        private CityBuilderPreset _activePreset;

        /// <summary>
        /// Snapshot of the camera's settings at the first Start; ApplyPreset throws
        /// ArgumentNullException if SaveCameraOverGrid runs before Start.
        /// </summary>
        private CityBuilderPreset _defaultPreset;

        /// <summary>
        /// This preset is not part of Presets, so NextPreset from it lands on the first element:
        /// IndexOf gives -1, and -1 + 1 = 0.
        /// </summary>
        private CityBuilderPreset _isoPreset;

        /// <summary>
        /// Возвращает пресет камеры для режима обзора.
        /// </summary>
        public CityBuilderPreset ActivePreset
        {
            get
            {
                return _activePreset;
            }
            private set
            {
                _activePreset = value;
            }
        }

        /// <summary>
        /// Возвращает активный контроллер перемещения.
        /// </summary>
        public MovementControllerBase MovementController
        {
            get
            {
                // Orthographic presets use the orthographic controller; every other preset gets
                // the perspective one.
                if (_activePreset.IsOrthographic)
                {
                    return OrthographicMovementController.Instance;
                }

                return PerspectiveMovementController.Instance;
            }
        }

        internal void Start()
        {
            // The snapshot is taken only once. A later Start would otherwise capture the isometric
            // settings already applied, instead of the camera's own settings.
            if (_defaultPreset == null)
            {
                // MinHeight and MaxHeight are not set here, so they keep the preset defaults of 5
                // and 75.
                _defaultPreset = new CityBuilderPreset
                {
                    Name = "Default",
                    FarClippingPlane = this.Camera.farClipPlane,
                    NearClippingPlane = this.Camera.nearClipPlane,
                    FieldOfView = this.Camera.fieldOfView,
                    IsOrthographic = this.Camera.isOrthoGraphic,
                    Rotation = this.Camera.transform.rotation.eulerAngles
                };

                _isoPreset = new CityBuilderPreset
                {
                    Name = "Iso",
                    FarClippingPlane = 1000.0f,
                    FieldOfView = 45.0f,
                    IsOrthographic = true,
                    MaxHeight = 100.0f,
                    MinHeight = 5.0f,
                    NearClippingPlane = 0.3f,
                    Rotation = new Vector3(45, 45, 0)
                };
            }

            // ShiftToCenter reads ActivePreset, so the preset must be set before centring.
            ActivePreset = _isoPreset;
            ShiftToCenter();
        }

        internal void Update()
        {
            // Устанавливаем ортографический режим.
            this.Camera.isOrthoGraphic = _activePreset.IsOrthographic;
            // Применяем параметры пресета.
            this.Camera.fieldOfView = _activePreset.FieldOfView;
            // Because these are reassigned every frame, direct edits to the field of view, clip
            // planes or rotation last for one frame only; position and orthographicSize are not
            // overwritten.
            this.Camera.nearClipPlane = _activePreset.NearClippingPlane;
            this.Camera.farClipPlane = _activePreset.FarClippingPlane;
            CameraTransform.rotation = Quaternion.Euler(_activePreset.Rotation);
            if (this.Camera.isOrthoGraphic)
            {
                // Clamps the zoom, for example with the isometric preset: a size of 3 becomes 5
                // and a size of 120 becomes 100.
                if (this.Camera.orthographicSize < _activePreset.MinHeight)
                {
                    this.Camera.orthographicSize = _activePreset.MinHeight;
                }
                if (this.Camera.orthographicSize > _activePreset.MaxHeight)
                {
                    this.Camera.orthographicSize = _activePreset.MaxHeight;
                }
            }
        }

        /// <summary>
        /// Переключает на следующий из списка пресетов.
        /// </summary>
        public void NextPreset()
        {
            CityBuilderPreset[] preset_array = Presets;
            if (preset_array == null || preset_array.Length == 0)
            {
                return;
            }
            // IndexOf compares by reference. For a preset of 3 at index 2, the wrap gives 0.
            int i = Array.IndexOf(preset_array, _activePreset);
            if (i == preset_array.Length - 1)
            {
                i = 0;
            }
            else
            {
                i++;
            }
            ActivePreset = preset_array[i];
            ShiftToCenter();
        }

        /// <summary>
        /// Переключает на предыдущий из списка пресетов.
        /// </summary>
        public void PreviousPreset()
        {
            CityBuilderPreset[] preset_array = Presets;
            if (preset_array == null || preset_array.Length == 0)
            {
                return;
            }
            // If the active preset is not in the array, IndexOf gives -1 and the wrap lands on
            // the last element.
            int i = Array.IndexOf(preset_array, _activePreset);
            // At index 0 the wrap goes to the last element, for example to 2 in an array of 3.
            if (i <= 0)
            {
                i = preset_array.Length - 1;
            }
            else
            {
                i--;
            }
            ActivePreset = preset_array[i];
            ShiftToCenter();
        }

        internal void SaveCameraOverGrid()
        {
            // _activePreset is left unchanged, so RestoreCameraOverGrid can return to it.
            ApplyPreset(_defaultPreset);
            Active = false;
        }

        internal void RestoreCameraOverGrid()
        {
            ApplyPreset(_activePreset);
            Active = true;
        }

        private void ApplyPreset(CityBuilderPreset preset)
        {
            if (preset == null)
                throw new ArgumentNullException("preset");

            this.Camera.fieldOfView = preset.FieldOfView;
            this.Camera.nearClipPlane = preset.NearClippingPlane;
            this.Camera.farClipPlane = preset.FarClippingPlane;
            this.Camera.isOrthoGraphic = preset.IsOrthographic;
            this.Camera.transform.rotation = Quaternion.Euler(preset.Rotation);
            // Puts the camera at half the far plane, for example y = 500 for a far plane of 1000;
            // unlike Update, this method does not clamp orthographicSize.
            if (preset.IsOrthographic)
            {
                Vector3 pos = this.Camera.transform.position;
                pos.y = preset.FarClippingPlane / 2.0f;
                this.Camera.transform.position = pos;
            }
        }

        /// <summary>
        /// Вычисляет положение камеры так, чтобы центр ее показа находился в центре сетки.
        /// </summary>
        public void ShiftToCenter()
        {
            GridController gridController = GridController.Instance;
            Vector3 center = gridController.Bounds.center;
            Vector3 dir_to_shift = GameMath.EulerAnglesToDirection(this.ActivePreset.Rotation);
            // Moves back from the grid centre by a third of the far plane, against the direction
            // GameMath gives for the preset rotation. For the isometric preset that is 1000 / 3,
            // about 333.3 units.
            Vector3 shifted_vector = dir_to_shift * -(this.ActivePreset.FarClippingPlane / 3.0f);
            // Starts at the largest size the preset allows.
            this.Camera.orthographicSize = this.ActivePreset.MaxHeight;
            this.CameraTransform.position = center + shifted_vector;
        }

        /// <summary>
        /// Сдвигает камеру так, чтобы ее обзор был направлен в центр сетки.
        /// </summary>
        /// <param name="gridSize">Размер сетки.</param>
        public void CenterOverGrid(Services.IntVector2 gridSize)
        {
            // Takes the centre as half of what RealPosition gives for gridSize, while
            // ShiftToCenter uses the GridController bounds; the offset and size logic is the same.
            Vector3 center = GameMath.RealPosition(gridSize) / 2.0f;
            Vector3 dir_to_shift = GameMath.EulerAnglesToDirection(ActivePreset.Rotation);
            Vector3 shifted_vector = dir_to_shift * -(ActivePreset.FarClippingPlane / 3.0f);
            this.Camera.orthographicSize = ActivePreset.MaxHeight;
            this.CameraTransform.position = center + shifted_vector;
        }
    }
}
