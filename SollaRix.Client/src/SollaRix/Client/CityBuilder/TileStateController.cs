/*
 * Drives the highlight look of one city tile through a small state machine. Cached ITileState
 * objects call back into this component to tint, grayscale, glow or reset the tile's materials.
 * Awake collects every child MeshRenderer and snapshots their shared materials. It installs real
 * color and grayscale setters only if some material exposes the matching shader property, then
 * enters the default state. Each property change records the old per-material values in a queue in
 * renderer-then-material order, and the matching reset replays that queue in the same order.
 */
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.Extensions;
using UnityEngine;

namespace SollaRix.Client.CityBuilder
{
    public sealed class TileStateController : MonoBehaviour, ITileContext
    {
        private const string ColorPropertyName = "_Color";
        private const string ColorAdditivePropertyName = "_ColorAdd";
        private const string ColorMultiplicativePropertyName = "_ColorMult";
        private const string GrayscalePropertyName = "_Grayscale";
        private const string IntensePropertyName = "_Intense";
        private const float SelectionIntenseValue = 0.3f;

        /// <summary>
        /// Inspector defaults only; Awake overwrites all three from GameConst.
        /// </summary>
        public Color SelectedStateColor = Color.yellow;
        public Color HasConflictStateColor = Color.red;
        public Color NewStateColor = Color.grey;

        /// <summary>
        /// Property written by the glow animation through SetIntensity(float); its old values go
        /// into the same queue as the _Intense ones.
        /// </summary>
        private const string IntensityName = "_Intensity";

        /// <summary>
        /// Created lazily, one per kind, so every Get call returns the same instance and SetState
        /// can compare by reference.
        /// </summary>
        private ITileState _defaultState;
        private ITileState _selectedState;
        private ITileState _newState;
        private ITileState _errorState;
        /// <summary>
        /// Every forwarded event goes to this object, so it must be set before any event arrives;
        /// Awake sets it last.
        /// </summary>
        private ITileState _state;

        private MeshRenderer[] _meshRenderers;

        /// <summary>
        /// Old values captured by SetProperty, one per material carrying the property, in renderer
        /// then material order; the reset methods dequeue them in that same order.
        /// </summary>
        private System.Collections.Generic.Queue<float> _defaultIntensePropertyValues;
        private System.Collections.Generic.Queue<Color> _defaultColorMultiplicativePropertyValues;
        private System.Collections.Generic.Queue<float> _defaultGrayscalePropertyValues;
        private IGameLogicActivity _glowActivity;
        private float _glowTime;

        /// <summary>
        /// Original shared material arrays per renderer, put back by RestoreMaterials to undo the
        /// per-renderer copies created when the setters read renderer.materials.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<MeshRenderer, Material[]> _reservedMaterials =
            new System.Collections.Generic.Dictionary<MeshRenderer, Material[]>();

        /// <summary>
        /// No-op defaults let states call the color and grayscale methods on tiles whose shaders
        /// lack those properties; Awake swaps in real setters when a property exists.
        /// </summary>
        private SetColorCommon _setColor = c => { };
        private SetDefaultCommon _setColorToDefault = () => { };
        private SetDefaultCommon _setGrayscale = () => { };
        private SetDefaultCommon _setGrayscaleToDefault = () => { };

        private TileComponent _tileComponent;

        #region ITileContext

        /// <summary>
        /// Replaces the running glow with a fresh activity whose start, update and stop hooks
        /// animate the intensity property.
        /// </summary>
        void ITileContext.StartGlow()
        {
            _glowActivity.StopExecution();
            _glowActivity = new RelayActivity
            {
                Start = GlowStart,
                Update = GlowUpdate,
                Stop = GlowStop,
            };
            _glowActivity.StartExecution();
        }

        void ITileContext.StopGlow()
        {
            _glowActivity.StopExecution();
            _glowActivity = null;
        }

        ITileState ITileContext.GetNewState()
        {
            return _newState ?? (_newState = new NewState(this));
        }

        ITileState ITileContext.GetDefaultState()
        {
            return _defaultState ?? (_defaultState = new DefaultState(this));
        }

        ITileState ITileContext.GetErrorState()
        {
            return _errorState ?? (_errorState = new ConflictedState(this));
        }

