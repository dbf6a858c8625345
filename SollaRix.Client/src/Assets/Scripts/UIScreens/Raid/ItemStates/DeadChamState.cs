namespace Assets.Scripts.UIScreens.Raid.ItemStates
{
    /// <summary>
    /// The champion is dead: the dead icon shows and the button takes no clicks. It stays so for
    /// the rest of the raid; Init on the button starts it over in the normal state.
    /// </summary>
    public sealed class DeadChamState : IChamButtonState
    {
        private readonly IChamButtonContext _context;

        public DeadChamState(IChamButtonContext context)
        {
            _context = context;
        }

        public void Apply()
        {
            _context.SetDeadIconEnabled(true);
            _context.SetultFrameActive(false);
            _context.SetClockFadeParam(0f);
            _context.SetClickColliderEnabled(false);
        }

        public void Update()
        {
        }

        public void UltimateStarted()
        {
        }

        public void ChampionStartedCooling()
        {
        }

        public void ChampionDead()
        {
        }

        public void SetButtonBlocked(bool blocked)
        {
        }
    }
}
