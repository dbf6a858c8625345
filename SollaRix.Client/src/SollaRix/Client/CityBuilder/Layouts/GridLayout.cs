/*
 * Describes a building footprint as a serialized list of marker cells and answers placement
 * queries about it. Awake must run first: it derives the bounds, size, offset and square and
 * symmetric flags that the properties and GetOffset read, as those fields are not serialized.
 * Endpoint and position queries start from the unrotated layout, rotate each cell about the
 * origin, then add GetOffset and the placed position. GetEndpoints caches its unrotated result.
 * GridTransform pairs a position with a rotation byte.
 */
using System;
using System.Collections.Generic;
using SollaRix.Services;
using UnityEngine;

namespace SollaRix.Client.CityBuilder.Layouts {
	[Serializable]
	public sealed class GridLayout {

	#region Fields

		public String Name;
		public List<TileGridLayoutMarker> Markers = new List<TileGridLayoutMarker>();
		public Boolean Attached;

		[NonSerialized]
		private TileEndpoint[] _endpoints;
		[NonSerialized]
		private Boolean _isSquare;
		[NonSerialized]
		private Boolean _isSymmetric;
		[NonSerialized]
		private IntVector2 _size;
		[NonSerialized]
		private IntVector2 _offset;
		[NonSerialized]
		private IntVector2 _min;
		[NonSerialized]
		private IntVector2 _max;

	#endregion // Fields

		public void Awake() {
			_min = IntVector2.MaxValue;
			_max = IntVector2.MinValue;
			IntVector2 shift = IntVector2.Zero;

			for( Int32 i = 0, l = Markers.Count; i < l; ++i ) {
				TileGridLayoutMarker marker = Markers[i];
				_min.X = Math.Min( _min.X, marker.X );
				_min.Z = Math.Min( _min.Z, marker.Z );
				_max.X = Math.Max( _max.X, marker.X );
				_max.Z = Math.Max( _max.Z, marker.Z );
			}


			// One is added on an axis whose range touches or crosses zero, so markers spanning
			// -1..1 give size 2 + 1 = 3.
			if( _min.X == 0 || _max.X == 0 || Math.Sign( _min.X ) != Math.Sign( _max.X ) ) {
				++shift.X;
			}
			if( _min.Z == 0 || _max.Z == 0 || Math.Sign( _min.Z ) != Math.Sign( _max.Z ) ) {
				++shift.Z;
			}

			_size = _max - _min + shift;
			// Compares how far each end reaches from the origin: min -1 and max 2 give 2 - 1 = 1.
			// It is zero only when the markers reach equally both ways, which is what IsSymmetric
			// tests.
			_offset = _max.Abs() - _min.Abs();
			// Equal sides count as square, and so does any layout with a side of 1, so a straight
			// strip qualifies.
			_isSquare = _size.X == _size.Z || _size.X == 1|| _size.Z == 1;
			_isSymmetric = _offset == IntVector2.Zero;
		}

		#region Properties

		public Boolean IsSquare {
			get {
				return _isSquare;
			}
		}
		public Boolean IsSymmetric {
			get {
				return _isSymmetric;
			}
		}
		public IntVector2 Size {
			get {
				return _size;
			}
		}
		public IntVector2 Offset {
			get {
				return _offset;
			}
		}
		public IntVector2 Min {
			get {
				return _min;
			}
		}
		public IntVector2 Max {
			get {
				return _max;
			}
		}

		#endregion // Properties

		#region Public API

		public TileEndpoint[] GetEndpoints() {
			Int32 i, l;

			// The result is built once and kept, so edits to Markers after the first call do not
			// change it.
			if( _endpoints == null ) {
				// A lone marker keeps all of its own directions with a zero offset and gets no
				// neighbour test.
				if( Markers.Count == 1 ) {
					TileGridLayoutMarker marker = Markers[0];
					IntVector2[] defaultDirections = marker.GetDirections();
					_endpoints = new TileEndpoint[defaultDirections.Length];
					for( i = 0, l = defaultDirections.Length; i < l; ++i ) {
						_endpoints[i] = new TileEndpoint() {
							Offset = IntVector2.Zero,
							Direction = defaultDirections[i]
						};
					}
				} else {
					List<TileEndpoint> endpoints = new List<TileEndpoint>();
					List<TileGridLayoutMarker> markers = Markers;
					for( Int32 j = 0, k = markers.Count; j < k; ++j ) {
						TileGridLayoutMarker marker = markers[j];
						IntVector2[] directions = marker.GetDirections();
						for( i = 0, l = directions.Length; i < l; ++i ) {
							IntVector2 direction = directions[i];
							IntVector2 position = marker.Position + direction;
							Boolean isEndpoint = true;
							// A direction is dropped when another marker sits on the cell it
							// points to. Only directions leading out of the footprint remain, each
							// offset by its marker's position.
							for( Int32 m = 0, n = markers.Count; m < n; ++m ) {
								if( j == m ) {
									continue;
								}
								if( markers[m].Position == position ) {
									isEndpoint = false;
								}
							}
							if( isEndpoint ) {
								endpoints.Add( new TileEndpoint() {
									Offset = marker.Position,
									Direction = direction
								} );
							}
						}
					}

					_endpoints = endpoints.ToArray();
				}
			}

			return _endpoints;
		}

