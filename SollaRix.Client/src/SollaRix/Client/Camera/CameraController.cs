/*
 * Drives the main camera by switching between a third-person follower and a city-builder view.
 * Awake registers the single instance in static fields, tags the object MainCamera, detaches it
 * from any parent, and gives its transform and camera to both mode objects. Update and FixedUpdate
 * only invoke the current _update and _fixedUpdate delegates, which the Request, Restore and
 * Center methods swap. Third person runs in FixedUpdate and city builder in Update.
 * ShiftCameraToTile pans the city-builder camera across the grid, either at once or smoothly
 * through a coroutine.
 */
using System;
using System.Collections;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.Extensions;
using SollaRix.Services;
using UnityEngine;

namespace SollaRix.Client.Camera
{
	[RequireComponent(typeof(UnityEngine.Camera))]
	[AddComponentMenu("SollaRix/CameraController")]
	public sealed class CameraController : MonoBehaviour
	{
		private static CameraController _instance;

		public static CameraController Instance
		{ get { return _instance; } }

		public static UnityEngine.Camera Camera;
		public static Transform CamTransform;

		public CityBuilder CityBuilder;
		public ThirdPerson ThirdPerson;

		void Awake()
		{
			// A second controller throws, which keeps the static Instance, Camera and CamTransform
			// tied to one object.
			if (_instance != null)
				throw new Exception();

			_instance = this;

			gameObject.tag = "MainCamera";

			Camera = camera;

			CamTransform = transform;
			// Detached so the camera moves in world space, unaffected by a former parent.
			CamTransform.parent = null;

			this.ThirdPerson.CamTransform = CamTransform;
			this.CityBuilder.CameraTransform = CamTransform;
			this.CityBuilder.Camera = Camera;
		}

		void Update()
		{
			this._update.SafeInvoke(); 
		}

		void FixedUpdate()
		{
			this._fixedUpdate.SafeInvoke();
		}

		/// <summary>
		/// Both start as no-ops, so Update and FixedUpdate have something to invoke before any mode
		/// is requested.
		/// </summary>
		private System.Action _update = () => { };
		private System.Action _fixedUpdate = () => { };
		private void OnDestroy()
		{
			this._update = () => { };
		}

		public void RequestThirdPersonCamera(Transform target)
		{
			this.ThirdPerson.Target = target;
			this.ThirdPerson.Start();

			// Third-person follow runs in the physics step, so the per-frame delegate is cleared.
			_update = null;
			_fixedUpdate = this.ThirdPerson.Update;
		}

		public void RequestCityBuilderCamera()
		{
			this.CityBuilder.Start();
			// The camera cell is refreshed after the city-builder view has started.
			CityBuilderController.Instance.UpdateCameraCell();

			this._update = this.CityBuilder.Update;
			_fixedUpdate = null;
		}

		public void CamFree()
		{
			// Stops only the per-frame update; any _fixedUpdate stays in place.
			this._update = () => { };
		}

		public void SaveCameraOverGrid()
		{
			this.CityBuilder.SaveCameraOverGrid();
		}

		public void RestoreCameraOverGrid()
		{
			this.CityBuilder.RestoreCameraOverGrid();

			this._update = this.CityBuilder.Update;
			_fixedUpdate = null;
		}

		public void ShiftCameraToTile(TileComponent tile, bool immediatelly = false)
		{
			if (tile == null)
			{
				Debug.Log("Tile is NULL");
				return;
			}

			// Stopping by name ends any earlier pan started through the same string name, so two
			// pans never run at once.
			StopCoroutine("CameraShifting");
			var destPos = GameMath.RealPosition(tile.Position); 
			var beginPos = GridController.Instance.ProjectToGrid(this.CityBuilder.CameraTransform);
      
			// The offset runs from the camera's projection on the grid to the tile's world
			// position. A projection at (10,0,10) and a tile at (14,0,6) give (4,0,-4), which is
			// added to the camera's position while its height stays put.
			var delta = destPos - beginPos;
			if (immediatelly)
			{
			    var camTr = this.CityBuilder.CameraTransform;
			    camTr.position = CutY(camTr.position + delta, camTr.position.y);
			}
			else
			{
			    StartCoroutine("CameraShifting", delta);
			}
		}

		IEnumerator CameraShifting(Vector3 delta)
		{
			var cTransf = this.CityBuilder.CameraTransform;
			var targetPos = cTransf.position + delta;
			var breaked = false;
			while (Vector3.SqrMagnitude(cTransf.position - targetPos) > 0.1f)
			{
				var lastmagnitude = Vector3.SqrMagnitude(cTransf.position - targetPos);
				// Each frame covers a fraction deltaTime × 2.5 of the remaining distance, about 4%
				// at 60 frames per second. The limits controller may then pull the camera back.
				cTransf.position = CutY(Vector3.Lerp(cTransf.position, targetPos, Time.deltaTime * 2.5f),cTransf.position.y);
				CameraLimitsController.Instance.LimitCameraPosition(Vector3.zero);
				yield return new WaitForEndOfFrame();
				// If the camera ends a step farther from the target than before it, the pan stops
				// where it is without snapping to the target.
				if (lastmagnitude < Vector3.SqrMagnitude(cTransf.position - targetPos))
				{
					breaked = true;
					break;
				}
			}
			// A pan that converged to within √0.1 ≈ 0.32 units snaps exactly onto the target.
			if(!breaked)
				cTransf.position = targetPos;
		}

		/// <summary>
		/// Replaces the height with offsetY, which defaults to 0.
		/// </summary>
		private Vector3 CutY(Vector3 input, float offsetY = 0)
		{
			return new Vector3(input.x, offsetY, input.z);
		}

		public void CenterCameraOverGrid(IntVector2 gridSize)
		{
			// Restores the saved view before centring on a grid of the given size, then hands
			// control back to the city builder's Update.
			this.CityBuilder.RestoreCameraOverGrid();
			this.CityBuilder.CenterOverGrid(gridSize);
			CityBuilderController.Instance.UpdateCameraCell();

			this._update = this.CityBuilder.Update;
			_fixedUpdate = null;
		}
	}
}
