using SollaRix.Client.Character;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Raid.ItemStates
{
    /// <summary>
    /// The champion's ultimate is cooling down: the clock over the icon shows the share of the
    /// cooldown still to run, and the button returns to normal when it has run out.
    /// </summary>
    public sealed class CooldownChamState : IChamButtonState
    {
        private readonly IChamButtonContext _context;

        public CooldownChamState(IChamButtonContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Notes on the button that the ultimate ends now, with the cooldown of the champion in
        /// control, whose ultimate it was.
        /// </summary>
        internal static void NoteUltimateEnd(IChamButtonContext context)
        {
            context.SetUltimateEndOccur(Time.timeSinceLevelLoad);
            context.SetUltimateCooldown(CharacterManager.Instance.GetUltimateTotalCooldownTime);
        }

        /// <summary>
        /// The share of the cooldown still to run, e.g. 0.75 five seconds into a 20 second
        /// cooldown; 0 once it has run out, and before any ultimate has ended.
        /// </summary>
        internal static float GetCooldownRemains(IChamButtonContext context)
        {
            float cooldown = context.GetLastUltCooldown();
            if (cooldown <= 0f)
            {
                return 0f;
            }

            float elapsed = Time.timeSinceLevelLoad - context.GetLastUltimateEndedTime();
            return Mathf.Clamp01(1f - elapsed / cooldown);
        }

        public void Apply()
        {
            _context.SetDeadIconEnabled(false);
            _context.SetultFrameActive(false);
            _context.SetClickColliderEnabled(true);
            Update();
        }

        public void Update()
        {
            float remains = GetCooldownRemains(_context);
            _context.SetClockFadeParam(remains);

            if (remains <= 0f)
            {
                _context.SetState(_context.GetNormalState());
            }
        }

        public void UltimateStarted()
        {
            _context.SetState(_context.GetUltimatingState());
        }

        public void ChampionStartedCooling()
        {
            NoteUltimateEnd(_context);
        }

        public void ChampionDead()
        {
            _context.SetState(_context.GetDeadState());
        }

        public void SetButtonBlocked(bool blocked)
        {
            if (blocked)
            {
                _context.SetState(_context.GetBlockedState());
            }
        }
    }
}
