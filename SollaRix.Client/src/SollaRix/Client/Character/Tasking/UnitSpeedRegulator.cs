 /*
  * Tracks a unit's speed and health as a controller task. Start captures the controller, records
  * the base jump and tumble distances, seeds speed from the controller and its settings, and seeds
  * health and the health-bar chunk layout from settings; it throws if no Renderer is found. Each
  * Update sends the unit into its exclusive death controller once health reaches zero; otherwise
  * it moves the current speed toward the target at the controller's acceleration. UpdateHealth
  * passes deltas through the champion ultimate's damage modifier, plays hit sounds, raises
  * DamageTaken and feeds the CharacterManager health-bar callbacks. Invincibility decides whether
  * UpdateHealth has any effect.
  */
 using System;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.TrapControllers;
 using SollaRix.Client.Mechanics.TrapControllers.Electroshockers;
using SollaRix.Client.Mechanics.TrapControllers.HiddenArrows;
 using SollaRix.Client.UI;

using UnityEngine;

namespace SollaRix.Client.Character.Tasking
{
    public sealed class UnitSpeedRegulator:IUnitControllerTask
    {
        #region PRIVATE CONSTANT

        private const string Desaturate = "_Desaturate";

        #endregion

        #region PRIVATE PROPERTY

        private float _startJumpDistance;
        private float _startThumbleDistance;
        private UnitController _container;
        private float _targetSpeed;
        private float _currentSpeed;
        private float _healthEffectTime;
        private int _currentHealth;
        private int _targetHealth;
        private int _fullChuncksNum;

        #endregion

        #region PUBLIC PROPERTY

        /// <summary>
        /// These scale the base distances in UpdateDistance; a value of 1 leaves them unchanged.
        /// </summary>
        public float JumpDistanceMul = 1f, ThumbleDistanceMul = 1f;
        public event Action<bool> DamageTaken;
        /// <summary>
        /// This starts false, so UpdateHealth ignores every call until StopInvincibility has run.
        /// </summary>
        public bool CanUpdateHealth { get; private set; }

        #endregion

        #region PRIVATE ----- FIELD

        /// <summary>
        /// The damage multiplier is 1 or -1. InvertHealthUpdate flips it, so the same delta that
        /// lowered health then raises it.
        /// </summary>
        private int _healthUpdateDirection = 1;
        private int _healthChunckAmount = 20;
        private int _chancks = 5;

        #endregion

        #region INTERNAL PROPERTY

        internal float CurrentSpeed
        {
            get { return _currentSpeed; }
            set { _currentSpeed = value; }
        }
        internal int CurrentHealth
        {
            get
            {
                return _currentHealth;
            }
            set
            {
                // Setting both fields leaves no pending transition between current and target
                // health.
                _currentHealth = value;
                _targetHealth = value;
            }
        }
        internal float TargetSpeed
        {
            get { return _targetSpeed; }
            // The value is clamped to the range 0 to Settings.MaxSpeed. It reads _container, which
            // is set only in Start.
            set { _targetSpeed = Mathf.Clamp(value,0f,_container.Settings.MaxSpeed); }
        }

        #endregion

        #region TASK ---- METHODS

        void IUnitControllerTask.Start(UnitController unitController)
        {
            _container = unitController;
            _startJumpDistance = unitController.JumpIn.TotalJumpDistance;
            // Each second assignment replaces the first, so the stored base distances are those of
            // JumpOut and TumbleOut; UpdateDistance writes them to both the In and Out parts.
            _startJumpDistance = unitController.JumpOut.TotalJumpDistance;
            _startThumbleDistance = unitController.TumbleIn.TotalTumbleDistance;
            _startThumbleDistance = unitController.TumbleOut.TotalTumbleDistance;
            unitController.TargetSpeed = unitController.Speed;
            unitController.CurrSpeed = unitController.Speed;
            unitController.CurrAcceleration = unitController.Acceleration;
            // The renderer is looked up only to require that one exists on the unit or its
            // children.
            Renderer renderer = unitController.gameObject.GetComponentInChildren<Renderer>();
            if (renderer == null)
                throw new Exception("Cant find Renderer on UnitController or its children");
            _currentSpeed = _container.Settings.CommonSpeed;
            _targetSpeed = _currentSpeed;
            _currentHealth = _container.Settings.MaxHealth;
            _targetHealth = _currentHealth;
            _healthChunckAmount= unitController.Settings.HealthBarItemHealth;
            _chancks= unitController.Settings.HealthBarItemsNumber;
            // This starts as the index of the last chunk; for example, 5 chunks give 4.
            _fullChuncksNum = _chancks-1;
        }
        void IUnitControllerTask.Update(UnitController unitController)
        {
            // Death is entered only once, because Death.IsActive is then true; that frame also
            // skips the speed step.
            if(_currentHealth <= 0 && !_container.Death.IsActive)
            {
                _container.BeginExclusiveController(_container.Straight,_container.Death);
                return;
            }
            SpeedUpdate(unitController);
        }
        void IUnitControllerTask.Stop(UnitController unitController)
        {
        }

