/*
 * Button state for a running ultimate: entering it lights the frame, and cooling, death or a block
 * moves the button on.
 */
namespace Assets.Scripts.UIScreens.Raid.ItemStates
{
    /// <summary>
    /// The champion's ultimate is running: the ultimate frame is lit until the ultimate ends and
    /// its cooldown starts.
    /// </summary>
    public sealed class UltimatingChamState : IChamButtonState
    {
        private readonly IChamButtonContext _context;

        public UltimatingChamState(IChamButtonContext context)
        {
            _context = context;
        }

        public void Apply()
        {
            _context.SetDeadIconEnabled(false);
            _context.SetClockFadeParam(0f);
            // The click collider is left as the previous state set it.
            _context.SetultFrameActive(true);
        }

        public void Update()
        {
        }

        /// <summary>
        /// A second start while one runs changes nothing.
        /// </summary>
        public void UltimateStarted()
        {
        }

        public void ChampionStartedCooling()
        {
            CooldownChamState.NoteUltimateEnd(_context);
            _context.SetState(_context.GetCoolingState());
        }

        public void ChampionDead()
        {
            _context.SetState(_context.GetDeadState());
        }

        public void SetButtonBlocked(bool blocked)
        {
            if (blocked)
            {
                // Blocking mid-ultimate drops the frame; an ultimate that ends while blocked is
                // still noted there, so unblocking goes to cooldown or normal by that timing.
                _context.SetState(_context.GetBlockedState());
            }
        }
    }
}