		public TileEndpoint[] GetEndpoints( Byte rotation ) {
			return GetEndpoints( IntVector2.Zero, rotation );
		}

		public TileEndpoint[] GetEndpoints( IntVector2 position, Byte rotation ) {
			TileEndpoint[] endpoints = GetEndpoints();
			TileEndpoint[] result = new TileEndpoint[endpoints.Length];
			IntVector2 offset = GetOffset( rotation );

			for( Int32 i = 0, l = endpoints.Length; i < l; ++i ) {
				TileEndpoint endpoint = endpoints[i];
				// The cell offset is rotated about the layout origin first, then the GetOffset
				// shift and the placement position are added.
				endpoint.Offset = position + offset + endpoint.Offset.Rotate( rotation );
				endpoint.Direction = endpoint.Direction.Rotate( rotation );
				result[i] = endpoint;
			}

			return result;
		}

		/// <summary>
		/// Unlike GetEndpoints, this tests every entry of IntVector2.GridDirections for each marker
		/// rather than the marker's own directions. For markers at (0,0) and (1,0), the sides
		/// facing each other are left out. Results are rebuilt on every call.
		/// </summary>
		public TileEndpoint[] GetOutsideEndpoints( Byte rotation = 0 ) {
			IntVector2 offset = GetOffset( rotation );
			List<TileEndpoint> outEndpoints = new List<TileEndpoint>( Markers.Count * 4 );

			for( Int32 i = 0, l = Markers.Count; i < l; ++i ) {
				IntVector2 markerPosition = Markers[i].Position;

				for( Int32 j = 0, k = IntVector2.GridDirections.Length; j < k; ++j ) {
					IntVector2 normal = IntVector2.GridDirections[j];

					Boolean isEndpoint = !HaveMarker( markerPosition + normal );
					if( isEndpoint ) {
						TileEndpoint data = new TileEndpoint() {
							Direction = normal.Rotate( rotation ),
							Offset = offset + markerPosition.Rotate( rotation )
						};
						outEndpoints.Add( data );
					}
				}
			}

			return outEndpoints.ToArray();
		}

		public TileEndpoint[] GetOutsideEndpoints( IntVector2 position, Byte rotation ) {
			TileEndpoint[] outEndpoints = GetOutsideEndpoints( rotation );
			for( Int32 i = 0, l = outEndpoints.Length; i < l; ++i ) {
				TileEndpoint data = outEndpoints[i];
				data.Offset = position + data.Offset;
				outEndpoints[i] = data;
			}

			return outEndpoints;
		}

		public IntVector2[] GetOutsidePositions( IntVector2 position, Byte rotation ) {
			TileEndpoint[] endpoints = GetOutsideEndpoints( position, rotation );
			IntVector2[] result = new IntVector2[endpoints.Length];
			for( Int32 i = 0, l = endpoints.Length; i < l; ++i ) {
				// Converts each outside endpoint into the cell it points toward, as given by its
				// DirectedPosition.
				result[i] = endpoints[i].DirectedPosition;
			}

			return result;
		}

		public IntVector2[] GetMarkerPositions( IntVector2 position, Byte rotation ) {
			IntVector2[] markers = GetMarkerPositions();
			IntVector2[] result = new IntVector2[markers.Length];
			IntVector2 offset = GetOffset( rotation );

			for( Int32 i = 0, l = markers.Length; i < l; ++i ) {
				result[i] = position + offset + markers[i].Rotate( rotation );
			}

			return result;
		}

		public IntVector2[] GetMinMax( IntVector2 position, Byte rotation ) {
			// Slot 0 starts at MinValue and keeps the larger value, and slot 1 starts at MaxValue
			// and keeps the smaller. So slot 0 ends with the largest X and Z of the placed markers
			// and slot 1 with the smallest. With no markers, both keep their start values.
			IntVector2[] result = new[] { IntVector2.MinValue, IntVector2.MaxValue };
			IntVector2[] markers = GetMarkerPositions( position, rotation );

			for( Int32 i = 0, l = markers.Length; i < l; ++i ) {
				IntVector2 marker = markers[i];
				IntVector2 min = result[0];
				IntVector2 max = result[1];

				min.X = Math.Max( min.X, marker.X );
				min.Z = Math.Max( min.Z, marker.Z );
				max.X = Math.Min( max.X, marker.X );
				max.Z = Math.Min( max.Z, marker.Z );

				result[0] = min;
				result[1] = max;
			}

			return result;
		}

