/*
 * Parents one object under another and resets the child's local pose. Eight overloads accept
 * either GameObject or Transform on each side, and all of them pass to AttachChildToParent:
 * AttachToParent is called on the child and AttachChild on the parent. A second group reads,
 * zeroes and restores emission rates across an array of particle systems, and finds the longest
 * start lifetime among them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.Client
{
    /// <summary>
    /// Extension methods for GameObject/Transform/Component class
    /// </summary>
    public static class GameObjectExtensionMethods
    {
        #region GameObject
        public static void AttachToParent(this GameObject child, GameObject parent)
        {
            AttachChildToParent(parent.transform, child.transform);
        }

        public static void AttachToParent(this GameObject child, Transform parent)
        {
            AttachChildToParent(parent, child.transform);
        }

        public static void AttachToParent(this Transform child, GameObject parent)
        {
            AttachChildToParent(parent.transform, child);
        }

        public static void AttachToParent(this Transform child, Transform parent)
        {
            AttachChildToParent(parent, child);
        }

        public static void AttachChild(this Transform parent, GameObject child)
        {
            AttachChildToParent(parent, child.transform);
        }

        public static void AttachChild(this GameObject parent, GameObject child)
        {
            AttachChildToParent(parent.transform, child.transform);
        }

        public static void AttachChild(this Transform parent, Transform child)
        {
            AttachChildToParent(parent, child);
        }

        public static void AttachChild(this GameObject parent, Transform child)
        {
            AttachChildToParent(parent.transform, child);
        }

        private static void AttachChildToParent(Transform parent, Transform child)
        {
            // Assigning parent keeps the child's world pose. The three resets that follow then
            // place it at the parent's origin, aligned with it and at scale one relative to it.
            child.parent = parent;

            child.localPosition = Vector3.zero;
            child.localRotation = Quaternion.identity;
            child.localScale = Vector3.one;
        }
        #endregion

        #region ParticleSystem
        public static float[] GetParticleSystemsEmissionRates(this ParticleSystem[] particleSystems)
        {
            // Rates are collected in array order, so the result can be passed back to
            // SetParticleSystemsEmissionRates to restore the same systems.
            var emissionRates = new List<float>();
            for (int i = 0; i < particleSystems.Length; i++)
            {
                emissionRates.Add(particleSystems[i].emissionRate);
            }

            return emissionRates.ToArray();
        }

        public static void SetParticleSystemsEmissionRates(this ParticleSystem[] particleSystems, float[] emissionRates = null)
        {
            // A null array stops emission by setting every rate to 0. Otherwise rates are matched
            // by index, so emissionRates needs at least as many entries as particleSystems.
            if (emissionRates == null)
            {
                for (int i = 0; i < particleSystems.Length; i++)
                {
                    particleSystems[i].emissionRate = 0;
                }
            }
            else
            {
                for (int i = 0; i < particleSystems.Length; i++)
                {
                    particleSystems[i].emissionRate = emissionRates[i];
                }
            }
        }

        public static float GetMaximalLifetime(this ParticleSystem[] particleSystems)
        {
            // Starting at 0 means an empty array, or systems whose lifetimes are all zero or less,
            // return 0.
            float maxLifetime = 0;

            foreach (ParticleSystem system in particleSystems)
            {
                if (system.startLifetime > maxLifetime)
                {
                    maxLifetime = system.startLifetime;
                }
            }

            return maxLifetime;
        }
        #endregion
    }
}
