/*
 * Resting state of the champion button: entering it resets the widgets, and each raid event hands
 * the button on to the ultimating, cooling, dead or blocked state.
 */
namespace Assets.Scripts.UIScreens.Raid.ItemStates
{
    /// <summary>
    /// The champion is alive and its ultimate is ready: the button is clickable and shows no clock.
    /// </summary>
    public sealed class NormalChamState : IChamButtonState
    {
        private readonly IChamButtonContext _context;

        public NormalChamState(IChamButtonContext context)
        {
            _context = context;
        }

        public void Apply()
        {
            _context.SetDeadIconEnabled(false);
            _context.SetultFrameActive(false);
            // A zero share leaves the clock over the icon empty.
            _context.SetClockFadeParam(0f);
            _context.SetClickColliderEnabled(true);
        }

        public void Update()
        {
        }

        public void UltimateStarted()
        {
            _context.SetState(_context.GetUltimatingState());
        }

        public void ChampionStartedCooling()
        {
            // The end time and cooldown are noted on the button first, because CooldownChamState
            // reads them to draw the clock and to decide when to return here.
            CooldownChamState.NoteUltimateEnd(_context);
            _context.SetState(_context.GetCoolingState());
        }

        public void ChampionDead()
        {
            _context.SetState(_context.GetDeadState());
        }

        public void SetButtonBlocked(bool blocked)
        {
            // Unblocking is ignored here; only the blocked state acts on it.
            if (blocked)
            {
                _context.SetState(_context.GetBlockedState());
            }
        }
    }
}
