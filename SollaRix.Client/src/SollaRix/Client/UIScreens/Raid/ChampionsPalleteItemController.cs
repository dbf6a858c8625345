/*
 * Renders one fighter button in the raid palette and passes its events to whichever state object
 * is current. The palette sets the champion string, icon, health bar and frame directly, while
 * ultimate, death and block events go to the current state. Init builds the five states and starts
 * in the normal one. States call back to switch state, show the dead and ultimate overlays, fill
 * the cooldown clock, keep ultimate timing and turn the click collider on or off. Until Init runs,
 * forwarded events and Update are dropped because no state exists.
 */
using SollaRix.Client.Extensions;
using SollaRix.Client.Extensions.AtlasTools;
using SollaRix.Client.Mechanics.Buildings.Taverns;
using SollaRix.Client.Network.Scenarios;
using System;
using Assets.Scripts.UIScreens.Raid.ItemStates;
using UnityEngine;

namespace SollaRix.Client.UIScreens.Raid
{
	/// <summary>
	/// One fighter button. Its display is driven by swappable state objects, which reach it only
	/// through the explicitly implemented IChamButtonContext members.
	/// </summary>
	public sealed class ChampionsPalleteItemController : MonoBehaviour, IChamButtonContext
	{
        /// <summary>
        /// Filled in by the palette from the raid's champion list, then compared against the
        /// selected class and the controlled character's name.
        /// </summary>
        public String Champion;

        [SerializeField]
        private UIWidget UsedWidget;

        [SerializeField]
        private UISprite ChampionIcon;

        [SerializeField]
        private UISprite Foreground;

        [SerializeField]
        private UISlider HealthBarSlider;

        [SerializeField]
        private UISprite Frame;

        /// <summary>
        /// Click target: OnClick hands this button back to it, and the palette raises either a
        /// pressed or a changed event.
        /// </summary>
        [SerializeField]
        private ChampionsPalleteController Palette;

        [SerializeField]
        private UIWidget ultWidget;

        /// <summary>
        /// These timing values are set and read by the state objects through the context, for
        /// example to work out the cooldown fill.
        /// </summary>
        private float _lastUltUsedTime = 0;
        private float _lastUltiCooldown = 0;

        /// <summary>
        /// Null until Init, which is why each forwarder below checks it first.
        /// </summary>
        private IChamButtonState _currentState;
        private IChamButtonState _deadState;
        private IChamButtonState _normalState;
        private IChamButtonState _coolingState;
        private IChamButtonState _blockedState;
        private IChamButtonState _ultimatingState;


        private Collider _collider;
        /// <summary>
        /// GetComponent runs only on first use and the result is cached.
        /// </summary>
        private Collider Collider
        {
            get { return _collider ?? (_collider = GetComponent<Collider>()); }
        }

        public void SetHealthNormalizedValue(float val)
        {
            HealthBarSlider.value = val;
        }

        public void SetToggleEnabled(bool toTrue)
        {
            // Without a frame the call only logs, and the selection highlight stays as it was.
            if (Frame == null)
            {
                Debug.LogError("Toggle reference missing", this);
                return;
            }

            Frame.gameObject.SetActive(toTrue);
        }

        public void SetChampionIcon(int championId)
        {
            // A missing catalog entry logs and leaves the previous icon in place.
            var type = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(championId);
            if (type == null)
            {
                Debug.LogError("Error, Type is null");
                return;
            }
            AtlasHolder.ShowIcon(ChampionIcon, type.Icon, false);
        }

