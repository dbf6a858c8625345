/*
 * Draws a flat wire grid as a line mesh and is the scene's single instance for it. Awake registers
 * the instance and passes the transform to GridController. Start caches the MeshFilter that
 * GenerateGrid writes to, so GenerateGrid has to run after Start. GenerateGrid turns cell counts
 * into units, builds the mesh and records its vertex counts in Size, then moves the transform and
 * stores GridCenter.
 */
using System.Collections.Generic;
using SollaRix.Services;
using UnityEngine;

namespace SollaRix.Client.CityBuilder {
	[RequireComponent( typeof( MeshFilter ) )]
	[RequireComponent( typeof( MeshRenderer ) )]
	public sealed class GridLinesMeshGenerator : MonoBehaviour {
		private MeshFilter _meshFilter;

		public static GridLinesMeshGenerator Instance {
			get;
			private set;
		}
		public Vector3 GridCenter {
			get;
			private set;
		}
		public Vector3 GridLeftBottom {
			get;
			private set;
		}
		public IntVector2 Size {
			get;
			private set;
		}

		#region MonoBehaviour

		private void Awake() {
			if ( Instance != null ) {
				Debug.LogError( "Duplicate CityBuilderGridLinesMeshGenerator in scene", gameObject );
				Destroy( this );
			} else {
				Instance = this;
			}

			Controllers.GridController.Instance.Initialize( transform );
		}

		private void Start() {
			_meshFilter = GetComponent<MeshFilter>();
			if (_meshFilter == null) _meshFilter = gameObject.AddComponent<MeshFilter>();
		}

		#endregion // MonoBehaviour

		internal void GenerateGrid( IntVector2 gridCells ) {
			IntVector2 cellSize = GameConst.SizeTile;
			IntVector2 gridSize = new IntVector2();
			gridSize.X = gridCells.X * cellSize.X;
			gridSize.Z = gridCells.Z * cellSize.Z;
			_meshFilter.mesh = CreateGridMeshCentered( GameConst.SizeTile, gridSize );

			// The shift is half the grid minus one cell, or minus two cells when the count is odd:
			// 3 cells of size 2 give x = 6/2 - 2*2/2 = 1, while 4 cells give 8/2 - 2/2 = 3.
			Vector3 count = new Vector3( gridCells.X * cellSize.X, 0.0f, gridCells.Z * cellSize.Z );
			transform.position = new Vector3() {
				x = count.x / 2 - cellSize.X * ( 1 + gridCells.X % 2 ) / 2.0f,
				z = count.z / 2 - cellSize.Z * ( 1 + gridCells.Z % 2 ) / 2.0f
			};

			GridLeftBottom = Vector3.zero;
			GridCenter = transform.position;
		}

		private Mesh CreateGridMeshCentered( IntVector2 cellSize, IntVector2 gridSize ) {
			int cellSizeX = cellSize.X;
			int cellSizeZ = cellSize.Z;
			// There is one more vertex than cells on each axis, since every cell is bounded on
			// both sides: 3 cells give 4 columns.
			int width = gridSize.X / cellSize.X + 1;
			int height = gridSize.Z / cellSize.Z + 1;
			Size = new IntVector2( width, height );

			Vector3 startPoint = new Vector3();
			startPoint.x = -gridSize.X / 2.0f;
			startPoint.z = -gridSize.Z / 2.0f;
			// C# float % keeps the dividend's sign, so subtracting it moves the start toward zero
			// onto a multiple of the cell size: -3 with cell size 2 gives mod -1 and start -2.
			float mod = startPoint.x % cellSize.X;
			if ( Mathf.Abs( mod ) > 0 ) {
				startPoint.x -= mod;
			}
			mod = startPoint.z % cellSize.Z;
			if ( Mathf.Abs( mod ) > 0 ) {
				startPoint.z -= mod;
			}

			Vector3[] vertices = new Vector3[width * height];
			List<int> indices = new List<int>( width * height * 4 );
			int index = 0;
			for ( int i = 0; i < width; ++i ) {
				for ( int j = 0; j < height; ++j ) {
					// Vertex (i, j) has index i*height + j, so index+1 is its neighbour along Z
					// and index+height its neighbour along X. Each index pair is one segment, and
					// the last row and column add none so no segment wraps or runs past the array.
					vertices[index] = startPoint + new Vector3( i * cellSizeX, 0, j * cellSizeZ );
					if ( j != height - 1 ) {
						indices.Add( index );
						indices.Add( index + 1 );
					}

					if ( i != width - 1 ) {
						indices.Add( index );
						indices.Add( index + height );
					}

					++index;
				}
			}

			Mesh mesh = new Mesh() {
				subMeshCount = 1,
				vertices = vertices
			};
			mesh.SetIndices( indices.ToArray(), MeshTopology.Lines, 0 );

			return mesh;
		}
	}
}
