/*
 * Info window shown for a building id, optionally with upgrade info, and hidden again.
 */
namespace Assets.Scripts.UIScreens.Info
{
    public interface IInfoWindow
    {
        void Show(int buildingId, bool showUpgradeInfo);
        void Hide();
    }
}
