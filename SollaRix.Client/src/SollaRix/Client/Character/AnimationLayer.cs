/*
 * Wraps one Animator layer and the transitions it can play. Transfer records the current
 * transition and runs its action only when the target state changes. Enable sets the layer weight
 * and resets the layer to its "Zero" state. IsHolding and IsComplete compare the playing state
 * with the layer's "Zero" and "Last" hashes. Since this is a struct, Transfer and Enable change
 * only the copy they are called on.
 */
using System;
using SollaRix.Client.CityBuilder;
using UnityEngine;

namespace SollaRix.Client.Character
{
    internal struct AnimationLayer
    {
        internal readonly int Index;
        internal readonly Transition[] ContainingStates;
        private readonly AnimatorController _animatorController;
        private readonly string _name;
        private readonly int _hashZeroState;
        private readonly int _hashLastState;
        private int _currentState;

        internal AnimationLayer(AnimatorController controler, int index, string name, params Transition[] containing)
        {
            Index = index;
            // Keeps only the text before the first space: "Base Layer" becomes "Base", the hashes
            // use "Base Layer.Zero", and Name returns "Layer Base".
            _name = name.Split(' ')[0];
            _animatorController = controler;
            ContainingStates = containing;
            _hashZeroState = Animator.StringToHash(_name + " Layer.Zero");
            _hashLastState = Animator.StringToHash(_name + " Layer.Last");
            // -1 means no transition is current; Current then reports state value 0.
            _currentState = -1;
        }

        internal string Name
        {
            get { return "Layer " + _name; }
        }

        internal bool IsHolding
        {
            get { return _animatorController.Animator.GetCurrentAnimatorStateInfo(Index).nameHash == _hashZeroState; }
        }

        internal bool IsComplete
        {
            get { return _animatorController.Animator.GetCurrentAnimatorStateInfo(Index).nameHash == _hashLastState; }
        }

        internal bool IsEnabled
        {
            get
            {
                // Layer 0 has no weight that is set, so it counts as enabled only while it rests
                // in its Zero state.
                return Index == 0
                           ? _animatorController.Animator.GetCurrentAnimatorStateInfo(Index).nameHash == _hashZeroState
                           : _animatorController.Animator.GetLayerWeight(Index) > 0;
            }
        }

        internal AnimatorController.States Current
        {
            get { return _currentState == -1 ? 0 : ContainingStates[_currentState].State; }
        }

        internal bool HaveState(AnimatorController.States state)
        {
            return Array.FindIndex(ContainingStates, (inspected) => inspected.State == state) != -1;
        }

        internal void Enable(bool isEnable)
        {
            if (Index != 0)
                _animatorController.Animator.SetLayerWeight(Index, isEnable ? 1 : 0);
            if (!isEnable)
            {
                _animatorController.Animator.Play(_hashZeroState, Index, 0);
                _currentState = -1;
            }
        }

        internal void Transfer(AnimatorController.States state)
        {
            int stateToGoIndex = Array.FindIndex(ContainingStates, (inspected) => inspected.State == state);
            // The action runs only for a known state that differs from the current one. An unknown
            // state still resets _currentState to -1.
            if (stateToGoIndex != -1 && stateToGoIndex != _currentState)
                ContainingStates[stateToGoIndex].Func();
            _currentState = stateToGoIndex;
        }

        internal struct Transition
        {
            internal AnimatorController.States State;
            internal Action Func;

            internal Transition(AnimatorController.States state, System.Action func)
            {
                State = state;
                Func = func;
            }
        }
    }
}
