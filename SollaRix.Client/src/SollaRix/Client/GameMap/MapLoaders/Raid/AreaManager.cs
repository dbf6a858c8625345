/*
 * Keeps the raid map's scene objects grouped by grid cell and merges straight road runs into
 * single meshes. Each cell's objects live in an ObjectPool held in _currEnvObjects and found by a
 * linear search on position. Create and Add put objects into those pools. Create also records the
 * tile and its instance side by side in _tiles and _tileGameObjects so that CombineEdgeExtended
 * can find them later. CombineEdgeExtended bakes the straight tiles along one Edge into one static
 * object grouped by material, moves that object into the first cell's pool and destroys the
 * originals, while RearmTraps and Clear act on every pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SollaRix.Client.CityBuilder.TilesRandomizer;
using SollaRix.Services;
using SollaRix.Services.MapFormats.v4;
using UnityEngine;
using Object = UnityEngine.Object;
using Vector3 = UnityEngine.Vector3;

namespace SollaRix.Client.GameMap.MapLoaders.Raid
{
    internal sealed class AreaManager
    {
        /// <summary>
        /// One pool per cell position, with no index by position, so every lookup walks the whole
        /// list.
        /// </summary>
        private readonly List<ObjectPool> _currEnvObjects;
        private IntVector2[] _activeArea;

        /// <summary>
        /// _tiles and _tileGameObjects are parallel lists: the instance for _tiles[i] is
        /// _tileGameObjects[i]. Both are appended only in Create and emptied together in Clear.
        /// </summary>
        private readonly List<Structure> _tiles;
        private readonly List<GameObject> _tileGameObjects;

        public AreaManager()
        {
            _tiles = new List<Structure>();
            _tileGameObjects = new List<GameObject>();

            _currEnvObjects = new List<ObjectPool>();
            _activeArea = null;
        }

        public bool PosContains(IntVector2 pos)
        {
            foreach (ObjectPool objectPool in _currEnvObjects)
            {
                if (objectPool.PosEquals(pos))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// AddPos does not check for an existing pool, so callers use PosContains first. With two
        /// pools at one cell, GetObjectPool would only ever return the first.
        /// </summary>
        public void AddPos(IntVector2 pos)
        {
            _currEnvObjects.Add(new ObjectPool(pos));
        }

        /// <summary>
        /// Needs a pool for the position to exist already; if there is none, it logs and returns
        /// null without instantiating anything. The instance is made by RaidMapLoader and
        /// registered both in the pool and in the parallel tile lists.
        /// </summary>
        public GameObject Create(Object obj, Structure tile, IntVector2 position)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            ObjectPool objectPool = GetObjectPool(position);
            if (objectPool != null)
            {
                GameObject instance = RaidMapLoader.Instance.Create(tile, obj);
                objectPool.AddInstance(instance);

                _tiles.Add(tile);
                _tileGameObjects.Add(instance);

                return instance;
            }

            Debug.LogError("Object pool not found for position " + position);
            return null;
        }

        /// <summary>
        /// Unlike Create, this adds a pool for the cell on demand before registering the object.
        /// The object is not recorded in the tile lists, so CombineEdgeExtended never picks it up.
        /// </summary>
        public void Add(GameObject obj, IntVector2 pos)
        {
            ObjectPool objectPool = GetObjectPool(pos);

            if (objectPool == null)
            {
                AddPos(pos);
                objectPool = GetObjectPool(pos);
            }

            if (objectPool != null)
            {
                objectPool.AddInstance(obj);
            }
            else
            {
                Debug.LogError("Object pool not found for position " + pos);
            }
        }

        public void ActiveArea(IntVector2 pos)
        {
        }

        public void ForceActiveArea(IntVector2 pos)
        {
        }

        /// <summary>
        /// Runs each pool's stored rearm actions, visiting pools in the order they were added.
        /// </summary>
        public void RearmTraps()
        {
            for (int i = 0, iMax = _currEnvObjects.Count; i < iMax; i++)
            {
                ObjectPool pool = _currEnvObjects[i];
                if (pool != null)
                {
                    pool.RearmTraps();
                }
            }
        }

        /// <summary>
        /// Empties the bookkeeping only: pools drop their references, and no GameObject is
        /// destroyed here.
        /// </summary>
        public void Clear()
        {
            _tiles.Clear();
            _tileGameObjects.Clear();

            foreach (ObjectPool pool in _currEnvObjects)
            {
                pool.Clear();
            }
            _currEnvObjects.Clear();
        }

        /// <summary>
        /// Merges the straight tiles along one edge into a single static mesh. Positions run from
        /// the start point through the interior Line cells to the end point. A cell is used only if
        /// its map tile has a straight type and Create recorded an instance for it. Each enabled
        /// renderer on that instance and its children adds one entry per non-null material slot,
        /// grouped by material, so each material becomes one submesh of the result.
        /// </summary>
        public void CombineEdgeExtended(Edge edge, Map map)
        {
            if (edge == null)
            {
                throw new ArgumentNullException("edge");
            }

            if (map == null)
            {
                throw new ArgumentNullException("map");
            }

            // TotalLength is 2 plus the interior cell count, so edges with at most one interior
            // cell are left as they are. Example: an edge whose Line holds (1,0) and (2,0) has
            // TotalLength 4 and is combined, while one holding only (1,0) has 3 and returns here.
            if (3 >= edge.TotalLength)
            {
                return;
            }

            //extend edge position with first and last point in edge line
            var edgePositions = new List<IntVector2>();
            edgePositions.Add(edge.StartPos);
            edgePositions.AddRange(edge.Line);
            edgePositions.Add(edge.EndPos);

            List<IntVector2> orderedEdgePositions = edgePositions;

            var tilePrefabs = new List<GameObject>(orderedEdgePositions.Count);
            var combineMap = new Dictionary<Material, List<CombineInfo>>();

            for (int i = 0, iMax = orderedEdgePositions.Count; i < iMax; i++)
            {
                IntVector2 position = orderedEdgePositions[i];

                bool found;

                Structure tile = GetTileInPosition(map, position, out found);
                if (!found)
                {
                    continue;
                }

                if (!TileNameParser.IsStraightTile(tile.Type))
                {
                    continue;
                }

                // Tiles with no instance recorded by Create are skipped.
                GameObject tileInstance = GetTileInstance(tile);
                if (tileInstance == null)
                {
                    continue;
                }

                MeshFilter tileMeshFilter = tileInstance.GetComponent<MeshFilter>();
                if (tileMeshFilter != null)
                {
                    // The root's own MeshFilter is added here. GetComponentsInChildren below also
                    // returns the root's filter, so the loop below skips it.
                    Renderer tileRenderer = tileMeshFilter.renderer;
                    if (tileRenderer != null && tileRenderer.enabled)
                    {
                        Material[] materials = tileRenderer.sharedMaterials;

                        for (int j = 0, jMax = materials.Length; j < jMax; j++)
                        {
                            Material material = materials[j];
                            if (material == null) continue;

                            List<CombineInfo> materialLists;
                            if (!combineMap.TryGetValue(material, out materialLists))
                            {
                                materialLists = new List<CombineInfo>();
                                combineMap[material] = materialLists;
                            }

                            var info = new CombineInfo
                            {
                                Mesh = tileMeshFilter.sharedMesh,
                                SubMeshIndex = j,
                                Transform = tileMeshFilter.transform
                            };

                            materialLists.Add(info);
                        }
                    }
                }

                // GetComponentsInChildren covers the whole hierarchy, root included; the root is
                // skipped here because its filter was handled above.
                MeshFilter[] childMeshFilters = tileInstance.GetComponentsInChildren<MeshFilter>();

                for (int j = 0, jMax = childMeshFilters.Length; j < jMax; j++)
                {
                    if (childMeshFilters[j].gameObject == tileInstance) continue;
                    tileMeshFilter = childMeshFilters[j];

                    Renderer tileRenderer = tileMeshFilter.renderer;
                    if (tileRenderer != null && tileRenderer.enabled)
                    {
                        Material[] materials = tileRenderer.sharedMaterials;

                        for (int k = 0, kMax = materials.Length; k < kMax; k++)
                        {
                            Material material = materials[k];
                            if (material == null) continue;

                            List<CombineInfo> materialList;
                            if (!combineMap.TryGetValue(material, out materialList))
                            {
                                materialList = new List<CombineInfo>();
                                combineMap[material] = materialList;
                            }

                            var info = new CombineInfo
                            {
                                Mesh = tileMeshFilter.sharedMesh,
                                SubMeshIndex = k,
                                Transform = tileMeshFilter.transform
                            };

                            materialList.Add(info);
                        }
                    }
                }

                // Each used instance leaves its cell's pool here and is kept in tilePrefabs until
                // it is destroyed at the end.
                tilePrefabs.Add(tileInstance);

                ObjectPool objectPool = GetObjectPool(position);
                objectPool.RemoveInstance(tileInstance);
            }


            // There is nothing to bake when no straight tile yielded an enabled renderer with
            // materials.
            if (combineMap.Count <= 0)
            {
                return;
            }

            int verticiesCount = 0;
            int normalsCount = 0;
            int tangentsCount = 0;
            int uvsCount = 0;
            int uv1Count = 0;

            // This first pass sizes the buffers and gives each entry the index where its vertices
            // will start in the combined mesh. Entries exist per submesh, so a mesh used for two
            // materials has its vertices appended twice, once for each entry. Example: entries of
            // 24 and 8 vertices get offsets 0 and 24, for 32 vertices in all.
            foreach (var pair in combineMap)
            {
                List<CombineInfo> combineLists = pair.Value;
                for (int i = 0, iMax = combineLists.Count; i < iMax; i++)
                {
                    CombineInfo info = combineLists[i];
                    Mesh mesh = info.Mesh;

                    info.VerticiesOffset = verticiesCount;

                    verticiesCount += mesh.vertices.Length;
                    normalsCount += mesh.normals.Length;
                    tangentsCount += mesh.tangents.Length;
                    uvsCount += mesh.uv.Length;
                    uv1Count += mesh.uv1.Length;

                    // CombineInfo is a struct, so the updated copy must be written back or the
                    // offset would be lost.
                    combineLists[i] = info;
                }
            }

            var combinedVerticies = new List<Vector3>(verticiesCount);
            var combinedNormals = new List<Vector3>(normalsCount);
            var combinedTangents = new List<Vector4>(tangentsCount);
            var combinedUv = new List<Vector2>(uvsCount);
            var combinedUv1 = new List<Vector2>(uv1Count);

            // This second pass walks the dictionary in the same order as the first, which keeps
            // each entry's vertices at the offset recorded for it.
            foreach (var pair in combineMap)
            {
                List<CombineInfo> combineLists = pair.Value;
                for (int i = 0, iMax = combineLists.Count; i < iMax; i++)
                {
                    CombineInfo info = combineLists[i];
                    Mesh mesh = info.Mesh;
                    Transform transform = info.Transform;

                    Vector3[] verticies = mesh.vertices;
                    for (int j = 0, jMax = verticies.Length; j < jMax; j++)
                    {
                        // Vertices and normals are moved into world space through each filter's
                        // own transform, which is why the combined object is placed at the origin
                        // below.
                        combinedVerticies.Add(transform.TransformPoint(verticies[j]));
                    }

                    Vector3[] normals = mesh.normals;
                    for (int j = 0, jMax = normals.Length; j < jMax; j++)
                    {
                        combinedNormals.Add(transform.TransformDirection(normals[j]));
                    }

                    Vector4[] tangents = mesh.tangents;
                    for (int j = 0, jMax = tangents.Length; j < jMax; j++)
                    {
                        // A Vector4 tangent goes through TransformDirection as a Vector3, so the w
                        // (handedness) component is carried over separately.
                        Vector3 tangentDir = transform.TransformDirection(tangents[j]);
                        combinedTangents.Add(new Vector4(tangentDir.x, tangentDir.y, tangentDir.z, tangents[j].w));
                    }

                    Vector2[] uv = mesh.uv;
                    for (int j = 0, jMax = uv.Length; j < jMax; j++)
                    {
                        combinedUv.Add(uv[j]);
                    }

                    Vector2[] uv1 = mesh.uv1;
                    for (int j = 0, jMax = uv1.Length; j < jMax; j++)
                    {
                        combinedUv1.Add(uv1[j]);
                    }
                }
            }

            // The order of Keys fixes the submesh order: submesh i uses combinedMaterials[i], and
            // the renderer receives the same array, so the indices line up.
            var combinedMaterials = combineMap.Keys.ToArray();

            var combinedMesh = new Mesh
            {
                name = "CombinedMesh",
                vertices = combinedVerticies.ToArray(),
                normals = combinedNormals.ToArray(),
                uv = combinedUv.ToArray(),
                uv1 = combinedUv1.ToArray(),
                tangents = combinedTangents.ToArray(),
                subMeshCount = combinedMaterials.Length
            };

            var triangles = new List<int>();
            // Each entry's triangle indices for its own submesh are shifted by that entry's vertex
            // offset. Example: index 5 in the entry with offset 24 becomes 29.
            for (int i = 0, iMax = combinedMaterials.Length; i < iMax; i++)
            {
                Material material = combinedMaterials[i];
                List<CombineInfo> combineLists = combineMap[material];
                // The list is reused across submeshes and cleared for each one; SetTriangles
                // receives a fresh array every time.
                triangles.Clear();

                for (int j = 0, jMax = combineLists.Count; j < jMax; j++)
                {
                    CombineInfo info = combineLists[j];
                    int offset = info.VerticiesOffset;
                    int[] verticies = info.Mesh.GetTriangles(info.SubMeshIndex);

                    triangles.Capacity = triangles.Count + verticies.Length;

                    for (int k = 0, kMax = verticies.Length; k < kMax; k++)
                    {
                        triangles.Add(verticies[k] + offset);
                    }
                }

                combinedMesh.SetTriangles(triangles.ToArray(), i);
            }

            var combineObject = new GameObject(string.Format("TL_CombinedEdge({0}:{1})",
                edge.StartPos, edge.EndPos));
            // The object is parented under the map transform and marked static, with a zero world
            // position because its vertices already hold world coordinates.
            combineObject.transform.parent = MapManager.Instance.MapTransform;
            combineObject.transform.position = Vector3.zero;
            combineObject.isStatic = true;

            var combinedMeshFilter = combineObject.AddComponent<MeshFilter>();
            var combinedMeshRenderer = combineObject.AddComponent<MeshRenderer>();

            combinedMeshFilter.sharedMesh = combinedMesh;
            combinedMeshRenderer.sharedMaterials = combinedMaterials;

            // The combined object joins the pool of the edge's first position, which is created if
            // that cell has none. Switching that one pool off hides the whole merged run.
            ObjectPool tilePool = GetObjectPool(orderedEdgePositions[0]);

            if (tilePool == null)
            {
                tilePool = new ObjectPool(orderedEdgePositions[0]);
                _currEnvObjects.Add(tilePool);
            }

            tilePool.AddInstance(combineObject);

            // Unity carries out Destroy at the end of the frame; these instances were already
            // taken out of their pools above.
            foreach (GameObject prefab in tilePrefabs)
            {
                Object.Destroy(prefab);
            }
        }

        /// <summary>
        /// Matches on position, rotation and type and keeps scanning after a hit, so the last
        /// recorded match is returned, or null when nothing matches.
        /// </summary>
        private GameObject GetTileInstance(Structure tile)
        {
            int foundIndex = -1;

            for (int i = 0; i < _tiles.Count; i++)
            {
                Structure t = _tiles[i];
                if (t.Position == tile.Position &&
                    t.Rotation == tile.Rotation &&
                    t.Type == tile.Type)
                {
                    foundIndex = i;
                }
            }

            return foundIndex < 0 ? null : _tileGameObjects[foundIndex];
        }

        /// <summary>
        /// Coroutine that switches on the pool of each cell in area, one cell per frame; a cell
        /// without a pool still takes up a frame.
        /// </summary>
        private IEnumerator ActivateArea(IntVector2[] area)
        {
            foreach (IntVector2 vector in area)
            {
                ObjectPool objectPool = GetObjectPool(vector);
                if (objectPool != null)
                {
                    objectPool.Active = true;
                }

                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// Coroutine that switches off each pool in lastArea whose cell is not in _activeArea, one
        /// cell per frame. Cells that stay active are skipped without waiting.
        /// </summary>
        private IEnumerator DeactivateArea(IntVector2[] lastArea)
        {
            foreach (IntVector2 vector in lastArea)
            {
                bool contains = false;

                foreach (IntVector2 vector2 in _activeArea)
                {
                    if (vector2 == vector)
                    {
                        contains = true;
                        break;
                    }
                }

                if (contains)
                {
                    continue;
                }

                ObjectPool objectPool = GetObjectPool(vector);
                if (objectPool != null)
                {
                    objectPool.Active = false;
                }

                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// Linear search that returns the first pool at pos, or null.
        /// </summary>
        internal ObjectPool GetObjectPool(IntVector2 pos)
        {
            foreach (ObjectPool objectPool in _currEnvObjects)
            {
                if (objectPool.PosEquals(pos))
                {
                    return objectPool;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first map tile at pos. On a miss, found is false and the result is
        /// default(Structure), which callers must not use.
        /// </summary>
        private static Structure GetTileInPosition(Map map, IntVector2 pos, out bool found)
        {
            foreach (Structure tile in map.Tiles)
            {
                if (tile.Position.Equals(pos))
                {
                    found = true;
                    return tile;
                }
            }

            found = false;
            return default(Structure);
        }

        /// <summary>
        /// One mesh-and-submesh pair feeding one material group of the combined mesh;
        /// VerticiesOffset is filled in during the first counting pass.
        /// </summary>
        private struct CombineInfo
        {
            public Mesh Mesh;
            public int SubMeshIndex;
            public Transform Transform;
            public int VerticiesOffset;
        }
    }
}
