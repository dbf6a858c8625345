namespace Assets.Scripts.UIScreens.Raid.ItemStates
{
    /// <summary>
    /// One state of the champion button of the raid screen. Apply sets the button's widgets when
    /// the state is entered, Update runs every frame, and the other members are the raid events
    /// the button passes on; a state moves the button on through IChamButtonContext.SetState.
    /// </summary>
    public interface IChamButtonState
    {
        void Apply();
        void Update();
        void UltimateStarted();
        void ChampionStartedCooling();
        void ChampionDead();
        void SetButtonBlocked(bool blocked);
    }
}
