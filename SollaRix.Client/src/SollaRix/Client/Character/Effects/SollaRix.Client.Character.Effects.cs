/*
 * Holds the inspector-configured visual effects attached to a character, each a plain serializable
 * settings class driven by a UnitController. Most of them follow one cycle: Initialize
 * instantiates a prefab under Parent, stores each particle system's emission rate and sets it to
 * zero; Enable restores the rates, shows the object and starts a coroutine on the controller;
 * Disable stops emission; the coroutine hides the object once the particles' lifetime has run out.
 * Burning and Electroshock also append a copied material to the character's skinned mesh and
 * animate its _Intensities vector. EffectSettings groups the effects and initializes them in a
 * fixed order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SollaRix.Client.GameMap;
using SollaRix.Client.UI;

namespace SollaRix.Client.Character.Effects
{
    /// <summary>
    /// Acceleration trail. Initialize has to run before Enable or Disable, because both of them
    /// read the particle arrays that only Initialize fills.
    /// </summary>
    [Serializable]
    public sealed class AccelerationEffectSettings
    {
        public Transform Parent;
        public GameObject AccelerationEffectPrefab;
        GameObject _accelerationEffectGameObject;
        Status _status;
        /// <summary>
        /// Longest startLifetime among the systems. It is counted down after Disable so the object
        /// stays active until the last emitted particle has had time to die.
        /// </summary>
        float _maxLifetime;
        /// <summary>
        /// Emission rate each particle system had in the prefab, matched by index with
        /// _particleSystems; Enable copies these values back.
        /// </summary>
        float[] _particleSystemsEmmisions;
        ParticleSystem[] _particleSystems;

        public void Initialize(UnitController controller)
        {
            // A missing reference logs and returns before anything is instantiated.
            if (Parent == null)
            {
                Debug.LogError("Acceleration Effect: parent reference missing", controller);
                return;
            }

            if (AccelerationEffectPrefab == null)
            {
                Debug.LogError("Acceleration Effect: effect prefab reference missing", controller);
                return;
            }

            _accelerationEffectGameObject = (GameObject)MonoBehaviour.Instantiate(AccelerationEffectPrefab);
            // Parenting and resetting the local transform puts the instance at Parent's origin
            // with Parent's orientation, wherever the prefab was authored.
            _accelerationEffectGameObject.transform.parent = Parent;
            _accelerationEffectGameObject.transform.localScale = Vector3.one;
            _accelerationEffectGameObject.transform.localPosition = Vector3.zero;
            _accelerationEffectGameObject.transform.localRotation = Quaternion.identity;

            // The object starts hidden in the Disabled state; only Enable shows it.
            _accelerationEffectGameObject.SetActive(false);
            _status = Status.Disabled;

            var particleSystemsEmissions = new List<float>();

            // Passing true also returns systems on inactive objects. That is needed here because
            // the root was just deactivated.
            _particleSystems = _accelerationEffectGameObject.GetComponentsInChildren<ParticleSystem>(true);
            foreach (var particleSystem in _particleSystems)
            {
                // The prefab's own rate is remembered and then zeroed, so nothing emits until
                // Enable restores it.
                particleSystemsEmissions.Add(particleSystem.emissionRate);
                particleSystem.emissionRate = 0;
            }
            _particleSystemsEmmisions = particleSystemsEmissions.ToArray();

            if (_accelerationEffectGameObject == null)
                Debug.LogError("Acceleration Effect: initialization failed");
        }

        internal void Enable(UnitController controller)
        {
            _status = Status.Enabled;
            _maxLifetime = 0;
            // Restores each stored rate by index and keeps the largest startLifetime. For example,
            // lifetimes of 0.5 and 1.2 leave _maxLifetime at 1.2.
            for (int i = 0; i < _particleSystems.Length; i++)
            {
                _particleSystems[i].emissionRate = _particleSystemsEmmisions[i];
                _maxLifetime = _maxLifetime > _particleSystems[i].startLifetime ? _maxLifetime : _particleSystems[i].startLifetime;
            }
            _accelerationEffectGameObject.SetActive(true);
            // The loop runs as a coroutine on the controller, because this plain serializable
            // class has no StartCoroutine of its own.
            controller.StartCoroutine(AccelerationEffectLoop());
        }

        internal void Disable()
        {
            // Only new particles stop here. Particles already emitted keep moving while the loop
            // counts down the fade.
            foreach (var particleSystem in _particleSystems)
                particleSystem.emissionRate = 0;
            _status = Status.Fading;
        }

        IEnumerator AccelerationEffectLoop()
        {
            // Runs once per frame. In Enabled it only waits. In Fading it subtracts the frame time
            // and hides the object once _maxLifetime reaches zero, which ends the coroutine. At 60
            // fps a _maxLifetime of 1.2 hides the object after about 72 frames.
            while (_status != Status.Disabled)
            {
                switch (_status)
                {
                    case Status.Enabled:
                        break;
                    case Status.Fading:
                        _maxLifetime -= Time.deltaTime;
                        if (_maxLifetime <= 0)
                        {
                            _accelerationEffectGameObject.SetActive(false);
                            _status = Status.Disabled;
                        }
                        break;
                }
                yield return null;
            }
        }

        /// <summary>
        /// Enabled means visible and emitting, Fading means no emission but still visible, and
        /// Disabled means hidden with no loop running.
        /// </summary>
        enum Status { Enabled, Fading, Disabled }
    }

    /// <summary>
    /// Burning effect. It spawns a fire prefab and adds a copy of EffectMaterial as an extra
    /// material on the character's skinned mesh, then fades the copy's _Intensities in and out.
    /// </summary>
    [Serializable]
    public sealed class BurningEffectSettings
    {
        public Transform Parent;
        public GameObject Prefab;
        public Material EffectMaterial;
        /// <summary>
        /// Seconds the material takes to go from zero to full intensity after Enable.
        /// </summary>
        public float FadeinDuration = 2.0f;
        /// <summary>
        /// Seconds the fade-out takes. When a particle system exists, Initialize replaces this
        /// value with that system's startLifetime.
        /// </summary>
        public float FadeoutDuration = 2.0f;

        [HideInInspector] public GameObject GameObject;
        State _state;
        /// <summary>
        /// Per-character copy of EffectMaterial, so changing its intensity leaves other users of
        /// the asset untouched.
        /// </summary>
        Material _effectMaterial;
        int _intencityID;
        UnitController _controller;

        float _fadeinTime;
        float _fadeoutTime;
        ParticleSystem _particleSystem;
        float _particleSystemEmissionRate;
        float _maxLifetime;

        public void Initialize(UnitController controller)
        {
            if (Prefab == null)
            {
                Debug.LogError("BurningEffectSettings: Prefab reference missing");
                return;
            }
            if (EffectMaterial == null)
            {
                Debug.LogError("BurningEffectSettings: EffectMaterial reference missing");
                return;
            }
            // Unlike the two checks above, a missing Parent is not fatal: it logs and falls back
            // to the controller's own transform.
            if (Parent == null)
            {
                Debug.LogError("BurningEffectSettings: Parent reference missing");
                Parent = controller.transform;
            }

            GameObject = (GameObject)MonoBehaviour.Instantiate(Prefab);
            GameObject.transform.parent = Parent;
            GameObject.transform.localPosition = Vector3.zero;
            GameObject.transform.localRotation = Quaternion.identity;
            GameObject.SetActive(false);
            _effectMaterial = (Material)MonoBehaviour.Instantiate(EffectMaterial);
            _controller = controller;

            GameObject geometryGameObject = null;

            // A foreach over a Transform visits only direct children. If several children have a
            // SkinnedMeshRenderer, the last one found is used.
            foreach (Transform trans in _controller.transform)
            {
                if (trans.GetComponent<SkinnedMeshRenderer>() != null) geometryGameObject = trans.gameObject;
            }

            // This throws instead of logging, so the exception leaves EffectSettings.Initialize
            // and the effects initialized after Burning there are not set up.
            if (geometryGameObject == null)
                throw new Exception("BurningEffectSettings: Cant find geometry object in character prefab");

            // Builds an array one slot longer than the renderer's material list, copies the
            // existing materials in and puts the effect material last. With 2 materials the new
            // array holds 3, with the effect at index 2. The array has to be assigned back for the
            // renderer to use it.
            var materials = geometryGameObject.renderer.sharedMaterials.Length;
            var mats = new Material[materials + 1];
            geometryGameObject.renderer.sharedMaterials.CopyTo(mats, 0);
            mats[materials] = _effectMaterial;
            geometryGameObject.renderer.sharedMaterials = mats;

            // Caches the property ID and starts the added material at zero intensity until Enable
            // fades it in.
            _intencityID = Shader.PropertyToID("_Intensities");
            _effectMaterial.SetVector(_intencityID, Vector4.zero);

            var particleSystems = GameObject.GetComponentsInChildren<ParticleSystem>(true);
            if (particleSystems != null && particleSystems.Length > 0)
            {
                // Only the first particle system is driven. Any others only trigger the warning
                // and keep their prefab settings.
                _particleSystem = particleSystems[0];
                _particleSystemEmissionRate = _particleSystem.emissionRate;
                // Ties the fade-out to the particle lifetime, so the material dims over the same
                // time the last flames take to die.
                FadeoutDuration = _particleSystem.startLifetime;
                if (particleSystems.Length > 1) Debug.LogWarning(String.Format("Multiple particle systems on Burning effect prefab. Effect will use {0}.", _particleSystem.name), _particleSystem);
            }
            else
            {
                Debug.LogError("Particle system not found on Burning effect prefab.", Prefab);
            }

            // Diasbled is the starting state, and Enable checks for it to decide whether to start
            // the coroutine.
            _state = State.Diasbled;
        }

        public void Enable()
        {
            MusicManager.PlayCharacterBurningSound();
            // Both timers are reset on every call, including while the effect is already running.
            _fadeinTime = FadeinDuration;
            _fadeoutTime = FadeoutDuration;
            _particleSystem.emissionRate = _particleSystemEmissionRate;
            // The coroutine is started only from Diasbled. If it is already running in Enabled or
            // Fade, it picks up the new Enabled state on its next frame. Because _fadeinTime was
            // just reset, the intensity then ramps up again from near zero.
            if (_state == State.Diasbled)
            {
                GameObject.SetActive(true);
                _state = State.Enabled;
                _controller.StartCoroutine(EffectProcessor());
            }
            GameObject.SetActive(true);
            _state = State.Enabled;
        }

        public void Disable()
        {
            MusicManager.StopCharacterBurningSound();
            // Only emission and sound stop here. The coroutine sees Fade on its next frame, dims
            // the material and then hides the object.
            _particleSystem.emissionRate = 0f;
            _state = State.Fade;
        }

        IEnumerator EffectProcessor()
        {
            _fadeinTime = FadeinDuration;
            _fadeoutTime = FadeoutDuration;
            while (_state != State.Diasbled)
            {
                switch (_state)
                {
                    case State.Enabled:
                        // Intensity is 1 minus the remaining fraction of the fade-in. With
                        // FadeinDuration 2, after 0.5 s _fadeinTime is 1.5 and the intensity is 1
                        // - 1.5/2 = 0.25; after 2 s it clamps at 1 and stays there.
                        if (_fadeinTime > 0)
                        {
                            _fadeinTime -= Time.deltaTime;
                            _effectMaterial.SetVector(_intencityID,
                                Vector4.one * Mathf.Clamp01(1f - _fadeinTime / FadeinDuration));
                        }
                        break;
                    case State.Fade:
                        // Intensity is the remaining fraction of the fade-out. With
                        // FadeoutDuration 1.5, after 0.75 s it is 0.5. Once the timer reaches
                        // zero, the state becomes Diasbled and the object is hidden, which ends
                        // the loop.
                        if (_fadeoutTime > 0)
                        {
                            _fadeoutTime -= Time.deltaTime;
                            _effectMaterial.SetVector(_intencityID,
                                Vector4.one * Mathf.Clamp01(_fadeoutTime / FadeoutDuration));
                        }
                        else
                        {
                            _state = State.Diasbled;
                            GameObject.SetActive(false);
                        }
                        break;
                }
                yield return null;
            }
        }

        enum State { Enabled, Fade, Diasbled }
    }

    /// <summary>
    /// Shows a prefab under Parent for EffectTime seconds. Unlike the other effects, it only
    /// toggles the object's active state and does not touch particle emission.
    /// </summary>
    [Serializable]
    public sealed class CharacterSwitchSettings
    {
        public GameObject EffectPrefab;
        public Transform Parent;
        public float EffectTime;
        /// <summary>
        /// Each CharacterSwitchSettings instance owns its effect object, parented to its own
        /// Parent.
        /// </summary>
        GameObject _effectGameObject;
        /// <summary>
        /// Controller that runs the delayed hide; it is set only by Initialize.
        /// </summary>
        UnitController _unitController;

        public void Initialize(UnitController unitController)
        {
            // Setup happens only when MapManager has a map transform; otherwise the call does
            // nothing and _effectGameObject stays as it was.
            if (MapManager.Instance.MapTransform != null)
            {
                if (EffectPrefab == null)
                {
                    Debug.LogError("Character Switch Effect: effect prefab not assigned");
                    return;
                }
                if (Parent == null)
                {
                    Debug.LogWarning("Character Switch Effect: parrent not assigned" + "\n" +
                                     "Using champion transform instead");
                    Parent = unitController.transform;
                }
                // A repeated Initialize reuses the existing instance and only reparents it, so no
                // duplicates are created.
                if (_effectGameObject == null)
                {
                    _effectGameObject = (GameObject)MonoBehaviour.Instantiate(EffectPrefab);
                }
                // Passing false keeps the prefab's local position, rotation and scale relative to
                // the new parent instead of keeping its world placement.
                _effectGameObject.transform.SetParent(Parent, false);
                _effectGameObject.SetActive(false);
                _unitController = unitController;
            }
        }

        public void Enable()
        {
            _effectGameObject.SetActive(true);
            // An EffectTime of 0 shows and hides the object in the same call, so nothing stays
            // visible. Any other value schedules a hide after that many seconds.
            if (EffectTime == 0)
            {
                Disable();
                return;
            }
            _unitController.StartCoroutine(DelayedDisable(EffectTime));
        }

        public void Disable()
        {
            _effectGameObject.SetActive(false);
        }

        IEnumerator DelayedDisable(float delayTime)
        {
            // WaitForSeconds counts scaled game time, so the delay stretches when Time.timeScale
            // is below 1.
            yield return new WaitForSeconds(delayTime);
            Disable();
        }
    }

    /// <summary>
    /// Groups the per-character effect settings shown in the inspector and wires them all to one
    /// UnitController in Initialize.
    /// </summary>
    [Serializable]
    public sealed class EffectSettings
    {
        public BurningEffectSettings Burning = new BurningEffectSettings();
        public InflationEffectSettings Inflation = new InflationEffectSettings();
        public StupefyGasEffectSettings StupefyGas = new StupefyGasEffectSettings();
        public FreezeEffectSettings Freeze = new FreezeEffectSettings();
        public FootprintEffectSettings Footprint = new FootprintEffectSettings();
        public StunEffectSettings Stun = new StunEffectSettings();
        public StunHitEffectSettings StunHit = new StunHitEffectSettings();
        public ElectroshockEffectSettings Electroshock = new ElectroshockEffectSettings();
        public AccelerationEffectSettings AccelerationEffect = new AccelerationEffectSettings();
        public RoarWaveEffectSettings RoarWave = new RoarWaveEffectSettings();
        public FireExtinguishEffectSettings FireExtinguish = new FireExtinguishEffectSettings();

        public void Initialize(UnitController unitController)
        {
            // The same material reference, read from the controller's Renderer, is handed to
            // Inflation, StupefyGas and Freeze. Those three get no Initialize call here.
            Inflation.Material = unitController.Renderer.material;
            StupefyGas.Material = unitController.Renderer.material;
            Freeze.Material = unitController.Renderer.material;

            // Order matters: Burning runs first, so its exception on missing geometry stops every
            // later effect from being set up. Footprint needs no controller.
            Burning.Initialize(unitController);
            Footprint.Initialize();
            Stun.Initialize(unitController);
            StunHit.Initialize(unitController);
            Electroshock.Initialize(unitController);
            AccelerationEffect.Initialize(unitController);
            RoarWave.Initialize(unitController);
            FireExtinguish.Initialize(unitController);
        }
    }

    /// <summary>
    /// Electroshock effect. Like Burning, it appends a material copy to the skinned mesh, but it
    /// animates only the w channel of _Intensities. It never deactivates its object and relies on
    /// zero emission instead. It also starts controller states on Enable and an animator state on
    /// Disable.
    /// </summary>
    [Serializable]
    public sealed class ElectroshockEffectSettings
    {
        public Transform Parent;
        public GameObject Prefab;
        public Material EffectMaterial;
        public float EffectFadeInDuration = 2f;
        public float EffectFadeOutDuration = 2f;

        State _state;
        GameObject _effectObject;
        float _effectTime;
        UnitController _controller;
        Material _effectMaterial;
        /// <summary>
        /// Set to 0.333 in Initialize and used as the upper bound of the fade-out length.
        /// </summary>
        float _fadeoutAnimationClipLength;
        ParticleSystem[] _systems;
        float[] _emissions;
        int _intencitiesID;
        /// <summary>
        /// The material's authored _Intensities. Its x, y and z are written back unchanged so that
        /// only w is animated.
        /// </summary>
        Vector4 _intensitiesValue;

        public void Initialize(UnitController controller)
        {
            if (Prefab == null)
            {
                Debug.LogError("ElectroshockEffectSettings: Prefab reference missing");
                return;
            }
            if (Parent == null)
            {
                Debug.LogError("ElectroshockEffectSettings: Parent reference missing");
                return;
            }
            if (EffectMaterial == null)
            {
                Debug.LogError("ElectroshockEffectSettings: EffectMaterial reference missing");
                return;
            }

            _effectObject = (GameObject)MonoBehaviour.Instantiate(Prefab);
            _effectObject.transform.parent = Parent;
            _effectObject.transform.localPosition = Vector3.zero;
            _effectObject.transform.localRotation = Quaternion.identity;
            _effectObject.transform.localScale = Vector3.one;

            _effectMaterial = (Material)MonoBehaviour.Instantiate(EffectMaterial);

            // Without the includeInactive argument, only systems on active objects are returned.
            // This instance is never deactivated, so its active children are collected.
            _systems = _effectObject.GetComponentsInChildren<ParticleSystem>();

            var emissions = new List<float>();
            foreach (var sys in _systems)
            {
                emissions.Add(sys.emissionRate);
                sys.emissionRate = 0f;
            }
            _emissions = emissions.ToArray();

            _controller = controller;

            GameObject geometryGameObject = null;

            foreach (Transform trans in _controller.transform)
            {
                if (trans.GetComponent<SkinnedMeshRenderer>() != null) geometryGameObject = trans.gameObject;
            }

            if (geometryGameObject == null)
                throw new Exception("BurningEffectSettings: Cant find geometry object in character prefab");

            var materials = geometryGameObject.renderer.sharedMaterials.Length;
            var mats = new Material[materials + 1];
            geometryGameObject.renderer.sharedMaterials.CopyTo(mats, 0);
            mats[materials] = _effectMaterial;
            geometryGameObject.renderer.sharedMaterials = mats;

            _state = State.Diasbled;
            _intencitiesID = Shader.PropertyToID("_Intensities");
            _intensitiesValue = _effectMaterial.GetVector(_intencitiesID);
            // Keeps the authored x, y and z and zeroes w, the channel that EffectProcessor fades
            // in and out.
            _effectMaterial.SetVector(_intencitiesID, new Vector4(_intensitiesValue.x, _intensitiesValue.y, _intensitiesValue.z, 0));

            _fadeoutAnimationClipLength = 0.333f;
        }

        public void Enable()
        {
            // A second Enable while already Enabled is ignored, so the controller calls below run
            // once per shock. During Fade, Enable runs them again, restores emission and lets the
            // existing coroutine continue.
            if (_state == State.Enabled)
                return;
            _controller.BeginExclusiveController(_controller.Straight, _controller.TrapElectroshock);
            _controller.BeginParallelController(_controller.Straight, _controller.Fall);
            _effectTime = EffectFadeOutDuration;
            if (_state == State.Diasbled)
            {
                _state = State.Enabled;
                _controller.StartCoroutine(EffectProcessor());
            }
            for (int i = 0; i < _systems.Length; i++)
            {
                _systems[i].emissionRate = _emissions[i];
            }
            _state = State.Enabled;
        }

        public void Disable()
        {
            // The state changes first, so the running coroutine starts fading on its next frame
            // even when the death check skips the animation.
            _state = State.Fade;
            if (!_controller.Death.IsActive)
            {
                _controller.AnimatorController.SetState(AnimatorController.States.ElectroshockOut);
            }
            Array.ForEach(_systems, sys => sys.emissionRate = 0);
        }

        IEnumerator EffectProcessor()
        {
            var effectMaterialIntencity = 0f;
            // The fade length is the smaller of the clip length and EffectFadeOutDuration. The
            // threshold is the part of the clip that passes before the fade begins. With the
            // default 2, the length is 0.333 and the threshold is 0. With 0.2, the length is 0.2
            // and the threshold is 0.133, so the fade fills the end of the clip.
            var fadeoutAnimationDuration = _fadeoutAnimationClipLength - EffectFadeOutDuration < 0 ? _fadeoutAnimationClipLength : EffectFadeOutDuration;
            var fadeoutAnimationTreshold = _fadeoutAnimationClipLength - fadeoutAnimationDuration;
            var fadeoutAnimationLength = fadeoutAnimationDuration;
            while(_state != State.Diasbled)
            {               
                switch(_state)
                {
                    case State.Enabled:
                        if (effectMaterialIntencity < 1f) {
                            // Adds 1/EffectFadeInDuration per frame, independent of frame time.
                            // With the default 2, w goes 0, 0.5, 1 over two frames.
                            effectMaterialIntencity = Mathf.Clamp01(effectMaterialIntencity + 1f / EffectFadeInDuration);
                            _effectMaterial.SetVector(_intencitiesID, new Vector4(_intensitiesValue.x, _intensitiesValue.y,
                                _intensitiesValue.z, effectMaterialIntencity));
                        }
                        _effectTime -= Time.deltaTime;
                        break;
                    case State.Fade:
                        // After the threshold runs out, w is the remaining fraction of the fade
                        // length. With the defaults, 0.1665 s into the fade w is 0.5; once the
                        // length drops below zero the state becomes Diasbled and the loop ends.
                        if (fadeoutAnimationTreshold > 0)
                        {
                            fadeoutAnimationTreshold -= Time.deltaTime;
                        }
						else
						{
							fadeoutAnimationDuration -= Time.deltaTime;
							_effectMaterial.SetVector(_intencitiesID, new Vector4(_intensitiesValue.x, _intensitiesValue.y,
	                            _intensitiesValue.z, Mathf.Clamp01(fadeoutAnimationDuration / fadeoutAnimationLength)));
						}
                        if (fadeoutAnimationDuration < 0f)
                        {
                            _state = State.Diasbled;                         
                        }
                        break;
                }
                yield return null;
            }
        }

        enum State {Enabled, Fade, Diasbled}
    }

    /// <summary>
    /// Fire extinguish burst. It shows the prefab for EffectLifetime seconds, then stops emission
    /// and hides the object once the longest particle lifetime has passed.
    /// </summary>
    [Serializable]
    public sealed class FireExtinguishEffectSettings
    {
        /// <summary>
        /// Enabled is the idle state with the object hidden. Disabling means visible with a timer
        /// pending that will call Disable. Finalizing means emission has stopped and the object is
        /// waiting to be hidden.
        /// </summary>
        enum States { Enabled, Finalizing, Disabling }

        public Transform Parent;
        public GameObject FireExtinguishEffectPrefab; 
        public float EffectLifetime = 3f;

        States _state;
        GameObject _effectGameObject;
        ParticleSystem[] _particleSystems;
        float[] _particleSystemsEmissionRates;
        float _maxLifetime;
        /// <summary>
        /// Enumerators are kept so that StopCoroutine can cancel exactly the pending timer or
        /// finalizer.
        /// </summary>
        IEnumerator _delayedDisable;
        IEnumerator _delayedFinalize;

        public void Initialize(UnitController unitController)
        {
            if (Parent == null)
            {
                Debug.LogError("Fire Extinguish Effect: parent transform not assigned");
                // A missing Parent logs and falls back to the controller's transform.
                Parent = unitController.transform;
            }
            if (FireExtinguishEffectPrefab == null)
            {
                Debug.LogError("Fire Extinguish Effect: effect prefab not assigned");
                return;
            }

            _effectGameObject = (GameObject)MonoBehaviour.Instantiate(FireExtinguishEffectPrefab);
            _effectGameObject.transform.parent = Parent;
            _effectGameObject.transform.localPosition = Vector3.zero;
            _effectGameObject.transform.localRotation = Quaternion.identity;
            _effectGameObject.transform.localScale = Vector3.one;

            _particleSystems = _effectGameObject.GetComponentsInChildren<ParticleSystem>(true);
            _particleSystemsEmissionRates = new float[_particleSystems.Length];
            _maxLifetime = 0;
            for (int i = 0; i < _particleSystems.Length; i++)
            {
                _particleSystemsEmissionRates[i] = _particleSystems[i].emissionRate;
                _particleSystems[i].emissionRate = 0f;
                // _maxLifetime ends up as the longest startLifetime, used as the wait before
                // hiding.
                if (_particleSystems[i].startLifetime > _maxLifetime) _maxLifetime = _particleSystems[i].startLifetime;
            }

            _effectGameObject.SetActive(false);
            // Starts in the idle Enabled state, in which Disable does nothing.
            _state = States.Enabled;
        }

        public void Enable(UnitController unitController)
        {
            for (int i = 0; i < _particleSystems.Length; i++)
            {
                _particleSystems[i].emissionRate = _particleSystemsEmissionRates[i];
            }
            // Cancelling the pending timer or finalizer first means a repeated Enable restarts the
            // full EffectLifetime, and an older finalizer cannot hide the object that is being
            // shown again.
            if (_state == States.Disabling) unitController.StopCoroutine(_delayedDisable);
            if (_state == States.Finalizing) unitController.StopCoroutine(_delayedFinalize);

            _effectGameObject.SetActive(true);
			Debug.Log("Fire Extinguish Enabled");
            _state = States.Disabling;
            _delayedDisable = DelayedDisable(unitController, EffectLifetime);
            unitController.StartCoroutine(_delayedDisable);
        }

        public void Disable(UnitController unitController)
        {
            if (_state == States.Disabling) unitController.StopCoroutine(_delayedDisable);

            // Disable from the idle Enabled state is ignored. Otherwise emission stops and the
            // object is hidden after _maxLifetime; with lifetimes of 1 and 2.5 that is 2.5 s,
            // after which the state returns to Enabled.
            if (_state != States.Enabled)
            {
                foreach (var particleSystem in _particleSystems)
                    particleSystem.emissionRate = 0;
			Debug.Log("Fire Extinguish Fading");
                _state = States.Finalizing;
                _delayedFinalize = DelayedFinalize(_maxLifetime);
                unitController.StartCoroutine(_delayedFinalize);
            }
        }

        IEnumerator DelayedDisable(UnitController unitController, float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            Disable(unitController);
        }

        IEnumerator DelayedFinalize(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
			Debug.Log("Fire Extinguish Stoped");
            _effectGameObject.SetActive(false);
            _state = States.Enabled;
        }
    }

    /// <summary>
    /// Footstep particles that are on by default. Disable fades them out by stopping emission and
    /// hiding the object after the particle lifetime, and Enable turns them back on.
    /// </summary>
    [Serializable]
    public sealed class FootprintEffectSettings
    {
        public Transform Parent;
        public GameObject PrefabGroungSteps;
        [NonSerialized, HideInInspector]
        public GameObject GroundStepsObj;
        /// <summary>
        /// This flag stops a second fade from starting. It also lets Enable cancel a pending fade:
        /// if the flag is cleared during the wait, the object is not hidden.
        /// </summary>
        bool _isRunning_EffectFadeout;
        ParticleSystem _particleSystem;
        float _baseEmissionRate;

        public void Initialize()
        {
            if (PrefabGroungSteps == null)
            {
                Debug.LogError("FootprintEffectSettings: Prefab reference missing");
                return;
            }
            if (Parent == null)
            {
                Debug.LogError("FootprintEffectSettings: Parent reference missing");
                return;
            }

            GroundStepsObj = (GameObject)MonoBehaviour.Instantiate(PrefabGroungSteps);
            GroundStepsObj.transform.parent = Parent;
            GroundStepsObj.transform.localPosition = Vector3.zero;
            GroundStepsObj.transform.localRotation = Quaternion.identity;
            GroundStepsObj.transform.localScale = Vector3.one;

            // Only the first particle system found is used, and its rate is kept so Enable can
            // restore it.
            _particleSystem = GroundStepsObj.GetComponentInChildren<ParticleSystem>();
            if (_particleSystem == null) Debug.LogWarning("FootprintEffectSettings: No particle system");
            else _baseEmissionRate = _particleSystem.emissionRate;
            // Footsteps are visible as soon as setup finishes.
            Enable();
        }

        internal void Enable()
        {
            _isRunning_EffectFadeout = false;
            if (GroundStepsObj != null)
            {
                if (!GroundStepsObj.activeSelf) GroundStepsObj.SetActive(true);
                _particleSystem.emissionRate = _baseEmissionRate;
            }
            else Debug.LogError("GroundStepObj is null");
        }

        internal void Disable(UnitController controller)
        {
            if (GroundStepsObj != null)
            {
                // A fade starts only if the object is visible and no fade is already running.
                if (GroundStepsObj.activeSelf && !_isRunning_EffectFadeout)
                {
                    controller.StartCoroutine(TrapEffectFadeOut());
                }
            }
            else Debug.LogError("GroundStepObj is null");
        }

        IEnumerator TrapEffectFadeOut()
        {
            if (_isRunning_EffectFadeout || GroundStepsObj == null)
                yield break;
            _isRunning_EffectFadeout = true;
            // A negative startLifetime is treated as zero. Emission stops so existing footprints
            // finish before the object is hidden.
            float maxLifetime = _particleSystem.startLifetime < 0 ? 0 : _particleSystem.startLifetime;
            _particleSystem.emissionRate = 0;
            yield return new WaitForSeconds(maxLifetime);
            // Checked after the wait, so an Enable call during the wait keeps the object shown.
            if (_isRunning_EffectFadeout)
                GroundStepsObj.SetActive(false);

            _isRunning_EffectFadeout = false;

        }
    }

    /// <summary>
    /// Holds only the material that EffectSettings.Initialize assigns; it is hidden in the
    /// inspector because it is set at runtime.
    /// </summary>
    [Serializable]
    public sealed class InflationEffectSettings
    {
        [HideInInspector]
        public Material Material;
    }
}
