/*
 * Covers the screen by playing every cloud tween forward and uncovers it by playing them in
 * reverse, with a screen-change sound each time. Initialize runs once, from Awake or whichever of
 * show or hide comes first, and hooks OnTweeningFinished onto every tween. That handler waits
 * until all clouds have finished. After a show it invokes CloudsShown, and after a hide it
 * deactivates the object. In both cases it then disables the collider that ShowClouds enabled.
 * _currentMoveToShow, set by the latest show or hide, tells the handler which case applies.
 */
using System;
using SollaRix;
using SollaRix.Client.Extensions;
using SollaRix.Client.UI;
using UnityEngine;

namespace Assets.Scripts.UIControllers
{
    public class CloudsController : MonoBehaviour
    {
        public TweenPosition[] Clouds;

        /// <summary>
        /// Runs once every cloud has finished moving in. HideClouds resets it to an empty action,
        /// so it must be assigned again for each show.
        /// </summary>
        public Action CloudsShown = () => { };

        /// <summary>
        /// Counts finished tweens since the latest show or hide began. Both reset it, so finishes
        /// from an earlier move are not counted toward the next one.
        /// </summary>
        private int _callbacksCounter;
        private bool _isInitialized;
        [SerializeField]
        private BoxCollider _colliderBlock;
        private bool _currentMoveToShow;

        /// <summary>
        /// Hides clouds after the given amount of frames.
        /// </summary>
        /// <param name="frames">Frames to wait before hiding.</param>
        public void HideClouds(int frames = 3)
        {
            if (!_isInitialized)
            {
                Initialize();
            }

            // The whole hide, including the direction flag, waits for the delay. A show started
            // inside that window is therefore reversed when the delay ends.
            GameLogic.Instance.AfterFrames(
                frames,
                () =>
                    {
                        _currentMoveToShow = false;
                        MusicManager.PlayScreenChangeSound();
                        var cloudsLength = Clouds.Length;
                        for (var i = 0; i < cloudsLength; i++)
                        {
                            Clouds[i].PlayReverse();
                        }
                        CloudsShown = () => { };
                        _callbacksCounter = 0;
                    }
                );
        }

        /// <summary>
        /// Shows the clouds.
        /// </summary>
        public void ShowClouds()
        {
            if (!_isInitialized)
            {
                Initialize();
            }

            _currentMoveToShow = true;

            gameObject.SetActive(true);
            MusicManager.PlayScreenChangeSound();

            _callbacksCounter = 0;
            var cloudsLength = Clouds.Length;
            for (var i = 0; i < cloudsLength; i++)
            {
                Clouds[i].PlayForward();
            }
            
            _colliderBlock.enabled = true;
        }

        private void Awake()
        {
            if (!_isInitialized)
            {
                Initialize();
            }
        }

        private void OnTweeningFinished()
        {
            _callbacksCounter++;

            // Example: with four clouds, the first three calls return here and the fourth one
            // acts.
            if (_callbacksCounter < Clouds.Length)
            {
                return;
            }

            if (!_currentMoveToShow)
            {
                gameObject.SetActive(false);
            }
            else
            {
                CloudsShown.SafeInvoke();
            }

            if (_colliderBlock != null)
            {
                _colliderBlock.enabled = false;
            }
        }
        private void Initialize()
        {
            _isInitialized = true;
            if (_colliderBlock == null)
            {
                Debug.LogError("Collider ref is null");
            }
            var cloudsLength = Clouds.Length;
            for (var i = 0; i < cloudsLength; i++)
            {
                Clouds[i].AddOnFinished(new EventDelegate(OnTweeningFinished));
            }
        }
    }
}
