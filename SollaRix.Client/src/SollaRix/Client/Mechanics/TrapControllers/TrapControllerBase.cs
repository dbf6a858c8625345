/*
 * Common base for trap components. Destroyer enter and exit calls arrive through IDestructableTrap
 * and go on to the abstract handlers, except while the trap is switched off: then entering
 * destroyers are only recorded, and their later exits are swallowed. SwitchOffTemporarely appends
 * a blue transparent material to every child renderer the first time and starts a timer on
 * GameLogic that ends the switch-off. Each switch-off bumps a version, so an older timer exits
 * without effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SollaRix.Services;
using SollaRix.Services.Interfaces;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers
{
	public abstract class TrapControllerBase : MonoBehaviour, IDestructableTrap, ITrapDestructor
	{
		/// <summary>
		/// Above 0 while switched off; Timer sets it to -1 to end that state.
		/// </summary>
		private float _currentSwitchOffStateTime = 0;
		private Material _freezeEffectMaterial;
		/// <summary>
		/// Destroyers that entered while switched off. Each one's next exit is removed from here
		/// instead of reaching DestroyerCollisionExit, even after the trap is back on. A destroyer
		/// entering twice while off is listed twice and swallows two exits.
		/// </summary>
		private readonly List<ITrapDestructor> _enteredWhileSwitchedOff = new List<ITrapDestructor>();
		private int _switchOffVersion = 0;

		public bool UseServerSettings = true;
		/// <summary>
		/// Used when SwitchOffTemporarely gets a duration of 0 or less.
		/// </summary>
		private float _temporalSwitchOffDuration = 10;

		public int ClientId;
		public ObstacleSettings Settings;
		public IContainer TrapSettings;

		public abstract void ArmTrap();
		protected abstract void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source);
		protected abstract void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source);


		private Action _updateAction = () => { };

		private Action<Collider> _onCollision = otherCollider => { };

		void IDestructableTrap.DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
		{
			if (_currentSwitchOffStateTime > 0)
			{
				_enteredWhileSwitchedOff.Add(destroyer);
				Debug.Log("collision ENTER while off");
			}
			else
			{
				DestroyerCollisionEnter(destroyer, source);
			}
			
			
		}

		void IDestructableTrap.DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
		{
			if (_enteredWhileSwitchedOff.Remove(destroyer) == false)
				DestroyerCollisionExit(destroyer, source);
			else
			{
				Debug.Log("collision EXIT while off");
			}
		}


		public int CatalogId { get; set; }

		public bool IsOfType(ObstacleSettings.Types type)
		{
			return Settings.IsOfType(type);
		}
		
		public static TComponent SeekComponentWithRaycast<TComponent>(Vector3 origin, Vector3 direction, float distance, bool drawRay = false) 
			where TComponent : Component
		{
			var hits = Physics.RaycastAll(origin, direction, distance);

			if (drawRay)
				Debug.DrawRay(origin, direction, Color.red);

			if (hits != null)
			{
				for (var i = 0; i < hits.Length; i++)
				{
					var hit = hits[i];

					// Returns the component from the first hit that has one; RaycastAll does not
					// order hits by distance, so this need not be the nearest.
					var component = hit.transform.GetComponent<TComponent>();
					if (component != null)
					{
						return component;
					}
				}
			}

			return null;
		}

		public enum SwitchOffType
		{
			Freezing,
		}

		public virtual void SwitchOffTemporarely(SwitchOffType type, float duration = 0)
		{
			Debug.Log("Switching");
			var renders = this.GetComponentsInChildren<Renderer>(true);

			if (_freezeEffectMaterial == null)
			{
				Debug.Log("making material");
				_freezeEffectMaterial = new Material(Shader.Find("Transparent/Diffuse"));
				_freezeEffectMaterial.color = Color.blue;

				foreach (var renderer in renders)
				{
					Debug.Log("for renderer material" + renderer.name);
					Material[] newMaterials;

					if (renderer.sharedMaterials == null || renderer.sharedMaterials.Length == 0)
					{
						Debug.Log("mew array");
						newMaterials = new Material[1];
						newMaterials[0] = _freezeEffectMaterial;
					}
					else
					{
						Debug.Log("modifi array: " + renderer.sharedMaterials.Length);
						newMaterials = new Material[renderer.sharedMaterials.Length + 1];
						renderer.sharedMaterials.CopyTo(newMaterials, 0);
						newMaterials[renderer.sharedMaterials.Length] = _freezeEffectMaterial;
					}

					renderer.sharedMaterials = newMaterials;
				}
			}

			Debug.Log("set effect material");

			// For example, duration 3 gives a 3 s switch-off, while duration 0 falls back to
			// _temporalSwitchOffDuration, which starts at 10.
			_currentSwitchOffStateTime = duration > 0 ? duration : _temporalSwitchOffDuration;
			_switchOffVersion++;

			// The coroutine runs on GameLogic.Instance, so deactivating this trap's object does
			// not stop it.
			if (_currentSwitchOffStateTime > 0)
				GameLogic.Instance.StartCoroutine(Timer(_currentSwitchOffStateTime));
		}

		private IEnumerator Timer(float duration)
		{
			var version = _switchOffVersion;
			yield return new WaitForSeconds(duration);
			// A newer switch-off changed the version, so this older timer leaves the state alone.
			if (version != _switchOffVersion)
				yield break;
			_currentSwitchOffStateTime = -1;
			_freezeEffectMaterial.color = new Color(0, 0, 0, 0);
			Debug.Log("Timer finished");
		}

		#region Implementation of IDestructableTrap

		public Action UpdateAction
		{
			get { return _updateAction; }
			set { _updateAction = value; }
		}

		public Action<Collider> OnCollision
		{
			get { return _onCollision; }
			set { _onCollision = value; }
		}

		public Transform Transform { get { return this.transform; } }

		public IUnitTrapDestructor UnitTrapDestructor
		{
			get { return null; }
		}

		#endregion
	}
}