        #endregion

        #region PRIVATE ---- METHODS

        private void SpeedUpdate(UnitController unitController)
        {
            if(!Mathf.Approximately(_currentSpeed,_targetSpeed))
            {
                // The speed moves by |acceleration| times deltaTime in the direction of the
                // target; for example, current 10, target 12, acceleration 4 and deltaTime 0.1
                // give 10.4.
                _currentSpeed += Mathf.Sign(_targetSpeed - _currentSpeed)*Time.deltaTime*Mathf.Abs(unitController.CurrAcceleration);
            }
            if(Mathf.Approximately(_currentHealth,_targetHealth))
            {
                _currentHealth = _targetHealth;
            }
        }
        internal void InvertHealthUpdate()
        {
            _healthUpdateDirection = _healthUpdateDirection*-1;
        }

        #endregion

        #region INTERNAL ---- METHODS

        public void UpdateDistance(UnitController unitController)
        {
            // The ratio of current to base speed scales the distances; for example, CurrSpeed 6,
            // Speed 4, base jump 2 and multiplier 1 give a jump distance of 3.
            float delta = unitController.CurrSpeed/unitController.Speed;
            unitController.JumpIn.TotalJumpDistance = delta*_startJumpDistance*JumpDistanceMul;
            unitController.JumpOut.TotalJumpDistance = delta*_startJumpDistance*JumpDistanceMul;
            unitController.TumbleIn.TotalTumbleDistance = delta*_startThumbleDistance*ThumbleDistanceMul;
            unitController.TumbleOut.TotalTumbleDistance = delta*_startThumbleDistance*ThumbleDistanceMul;
        }
        public bool UpdateHealth(int healthDelta, IDestructableTrap incident, bool showDamageEffect)
        {
            if (!CanUpdateHealth)
                return false;
            // The previous value is kept so the return value can report whether health changed.
            int health = _currentHealth;
            // The upper bound is chunk health times chunk count, not MaxHealth. For example, with
            // 20 and 5 the cap is 100, so a delta of -30 from 100 with direction 1 yields 70.
            _targetHealth = Mathf.Clamp(_targetHealth + 
                _container.ChampionUltimate.ModifyDamage(healthDelta, incident)*_healthUpdateDirection, 0, _healthChunckAmount*_chancks);
            // An enabled champion ultimate is stopped on every accepted call, whether health rose,
            // fell or stayed the same.
            if (_container.ChampionUltimate.IsEnabled)
                _container.ChampionUltimate.StopUltimate();
            if (_targetHealth < _currentHealth)
            {
                // Electroshocker and hidden-arrow traps get the taser sound; any other source,
                // including null, gets the generic damage sound.
                if (incident is ElectroshockersTrapController || incident is HiddenArrowsTrapController)
                    MusicManager.PlayCharacterTrapTaserHitSound();
                else
                    MusicManager.PlayCharacterTrapDamageHitSound();
                DamageTaken.SafeInvoke(showDamageEffect);
            }

            _currentHealth = _targetHealth;
            CharacterManager.Instance.UpdateHealthBar.SafeInvoke(_targetHealth);
            // The bar receives a fraction of MaxHealth; for example, 70 of 100 gives 0.7.
            CharacterManager.Instance.HealthUpdate.SafeInvoke(_currentHealth / (float)_container.Settings.MaxHealth);
            // For example, with chunk health 20 and a counter of 4, target 70 gives 70/20 = 3, so
            // 4 > 3 and the counter becomes 3. Target 60 divides evenly, so the counter drops by
            // one from its current value.
            if (_fullChuncksNum > _targetHealth / _healthChunckAmount || _targetHealth % _healthChunckAmount == 0)
                _fullChuncksNum = _targetHealth % _healthChunckAmount == 0 ? _fullChuncksNum - 1 : _targetHealth / _healthChunckAmount;
            return health != _currentHealth;
        }
        public bool UpdateHealth(int healthDelta, IDestructableTrap incident = null)
        {
            return UpdateHealth(healthDelta,incident,true);
        }
        public bool UpdateHealth(float healthDelta, IDestructableTrap incident)
        {
             // FloorToInt rounds toward negative infinity, so -2.5 becomes -3 and 2.5 becomes 2.
             // This path always shows the damage effect.
             int roundedDelta = Mathf.FloorToInt(healthDelta);
             return UpdateHealth(roundedDelta, incident);
        }

        #endregion

        internal void StartInvincibility()
        {
            CanUpdateHealth = false;
        }
        internal void StopInvincibility() 
        {
            // The bar event fires only when leaving the non-updating state, which includes the
            // first call, since the flag starts false.
            if(!CanUpdateHealth)
                CharacterManager.Instance.HealthBarStopInvincibility.SafeInvoke();
            CanUpdateHealth = true;
        }
    }
}
