/*
 * Look of a locked level: only its lock icon is shown, and the icon grows to 1.2 in x and y while
 * selected. It keeps no map info and has no attack button.
 */
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Maps;
using UnityEngine;

namespace Assets.Scripts.UIScreens.BattleMap.PVE
{
    public class CastleUnvisitedState : ICastleState
    {
        public CastleUnvisitedStateControls Controls;

        public void Select()
        {
            Controls.LockedIcon.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        }

        public void Deselect()
        {
            Controls.LockedIcon.transform.localScale = new Vector3(1, 1, 1);
        }

        public void Initialize(MapGeneralInfoContainer mapInfo)
        {
            Controls.LockedIcon.gameObject.SetActive(true);
        }

        public void Disable()
        {
            Controls.LockedIcon.gameObject.SetActive(false);
        }
    }
}
