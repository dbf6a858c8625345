using System;
using SollaRix.Client.Extensions;
using SollaRix.Services;
using UnityEngine;

namespace SollaRix.Client.CityBuilder.Controllers
{
	/// <summary>
	/// Класс контроллер координат
	/// </summary>
	public class GridController
    {
	    #region Static
        /// <summary>
        /// Created on first access to Instance. Initialize must run before any projection or Bounds
        /// read, because those members use fields that only Initialize sets.
        /// </summary>
        private static GridController _instance;
		#endregion

		#region Private Variables
		private Transform _gridTransform;
		private Renderer _gridRenderer;
        #endregion

        #region Constructors
        public GridController() { }
        #endregion

        #region Properties
        /// <summary>
        /// Свойство получающее экземпляр класса
        /// </summary>
		public static GridController Instance { get { return _instance ?? ( _instance = new GridController() ); } }

		/// <summary>
		/// Границы сетки
		/// </summary>
		public Bounds Bounds { get { return _gridRenderer.bounds; } }
		#endregion

		#region Methods
		/// <summary>
		/// Метод догружающий компоненент <see cref="Renderer"/> у трансформа сетки
		/// </summary>
		/// <param name="gridTransform"></param>
		public void Initialize ( Transform gridTransform )
		{
			// Both are required: the transform gives the plane height for every projection, and
			// its renderer gives Bounds.
			if ( gridTransform == null )
			{
				throw new ArgumentNullException( "gridTransform" );
			}

			_gridTransform = gridTransform;

			var renderer = gridTransform.renderer;

			if ( renderer == null )
			{
				throw new MissingComponentException( typeof( Renderer ).Name );
			}

			_gridRenderer = renderer;
		}
		/// <summary>
		/// Метод спроецировать луч на сетку
		/// </summary>
		/// <param name="ray"> Луч </param>
		///  <returns>Координата точки на пересечения луча с сеткой </returns>
		public Vector3 ProjectToGrid ( Ray ray )
		{
			return ProjectToGrid( ray, _gridTransform );
		}

		/// <summary>
		/// Метод спроецировать луч на сетку
		/// </summary>
		/// <param name="ray"> Луч </param>
		/// <param name="distance"></param>
		///  <returns>Координата точки на пересечения луча с сеткой </returns>
		public Vector3 ProjectToGrid ( Ray ray, out float distance )
		{
			return ProjectToGrid( ray, _gridTransform, out distance );
		}
		/// <summary>
		/// Метод спроецировать <see cref="Transform.forward">направление взгляда трансформа
		/// </summary>
		/// <param name="transform"> Трансформ </param>
		///  <returns>Координата точки на пересечения направления взгляда трансформа с сеткой </returns>
		public Vector3 ProjectToGrid ( Transform transform )
		{
			return ProjectToGrid( transform, _gridTransform );
		}

		/// <summary>
		/// Метод получения растояния от лутча до сетки
		/// </summary>
		/// <param name="ray"></param>
		///  <returns></returns>
		public float GetDistanceToGrid ( Ray ray )
		{
			// This uses the same formula as the private ProjectToGrid. The result is the length
			// along the ray, not the vertical height.
			var angles = Quaternion.LookRotation( ray.direction ).eulerAngles;

			var opposite = ray.origin.y - _gridTransform.position.y;
			var adjacent = opposite / Mathf.Cos( ( 90f - angles.x ) * Mathf.Deg2Rad );

			return adjacent;
		}
		/// <summary>
		/// Метод получения растояния между координат проекций лучей на сетку
		/// </summary>
		/// <param name="point1"> Точка 1 </param>
		/// <param name="point2"> Точка 2  </param>
		/// <param name="camera"> Камера </param>
		///  <returns></returns>
		/// <exception cref="ArgumentNullException"></exception>
		public float GetDistanceBetweenScreenPoints ( Vector2 point1, Vector2 point2, UnityEngine.Camera camera )
		{
			// Both screen points are projected onto the grid plane, so the distance is in world
			// units, not pixels.
			if ( camera == null )
			{
				throw new ArgumentNullException( "camera" );
			}

			var ray1 = camera.ScreenPointToRay( point1 );
			var p1 = ProjectToGrid( ray1 );
			var ray2 = camera.ScreenPointToRay( point2 );
			var p2 = ProjectToGrid( ray2 );

			var distance = Vector3.Distance( p1, p2 );

			return distance;
		}


		/// <summary>
		/// Метод получения координаты центра между проекциями лучей на координату
		/// </summary>
		/// <param name="point1"> Точка 1 </param>
		/// <param name="point2"> Точка 2 </param>
		/// <param name="camera"> Камера </param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"></exception>
		public Vector3 GetCenterPointBetweenScreenPoints ( Vector2 point1, Vector2 point2, UnityEngine.Camera camera )
		{
			if ( camera == null )
			{
				throw new ArgumentNullException( "camera" );
			}

			var ray1 = camera.ScreenPointToRay( point1 );
			var p1 = ProjectToGrid( ray1 );
			var ray2 = camera.ScreenPointToRay( point2 );
			var p2 = ProjectToGrid( ray2 );

			// This is the midpoint of the two projections. Example: (0,0,0) and (4,0,2) give
			// (2,0,1).
			var diff = p2 - p1;
			var center = p1 + ( diff ) / 2;

			return center;
		}

