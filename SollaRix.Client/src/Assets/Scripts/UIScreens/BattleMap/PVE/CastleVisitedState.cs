/*
 * Look of a level already played. It shows one star per star earned, and selecting shows the
 * active sprite and the attack button and hooks its click. Deselecting reverses that, and the
 * attack opens the PvE download screen for the stored map name.
 */
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Maps;
using UnityEngine;

namespace Assets.Scripts.UIScreens.BattleMap.PVE
{
    public class CastleVisitedState : ICastleState
    {
        public CastleVisitedStateControls Controls;

        private MapGeneralInfoContainer _mapInfo;
        
        public void Select()
        {
            Controls.Active.gameObject.SetActive(true);
            Controls.Inactive.gameObject.SetActive(false);
            Controls.AttackButton.gameObject.SetActive(true);
            // Added here and removed in Deselect, so selects and deselects must pair.
            Controls.AttackButton.Click += OnAttackButtonClick;
        }

        public void Deselect()
        {
            Controls.Active.gameObject.SetActive(false);
            Controls.Inactive.gameObject.SetActive(true);
            Controls.AttackButton.gameObject.SetActive(false);
            Controls.AttackButton.Click -= OnAttackButtonClick;
        }

        public void Initialize(MapGeneralInfoContainer mapInfo)
        {
            _mapInfo = mapInfo;
            
            Controls.StarsContainer.gameObject.SetActive(true);

            // StarsAmount must not be more than the container's child count. Worked example with 2
            // stars and 3 star children: the first loop shows children 0 and 1, and the second
            // loop hides child 2.
            for (int i = 0, count = mapInfo.StarsAmount; i < count; i++)
            {
                Controls.StarsContainer.transform.GetChild(i).gameObject.SetActive(true);
            }
            for (int i = mapInfo.StarsAmount, count = Controls.StarsContainer.transform.childCount; i < count; i++)
            {
                Controls.StarsContainer.transform.GetChild(i).gameObject.SetActive(false);
            }

            // The table is laid out again after the stars change, and the castle then starts in
            // the deselected look.
            Controls.TopTable.Reposition();
            Deselect();
            Controls.Active.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        }

        public void Disable()
        {
            Controls.StarsContainer.gameObject.SetActive(false);
            Controls.Active.gameObject.SetActive(false);
            Controls.Inactive.gameObject.SetActive(false);
        }

        private void OnAttackButtonClick(UIButtonController obj)
        {
            GameUI.MapDownloadScreen.ShowScreenPve(_mapInfo.MapName);
        }
    }
}
