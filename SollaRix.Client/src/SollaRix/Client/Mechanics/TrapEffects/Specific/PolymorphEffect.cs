/*
 * Keeps a unit jumping while it is polymorphed. Activation applies a controls change for
 * EffectTime whose policy relays left and right swipes to another policy, and then starts a jump.
 * Each time a jump finishes, or a blocking effect (freeze, boulder stun or stun) elapses, another
 * jump starts unless BlockJumps is set or such an effect is still present. Subscriptions to jumps,
 * applied effects and blocking effects' Elapsed events are made in Activate and OnEffectApplied
 * and removed in Interrupt, which also runs when the time runs out.
 */
using SollaRix.Client.Character;
using SollaRix.Client.Character.InputHandling;
using SollaRix.Client.Character.Tasking;
using SollaRix.Client.Character.Tasking.Effects;
using SollaRix.Client.Mechanics.Raid.CommandsHandling;
using SollaRix.Client.Mechanics.TrapEffects.General;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapEffects.Specific
{
    public sealed class PolymorphEffect : TrapEffectBase
    {
        private RelayInputHandlingPolicy _inputHandlingPolicy;
        private CharacterControlsChange _change;
        private float _time;
        private UnitController _unitController;
        private bool _blockJumps;

        public bool BlockJumps
        {
            get { return _blockJumps; }
            // Setting the flag also tries a jump at once, so clearing it resumes jumping
            // immediately when nothing else blocks.
            set
            {
                _blockJumps = value;
                OnJumpComplete();
            }
        }

        protected override void Activate(UnitController unitController)
        {
            if (_unitController != unitController)
            {
                // Releases the previous unit before hooking the blocking effects already present
                // on the new one.
                if (_unitController != null) Interrupt(_unitController);

                foreach (var effect in unitController.Effects.Enumerate<TrapEffectBase>(IsBlockingEffect))
                {
                    effect.Elapsed += BlockingJumpsEffectOnElapsed;
                }

                _unitController = unitController;
            }

            var characterManager = CharacterManager.Instance;
            _inputHandlingPolicy = new RelayInputHandlingPolicy
            {
                OnSwipeLeft = marshall => characterManager.ActiveInputHandlingPolicy.OnSwipeLeft(marshall),
                OnSwipeRight = marshall => characterManager.ActiveInputHandlingPolicy.OnSwipeRight(marshall)
            };
            _change = unitController.ControlsManager.ApplyChange(_inputHandlingPolicy, EffectTime, TrapControlsChangePriority.Polymorph);
            // Assigned rather than added, so only one handler is kept and Interrupt can clear it
            // with null.
            unitController.ControlsManager.ActiveChangeUpdated = OnActiveChangeUpdated;
            unitController.JumpIn.Complete += OnJumpComplete;
            unitController.JumpOut.Complete += OnJumpComplete;
            unitController.Effects.Applied += OnEffectApplied;
            if (CanJump(unitController)) characterManager.SetJump();
        }

        private void OnActiveChangeUpdated(CharacterControlsManager manager)
        {
            // The local captures the policy chosen at this update, so later swipes go to it until
            // the next update; with no next change, the manager's default policy is used.
            var policy = manager.NextChange != null ? manager.NextChange.Policy : manager.DefaultInputHandlingPolicy;
            _inputHandlingPolicy.OnSwipeLeft = marshall => policy.OnSwipeLeft(marshall);
            _inputHandlingPolicy.OnSwipeRight = marshall => policy.OnSwipeRight(marshall);
        }

        private void OnJumpComplete()
        {
            // Stops new jumps once the time is over, even while handlers are still attached.
            if (_time > EffectTime)
                return; // effect has elapsed

            if (CanJump(_unitController)) CharacterManager.Instance.SetJump();
        }

        private bool CanJump(UnitController unitController)
        {
            if (_blockJumps) return false;
            // Any blocking effect on the unit prevents a jump.
            return !unitController.Effects.Any<TrapEffectBase>(IsBlockingEffect);
        }

        private static bool IsBlockingEffect(IUnitEffect effect)
        {
            return effect is FreezeEffect || effect is BoulderStunEffect || effect is StunEffect;
        }

        protected override void Update(UnitController unitController)
        {
            _time += Time.deltaTime;
            if (_time <= EffectTime) return;

            Interrupt(unitController);
            OnElapsed(this);
        }

        protected override void Interrupt(UnitController unitController)
        {
            if (_change != null) unitController.ControlsManager.CancelChange(_change);
            unitController.ControlsManager.ActiveChangeUpdated = null;
            unitController.JumpIn.Complete -= OnJumpComplete;
            unitController.JumpOut.Complete -= OnJumpComplete;
            unitController.Effects.Applied -= OnEffectApplied;

            // Only blocking effects still on the unit are unhooked here.
            foreach (var effect in unitController.Effects.Enumerate<TrapEffectBase>(IsBlockingEffect))
            {
                effect.Elapsed -= BlockingJumpsEffectOnElapsed;
            }
        }

        private void OnEffectApplied(IUnitEffect unitEffect)
        {
            if (IsBlockingEffect(unitEffect))
            {
                // Newly applied blocking effects are tracked so that their end can resume jumping.
                unitEffect.Elapsed += BlockingJumpsEffectOnElapsed;
            }
        }

        private void BlockingJumpsEffectOnElapsed(IUnitEffect unitEffect)
        {
            if (unitEffect is StunEffect)
            {
                Debug.Log("Stun elapsed");
            }
            OnJumpComplete();
        }
    }
}
