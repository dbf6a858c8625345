/*
 * Inverts a unit's input for EffectTime and tints and desaturates its gas material from the unit's
 * settings. When the time runs out the material is reset and Elapsed is raised; Interrupt also
 * cancels the controls change.
 */
using SollaRix.Client.Character.Effects;
using SollaRix.Client.Character.Tasking;
using SollaRix.Client.Mechanics.TrapEffects.General;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapEffects.Specific
{
    public class StupefyGasEffect : TrapEffectBase
    {
        private const string TintColor = "_TintColor";
        private const string Desaturate = "_Desaturate";
        public int ControlsChangePriority;
        private float _time;
        private CharacterControlsChange _change;

        protected override void Activate(UnitController unitController)
        {
            // The change is applied before the material check, so a missing material still leaves
            // input inverted.
            _change = unitController.ControlsManager.InvertInput(EffectTime, ControlsChangePriority);
            var stupefyGasEffectSettings = unitController.EffectSettings.StupefyGas;
            var material = unitController.EffectSettings.StupefyGas.Material;
            if (!material)
            {
                Debug.LogError(unitController.name + ".EffectSettings.StupefyGas.Material reference missing!", unitController);
                return;
            }
            material.SetColor(TintColor, stupefyGasEffectSettings.Color);
            material.SetFloat(Desaturate, stupefyGasEffectSettings.Desaturate);
        }

        protected override void Update(UnitController unitController)
        {
            _time += Time.deltaTime;
            // On expiry only the material is reset, because the change was given EffectTime as its
            // own duration.
            if (_time < EffectTime) return;
            StopEffect(unitController);
            OnElapsed(this);
        }

        protected override void Interrupt(UnitController unitController)
        {
            if (_change != null)
            {
                // An interrupt can come before that duration ends, so the change is cancelled
                // explicitly.
                unitController.ControlsManager.CancelChange(_change);
            }
            StopEffect(unitController);
        }

        private void StopEffect(UnitController unitController)
        {
            var material = unitController.EffectSettings.StupefyGas.Material;
            if (!material)
            {
                Debug.LogError(unitController.name + ".EffectSettings.StupefyGas.Material reference missing!", unitController);
                return;
            }
            // A white tint and zero desaturation are the reset values.
            material.SetColor(TintColor, Color.white);
            material.SetFloat(Desaturate, 0f);
        }
    }
}
