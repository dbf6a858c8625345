/*
 * Tracks the selected object on the city map, picks it from screen points by raycasting, and drags
 * it across the grid in whole-cell steps. SeekSelectedContainer and CanStartDrag store the grid
 * cell under the pointer, and StartDrag turns it into an offset from the object's own cell.
 * UpdateDrag snaps the object by whole tiles and reports each move to EditController. StopDrag
 * puts the object down and asks EditController to apply changes. Calls must go StartDrag, then any
 * number of UpdateDrag, then StopDrag, and StartDrag needs a non-null SelectedComponent.
 */
using System;
using SollaRix.Client.Camera;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.Mechanics.ChampionGraves;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services;
using SollaRix.Services.Enums;
using UnityEngine;

namespace SollaRix.Client.CityBuilder.Controllers
{
	/// <summary>
	/// Класс контроллер для драг обьектов
	/// </summary>
	public sealed class ObjectsDragController
	{
		#region Static
		private static ObjectsDragController _instance;
		#endregion

		#region Events
		public event Action<ObjectsDragController, TileComponent> DragStarted;
		public event Action<ObjectsDragController, TileComponent> SelectedContainerChanged;
		public event Action<ObjectsDragController, TileComponent> DragStopped;
		#endregion

		#region Private Variables
		/// <summary>
		/// Non-null only between StartDrag and StopDrag; IsDragging reads it.
		/// </summary>
		private TileComponent _draggedComponent;
		private Transform _draggedContainerTransform;
		/// <summary>
		/// Pointer position on the grid from the previous UpdateDrag. StartDrag seeds it with the
		/// object's transform position.
		/// </summary>
		private Vector3 _lastDragPosition;
		/// <summary>
		/// Makes DragStarted fire once per drag, on the first accepted cell shift and not on
		/// StartDrag.
		/// </summary>
		private bool _objectPickedUp;
		private TileComponent _selectedComponent;
		/// <summary>
		/// Cell difference between where the pointer grabbed the object and the object's own cell.
		/// UpdateDrag uses it so the object doesn't jump to put its corner under the pointer.
		/// </summary>
		private IntVector2 _dragOffset;
		private IntVector2 _lastSeekPosition;
		#endregion

		#region Callback
		/// <summary>
		/// SeekSelectedContainer asks this before selecting a hit object, and false keeps the
		/// current selection. Clear sets it to null, which the check treats as approval.
		/// </summary>
		public Predicate<TileComponent> ApproveSelectionChange = c => true;
		#endregion

		#region Constructors
		public ObjectsDragController()
		{ }
		#endregion

		#region Properties
		/// <summary>
		/// Свойство получения экземпляра класса
		/// </summary>
		public static ObjectsDragController Instance
		{
			get { return _instance ?? ( _instance = new ObjectsDragController() ); }
		}

		/// <summary>
		/// Свойство получения выбранного обьекта для драг
		/// </summary>
		public TileComponent SelectedComponent
		{
			get { return _selectedComponent; }

			// Calls OnDeselect on the old tile and OnSelect on the new one when they have a
			// TileStateController. The event is raised even when the value doesn't change.
			set
			{
				if ( _selectedComponent != null )
				{
					var controller = _selectedComponent.GetComponent<TileStateController>();
					if ( controller != null )
					{
						controller.OnDeselect();
					}
				}

				_selectedComponent = value;
				if ( _selectedComponent != null )
				{
					var controller = _selectedComponent.GetComponent<TileStateController>();
					if ( controller != null )
					{
						controller.OnSelect();
					}
				}

				SelectedContainerChanged.SafeInvoke( this, value );
			}
		}

		/// <summary>
		/// Свойство проверки того драгается ли обьект
		/// </summary>
		public bool IsDragging { get { return _draggedComponent != null; } }
		#endregion

