/*
 * Button click handler that starts an attack on the castle currently selected on the map.
 */
using static SollaRix.Client.UI.GameUI;
using UnityEngine;

public class AttackPveCastleButtonController : MonoBehaviour {
    public void OnClick()
    {
        MapController.AttackSelectedCastle();
    }
}
