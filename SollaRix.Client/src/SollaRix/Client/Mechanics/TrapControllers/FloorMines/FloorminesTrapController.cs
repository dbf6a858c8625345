/*
 * Floor mine trap that explodes once. The first destroyer contact while the object is active and
 * no explosion is playing damages a unit destroyer, starts the explosion effect, hides the mine
 * and reports it to the RaidController. Awake sets up the explosion effect and OnDestroy destroys
 * its object.
 */
using System;
using Assets.Scripts.Client;
using Assets.Scripts.Client.Mechanics.DefenceRating;
using Assets.Scripts.Client.Mechanics.TrapControllers;
using UnityEngine;

using SollaRix.Services.Containers.Traps;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.UI;

namespace SollaRix.Client.Mechanics.TrapControllers.FloorMines
{
  public sealed class FloorminesTrapController : TrapControllerBase
  {
    public FloorminesTrapContainer TrapSettingsTunable;
    public FloorminesTrapEffectSettings ExplodeEffectSettings;

    private FloorminesTrapContainer _settings;
    private float _ratingDamage;

    private void Awake()
    {
      // A missing effect is a setup error and throws before Initialize is reached.
      if (ExplodeEffectSettings == null) {
        throw new Exception("CoalsTrapController: ExplodeEffectSettings missing");  
      }

      ExplodeEffectSettings.Initialize(this);
    }

    /// <summary>
    /// The explosion object is not a child of the mine, so it has to be destroyed explicitly.
    /// </summary>
    private void OnDestroy()
    {
      ExplodeEffectSettings.Destroy();
    }

    public override void ArmTrap()
    {
        if (UseServerSettings)
        {
            this._settings = TrapSettings as FloorminesTrapContainer;
            if (this._settings == null)
            {
                Debug.LogWarning(string.Format("FloorminesTrapController: Cant extract settings container with object of type: {0}", TrapSettings != null ? TrapSettings.GetType().ToString() : "null"));
                this._settings = this.TrapSettingsTunable;
            }
        }
        else
        {
            ("Not using server settings on trap: " + this).LogColored(Color.red);
            this._settings = this.TrapSettingsTunable;
        }
        this._ratingDamage = this._settings.DefenceRatingFactor * DefenceRatingManager.CastleDerfenceRating;
    }

    protected override void DestroyerCollisionEnter(ITrapDestructor destructor, Collider source)
    {
      if (this.gameObject.activeSelf) {
        // Blocks a second explosion while the previous effect is still playing.
        if (!ExplodeEffectSettings.IsEnabled)
        {
            MusicManager.PlayTrapMinesExplosionSound();
            // Null and non-unit destroyers still detonate the mine but take no damage.
            if (destructor != null)
            {
                var unitController = destructor as UnitController;
                if (unitController != null)
                {
                    unitController.SpeedRegulator.UpdateHealth(- (this._settings.Damage + this._ratingDamage), this); 
                }
            }
            ExplodeEffectSettings.Enable( this );
            // The mine hides at once; the explosion keeps playing because its coroutine runs on
            // the separate effect object.
            this.gameObject.SetActive(false);
            RaidController.Instance.OnTrapDestroyed( this );
        }
      }
    }

    protected override void DestroyerCollisionExit(ITrapDestructor destructor, Collider source)
    {      
    }
  }
}