        /// <summary>
        /// The current state decides the reaction, so the same call can act differently when dead,
        /// blocked or cooling.
        /// </summary>
        public void UltStarted()
        {
            if (_currentState != null)
            {
                _currentState.UltimateStarted();
            }
        }
        /// <summary>
        /// When an ultimate ends, the button moves into cooldown.
        /// </summary>
        public void UltEnded()
        {
            if (_currentState != null)
            {
                _currentState.ChampionStartedCooling();
            }
        }
        public void Dead()
        {
            if (_currentState != null)
            {
                _currentState.ChampionDead();
            }
        }
        /// <summary>
        /// Blocking goes through the state as well, so a state may ignore or reinterpret it.
        /// </summary>
        public void BlockButton(Boolean toTrue)
        {
            if (_currentState != null)
            {
                _currentState.SetButtonBlocked(toTrue);
            }
        }
        /// <summary>
        /// Lets the current state advance per-frame work such as the cooldown clock.
        /// </summary>
        void Update()
        {
            if (_currentState != null)
            {
                _currentState.Update();
            }
        }

        /// <summary>
        /// Clicks reach this only while the collider is enabled, and states switch it through
        /// SetClickColliderEnabled.
        /// </summary>
        void OnClick()
        {
            Palette.OnItemClicked(this);
        }

        /// <summary>
        /// All states are built before the first SetState, so the Get*State accessors never return
        /// null afterwards. Applying the normal state resets the visuals on every reinitialization.
        /// </summary>
        public void Init()
        {
            _deadState = new DeadChamState(this);
            _normalState = new NormalChamState(this);
            _coolingState = new CooldownChamState(this);
            _blockedState = new BlockedChamState(this);
            _ultimatingState = new UltimatingChamState(this);
            // SetState below reassigns this same state and calls Apply, so the visuals are reset.
            _currentState = _normalState;
            var me = (this as IChamButtonContext);
            me.SetState(me.GetNormalState());
        }

        /// <summary>
        /// A null state is only logged, and the current state stays without Apply being called
        /// again.
        /// </summary>
        void IChamButtonContext.SetState(IChamButtonState s)
        {
            if (s == null)
            {
                Debug.Log("ppc error");
                return;
            }
            _currentState = s;
            _currentState.Apply();
        }

        IChamButtonState IChamButtonContext.GetDeadState()
        {
            return _deadState;
        }

        IChamButtonState IChamButtonContext.GetCoolingState()
        {
            return _coolingState;
        }

        IChamButtonState IChamButtonContext.GetBlockedState()
        {
            return _blockedState;
        }

        IChamButtonState IChamButtonContext.GetNormalState()
        {
            return _normalState;
        }

        IChamButtonState IChamButtonContext.GetUltimatingState()
        {
            return _ultimatingState;
        }

        void IChamButtonContext.SetDeadIconEnabled(bool toTrue)
        {
            // Shows or hides the widget that marks the button as used.
            UsedWidget.gameObject.SetActive(toTrue);
        }

        void IChamButtonContext.SetUltimateEndOccur(float sec)
        {
            // Stamps the time since the current level loaded, so stored times start again from
            // zero after a new level loads.
            _lastUltUsedTime = Time.timeSinceLevelLoad;
        }

        /// <summary>
        /// UISprite fillAmount takes 0 to 1. For example, 0.25 shows a quarter of the cooldown
        /// clock.
        /// </summary>
        void IChamButtonContext.SetClockFadeParam(float normalizedFadeValue)
        {
            Foreground.fillAmount = normalizedFadeValue;
        }

        float IChamButtonContext.GetLastUltimateEndedTime()
        {
            return _lastUltUsedTime;
        }

        float IChamButtonContext.GetLastUltCooldown()
        {
            return _lastUltiCooldown;
        }

        void IChamButtonContext.SetUltimateCooldown(float sec)
        {
            // Stores the length that states read back through GetLastUltCooldown.
            _lastUltiCooldown = sec;
        }

        void IChamButtonContext.SetClickColliderEnabled(bool toTrue)
        {
            // Goes through the cached Collider property, so the button's GameObject must carry a
            // Collider.
            Collider.enabled = toTrue;
        }

        string IChamButtonContext.GetChampionClassName()
        {
            return Champion;
        }

        void IChamButtonContext.SetultFrameActive(bool toTrue)
        {
            // Toggles the overlay shown while the ultimate is running.
            ultWidget.gameObject.SetActive(toTrue);
        }
    }
}
