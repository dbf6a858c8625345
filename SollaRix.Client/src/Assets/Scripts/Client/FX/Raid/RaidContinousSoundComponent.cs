/*
 * On Start, passes the first AudioSource found on this object or its children to
 * MusicManager.StartContinousSound, and logs an error if there is none.
 */
using SollaRix.Client.UI;
using UnityEngine;

namespace Assets.Scripts.Client.FX.Raid
{
    public class RaidContinousSoundComponent : MonoBehaviour
    {
        private void Start()
        {
            var sound = GetComponentInChildren<AudioSource>();
            if (sound == null)
            {
                Debug.LogError("Sound isn't assigned");
                return;
            }

            MusicManager.StartContinousSound(sound);
        }
    }
}