        ITileState ITileContext.GetSelectedState()
        {
            return _selectedState ?? (_selectedState = new SelectedState(this));
        }

        /// <summary>
        /// Because states are cached instances, asking for the current state again returns early,
        /// so ApplyState runs only on a real change.
        /// </summary>
        void ITileContext.SetState(ITileState state)
        {
            if (state == null)
            {
                Debug.LogError("Can't set null-state!");
                return;
            }

            if (_state == state)
            {
                return;
            }

            _state = state;
            _state.ApplyState();
        }

        void ITileContext.SetColor(Color color)
        {
            _setColor(color);
        }

        void ITileContext.SetDefaultColor()
        {
            _setColorToDefault();
        }

        void ITileContext.SetGrayScale()
        {
            _setGrayscale();
        }

        void ITileContext.SetDefaultGrayScale()
        {
            _setGrayscaleToDefault();
        }

        void ITileContext.RestoreMaterialToDefault()
        {
            RestoreMaterials();
        }

        TileComponent ITileContext.GetTileComponent()
        {
            return GetComponent<TileComponent>();
        }

        #endregion

        /// <summary>
        /// Initialize must run before HasPropertyAny, which scans _meshRenderers. The default state
        /// is entered last, after the setters are chosen, so its ApplyState uses the real ones.
        /// </summary>
        private void Awake()
        {
            EditController.Instance.EndEditing += OnCancelEditingCity;
            Initialize();
            SelectedStateColor = GameConst.Instance.TileColorSelected;
            HasConflictStateColor = GameConst.Instance.TileColorHasConflict;
            NewStateColor = GameConst.Instance.TileColorNewTile;

            _defaultIntensePropertyValues = new System.Collections.Generic.Queue<float>();
            _defaultColorMultiplicativePropertyValues = new System.Collections.Generic.Queue<Color>();
            _defaultGrayscalePropertyValues = new System.Collections.Generic.Queue<float>();

            // Checked once, against shared materials; later material changes do not switch the
            // chosen setters.
            if (HasPropertyAny(GrayscalePropertyName))
            {
                _setGrayscale = SetGrayscale;
                _setGrayscaleToDefault = SetGrayscaleToDefault;
            }

            if (HasPropertyAny(ColorMultiplicativePropertyName))
            {
                _setColor = SetColorMultiplicative;
                _setColorToDefault = SetColorMultiplicativeToDefault;
            }

            // Cast to the interface because the state methods are explicit implementations.
            ITileContext c = this;
            c.SetState(c.GetDefaultState());
        }

        /// <summary>
        /// Public so TileViewComponent can rescan after adding view children under the tile;
        /// includes inactive children and replaces the material snapshot.
        /// </summary>
        public void Initialize()
        {
            _meshRenderers = GetComponentsInChildren<MeshRenderer>(true);
            ReserveMaterials();
        }

        private void OnDestroy()
        {
            // Detaches from the editor's event so it no longer calls into this destroyed tile.
            EditController.Instance.EndEditing -= OnCancelEditingCity;
        }

        /// <summary>
        /// Caches the lookup; the explicit ITileContext version above looks it up on every call.
        /// </summary>
        public TileComponent GetTileComponent()
        {
            return _tileComponent ?? (_tileComponent = GetComponent<TileComponent>());
        }

        /// <summary>
        /// These three, like OnCancelEditingCity, hand the event to the current state object.
        /// </summary>
        public void OnNewBuilding()
        {
            _state.OnNewBuilding();
        }

        public void OnSelect()
        {
            _state.OnSelect();
        }

        public void OnDeselect()
        {
            _state.OnDeselect();
        }

        private delegate T GetPropertyValue<T>(Material material, string propertyName);

        private delegate void SetColorCommon(Color color);

        private delegate void SetDefaultCommon();

        private delegate void SetPropertyValue<T>(Material material, string propertyName, T defaultValue);

        private void SetIntensity(float intensity)
        {
            SetFloatProperty(IntensityName, intensity, _defaultIntensePropertyValues);
        }

        private void OnCancelEditingCity()
        {
            _state.OnCancelEditing();
        }

        #region Glow

        /// <summary>
        /// Start and stop both reset the phase and set intensity to 1.
        /// </summary>
        private void GlowStart()
        {
            _glowTime = 0f;
            SetIntensity(1f);
        }

