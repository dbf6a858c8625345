using System;
using Assets.Scripts.Client.Tutorial.UI;
using SollaRix.Client.Extensions;
using SollaRix.Client.Extensions.AtlasTools;
using UnityEngine;

namespace SollaRix.Client.Tutorial.UI
{
    /// <summary>
    /// The tutorial's overlay at "UI Root/TutorialScreen". Its parts are set in the inspector: a
    /// full-screen panel that blocks input and reports taps on it, the hero (a portrait with a
    /// speech bubble) that slides in from a side and out again, an arrow that bounces over an
    /// object and a swipe hint arrow. Its movements run on unscaled time, so they keep their pace
    /// while the tutorial slows the game down.
    /// </summary>
    public sealed class TutorialScreenController : MonoBehaviour, ITutorialScreenController
    {
        [SerializeField]
        private InputColliderListenerComponent _blockPanel;

        [SerializeField]
        private Transform _hero;

        [SerializeField]
        private UISprite _heroIcon;

        [SerializeField]
        private UILabel _heroText;

        /// <summary>
        /// Local position of the hero on screen; hidden, he stands this far to the left or right.
        /// </summary>
        [SerializeField]
        private Vector3 _heroShownPosition;

        [SerializeField]
        private float _heroHiddenOffset = 1000f;

        [SerializeField]
        private float _heroMoveTime = 0.3f;

        [SerializeField]
        private Transform _arrow;

        [SerializeField]
        private Transform _swipeArrow;

        /// <summary>
        /// Seconds for one bounce of the arrow and one run of the swipe hint.
        /// </summary>
        [SerializeField]
        private float _arrowPeriod = 1f;

        public event Action OnBlockPanelClick;
        public event Action HeroMovementDone;

        private bool _heroMoving;
        private bool _heroHiding;
        private float _heroTime;
        private Vector3 _heroFrom;
        private Vector3 _heroTo;

        private GameObject _arrowTarget;
        private Vector3 _arrowStart;
        private Vector3 _arrowEnd;
        private float _arrowTime;

        private Vector2 _swipeStart;
        private Vector2 _swipeEnd;
        private float _swipeTime;

        Transform ITutorialScreenController.Transform
        {
            get { return transform; }
        }

        void ITutorialScreenController.BlockInput(bool block)
        {
            _blockPanel.gameObject.SetActive(block);
        }

        bool ITutorialScreenController.IsInputBlocked()
        {
            return _blockPanel.gameObject.activeSelf;
        }

        void ITutorialScreenController.ShowHeroWithText(string heroIcon, string text, bool fromRight)
        {
            AtlasHolder.ShowIcon(_heroIcon, heroIcon, false);
            _heroText.text = text;
            _hero.gameObject.SetActive(true);
            MoveHero(HiddenHeroPosition(fromRight), _heroShownPosition, false);
        }

        void ITutorialScreenController.HideHeroWithText(bool toRight, bool immediately)
        {
            if (immediately)
            {
                _heroMoving = false;
                _hero.localPosition = HiddenHeroPosition(toRight);
                _hero.gameObject.SetActive(false);
                HeroMovementDone.SafeInvoke();
                return;
            }

            MoveHero(_hero.localPosition, HiddenHeroPosition(toRight), true);
        }

        void ITutorialScreenController.SetArrowToObject(GameObject target, Vector3 localStart, Vector3 localEnd)
        {
            _arrowTarget = target;
            _arrowStart = localStart;
            _arrowEnd = localEnd;
            _arrowTime = 0f;
            _arrow.gameObject.SetActive(target != null);
        }

        void ITutorialScreenController.HideArrow()
        {
            _arrowTarget = null;
            _arrow.gameObject.SetActive(false);
        }

        void ITutorialScreenController.SetSwipeArrowActive(bool active, Vector2 start, Vector2 end)
        {
            _swipeStart = start;
            _swipeEnd = end;
            _swipeTime = 0f;
            _swipeArrow.localPosition = start;
            _swipeArrow.gameObject.SetActive(active);
        }

        private void Start()
        {
            _blockPanel.ClickEvent += OnBlockPanelClicked;
        }

        private void OnDestroy()
        {
            if (_blockPanel != null)
            {
                _blockPanel.ClickEvent -= OnBlockPanelClicked;
            }
        }

        private void Update()
        {
            var deltaTime = Time.unscaledDeltaTime;

            if (_heroMoving)
            {
                _heroTime += deltaTime;
                var factor = _heroMoveTime > 0f ? _heroTime / _heroMoveTime : 1f;
                _hero.localPosition = Vector3.Lerp(_heroFrom, _heroTo, factor);
                if (factor >= 1f)
                {
                    _heroMoving = false;
                    if (_heroHiding)
                    {
                        _hero.gameObject.SetActive(false);
                    }

                    HeroMovementDone.SafeInvoke();
                }
            }

            // The arrow follows its target and bounces there and back: 0..1 up, 1..2 down.
            if (_arrowTarget != null)
            {
                _arrowTime += deltaTime;
                var phase = (_arrowTime / _arrowPeriod) % 2f;
                _arrow.position = _arrowTarget.transform.position;
                _arrow.localPosition += Vector3.Lerp(_arrowStart, _arrowEnd, phase > 1f ? 2f - phase : phase);
            }

            // The swipe hint runs from start to end, then starts again.
            if (_swipeArrow.gameObject.activeSelf)
            {
                _swipeTime += deltaTime;
                _swipeArrow.localPosition = Vector3.Lerp(_swipeStart, _swipeEnd, (_swipeTime / _arrowPeriod) % 1f);
            }
        }

        private void MoveHero(Vector3 from, Vector3 to, bool hiding)
        {
            _heroFrom = from;
            _heroTo = to;
            _heroHiding = hiding;
            _heroTime = 0f;
            _heroMoving = true;
            _hero.localPosition = from;
        }

        private Vector3 HiddenHeroPosition(bool right)
        {
            return _heroShownPosition + new Vector3(right ? _heroHiddenOffset : -_heroHiddenOffset, 0f, 0f);
        }

        private void OnBlockPanelClicked(InputColliderListenerComponent panel)
        {
            OnBlockPanelClick.SafeInvoke();
        }
    }
}
