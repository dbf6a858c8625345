using System;
using System.Collections;
using System.Collections.Generic;
using SollaRix.Client;
using SollaRix.Client.GameStart;
using UnityEngine;
using Screen = SollaRix.Services.Screen;

namespace SollaRix
{
    /// <summary>
    /// The scene's game host. It starts the game through its start behaviour, updates the running
    /// activities every frame, and runs coroutines for code that has no MonoBehaviour of its own.
    /// </summary>
    public sealed class GameLogic : MonoBehaviour, IGameLogic
    {
        [SerializeField]
        private GameStartBehaviourBase m_GameStartBehaviour;

        private readonly List<IGameLogicActivity> _activities = new List<IGameLogicActivity>();

        /// <summary>
        /// Null before the scene wakes and after the host is destroyed.
        /// </summary>
        public static GameLogic Instance { get; private set; }

        /// <summary>
        /// The current game mode.
        /// </summary>
        public Screen GameScreen { get; set; }

        public GameStartBehaviourBase GameStartBehaviour
        {
            get { return m_GameStartBehaviour; }
        }

        private void Awake()
        {
            Instance = this;
            if (m_GameStartBehaviour == null)
                m_GameStartBehaviour = GameStartBehaviourBase.GetDefault();
        }

        private void Start()
        {
            m_GameStartBehaviour.StartGame(this);
        }

        /// <summary>
        /// Activities may start and stop others, or themselves, while they update, so a snapshot
        /// is walked and an activity stopped meanwhile is skipped.
        /// </summary>
        private void Update()
        {
            foreach (var activity in _activities.ToArray())
            {
                if (_activities.Contains(activity))
                    activity.Update();
            }
        }

        private void OnDestroy()
        {
            foreach (var activity in _activities.ToArray())
                StopActivity(activity);

            if (Instance == this)
                Instance = null;
        }

        public void StartActivity(IGameLogicActivity activity)
        {
            if (_activities.Contains(activity))
                return;

            _activities.Add(activity);
            activity.Start();
        }

        /// <summary>
        /// An activity that is not running is left alone.
        /// </summary>
        public void StopActivity(IGameLogicActivity activity)
        {
            if (_activities.Remove(activity))
                activity.Stop();
        }

        public void AddCoroutine(IEnumerator coroutine)
        {
            StartCoroutine(coroutine);
        }

        public void NextFrame<T>(Action<T> action, T argument)
        {
            AfterFrames(1, () => action(argument));
        }

        public void AfterFrames(int frames, Action action)
        {
            StartCoroutine(WaitFrames(frames, action));
        }

        public void DestroyAfter(int frames, GameObject target)
        {
            AfterFrames(frames, () => Destroy(target));
        }

        private static IEnumerator WaitFrames(int frames, Action action)
        {
            for (var i = 0; i < frames; i++)
                yield return null;

            action();
        }
    }
}