        /// <summary>
        /// Advances time, wraps it into one glow period and samples the curve at the normalized
        /// phase. With a period of 2 and an accumulated 2.1, time wraps to 0.1 and the curve is
        /// read at 0.05. Each sample restores and then re-records old values, so the queue does not
        /// grow frame by frame.
        /// </summary>
        private void GlowUpdate()
        {
            _glowTime += Time.deltaTime;
            if (_glowTime > GameConst.CityBuildingGlowTime)
            {
                _glowTime -= GameConst.CityBuildingGlowTime;
            }

            float glowValue = GameConst.CityBuildingGlowCurve.Evaluate(_glowTime / GameConst.CityBuildingGlowTime);
            SetIntensity(glowValue);
        }

        private void GlowStop()
        {
            _glowTime = 0f;
            SetIntensity(1f);
        }

        #endregion

        /// <summary>
        /// Sets _Intense to SelectionIntenseValue, using the same queue as the glow intensity.
        /// </summary>
        private void SetIntensity()
        {
            SetFloatProperty(IntensePropertyName, SelectionIntenseValue, _defaultIntensePropertyValues);
        }

        #region Color

        private void SetColorMultiplicative(Color color)
        {
            SetColorProperty(ColorMultiplicativePropertyName, color, _defaultColorMultiplicativePropertyValues);
        }

        private void SetColorMultiplicativeToDefault()
        {
            SetColorPropertyToDefault(ColorMultiplicativePropertyName, _defaultColorMultiplicativePropertyValues);
        }

        #endregion

        #region Grayscale

        private void SetGrayscale()
        {
            SetFloatProperty(GrayscalePropertyName, 1, _defaultGrayscalePropertyValues);
        }

        private void SetGrayscaleToDefault()
        {
            SetFloatPropertyToDefault(GrayscalePropertyName, _defaultGrayscalePropertyValues);
        }

        #endregion

        /// <summary>
        /// Cleared first because Dictionary.Add throws on a duplicate key, which the same renderers
        /// would cause when Initialize runs again.
        /// </summary>
        private void ReserveMaterials()
        {
            if (_reservedMaterials.Count > 0)
            {
                _reservedMaterials.Clear();
            }

            for (int i = 0, length = _meshRenderers.Length; i < length; i++)
            {
                MeshRenderer meshRenderer = _meshRenderers[i];
                _reservedMaterials.Add(meshRenderer, meshRenderer.sharedMaterials);
            }
        }

        /// <summary>
        /// If nothing was reserved yet, the snapshot is taken now, and restoring then just
        /// reassigns the current shared materials.
        /// </summary>
        private void RestoreMaterials()
        {
            if (_reservedMaterials.Count == 0)
            {
                ReserveMaterials();
            }

            foreach (System.Collections.Generic.KeyValuePair<MeshRenderer, Material[]> mr in _reservedMaterials)
            {
                // Putting back the original shared arrays drops the instanced copies that
                // renderer.materials created.
                mr.Key.sharedMaterials = mr.Value;
            }
        }

