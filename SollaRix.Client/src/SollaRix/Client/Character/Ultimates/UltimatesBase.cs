/*
 * Abstract base for character ultimates that tracks each ability's enabled state and cooldown.
 * Subclasses implement Start, Update and OnControllerDone, and call SetCoolingDown to begin a
 * cooldown. Setting Enabled raises UltEffectStarted or UltEffectEnded. Cooling instances sit in
 * one static list shared by every ultimate, and the static CooldownUpdate ticks their timers by
 * frame time and drops those that are done. The cooldown getters report elapsed and normalized
 * progress, and return 1 when no duration is set.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.Character.Controllers;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.TrapControllers;
using SollaRix.Client.UI;
using UnityEngine;

namespace SollaRix.Client.Character.Ultimates
{
    /// <summary>
    /// Represents the class behind all the character special abilityes, he can't be used by himself and need to be inherited
    /// </summary>
    public abstract class UltimatesBase
    {
        private float _cooldownTimer;
        protected Vector3 TargetPosition;
        internal TrackingController TrackingController;
        private float _totalCoolDownDuration;

        /// <summary>
        /// Static, so one list holds the cooling instances of every ultimate, and only
        /// CooldownUpdate shrinks it.
        /// </summary>
        private static readonly List<UltimatesBase> _coolingList = new List<UltimatesBase>();

        public abstract bool Start(UnitController controller);


        protected abstract void Update();

        public abstract void OnControllerDone();

        public event Action UltEffectStarted;

        public event Action UltEffectEnded;

        internal bool IsCoolingDown
        {
            get
            {
                return _cooldownTimer > 0;
            }
        }

        private bool _enabledUlt;

        protected bool Enabled
        {
            get
            {
                return _enabledUlt;
            }
            set
            {
                // Handlers run before _enabledUlt is stored, so they still read the previous
                // value. Every set raises an event even when the value does not change, and
                // setting true also plays the ultimate sound.
                if (value)
                {
                    UltEffectStarted.SafeInvoke();
                    MusicManager.PlayCharacterUltimateUsageSound();
                }
                else
                {
                    UltEffectEnded.SafeInvoke();
                }
                _enabledUlt = value;
            }
        }
        internal bool IsEnabled
        {
            get { return Enabled; }
        }

        public static void CooldownUpdate()
        {
            // Timers are decremented first; finished entries are then removed in a separate pass,
            // so the list is not modified while the loop walks it. A timer can end slightly below
            // zero.
            for (int i = 0; i < _coolingList.Count; i++)
            {
                _coolingList[i]._cooldownTimer -= Time.deltaTime;
            }
            var finishedCool = _coolingList.FindAll(ult => !ult.IsCoolingDown);
            for (int i = 0; i < finishedCool.Count; i++)
            {
                _coolingList.Remove(finishedCool[i]);
            }
        }

        internal virtual float GetUltimateTotalCooldownTime {
            get
            {
                return _totalCoolDownDuration>0? _totalCoolDownDuration:1;
            }
        }

        internal virtual float GetUltimateCurrentCooldownTime {
            get
            {
                // With a total of 10 and 4 seconds left, this returns 6.
                return _totalCoolDownDuration > 0 ? (_totalCoolDownDuration - _cooldownTimer) : 1;
            }
        }

        internal virtual float GetUltimateCurrentCooldownTimeNormalized
        {
            get
            {
                // With a total of 10 and 4 left, this returns 0.6. The check against zero avoids
                // dividing by zero, and a slightly negative timer can push the result just above
                // 1.
                return _totalCoolDownDuration > 0 ? 1f-(_cooldownTimer/_totalCoolDownDuration) : 1;
            }
        }

        protected void SetCoolingDown(float time)
        {
            // Setting Enabled to false raises UltEffectEnded before the cooldown starts.
            Enabled = false;
            _totalCoolDownDuration = time;
            _cooldownTimer = time;
            _coolingList.Add(this);
        }

        protected void SetDefaultCooldownValue(float time)
        {
            // Sets only the total used by the progress getters; it neither starts a timer nor adds
            // this ultimate to the cooling list.
            _totalCoolDownDuration = time;
        }

        internal virtual int ModifyDamage(int damage, IDestructableTrap incident)
        {
            return damage;
        }

        public virtual void StopUltimate()
        {
        }
    }
}
