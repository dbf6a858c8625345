/*
 * Drives a unit's Unity Animator through a small state machine of named States. OnEnable gets the
 * sibling UnitController and Animator, then builds seven AnimationLayer objects. Each layer pairs
 * states with private methods that set Animator triggers and bools and toggle the unit's footprint
 * and stun effects. SetState picks the first layer that reports having the requested state,
 * enables only that layer, starts or stops the step sound, and hands the state to the layer. State
 * and IsComplete read from whichever layer SetState last chose, and OnDisable drops all these
 * references again.
 */
using System;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.UI;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SollaRix.Client.Character
{
    [RequireComponent(typeof (UnitController))]
    public class AnimatorController : MonoBehaviour
    {
        /// <summary>
        /// Set in OnEnable from the same GameObject and cleared in OnDisable, so every method below
        /// that touches it needs the component to be enabled.
        /// </summary>
        internal Animator Animator;
        private UnitController _controller;
        /// <summary>
        /// A layer's position in this array matches the number passed to its AnimationLayer
        /// constructor (0 to 6), and SetState stores that position in _currentLayer.
        /// </summary>
        private AnimationLayer[] _layers;
        /// <summary>
        /// Starts at 0, the base layer, so State and IsComplete read the base layer until SetState
        /// first switches.
        /// </summary>
        private int _currentLayer;
        /// <summary>
        /// Static, so every AnimatorController instance shares it; OnEnable returns early while it
        /// is true, and OnDisable resets it.
        /// </summary>
        private static bool _isInitialized;

        /// <summary>
        /// Zero has no transition in any layer built in OnEnable, so SetState(States.Zero) finds no
        /// layer and returns false without changing anything.
        /// </summary>
        public enum States
        {
            Zero,
            Idle,
            Idle_LookAround,
            Idle_Biting,
            Run,
            JumpIn, 
            JumpOn,
            JumpOut, 
            TumbleIn,
            TumbleOn,
            TumbleOut,
            WallBounceAndRun,
            WallBounceAndDizzy,
            WallBounceOutR, 
            WallBounceOutL,
            UltimateIn,
            UltimateOn,
            UltimateOut,
            Death,
            ElectroshockIn,
            ElectroshockOut,
            Return
        }


        /// <summary>
        /// Needs OnEnable to have run; after OnDisable _layers is null and this getter throws a
        /// NullReferenceException.
        /// </summary>
        public States State {get { return _layers[_currentLayer].Current; }}

        public bool IsComplete { get { return _layers[_currentLayer].IsComplete; } }

        public void OnEnable()
        {
            if(_isInitialized)
                return ;

            // RequireComponent makes Unity attach a UnitController, but nothing guarantees an
            // Animator, which is why that one is checked explicitly.
            _controller = GetComponent<UnitController>();
            Animator = GetComponent<Animator>();
            if(Animator == null)
                throw new Exception("Cant find Animator in AnimatorController");

            // Each layer lists the states it owns together with the method to run on entering
            // them. No state appears in two layers, so the FindIndex in SetState can match only
            // one.
            _layers = new[] {
                                new AnimationLayer(this, 0, "Base Layer", 
                                     new AnimationLayer.Transition(States.Idle, Idle),
                                     new AnimationLayer.Transition(States.Idle_Biting, IdleBite),
                                     new AnimationLayer.Transition(States.Idle_LookAround, IdleLook),
                                     new AnimationLayer.Transition(States.Run, Run),
                                     new AnimationLayer.Transition(States.WallBounceAndRun, WallBounceAndRun),
                                     new AnimationLayer.Transition(States.WallBounceAndDizzy, WallBounceAndDizzy),
                                     new AnimationLayer.Transition(States.Death, Death),
                                     new AnimationLayer.Transition(States.Return, Return)),
                                new AnimationLayer(this, 1, "Jump Layer", 
                                     new AnimationLayer.Transition(States.JumpIn, JumpIn),
                                     new AnimationLayer.Transition(States.JumpOn, JumpContinuous),
                                     new AnimationLayer.Transition(States.JumpOut, JumpOut)),
                                new AnimationLayer(this, 2, "Tumble Layer",
                                     new AnimationLayer.Transition(States.TumbleIn, TumbleIn),
                                     new AnimationLayer.Transition(States.TumbleOn, TumbleContinuous),
                                     new AnimationLayer.Transition(States.TumbleOut, TumbleOut)),
                                new AnimationLayer(this,3, "WallBounceOutR Layer",                                
                                     new AnimationLayer.Transition(States.WallBounceOutR, WallBounceOutR)),
                                new AnimationLayer(this, 4, "WallBounceOutL Layer",
                                     new AnimationLayer.Transition(States.WallBounceOutL, WallBounceOutL)),
                                new AnimationLayer(this,5, "Ultimate Layer", 
                                     new AnimationLayer.Transition(States.UltimateIn, UltimateIn),
                                     new AnimationLayer.Transition(States.UltimateOn, UltimateContinuous),
                                     new AnimationLayer.Transition(States.UltimateOut, UltimateOut)),
                                new AnimationLayer(this,6, "Electroshock Layer", 
                                     new AnimationLayer.Transition(States.ElectroshockIn, ElectroshockIn),
                                     new AnimationLayer.Transition(States.ElectroshockOut, ElectroshockOut))
                            };

        }

        /// <summary>
        /// Also clears the static flag, so the next OnEnable on any instance rebuilds its
        /// references and layers, and it stops the step sound.
        /// </summary>
        private void OnDisable()
        {
            _isInitialized = false;
            _controller = null;
            Animator = null;
            _layers = null;
            MusicManager.StopCharacterStepsSound();
        }


        /// <summary>
        /// Example: from Run on layer 0, SetState(JumpIn) finds layer 1, enables it and disables
        /// the other six, stops the step sound, and transfers JumpIn, which fires the jump trigger
        /// with jumpOn false. Both the not-found path and the applied path return false.
        /// </summary>
        public bool SetState(States state)
        {

            

            // FindIndex returns the first matching layer or -1; on -1 nothing changes, neither the
            // layer flags nor the sound.
            int id = Array.FindIndex(_layers, delegate(AnimationLayer inspected) { return inspected.HaveState(state);});

            if (id == -1)
                return false;

           

            States previous = State;
            _currentLayer = id;

            // Leaves exactly one layer enabled, the one at _currentLayer.
            for (int i = 0; i < _layers.Length; i ++)
                _layers[i].Enable(i == _currentLayer);

            // previous holds the state from before the layer switch, so the step sound starts only on
            // entering Run, not on a repeated Run request. Any other state silences it.
            if(state == States.Run) 
            {
                if(previous != States.Run)
                    MusicManager.PlayCharacterStepsSound();
            }
            else
                MusicManager.StopCharacterStepsSound();

            // Transfer runs last, after the layer flags and the step sound are already updated.
            _layers[_currentLayer].Transfer(state);


            return false; 
        }

        public void Tilting(float value)
        {
            // Clamps the value to [-1, 1] before writing it; for example 2.5 becomes 1 and -0.3
            // passes unchanged.
            Animator.SetFloat("tilt", Mathf.Clamp(value, -1f, 1f));
        }

        private void Dummy()
        {

        }

        /// <summary>
        /// The three idle variants differ only in the trigger name, and each also turns footprints
        /// off.
        /// </summary>
        private void Idle()
        {
            Animator.SetTrigger("idle");
            _controller.EffectSettings.Footprint.Disable(_controller);
        }
        private void IdleBite()
        {
            Animator.SetTrigger("idleBite");
            _controller.EffectSettings.Footprint.Disable(_controller);
        }
        private void IdleLook()
        {
            Animator.SetTrigger("idleLook");
            _controller.EffectSettings.Footprint.Disable(_controller);
        }

        private void Run()
        {
            // Checks layer 0 only. The run trigger fires only from Zero, Idle or Return, so a Run
            // request while layer 0 is in any other state, Run included, does not fire it again;
            // footprints are enabled either way.
            if (Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Zero") || 
                Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle")||
                Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Return"))
                    Animator.SetTrigger("run");

            _controller.EffectSettings.Footprint.Enable();
        }

        private void Death()
        {
            Animator.SetTrigger("death");
            _controller.EffectSettings.Footprint.Disable(_controller);
        }

        /// <summary>
        /// Shares the wallBounce trigger with WallBounceAndDizzy, and the wallDizzy bool (false
        /// here, true there) picks the branch. Both turn footprints off and stun effects on.
        /// </summary>
        private void WallBounceAndRun()
        {
            Animator.SetTrigger("wallBounce");
            Animator.SetBool("wallDizzy", false);
            _controller.EffectSettings.Footprint.Disable(_controller);
            _controller.EffectSettings.Stun.Enable(_controller);
            _controller.EffectSettings.StunHit.Enable(_controller);
        }
        /// <summary>
        /// True only while layer 0 of the Animator is in WallBounceDizzy; it reads the Animator
        /// directly, not the tracked State.
        /// </summary>
        public bool IsDizzy { get {return Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.WallBounceDizzy");} }
        private void WallBounceAndDizzy()
        {
            Animator.SetTrigger("wallBounce");
            Animator.SetBool("wallDizzy", true);
            _controller.EffectSettings.Footprint.Disable(_controller);
            _controller.EffectSettings.Stun.Enable(_controller);
            _controller.EffectSettings.StunHit.Enable(_controller);
        }

        /// <summary>
        /// Ultimate, Jump and Tumble share one pattern: In fires the trigger with the On bool
        /// false, Continuous fires it with the bool true, and Out only clears the bool.
        /// </summary>
        private void UltimateIn()
        {
            Animator.SetTrigger("ultimate");
            Animator.SetBool("ultimateOn", false);
            _controller.EffectSettings.Footprint.Disable(_controller);
        }
        private void UltimateContinuous()
        {
            Animator.SetTrigger("ultimate");
            Animator.SetBool("ultimateOn", true);
            _controller.EffectSettings.Footprint.Disable(_controller);
        }
        private void UltimateOut()
        {
            Animator.SetBool("ultimateOn", false);
        }

        /// <summary>
        /// The R and L exits differ only in the trigger. Both clear wallDizzy, turn footprints back
        /// on and turn stun off, and leave StunHit as it was.
        /// </summary>
        private void WallBounceOutR()
        {
            Animator.SetTrigger("wallBounceOutR");
            Animator.SetBool("wallDizzy", false);
            _controller.EffectSettings.Footprint.Enable();
            _controller.EffectSettings.Stun.Disable();
        }

        private void WallBounceOutL()
        {
            Animator.SetTrigger("wallBounceOutL");
            Animator.SetBool("wallDizzy", false);
            _controller.EffectSettings.Footprint.Enable();
            _controller.EffectSettings.Stun.Disable();
        }

        private void JumpIn()
        {
            Animator.SetTrigger("jump");
            Animator.SetBool("jumpOn", false);
            _controller.EffectSettings.Footprint.Disable(_controller);
        }
        private void JumpContinuous()
        {
            Animator.SetTrigger("jump");
            Animator.SetBool("jumpOn", true);
            _controller.EffectSettings.Footprint.Disable(_controller);
        }
        private void JumpOut()
        {
            Animator.SetBool("jumpOn", false);
        }

        /// <summary>
        /// Unlike the Jump and Ultimate methods, the tumble methods leave footprints untouched.
        /// </summary>
        private void TumbleIn()
        {
            Animator.SetTrigger("tumble");
            Animator.SetBool("tumbleOn", false);
        }
        private void TumbleContinuous()
        {
            Animator.SetTrigger("tumble");
            Animator.SetBool("tumbleOn", true);
        }
        private void TumbleOut()
        {
            Animator.SetBool("tumbleOn", false);
        }

        /// <summary>
        /// Unlike the In of the three-part groups, this sets its bool true on entry, and
        /// ElectroshockOut clears it; footprints are not touched.
        /// </summary>
        private void ElectroshockIn()
        {
            Animator.SetTrigger("electroshock");
            Animator.SetBool("electroshockOn", true);
        }
        private void ElectroshockOut()
        {
            Animator.SetBool("electroshockOn", false);
        }

        private void Return()
        {
            Animator.SetTrigger("return");
        }
    }
}
