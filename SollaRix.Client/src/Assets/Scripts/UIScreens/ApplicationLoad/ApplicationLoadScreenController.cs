/*
 * Sets up the application load screen when the object awakes, and keeps its progress bar in step
 * with the loader. Awake checks each inspector reference and logs an error for any that is
 * missing. It then shows the panel, initializes the registration screen, builds the
 * lost-connection screen from its prefab and subscribes to the castle-under-attack event. The
 * attack screen follows a one-shot chain: the attack event shows it and unsubscribes, then the
 * next login hides it and unsubscribes in turn. Update copies the loader's progress into the bar
 * every frame.
 */
using System;
using UnityEngine;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Extensions;
using SollaRix.UIScreens.LostServerConnection;

namespace Assets.Scripts.UIScreens.ApplicationLoad
{
    public sealed class ApplicationLoadScreenController : MonoBehaviour
    {
        [SerializeField]
        private GameObject _panel;

        [SerializeField]
        private UIProgressBar _loadProcessProgressBar;

        [SerializeField]
        private RegistrationScreen _registrationScreen;

        [SerializeField]
        private ApplicationLoadController _applicationLoadController;

        [SerializeField] 
        private LostServerConnectionScreenController _lostServerConnectionScreenPrefab;

        [SerializeField]
        private CastleUnderAttackScreen _castleUnderAttackScreen;

        private LostServerConnectionScreenController _lostServerConnectionScreen;

        private void Awake()
        {
            if (_panel == null)
            {
                Debug.LogError("Panel reference missing!", this);
            }
            else
            {
                _panel.SetActive(true);
            }

            if (_loadProcessProgressBar == null)
            {
                Debug.LogError("LoadProcessProgressBar reference missing!", this);
            }

            if (_registrationScreen == null)
            {
                Debug.LogError("RegistrationScreen reference missing!", this);
            }
            else
            {
                // Put on this object's layer, the same as the load screen, before it is
                // initialized.
                _registrationScreen.gameObject.SetLayer(gameObject.layer);
                _registrationScreen.Init();
            }

            if (_lostServerConnectionScreenPrefab == null)
            {
                Debug.LogError("LostServerConnectionScreenPrefab reference missing!", this);
            }
            else if(_lostServerConnectionScreen == null)
            {
                // Instantiated at the origin only while no instance is held. It is then parented
                // to this object's parent so it sits beside the load screen. Its local scale is
                // reset to one because changing transform.parent keeps the world scale, which can
                // leave a different local scale.
                _lostServerConnectionScreen = Instantiate(
                    _lostServerConnectionScreenPrefab,
                    Vector3.zero, Quaternion.identity) as LostServerConnectionScreenController;

                if (_lostServerConnectionScreen != null)
                {
                    _lostServerConnectionScreen.gameObject.SetLayer(gameObject.layer);
                    _lostServerConnectionScreen.transform.parent = transform.parent;
                    _lostServerConnectionScreen.transform.localScale = Vector3.one;
                    _lostServerConnectionScreen.Initialize();
                }
            }

            if (_castleUnderAttackScreen == null)
            {
                Debug.LogError("CastleUnderAttackScreen reference missing!", this);
            }
            else
            {
                _castleUnderAttackScreen.gameObject.SetLayer(gameObject.layer);
                // The attack handler is attached only when the attack screen exists, so the chain
                // below never reaches a missing screen.
                PlayerIdentityScenario.Instance.PlayerCastleUnderAttack += OnPlayerCastleUnderAttack;
            }

            // A loader assigned in the inspector is kept as it is. Only when none is set is it
            // looked up on this same GameObject, and an error is logged if that lookup fails too.
            if (_applicationLoadController != null)
                return;

            _applicationLoadController = GetComponent<ApplicationLoadController>();

            if (_applicationLoadController == null)
            {
                Debug.LogError("ApplicationLoadController reference missing!", this);
            }
        }

        /// <summary>
        /// Unsubscribes first, so one subscription shows the screen once; the login subscription
        /// made here is what later hides it.
        /// </summary>
        private void OnPlayerCastleUnderAttack(TimeSpan attackDuration)
        {
            PlayerIdentityScenario.Instance.PlayerCastleUnderAttack -= OnPlayerCastleUnderAttack;

            _castleUnderAttackScreen.Show(attackDuration);

            PlayerIdentityScenario.Instance.PlayerLogin += OnPlayerLogin;
        }

        private void OnPlayerLogin()
        {
            PlayerIdentityScenario.Instance.PlayerLogin -= OnPlayerLogin;

            _castleUnderAttackScreen.Hide();
        }

        private void Update()
        {
            // With either reference missing the bar is simply left as it is.
            if (_loadProcessProgressBar == null || _applicationLoadController == null)
                return;
            
            _loadProcessProgressBar.value = _applicationLoadController.LoadProgress;
        }
    }
}
