/*
 * Drives one champion slot in the replay HUD: its icon, a health slider, selection and death
 * markers, and a radial cooldown. The property setters store the value and mirror it onto the
 * matching widget when that widget is assigned. ShowCooldown arms _update, which Unity's per-frame
 * Update runs until the cooldown elapses and clears it. Awake only logs missing references.
 */
using System;
using SollaRix.Client.Extensions;
using UnityEngine;

namespace SollaRix.UIScreens.Replay.Controls
{
    public sealed class ChampionItemControls : MonoBehaviour
    {
        [SerializeField]
        private UISlider _healthSlider;
        [SerializeField]
        private GameObject _selectionWidget;
        [SerializeField]
        private GameObject _deadWidget;
        [SerializeField]
        private UISprite _cooldownWidget;
        [SerializeField]
        private GameObject[] _championIcons;

        private bool _isDead;
        public bool IsDead
        {
            get { return _isDead; }
            set
            {
                _isDead = value;

                if (_deadWidget != null)
                {
                    _deadWidget.SetActive(_isDead);
                }
            }
        }

        private float _health;
        public float Health
        {
            get { return _health; }
            set
            {
                _health = value;

                if (_healthSlider != null)
                {
                    _healthSlider.value = value;
                }
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;

                if (_selectionWidget != null)
                {
                    _selectionWidget.SetActive(value);
                }
            }
        }

        /// <summary>
        /// Holds UpdateCooldown while a cooldown runs, and null otherwise.
        /// </summary>
        private Action _update;
        private float _cooldownTime;
        private float _cooldownTimeElapsed;

        /// <summary>
        /// Only an icon whose GameObject name equals champion stays active. A null or empty
        /// champion hides the whole slot.
        /// </summary>
        public void ShowChampion(string champion)
        {
            for (int index = 0, iLen = _championIcons.Length; index < iLen; index++)
            {
                GameObject icon = _championIcons[index];

                if (icon != null)
                {
                    icon.SetActive(champion == icon.name);
                }
            }

            gameObject.SetActive(!string.IsNullOrEmpty(champion));
        }

        /// <summary>
        /// Restarts from full: calling it again mid-cooldown resets the elapsed time to zero.
        /// </summary>
        public void ShowCooldown(float cooldownTime)
        {
            _cooldownTime = cooldownTime;
            _cooldownTimeElapsed = 0.0f;
            _cooldownWidget.fillAmount = 1.0f;
            _cooldownWidget.gameObject.SetActive(true);
            _update = UpdateCooldown;
        }

        /// <summary>
        /// Fill falls linearly from 1 toward 0: with a 2-second cooldown, 0.5 s elapsed gives 0.75.
        /// Once elapsed time reaches the cooldown, the widget hides and _update is cleared, so a
        /// zero cooldown hides it on the first frame.
        /// </summary>
        void UpdateCooldown()
        {
            _cooldownTimeElapsed += Time.deltaTime;

            if (_cooldownTimeElapsed < _cooldownTime)
            {
                _cooldownWidget.fillAmount = 1.0f - (_cooldownTimeElapsed / _cooldownTime);
            }
            else
            {
                _cooldownWidget.gameObject.SetActive(false);
                _update = null;
            }
        }

        /// <summary>
        /// Logs each missing reference against this object; nothing is disabled.
        /// </summary>
        void Awake()
        {
            if (_healthSlider == null)
            {
                Debug.LogError("HealthSlider reference missing", this);
            }

            if (_selectionWidget == null)
            {
                Debug.LogError("SelectionWidget reference missing", this);
            }

            if (_deadWidget == null)
            {
                Debug.LogError("DeadWidget reference missing", this);
            }

            if (_championIcons == null)
            {
                Debug.LogError("ChampionIcons reference missing", this);
            }

            if (_cooldownWidget == null)
            {
                Debug.LogError("CooldownWidget reference missing", this);
            }
        }

        void Update()
        {
            _update.SafeInvoke();
        }
    }
}