        /// <summary>
        /// Skips missing renderers and empty material slots; returns true as soon as one material
        /// exposes the property.
        /// </summary>
        private bool HasPropertyAny(string propertyName)
        {
            foreach (MeshRenderer meshRenderer in _meshRenderers)
            {
                if (meshRenderer == null)
                {
                    continue;
                }

                foreach (Material material in meshRenderer.sharedMaterials)
                {
                    if (material == null)
                    {
                        continue;
                    }

                    if (material.HasProperty(propertyName))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void SetColorProperty(
            string propertyName, Color color, System.Collections.Generic.Queue<Color> defaultColorPropertyValues)
        {
            // Restoring first drains the queue, so old values are captured from the untouched
            // material and the queue holds one entry per matching material after each call.
            SetColorPropertyToDefault(propertyName, defaultColorPropertyValues);
            SetProperty(
                propertyName,
                color,
                defaultColorPropertyValues,
                (material, name) => material.GetColor(name),
                (material, name, value) => material.SetColor(name, value));
        }

        private void SetColorPropertyToDefault(
            string propertyName, System.Collections.Generic.Queue<Color> defaultColorPropertyValues)
        {
            SetPropertyToDefault(
                propertyName,
                defaultColorPropertyValues,
                (material, name, value) => material.SetColor(name, value));
        }

        /// <summary>
        /// Variant whose setter adds half the material's current color to the requested one:
        /// (0.2,0.2,0.2,1) over (0.4,0.4,0.4,1) gives (0.4,0.4,0.4,1.5).
        /// </summary>
        private void SetColorPropertyLegacy(
            string propertyName, Color color, System.Collections.Generic.Queue<Color> defaultColorPropertyValues)
        {
            SetColorPropertyToDefaultLegacy(propertyName, defaultColorPropertyValues);
            SetProperty(
                propertyName,
                color,
                defaultColorPropertyValues,
                (material, name) => material.GetColor(name),
                (material, name, value) => material.SetColor(name, value + 0.5f * material.GetColor(name)));
        }

        private void SetColorPropertyToDefaultLegacy(
            string propertyName, System.Collections.Generic.Queue<Color> defaultColorPropertyValues)
        {
            SetPropertyToDefault(
                propertyName,
                defaultColorPropertyValues,
                (material, name, value) => material.SetColor(name, value));
        }

        private void SetFloatProperty(
            string propertyName, float value, System.Collections.Generic.Queue<float> defaultFloatPropertyValues)
        {
            SetFloatPropertyToDefault(propertyName, defaultFloatPropertyValues);
            SetProperty(
                propertyName,
                value,
                defaultFloatPropertyValues,
                (material, name) => material.GetFloat(name),
                (material, name, defaultValue) => material.SetFloat(name, defaultValue));
        }

        private void SetFloatPropertyToDefault(
            string propertyName, System.Collections.Generic.Queue<float> defaultFloatPropertyValues)
        {
            SetPropertyToDefault(
                propertyName,
                defaultFloatPropertyValues,
                (material, name, value) => material.SetFloat(name, value));
        }

        /// <summary>
        /// renderer.materials yields per-renderer instances, so changes stay on this tile; the old
        /// value is enqueued before the new one is written.
        /// </summary>
        private void SetProperty<T>(
            string propertyName,
            T value,
            System.Collections.Generic.Queue<T> defaultPropertyValues,
            GetPropertyValue<T> getPropertyfunction,
            SetPropertyValue<T> setPropertyFunction)
        {
            // Snapshots the shared arrays before renderer.materials replaces them with instances,
            // so RestoreMaterials can still reach the originals.
            if (_reservedMaterials.Count <= 0)
            {
                ReserveMaterials();
            }

            foreach (MeshRenderer meshRenderer in _meshRenderers)
            {
                if (meshRenderer == null)
                {
                    continue;
                }

                foreach (Material material in meshRenderer.materials)
                {
                    if (material == null || !material.HasProperty(propertyName))
                    {
                        continue;
                    }

                    defaultPropertyValues.Enqueue(getPropertyfunction(material, propertyName));
                    setPropertyFunction(material, propertyName, value);
                }
            }
        }

        /// <summary>
        /// Must walk the same renderers and materials in the same order as SetProperty. Otherwise
        /// values land on the wrong materials, or Dequeue throws once the queue runs empty.
        /// </summary>
        private void SetPropertyToDefault<T>(
            string propertyName,
            System.Collections.Generic.Queue<T> defaultPropertyValues,
            SetPropertyValue<T> setPropertyFunction)
        {
            if (defaultPropertyValues == null)
            {
                defaultPropertyValues = new System.Collections.Generic.Queue<T>();
                return;
            }

            if (_reservedMaterials.Count <= 0)
            {
                ReserveMaterials();
            }

            // An empty queue means nothing to undo, as on the first color change of a fresh tile.
            if (defaultPropertyValues.Count == 0)
            {
                return;
            }

            foreach (MeshRenderer meshRenderer in _meshRenderers)
            {
                if (meshRenderer == null)
                {
                    continue;
                }

                foreach (Material material in meshRenderer.materials)
                {
                    if (material == null || !material.HasProperty(propertyName))
                    {
                        continue;
                    }

                    // Values come out in the order SetProperty stored them, so the walk order must
                    // match.
                    T value = defaultPropertyValues.Dequeue();
                    setPropertyFunction(material, propertyName, value);
                }
            }
        }
    }
}
