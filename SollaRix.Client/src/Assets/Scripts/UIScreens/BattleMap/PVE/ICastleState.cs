/*
 * PvE map castle state that is initialized from map info, then selected, deselected or disabled.
 */
using SollaRix.Services.Containers.Maps;

namespace Assets.Scripts.UIScreens.BattleMap.PVE
{
    public interface ICastleState
    {
        void Select();
        void Deselect();
        void Initialize(MapGeneralInfoContainer mapInfo);
        void Disable();
    }
}
