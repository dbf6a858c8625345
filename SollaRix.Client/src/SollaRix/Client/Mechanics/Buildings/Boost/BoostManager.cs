/*
 * Keeps a per-client list of boost timers. Once started, it rebuilds the list from the boost
 * scenario's items on each data event. Every frame it adds the unscaled frame time to each timer's
 * elapsed time and subtracts it from the remaining time. IsBoosted reports whether a client still
 * has remaining time left. Stop clears the static instance and unsubscribes, so the next Instance
 * access creates a new manager with an empty list.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.Network.Scenarios;

namespace SollaRix.Client.Mechanics.Buildings.Boost
{
    public sealed class BoostManager : IGameLogicActivity
    {      
        private BoostManager()
        {
        }                

        private static BoostManager _instance = new BoostManager();        
        

        void IGameLogicActivity.Start()
        {
            BoostProcessScenario.Instance.BoostDataReceived += OnBoostDataReceived;
        }

        private readonly List<BoostEffectAvatar> _avatars = new List<BoostEffectAvatar>();

        void IGameLogicActivity.Update()
        {
            // Unscaled delta keeps the timers running when Time.timeScale is changed or set to
            // zero.
            var timeElapsed = TimeSpan.FromSeconds(UnityEngine.Time.unscaledDeltaTime);

            for (int i = 0, n = _avatars.Count; i < n; i++) {
                var avatar = _avatars[i];
                avatar.TimeElapsed += timeElapsed;
                // TimeRemains can drop below zero. IsBoosted treats anything at or below zero as
                // not boosted.
                avatar.TimeRemains -= timeElapsed;
            }
        }

        void IGameLogicActivity.Stop()
        {
            _instance = null;

            BoostProcessScenario.Instance.BoostDataReceived -= OnBoostDataReceived;
        }


        public static BoostManager Instance
        {
            get
            {
                return _instance ?? (_instance = new BoostManager());
            }
        }

        public BoostEffectAvatar GetAvatar(int clientId)
        {
            for (int i = 0, n = _avatars.Count; i < n; i ++) {
                var avatar = _avatars[i];
                if (avatar.ClientId == clientId) {
                    return avatar;
                }
            }
            return null;
        }

        public bool IsBoosted(int clientId)
        {
            var avatar = GetAvatar(clientId);
            return avatar != null && avatar.TimeRemains > TimeSpan.Zero;
        }                


        private void OnBoostDataReceived()
        {
            // Clearing first drops clients that are missing from the new data. The GetAvatar check
            // below then only matches repeated client ids within this batch: the later entry
            // overwrites the times but keeps the first catalog id.
            _avatars.Clear();
            
            foreach (var boostInfo in BoostProcessScenario.Instance.BoostInfoItems)
            {
                var avatar = GetAvatar(boostInfo.TbClientId);
                if (avatar == null) {
                    avatar = new BoostEffectAvatar
                    {
                        CatalogId = boostInfo.TbCatalogId,
                        ClientId = boostInfo.TbClientId
                    };
                    _avatars.Add(avatar);
                }
                // Server values replace the locally counted-down times.
                avatar.TimeElapsed = boostInfo.ElpasedTime;
                avatar.TimeRemains = boostInfo.RamainsTime;
            }
        }
    }
}
