namespace Assets.Scripts.UIScreens.Raid.ItemStates
{
    /// <summary>
    /// The buttons can't be clicked for a while (another champion dies, bounces off a wall or is
    /// stunned). A cooldown running meanwhile keeps showing on the clock, and unblocking returns to
    /// cooldown or to normal, whichever applies then.
    /// </summary>
    public sealed class BlockedChamState : IChamButtonState
    {
        private readonly IChamButtonContext _context;

        public BlockedChamState(IChamButtonContext context)
        {
            _context = context;
        }

        public void Apply()
        {
            _context.SetultFrameActive(false);
            _context.SetClickColliderEnabled(false);
            Update();
        }

        public void Update()
        {
            _context.SetClockFadeParam(CooldownChamState.GetCooldownRemains(_context));
        }

        public void UltimateStarted()
        {
        }

        public void ChampionStartedCooling()
        {
            CooldownChamState.NoteUltimateEnd(_context);
        }

        public void ChampionDead()
        {
            _context.SetState(_context.GetDeadState());
        }

        public void SetButtonBlocked(bool blocked)
        {
            if (blocked)
            {
                return;
            }

            _context.SetState(CooldownChamState.GetCooldownRemains(_context) > 0f
                ? _context.GetCoolingState()
                : _context.GetNormalState());
        }
    }
}
