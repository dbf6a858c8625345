namespace Assets.Scripts.UIScreens.Raid.ItemStates
{
    /// <summary>
    /// The champion button of the raid screen as its states see it: the state switch, the widgets
    /// they turn on and off, and the ultimate timing they keep on the button.
    /// </summary>
    public interface IChamButtonContext
    {
        void SetState(IChamButtonState state);

        IChamButtonState GetDeadState();
        IChamButtonState GetCoolingState();
        IChamButtonState GetBlockedState();
        IChamButtonState GetNormalState();
        IChamButtonState GetUltimatingState();

        void SetDeadIconEnabled(bool enabled);

        /// <summary>
        /// Notes the moment the champion's ultimate ended, in Time.timeSinceLevelLoad seconds.
        /// </summary>
        void SetUltimateEndOccur(float time);

        /// <summary>
        /// Share of the cooldown still to run, 0..1; it fills the clock over the icon.
        /// </summary>
        void SetClockFadeParam(float normalizedFadeValue);

        float GetLastUltimateEndedTime();
        float GetLastUltCooldown();
        void SetUltimateCooldown(float seconds);

        void SetClickColliderEnabled(bool enabled);
        string GetChampionClassName();
        void SetultFrameActive(bool active);
    }
}
