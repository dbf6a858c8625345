/*
 * Rage ultimate that uses the unit itself as trap destructor, hooking its UpdateAction and
 * OnCollision for a timed window instead of creating a separate collider object. Start records the
 * unit's current speed, flips the speed regulator's health update and tints the unit with an extra
 * magenta material. Update counts the window down; when it ends, Update restores the speed, flips
 * the health update back, clears the tint and starts the cooldown. _unitController doubles as the
 * active flag: it is non-null only between Start and the end of the window.
 */
using SollaRix.Client.GameMap;
using SollaRix.Client.Mechanics.TrapControllers;
using UnityEngine;

namespace SollaRix.Client.Character.Ultimates
{
    /// <summary>
    /// Rage ability: it is blocked while cooling down or while already active. For
    /// MaxUltimateDuration seconds, each collision raises the target speed.
    /// </summary>
    [System.Serializable]
    public sealed class RageUltimate : UltimatesBase
    {
        #region Attributes
        public float CoolDownTime = 5;
        public float MaxUltimateDuration = 20;
        public float HealthIncreaceValue = 5;
        public float SpeedIncreaceValue = 10;
        public float SpeedMaxValue = 30;

        private float _timeTillFinish;
        private ITrapDestructor _actor;
        private UnitController _unitController;
        private Material _effectMaterial;
        private float _speedOnStart;
        #endregion

        public RageUltimate()
            : base()
        {
            SetDefaultCooldownValue(CoolDownTime);
        }

        public override bool Start(UnitController controller)
        {
            // A non-null _unitController means a rage window is still running, so a second start
            // is refused.
            if (IsCoolingDown || _unitController != null)
            {
                return false;
            }


            Enabled = true;
            _timeTillFinish = MaxUltimateDuration;
            _actor = controller;
            _actor.UpdateAction = Update;
            _actor.OnCollision = OnCollision;
            _unitController = controller;
            _speedOnStart = controller.CurrSpeed;
            // Paired with the call in Update's expiry branch; the two toggles must stay matched or
            // the regulator is left inverted.
            _unitController.SpeedRegulator.InvertHealthUpdate();

            // The extra material is appended to the renderer once and kept. Later rages only
            // recolor it, so the material array does not grow with each activation.
            if(_effectMaterial ==null)
            {
                _effectMaterial = new Material(Shader.Find("Transparent/Diffuse"));
                _effectMaterial.color = Color.magenta;



                var materials = new Material[_unitController.Renderer.sharedMaterials.Length + 1];
                _unitController.Renderer.sharedMaterials.CopyTo(materials, 0);
                materials[_unitController.Renderer.sharedMaterials.Length] = _effectMaterial;
                _unitController.Renderer.sharedMaterials = materials;
            }
            else
            {
                _effectMaterial.color = Color.magenta;
            }



            return true;
        }

        protected override void Update()
        {
            if (_timeTillFinish > 0)
            {
                _timeTillFinish -= Time.deltaTime;
            }
            else
            {
                // Target speed returns to the speed captured at Start, dropping every boost gained
                // from collisions.
                _unitController.SpeedRegulator.TargetSpeed = _speedOnStart;
                _actor.OnCollision = (collider) => { };
                _actor.UpdateAction = () => { };
                _unitController.SpeedRegulator.InvertHealthUpdate();
                _unitController = null;
                // A fully transparent color hides the appended material without removing it from
                // the renderer.
                _effectMaterial.color = new Color(0, 0, 0, 0);
                Debug.Log("Rage ultimate STOP");
                SetCoolingDown(CoolDownTime);
                OnControllerDone();
            }
        }

        private void OnCollision(Collider otherCollider)
        {
            // Adds SpeedIncreaceValue percent of the controller's TargetSpeed: with 10 and a
            // TargetSpeed of 20, each collision adds 2.
            _unitController.SpeedRegulator.TargetSpeed += SpeedIncreaceValue * _unitController.TargetSpeed / 100;
        }

        #region Overrides
        public override void OnControllerDone()
        {
        }
        #endregion


    }
}
