/*
 * Runs a disc-throwing trap. Each physics step it casts rays from the trap at three offsets. If a
 * UnitController that is not invisible is in range, the trap switches to Shooting and points the
 * launcher's Recharged callback at OnRecharged. ArmTrap must run first: it picks the settings,
 * limits the activation distance to the nearest TrapMissleObstacle and starts the TrapProcessor
 * coroutine, which keeps recharging the launcher while Shooting. Each recharge fires a pooled
 * missile from LaunchPosition. A destroyer collision damages a unit, marks the trap destroyed and
 * hides it until the next ArmTrap.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Client;
using Assets.Scripts.Client.Mechanics.DefenceRating;
using Assets.Scripts.Client.Mechanics.TrapControllers;
using SollaRix.Client.Character.Ultimates;
using SollaRix.Client.GameMap;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Mechanics.TrapControllers;
using SollaRix.Client.Mechanics.TrapEffects.General;
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Traps;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.Discthrower
{
    internal sealed class DiscthrowerTrapController : ThrowingTrapControllerBase
    {
        [SerializeField]
        private DiscthrowerTrapContainer TrapSettingsTunable;
        [SerializeField]
        private DiscthrowerTrapEffectSettings DestructEffectSettings;

        /// <summary>
        /// x, y and z are passed as the position offset of the three ray casts in FixedUpdate; y is
        /// also the offset of the obstacle probe in ArmTrap.
        /// </summary>
        [SerializeField]
        private Vector3 _raycastHitHithPositionWeights = new Vector3(0.5f, 2f, 4f);
        [SerializeField]
        private GameObject LaunchPosition;
        [SerializeField]
        private GameObject MissilePrototype;

        [SerializeField]
        private DiscthrowerLauncherController DiscthrowerLauncher;
        [SerializeField]
        private TrapDestructionEffect DestructionEffect;
        [SerializeField]
        private DiscthrowerMissileCollisionNotifier MissileCollisionNotifier;

        /// <summary>
        /// Missile pool: CreateMissile adds entries, GetFreeMissile reuses them, and OnDestroy
        /// destroys their GameObjects.
        /// </summary>
        private readonly List<DiscthrowerMissileController> _missiles = new List<DiscthrowerMissileController>();

        /// <summary>
        /// Written by FixedUpdate and OnDisable and read by TrapProcessor; only Shooting makes the
        /// coroutine recharge the launcher.
        /// </summary>
        private State _state = State.Wating;
        /// <summary>
        /// Set by a destroyer collision and cleared by ArmTrap; while it is set, OnEnable turns the
        /// object straight back off.
        /// </summary>
        private bool _destoyed = false;
        private DiscthrowerTrapContainer _settings;
        /// <summary>
        /// Range of the target rays, set in ArmTrap to MissileMaxDistance or to the distance to the
        /// obstacle found.
        /// </summary>
        private float _activationDistance;
        /// <summary>
        /// Extra damage from the castle defence rating, added to LauncherDamage on a destroyer
        /// collision.
        /// </summary>
        private float _ratingDamage;

        /// <summary>
        /// Makes ArmTrap create the obstacle marker object only the first time an obstacle is
        /// found, even across repeated arming.
        /// </summary>
        private bool _createOnce = true;

        private Coroutine _trapProcessor;

        internal enum State
        {
            Shooting,
            Wating
        }

        /// <summary>
        /// Gives the launcher a no-op Recharged callback until FixedUpdate sees a target, and
        /// routes the missile notifier's collisions to this trap's destroyer handlers.
        /// </summary>
        private void Awake()
        {
            this.DiscthrowerLauncher.Recharged = () => { };
            this.MissileCollisionNotifier.CollisionEnter = this.DestroyerCollisionEnter;
            this.MissileCollisionNotifier.CollisionExit = this.DestroyerCollisionExit;
            this.DestructionEffect.Inintialize(this);
            this.DestructEffectSettings.Initialize(this);
        }  

        /// <summary>
        /// Keeps a destroyed trap hidden if its object is reactivated before ArmTrap clears
        /// _destoyed.
        /// </summary>
        private void OnEnable()
        {
            if (this._destoyed)
            {
                this.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Launcher callback while Shooting: fires a free or newly created missile from
        /// LaunchPosition's transform and plays the shot sound at that spot.
        /// </summary>
        private void OnRecharged()
        {
            this.GetFreeMissile().Shoot(this.LaunchPosition.transform);
            MusicManager.PlayTrapDiscthrowerShootSound(this.LaunchPosition.transform.position);
        }

        /// <summary>
        /// Runs on deactivation or when the component is disabled, and either way TrapProcessor
        /// stops: Unity halts coroutines on deactivation, and the loop checks enabled. The state
        /// returns to Wating until ArmTrap restarts the coroutine.
        /// </summary>
        private void OnDisable()
        {
            this._state = State.Wating;
        }

        /// <summary>
        /// Missiles are parented to the map, not the trap, so they would outlive it unless
        /// destroyed here.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            for (int i = 0; i < this._missiles.Count; i++)
            {
                if (this._missiles[i] != null)
                {
                    Destroy(this._missiles[i].MissileGameObject);
                    this._missiles[i] = null;
                }
            }
            this._missiles.Clear();
        }

        private IEnumerable<RaycastHit> CalculateRaycastHit(float positionOffset)
        {
            return this.transform.CalculateRaycastHits(positionOffset, this._activationDistance);
        }

        /// <summary>
        /// Re-evaluates the target every physics step; the launcher only fires through Recharged,
        /// so swapping that callback is what turns shooting on and off.
        /// </summary>
        private void FixedUpdate()
        {
            var hitsByCastleDistance = this.CalculateRaycastHit(this._raycastHitHithPositionWeights.x);
            var hitsByMinDistance = this.CalculateRaycastHit(this._raycastHitHithPositionWeights.y);
            var hitsByGroundLevel = this.CalculateRaycastHit(this._raycastHitHithPositionWeights.z);

            // The z-offset hits come first, followed by the y and then the x hits.
            var hits = new List<RaycastHit>(hitsByGroundLevel);
            hits.AddRange(hitsByMinDistance);
            hits.AddRange(hitsByCastleDistance);

            if (hits.Count <= 0)
            {
                this._state = State.Wating;
                this.DiscthrowerLauncher.Recharged = () => { };
                return;
            }
            var raycastHit = hits.GetRaycastHit<UnitController>();
            if (raycastHit.transform != null)
            {
                var unitController = raycastHit.transform.GetComponent<UnitController>();
                // A unit whose InvisibilityUltimate is active is treated as if no target were
                // there.
                if (unitController.ChampionUltimate is InvisibilityUltimate && unitController.ChampionUltimate.IsEnabled)
                {
                    this._state = State.Wating;
                    this.DiscthrowerLauncher.Recharged = () => { };
                }
                else
                {
                    this._state = State.Shooting;
                    this.DiscthrowerLauncher.Recharged = this.OnRecharged;
                }
            }
            else
            {
                this._state = State.Wating;
                this.DiscthrowerLauncher.Recharged = () => { };
            }
        }

        /// <summary>
        /// Falls back to TrapSettingsTunable when server settings are off or the server container
        /// is not a DiscthrowerTrapContainer.
        /// </summary>
        public override void ArmTrap()
        {
            if (UseServerSettings)
            {
                this._settings = TrapSettings as DiscthrowerTrapContainer;
                if (this._settings == null)
                {
                    Debug.LogWarning(string.Format("DiscthrowerTrapController: Cant extract settings container with object of type: {0}", TrapSettings != null ? TrapSettings.GetType().ToString() : "null"));
                    this._settings = this.TrapSettingsTunable;
                }
            }
            else
            {
                ("Not using server settings on trap: " + this).LogColored(Color.red);
                this._settings = this.TrapSettingsTunable;
            }
            MissileCollisionNotifier.CatalogId = CatalogId;
            // Example: DefenceRatingFactor 0.1 with castle rating 200 gives 20 extra damage per
            // hit.
            this._ratingDamage = this._settings.DefenceRatingFactor * DefenceRatingManager.CastleDerfenceRating;
            // _destoyed is cleared before SetActive(true) so that OnEnable does not switch the
            // object off again.
            bool wasDestroyed = this._destoyed;
            this._destoyed = false;
            if (wasDestroyed && !this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(true);
            }

            IEnumerable<RaycastHit> hits = this.transform.CalculateRaycastHits(this._raycastHitHithPositionWeights.y, this._settings.MissileMaxDistance);
            RaycastHit raycastHit = hits.GetRaycastHit<TrapMissleObstacle>();
            if (raycastHit.transform == null)
            {
                this._activationDistance = this._settings.MissileMaxDistance;
                Debug.Log("No obstacles found");
            }
            else
            {
                // Straight-line distance to the obstacle, so targets beyond it are not seen; e.g.
                // trap at (0,0,0) and obstacle at (3,0,4) gives 5.
                this._activationDistance = (this.transform.position - raycastHit.transform.position).magnitude;
                if (this._createOnce)
                {
                    // Marker object placed under the map at the obstacle's position; this class
                    // keeps no reference to it.
                    GameObject nullpoint = new GameObject("Target_" + this.name + " ClientID: " + this.ClientId);
                    nullpoint.transform.parent = MapManager.Instance.MapTransform;
                    nullpoint.transform.position = raycastHit.transform.position;
                    this._createOnce = false;
                }
            }
            // Stopping the previous coroutine keeps repeated ArmTrap calls from running two
            // processors at once.
            if (this._trapProcessor != null)
            {
                this.StopCoroutine(this._trapProcessor);
            }
            this._trapProcessor = this.StartCoroutine(this.TrapProcessor());
        }

        /// <summary>
        /// Loops while the component is enabled. In Shooting it recharges the launcher, raises the
        /// missile-created event and waits LauncherShootingPeriod. In Wating it just polls once per
        /// frame.
        /// </summary>
        private IEnumerator TrapProcessor()
        {
            while (this.enabled)
            {
                switch (this._state)
                {
                    case State.Shooting:
                        this.DiscthrowerLauncher.RechargeLauncher();
                        this.RaiseMissleCreated();
                        yield return new WaitForSeconds(this._settings.LauncherShootingPeriod);
                        break;
                    case State.Wating:
                        break;
                }
                yield return null;
            }
        }

        /// <summary>
        /// Every call, whatever the destroyer, marks the trap destroyed, hides it, plays the
        /// destruction effect and sound and reports it to the RaidController. Only a UnitController
        /// destroyer also takes LauncherDamage plus rating damage.
        /// </summary>
        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (destroyer != null)
            {
                var unitController = destroyer as UnitController;
                if (unitController != null)
                {
                    unitController.SpeedRegulator.UpdateHealth(- (this._settings.LauncherDamage + this._ratingDamage), this);
                }
            }
			
			
			_destoyed = true;
			gameObject.SetActive (false);
			
			DestructionEffect.Enable();
            RaidController.Instance.OnTrapDestroyed( this);
            MusicManager.PlayTrapDestructionSound( this.transform.position );
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
        }

        /// <summary>
        /// Reuses the first missile whose object is inactive and whose explosion effect has
        /// finished; if there is none, a new one is created and pooled.
        /// </summary>
        private DiscthrowerMissileController GetFreeMissile()
        { 

            return this._missiles.Find(
                msl => { return (!msl.MissileGameObject.activeSelf) && (!msl.ExpolodeEffectSettings.IsEnabled); }
                ) ?? this.CreateMissile(); ;
        }

        /// <summary>
        /// Clones MissilePrototype at the prototype's own pose under the map transform and uses the
        /// first DiscthrowerMissileController in its children, inactive ones included.
        /// </summary>
        private DiscthrowerMissileController CreateMissile()
        {
            var obj = (GameObject)Instantiate(MissilePrototype, MissilePrototype.transform.position, MissilePrototype.transform.rotation);
            obj.transform.parent = MapManager.Instance.MapTransform;
            var missiles = obj.GetComponentsInChildren<DiscthrowerMissileController>(true);
            // Settings are copied only here, so a reused missile keeps these values even if a
            // later ArmTrap picks other settings.
            missiles[0].MissileSettings = new DiscthrowerMissileContainer()
                {
                    Damage = this._settings.MissileDamage,
                    DefenceRatingFactor = this._settings.DefenceRatingFactor,
                    MaxDistance = this._settings.MissileMaxDistance,
                    Speed = this._settings.MissileSpeed
            };
            missiles[0].CatalogId = CatalogId;
            this._missiles.Add(missiles[0]);
            return missiles[0];
        }        
    }
}
