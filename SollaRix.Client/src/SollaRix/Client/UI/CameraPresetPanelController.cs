/*
 * Lets the player cycle the city-builder camera's presets with next and previous buttons, and
 * shows the active preset's name in a label. Button handlers are attached in OnEnable and detached
 * in OnDisable. The label is refreshed on enable, again after the first frame, and after each
 * preset change.
 */
using System.Collections;
using SollaRix.Client.Camera;
using UnityEngine;

namespace SollaRix.Client.UI
{
    public class CameraPresetPanelController : MonoBehaviour
    {
        public UIButtonController NextButtonController;

        public UIButtonController PrevButtonController;

        public UILabel PresetLabel;

        public CameraPresetPanelController Instance { get; private set; }

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Debug.LogError("Duplicate CameraPresetPanelController in scene", gameObject);
            }
        }

        /// <summary>
        /// OnEnable's refresh does nothing if CameraController.Instance or its CityBuilder is still
        /// null at that point. This repeats the refresh once, at the end of the first frame.
        /// </summary>
        IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();

            UpdatePresetLabelText();
        }

        void OnEnable()
        {
            NextButtonController.Click += NextButtonClick;

            PrevButtonController.Click += PrevButtonClick;

            UpdatePresetLabelText();
        }

        /// <summary>
        /// Does nothing while the camera has no CityBuilder; otherwise it steps to the next preset
        /// and shows the new name. PrevButtonClick below does the same in the other direction.
        /// </summary>
        private void NextButtonClick(UIButtonController uiButtonController)
        {
            var cityBuilder = CameraController.Instance.CityBuilder;

            if (cityBuilder != null)
            {
                cityBuilder.NextPreset();
                UpdatePresetLabelText();
            }
            
        }

        private void PrevButtonClick(UIButtonController uiButtonController)
        {
            var cityBuilder = CameraController.Instance.CityBuilder;

            if (cityBuilder != null)
            {
                cityBuilder.PreviousPreset();

                UpdatePresetLabelText();
            }

        }

        /// <summary>
        /// Detaching here mirrors OnEnable, so disabling and re-enabling the panel leaves exactly
        /// one subscription per button.
        /// </summary>
        void OnDisable()
        {
            NextButtonController.Click -= NextButtonClick;

            PrevButtonController.Click -= PrevButtonClick;
        }

        /// <summary>
        /// Leaves the previous text in place when the camera, the builder or the active preset is
        /// missing.
        /// </summary>
        void UpdatePresetLabelText()
        {
            if (CameraController.Instance == null || CameraController.Instance.CityBuilder == null) return;

            var cityBuilder = CameraController.Instance.CityBuilder;

            if (cityBuilder != null && cityBuilder.ActivePreset != null)
            {
                PresetLabel.text = cityBuilder.ActivePreset.Name;
            }
        }
    }
}