		public IntVector2[] GetMinMax( TileComponent tileComponent ) {
			return GetMinMax( tileComponent.Position, tileComponent.Rotation );
		}
		public IntVector2[] GetMarkerPositions() {
			IntVector2[] markers = new IntVector2[Markers.Count];
			for( Int32 i = 0, l = Markers.Count; i < l; ++i ) {
				markers[i] = Markers[i].Position;
			}
			return markers;
		}

		/// <summary>
		/// Gives a nonzero shift only for square, non-symmetric layouts; all others are only
		/// rotated.
		/// </summary>
		public IntVector2 GetOffset( Byte rotation ) {
			IntVector2 shiftedRotated = IntVector2.Zero;

			if( !IsSymmetric && IsSquare ) {
				// The bounding-box corner farthest from the origin is taken, the first in this
				// order on a tie since the test is strict. For min (0,0) and max (1,0), the
				// corners are (0,0), (0,0), (1,0) and (1,0), and (1,0) is picked.
				IntVector2[] unshiftedPositions = new[] {
					_min, 
					new IntVector2( _min.X, _max.Z ), 
					_max, 
					new IntVector2( _max.X, _min.Z )
				};
				IntVector2 unshifted = IntVector2.Zero;
				Int32 maxModule = Int32.MinValue;
				for( Int32 i = 0, l = unshiftedPositions.Length; i < l; ++i ) {
					Int32 module = unshiftedPositions[i].SqrMagnitude();
					if( maxModule < module ) {
						unshifted = unshiftedPositions[i];
						maxModule = module;
					}
				}
				maxModule = Int32.MaxValue;
				Int32 index = -1;
				// The rotated far corner is matched to the nearest unrotated corner. The
				// difference shifts the rotated footprint so that this corner lands back on the
				// original bounding box.
				for( Int32 i = 0, l = unshiftedPositions.Length; i < l; ++i ) {
					Int32 module = ( unshiftedPositions[i] - unshifted.Rotate( rotation ) ).SqrMagnitude();
					if( module < maxModule ) {
						maxModule = module;
						index = i;
					}
				}

				shiftedRotated = unshiftedPositions[index] - unshifted.Rotate( rotation );
			}

			return shiftedRotated;
		}

		/// <summary>
		/// Compares occupied cells only: counts must match, and each of this layout's marker
		/// positions must appear among the other's, whatever the marker order or other marker data.
		/// </summary>
		public Boolean AreaEquals( TileGridLayout other ) {
			if( other == null ) {
				return false;
			}
			List<TileGridLayoutMarker> otherMarkers = other.Markers;

			if( Markers.Count != otherMarkers.Count ) {
				return false;
			}

			for( Int32 i = 0, l = Markers.Count; i < l; ++i ) {
				TileGridLayoutMarker marker = Markers[i];
				Boolean positionEquals = false;
				for( Int32 j = 0, m = otherMarkers.Count; j < m; ++j ) {
					TileGridLayoutMarker otherMarker = otherMarkers[j];
					if( otherMarker.Position == marker.Position ) {
						positionEquals = true;
						break;
					}
				}
				if( !positionEquals ) {
					return false;
				}
			}

			return true;
		}
		#endregion // Public API

		#region Private methods

		/// <summary>
		/// Linear scan over Markers, so an outside-endpoint query costs markers times directions
		/// times markers.
		/// </summary>
		private Boolean HaveMarker( IntVector2 markerPosition ) {
			for( Int32 i = 0, l = Markers.Count; i < l; ++i ) {
				if( Markers[i].Position == markerPosition ) {
					return true;
				}
			}

			return false;
		}

		#endregion // Private methods
	}

	/// <summary>
	/// Value pair of a grid position and a rotation byte, with no checks on either.
	/// </summary>
	public struct GridTransform {

		private IntVector2 _position;
		private Byte _rotation;

		public GridTransform( IntVector2 position, Byte rotation ) {
			_position = position;
			_rotation = rotation;
		}

		#region Properties

		public IntVector2 Position {
			get {
				return _position;
			}
			set {
				_position = value;
			}
		}

		public Byte Rotation {
			get {
				return _rotation;
			}
			set {
				_rotation = value;
			}
		}

		#endregion // Properties
	}
}