		#region Methods
		/// <summary>
		/// Метод проверки того можно ли запустить перемещение обьекта на карте
		/// </summary>
		/// <param name="screenPosition"> Координата на карте </param>
		/// <returns>Можно ли перемещать</returns>
		public bool CanStartDrag ( Vector2 screenPosition )
		{
			// Returns before _lastSeekPosition is updated, so with nothing selected the stored
			// cell stays stale.
			if ( SelectedComponent == null )
			{
				return false;
			}

			var cameraRay = CameraController.Camera.ScreenPointToRay( screenPosition );
			var hits = Physics.RaycastAll( cameraRay );

			// Stored before the hit test so StartDrag can use the exact press cell even if this
			// returns false.
			_lastSeekPosition = GameMath.MapPosition( GridController.Instance.ProjectToGrid( cameraRay ) );

			if ( hits == null )
			{
				return false;
			}

			for ( var i = 0; i < hits.Length; i++ )
			{
				var hit = hits[i];
				if ( hit.collider == null )
				{
					continue;
				}

				// True only when the ray hits a collider whose TileCollidersController points back
				// to the selected component.
				var tileColliderController = hit.collider.GetComponent<TileCollidersController>();
				if ( tileColliderController != null )
				{
					var tileComponent = tileColliderController.TileComponent;

					if ( tileComponent == SelectedComponent )
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Метод определения выбранного обьекта карте
		/// </summary>
		/// <param name="screenPosition"> Координата на карте </param>
		/// <returns>Выбранный обьект</returns>
		public TileComponent SeekSelectedContainer ( Vector2 screenPosition )
		{
			var cameraRay = CameraController.Camera.ScreenPointToRay( screenPosition );
			var hits = Physics.RaycastAll( cameraRay );

			_lastSeekPosition = GameMath.MapPosition( GridController.Instance.ProjectToGrid( cameraRay ) );

			// An empty-space tap clears the selection, except for a new object that still has
			// conflicts, which stays selected so it can be placed.
			if ( hits == null || ( hits.Length == 0 ) )
			{
				var editController = EditController.Instance;

				if ( SelectedComponent == null || !editController.HaveConflicts( SelectedComponent ) ||
					!editController.IsNew( SelectedComponent ) )
				{
					SelectedComponent = null;
				}

				return SelectedComponent;
			}

			TileComponent tileContainer = null;
			TileComponent trapContainer = null;
			TileComponent buildingContainer = null;

			for ( int i = 0, count = hits.Length; i < count; i++ )
			{
				var hit = hits[i];
				if ( hit.collider == null )
				{
					continue;
				}

				var go = hit.collider.gameObject;
				var colliderController = go.GetComponent<TileCollidersController>();

				// Colliders without TileCollidersController are ignored, except a resource sack
				// with free storage for its resource type. That sack is returned at once without
				// changing SelectedComponent or consulting ApproveSelectionChange.
				if ( colliderController == null )
				{
					var tileComponent = go.GetComponent<TileComponent>();

					if ( tileComponent != null )
					{
						if ( tileComponent.TileType == TileType.ResourceSack )
						{
							var sack = tileComponent.GetComponent<ResourceSackComponent>();
							var capacity = BuildingProcessScenario.Instance.GetFreeCapacity( (ResourceTypes)sack.ResourceType );

							if ( capacity > 0 )
							{
								return tileComponent;
							}
						}
					}

					continue;
				}

				if ( colliderController.TileComponent != null )
				{
					// A champion grave with its component is also returned immediately, bypassing
					// the selection and the approval callback.
					if ( colliderController.TileComponent.TileType == TileType.ChampionGrave )
					{
						var grave = colliderController.TileComponent.GetComponent<ChampionGraveComponent>();
						if ( grave != null )
						{
							return colliderController.TileComponent;
						}
					}
				}

				// Tapping the already selected object deselects it and returns null, unless it is
				// new and conflicting or it is a trap.
				if ( SelectedComponent == colliderController.TileComponent )
				{
					var ec = EditController.Instance;
					//selected and conflicted
					var conflicted = ec.IsNew( SelectedComponent ) && ec.HaveConflicts( SelectedComponent );

					if ( !conflicted && SelectedComponent.TileType != TileType.Trap )
					{
						SelectedComponent = null;

						return SelectedComponent;
					}
				}

				// Other tile types are skipped. If several hits share a type, the last one in the
				// hit array wins.
				switch ( colliderController.TileComponent.TileType )
				{
					case TileType.Tile:
						tileContainer = colliderController.TileComponent;
						break;

					case TileType.Trap:
						trapContainer = colliderController.TileComponent;
						break;

					case TileType.Building:
						buildingContainer = colliderController.TileComponent;
						break;
				}
			}

			TileComponent result;
			// When a trap is selected and the tile at the same cell is hit, the tile is chosen.
			// Otherwise the priority is trap, then building, then tile.
			if ( SelectedComponent != null && SelectedComponent.TileType == TileType.Trap && tileContainer != null &&
			     tileContainer.Position == SelectedComponent.Position )
			{
				result = tileContainer;
			}
			else
			{
				result = trapContainer ?? buildingContainer ?? tileContainer;
			}

			if ( ApproveSelectionChange != null && !ApproveSelectionChange( result ) )
			{
				return SelectedComponent;
			}

			SelectedComponent = result;

			return result;
		}

		/// <summary>
		/// Метод начала драга обьекта
		/// </summary>
		public void StartDrag ()
		{
			// Example: an object at cell (5,5) grabbed at seek cell (7,6) gives _dragOffset (2,1).
			_draggedComponent = SelectedComponent;
			_draggedContainerTransform = SelectedComponent.transform;
			_lastDragPosition = _draggedContainerTransform.position;
			_dragOffset = -_draggedComponent.Position + _lastSeekPosition;

			_objectPickedUp = false;

			var controller = EditController.Instance;

			// The start position is saved only when the object has no conflicts at this moment.
			if ( !controller.HaveConflicts( _draggedComponent ) )
			{
				controller.SaveDragStartPosition( _draggedComponent );
			}
		}

		/// <summary>
		/// Метод обновления драга обьекта
		/// </summary>
		/// <param name="screenPosition"> Координаты на карте </param>
		public void UpdateDrag ( Vector2 screenPosition )
		{
			var gridController = GridController.Instance;
			var cameraRay = CameraController.Camera.ScreenPointToRay( screenPosition );
			// Only x and z follow the pointer; the height stays that of the previous drag
			// position.
			var gridPosition = gridController.ProjectToGrid( cameraRay );
			var oldDragPosition = _lastDragPosition;
			var difference = gridPosition - oldDragPosition;

			var newDragPosition = new Vector3
				{ x = oldDragPosition.x + difference.x, y = oldDragPosition.y, z = oldDragPosition.z + difference.z };

			var newObjectPosition = GameMath.RealPosition( _draggedComponent.Position );
			// How far the grab point, at the object's position plus the offset, lies from the
			// pointer. A component beyond half a tile means the object must move that way.
			var offset = ( newObjectPosition + GameMath.RealPosition( _dragOffset ) - newDragPosition );
			var size = GameConst.SizeTile;

			var positionShifted = false;
			var oldBottomLeftPosition = SelectedComponent.Position;
			var newBottomLeftPosition = oldBottomLeftPosition;
			// Example with a tile width of 2: offset.x = -3.4 exceeds 1, shifts = round(1.7) = 2,
			// and X grows by 2 cells toward the pointer. The guard keeps at least one cell.
			if ( Mathf.Abs( offset.x ) > size.X / 2f )
			{
				// нужен своп
				var shifts = Mathf.RoundToInt( Mathf.Abs( offset.x ) / size.X );
				if ( shifts <= 0 )
				{
					shifts = 1;
				}

				newBottomLeftPosition.X -= GameMath.Sign( offset.x ) * shifts;
				newObjectPosition.x -= size.X * Mathf.Sign( offset.x ) * shifts;
				positionShifted = true;
			}

			if ( Mathf.Abs( offset.z ) > size.Z / 2f )
			{
				// нужен своп
				var shifts = Mathf.RoundToInt( Mathf.Abs( offset.z ) / size.Z );
				if ( shifts <= 0 )
				{
					shifts = 1;
				}

				newBottomLeftPosition.Z -= GameMath.Sign( offset.z ) * shifts;
				newObjectPosition.z -= size.Z * Mathf.Sign( offset.z ) * shifts;
				positionShifted = true;
			}

			if (positionShifted)
			{
				// The shift is accepted only if the new corner cell and every layout marker cell
				// for the current rotation lie inside the map. Otherwise neither the transform nor
				// the model moves.
				var mapContainer = PlayerMapLoader.Instance.MapContainer;
				if ( mapContainer.ContainsCell( newBottomLeftPosition ) )
				{
					if ( _draggedComponent.Layout != null )
					{
						var newPositions = _draggedComponent.Layout.GetMarkerPositions( newBottomLeftPosition,
						                                                                _draggedComponent.Rotation );
						for ( int i = 0, count = newPositions.Length; i < count; i++ )
						{
							var pos = newPositions[i];
							if ( mapContainer.ContainsCell( pos ) )
							{
								continue;
							}

							positionShifted = false;
						}
					}

					if ( positionShifted )
					{
						_draggedContainerTransform.position = newObjectPosition;

						if ( !_objectPickedUp )
						{
							DragStarted.SafeInvoke( this, _draggedComponent );

							_objectPickedUp = true;
						}

						var controller = EditController.Instance;
						// EditController is activated on the first real move, not on StartDrag.
						if ( !controller.Active )
						{
							controller.Activate( PlayerMapLoader.Instance.MapContainer );
						}

						// Uses SelectedComponent rather than the dragged component, so the
						// selection must not change during a drag.
						controller.Move( SelectedComponent, oldBottomLeftPosition, newBottomLeftPosition );

						PickUp( SelectedComponent );
					}
				}
			}
			// Updated even when no shift happened, so the next call measures from the latest
			// pointer position.
			_lastDragPosition = newDragPosition;
		}

		/// <summary>
		/// Метод окончания драга обьекта
		/// </summary>
		public void StopDrag ()
		{
			var editController = EditController.Instance;

			// A conflicting object is left raised. TryApplyChanges still runs either way.
			if ( !editController.HaveConflicts( SelectedComponent ) )
			{
				PutDown( SelectedComponent );
			}

			editController.TryApplyChanges();

			// Raised before the drag fields are reset, so handlers receive the dragged component.
			// _dragOffset and _lastSeekPosition keep their values.
			DragStopped.SafeInvoke( this, _draggedComponent );

			_draggedComponent = null;
			_draggedContainerTransform = null;

			_lastDragPosition = Vector3.zero;

			_objectPickedUp = false;
		}
		
		/// <summary>
		/// Очистка
		/// </summary>
		public void Clear()
		{
			// Drops every subscriber and the approval callback. The selection is cleared through
			// the field, so no OnDeselect runs and no event fires.
			DragStarted = null;
			DragStopped = null;
			SelectedContainerChanged = null;
			ApproveSelectionChange = null;

			_draggedComponent = null;
			_selectedComponent = null;
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// Метод поднятия обьекта
		/// </summary>
		/// <param name="component"> Компонент тайла </param>
		public static void PickUp ( TileComponent component )
		{
			if ( component == null )
			{
				return;
			}

			// Puts the visible content 24 units from the cell's world position back along the
			// camera's view, toward the camera, so the object looks lifted. The container
			// transform is not moved here.
			var position = GameMath.RealPosition( component.Position );
			var direction = -CameraController.CamTransform.forward;

			var ray = new Ray( position, direction );

			component.View.ContentGameObject.transform.position = ray.GetPoint( 24 );
		}

		/// <summary>
		/// Метод опускания
		/// </summary>
		/// <param name="component"></param>
		public static void PutDown ( TileComponent component )
		{
			if ( component == null )
			{
				return;
			}

			// Undoes PickUp by snapping the container to its cell and returning the content to
			// zero local offset.
			component.transform.position = GameMath.RealPosition( component.Position );
			component.View.ContentGameObject.transform.localPosition = Vector3.zero;
		}
		#endregion
	}
}
