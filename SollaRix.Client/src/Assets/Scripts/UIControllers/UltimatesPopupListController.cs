/*
 * Fills an NGUI popup list with the names of the Ultimates enum, keeps the picked one in
 * CurrentUltimate, and forwards start and stop requests for it to CharacterManager.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.Character;
using UnityEngine;
using Ultimates = SollaRix.Client.UnitController.Ultimates;

namespace Assets.Scripts.UIControllers
{
    public class UltimatesPopupListController : MonoBehaviour
    {
        public UIPopupList UltimatesPopupList;
        public Ultimates CurrentUltimate;

        private void Start()
        {
            ResetPopupList();
        }
    
        private void Update () {
    
        }

        public void ResetPopupList()
        {
            UltimatesPopupList.items = new List<string>(Enum.GetNames(typeof(Ultimates)));
            // Selects the second enum name, so Ultimates needs at least two members.
            UltimatesPopupList.value = UltimatesPopupList.items[1];
        }

        public void SetCurrentUltimate()
        {
            if (UIPopupList.current != null)
            {
                // Enum.Parse is case-sensitive and throws if the value is not an Ultimates name.
                CurrentUltimate = (Ultimates) Enum.Parse(typeof (Ultimates), UIPopupList.current.value);
                Debug.Log(CurrentUltimate);
            }
        }

        public void FireUltimate()
        {
            CharacterManager.Instance.StartUltimate(CurrentUltimate);
        }

        public void StopUltimate()
        {
            CharacterManager.Instance.UltStop();
        }
    }
}