		/// <summary>
		/// Метод получения растояния между проекциями лучей на сетку
		/// </summary>
		/// <param name="points"> Координаты точки </param>
		/// <param name="camera"> Камера </param>
		/// <param name="distance"> Координата растояния </param>
		///  <returns>Координата растояния между проекциями лучей на сетку </returns>
		///  <exception cref="ArgumentNullException"></exception>
		public Vector3 GetCenterPointAndDistanceBetweenScreenPoints ( Vector2[] points, UnityEngine.Camera camera, out float distance )
		{
			if ( camera == null )
			{
				throw new ArgumentNullException( "camera" );
			}

			// Only the first two entries are read. An array with fewer than two entries throws
			// IndexOutOfRangeException.
			var point1 = points[0];
			var ray1 = camera.ScreenPointToRay( point1 );
			var p1 = ProjectToGrid( ray1 );

			var point2 = points[1];
			var ray2 = camera.ScreenPointToRay( point2 );
			var p2 = ProjectToGrid( ray2 );
			// Example: (0,0,0) and (4,0,2) are about 4.47 apart.
			distance = Vector3.Distance( p1, p2 );
			var center = p1 + ( p2 - p1 ) / 2;

			return center;
		}

		/// <summary>
		/// Метод получния растояния между сеткой
		/// </summary>
		/// <param name="point1"> Точка 1 </param>
		/// <param name="point2"> Точка 2 </param>
		/// <param name="camera"> Камера </param>
		///  <returns>Растояния между сеткой</returns>
		/// <exception cref="ArgumentNullException"></exception>
		public float GetDistanceBetweenGridPoints ( Vector2 point1, Vector2 point2, UnityEngine.Camera camera )
		{
			// This is the same computation as GetDistanceBetweenScreenPoints.
			if ( camera == null )
			{
				throw new ArgumentNullException( "camera" );
			}

			var ray1 = camera.ScreenPointToRay( point1 );
			var p1 = ProjectToGrid( ray1 );
			var ray2 = camera.ScreenPointToRay( point2 );
			var p2 = ProjectToGrid( ray2 );

			var distance = Vector3.Distance( p1, p2 );

			return distance;
		}

		/// <summary>
		/// Метод получния растояния между сеткой
		/// </summary>
		/// <param name="point1"> Точка 1 </param>
		/// <param name="point2"> Точка 2 </param>
		/// <param name="camera"> Камера </param>
		/// <param name="centerPoint"> Координата центра </param>
		///  <returns>Растояния между сеткой.</returns>
		/// <exception cref="ArgumentNullException"></exception>
		public float GetDistanceAndCenterPointBetweenGridPoints ( Vector2 point1, Vector2 point2, UnityEngine.Camera camera,
		                                                          out Vector3 centerPoint )
		{
			if ( camera == null )
			{
				throw new ArgumentNullException( "camera" );
			}

			var ray1 = camera.ScreenPointToRay( point1 );
			var p1 = ProjectToGrid( ray1 );
			var ray2 = camera.ScreenPointToRay( point2 );
			var p2 = ProjectToGrid( ray2 );

			var diff = p2 - p1;
			centerPoint = p1 + ( diff ) / 2;

			var distance = Vector3.Distance( p1, p2 );

			return distance;
		}

		/// <summary>
		/// Метод получния растояния между сеткой
		/// </summary>
		/// <param name="points"> Координаты точки </param>
		/// <param name="camera"> Камера </param>
		/// <param name="centerPoint"> Координата центра </param>
		///  <returns>Растояния между сеткой.</returns>
		/// <exception cref="ArgumentNullException"></exception>
		public float GetDistanceAndCenterPointBetweenGridPoints ( Vector2[] points, UnityEngine.Camera camera, out Vector3 centerPoint )
		{
			if ( points == null )
			{
				throw new ArgumentNullException( "points" );
			}

			// Only the first two points are used. The camera is checked in the overload.
			return GetDistanceAndCenterPointBetweenGridPoints( points[0], points[1], camera, out centerPoint );
		}
		#endregion

		#region Statics
		private static Vector3 ProjectToGrid ( Ray cameraRay, Transform gridTransform, out float distanceToGrid )
		{
			// The grid is treated as a horizontal plane at the transform's height; its rotation
			// and the renderer's shape play no part. eulerAngles.x is the pitch below the horizon,
			// and cos(90° - pitch) equals sin(pitch), so distance = height / sin(pitch). Example:
			// an origin 10 above the grid with pitch 30° gives 10 / 0.5 = 20 along the ray.
			var angles = Quaternion.LookRotation( cameraRay.direction ).eulerAngles;
			var opposite = cameraRay.origin.y - gridTransform.position.y;
			// A level ray divides by nearly zero and lands very far away. An upward ray
			// (eulerAngles.x between 270 and 360) gives a negative distance, so GetPoint returns a
			// point behind the origin.
			distanceToGrid = opposite / Mathf.Cos( ( 90f - angles.x ) * Mathf.Deg2Rad );

			return cameraRay.GetPoint( distanceToGrid );
		}

		private static Vector3 ProjectToGrid ( Ray cameraRay, Transform gridTransform )
		{
			// The distance is computed but thrown away.
			float flat;
			return ProjectToGrid( cameraRay, gridTransform, out flat );
		}

		private static Vector3 ProjectToGrid ( Transform transform, Transform gridTransform )
		{
			// The transform's forward is used as the ray, so this gives the grid point the
			// transform looks at.
			return ProjectToGrid( new Ray( transform.position, transform.forward ), gridTransform );
		}
		#endregion
	}
}
