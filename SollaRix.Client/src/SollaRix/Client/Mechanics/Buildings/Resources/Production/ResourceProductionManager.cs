/*
 * Keeps a list of resource-producing building components and, on the player's map, places resource
 * sack objects on free straight road cells along each producer's route, up to a cap set by how
 * much resource the producer holds. A lazily created singleton subscribes in Start and
 * unsubscribes in Stop: map load and leaving edit mode rebuild the sacks, entering edit mode or
 * deleting a producer removes them, and building data updates refresh producer state. EngageCells
 * is the core path: prune destroyed producers, clear old sacks, compute routes, keep finished
 * producers that have routes, sort them by route length, then hand out one cell per producer per
 * pass until each reaches its cap or runs out of cells. Every sack created is also kept in the
 * static ResourceSacks list, which GetRaidResourceSacksCollection reads.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.GameMap;
using SollaRix.Client.CityBuilder.Controllers.Edit.Tracing;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Services.Enums;

namespace SollaRix.Client.Mechanics.Buildings.Resources.Production
{
    /// <summary>
    /// Класс отвечает за сбор копий зданий которые производят ресурсы, просчитывает возможные цепочки для их накопления и контроля за заполняемостью резурскных объектов на карте.
    /// </summary>
    public sealed class ResourceProductionManager : IGameLogicActivity
    {

        /// <summary>
        /// Создает новый экземпляр <see cref="ResourceProductionManager"/>.
        /// </summary>
        private ResourceProductionManager()
        { }

        /// <summary>
        /// Все контроллеры зданий.
        /// </summary>
        public readonly List<ResourceProductionBuildingComponent> Producers = new List<ResourceProductionBuildingComponent>();

        /// <summary>
        /// Объекты мешков с ресурсами.
        /// </summary>
        public static readonly List<ResourceSackComponent> ResourceSacks = new List<ResourceSackComponent>();

        /// <summary>
        /// Делитель выработанного ресурса при расчете количества ячеек.
        /// </summary>
        public static int DispenceResourceDevider = 2;


        /// <summary>
        /// Вызывается при освобождении занятых ячеек.
        /// </summary>
        public event Action CellsClear;

        /// <summary>
        /// Вызывается при занятии ячеек.
        /// </summary>
        public event Action CellsEngaged;

        /// <summary>
        /// Вызывается при очистке ячеек от производителя.
        /// </summary>
        public event Action<ResourceProductionBuildingComponent> ClearProducerCells;

        void IGameLogicActivity.Start()
        {
            // Handlers left from an earlier session are dropped before subscribing, so only
            // listeners added after Start receive these events.
            CellsClear = null;
            CellsEngaged = null;
            ClearProducerCells = null;
            // These subscriptions must mirror the unsubscriptions in Stop; a handler added in only
            // one of the two places stays attached to the controller's event.
            CityBuilderController.Instance.PlayerMapLoadComplete += OnPlayerMapLoadComplete;
            EditController.Instance.Activated += EditOnActivated;
            EditController.Instance.ProcessEditAction += EditControllerOnProcessEditAction;
            EditController.Instance.Deactivated += EditOnDeactivated;
            BuildingsManager.Instance.DataUpdated += OnBuildingsDataUpdated;
        }

        void IGameLogicActivity.Update()
        {
        }

        void IGameLogicActivity.Stop()
        {
            // ResourceSacks is static, so it is shared by all code using this class and emptied
            // here together with the instance's producer list.
            Producers.Clear();
            ResourceSacks.Clear();
            CellsClear = null;
            CellsEngaged = null;
            ClearProducerCells = null;
            CityBuilderController.Instance.PlayerMapLoadComplete -= OnPlayerMapLoadComplete;
            EditController.Instance.Activated -= EditOnActivated;
            EditController.Instance.ProcessEditAction -= EditControllerOnProcessEditAction;
            EditController.Instance.Deactivated -= EditOnDeactivated;
            BuildingsManager.Instance.DataUpdated -= OnBuildingsDataUpdated;
        }

        /// <summary>
        /// Контроллер игровой логики.
        /// </summary>
        public static ResourceProductionManager Instance
        {
            // Created on first access and never reset, so a later Start after Stop reuses the same
            // instance; there is no locking around creation.
            get { return _instance ?? (_instance = new ResourceProductionManager()); }
        }
        private static ResourceProductionManager _instance;

        /// <summary>
        /// Добавляет производителя ресурсов для контроля его заполняемости
        /// </summary>
        /// <param name="producer">Контроллер здания-производителя.</param>
        public void Manage(ResourceProductionBuildingComponent producer)
        {
            // Null is ignored; duplicates are not checked, so adding the same producer twice keeps
            // two entries.
            if (producer == null)
                return;
            Producers.Add(producer);
        }

        /// <summary>
        /// Удаляет производителя ресурсов из контроля заполняемости.
        /// </summary>
        /// <param name="producer">Контроллер здания-производителя.</param>
        public void Remove(ResourceProductionBuildingComponent producer)
        {
            if (producer == null)
                return;
            Producers.Remove(producer);
            // Listeners of ClearProducerCells are told before the sacks are destroyed, so they can
            // still see the producer's sacks; producers without sacks raise nothing.
            if (producer.ResourceSacks.Count > 0)
            {
                ClearProducerCells.SafeInvoke(producer);
                ClearResourceSacks(producer, PlayerMapLoader.Instance.MapContainer);
            }
        }

        /// <summary>
        /// Очищает список контроллеров зданий.
        /// </summary>
        public void Clear()
        {
            // Works from the end of the list; null entries are removed by index because Remove
            // returns early on null and would otherwise loop forever.
            while (Producers.Count > 0)
            {
                var last = Producers[Producers.Count - 1];
                if (last != null)
                    Remove(last);
                else
                    Producers.RemoveAt(Producers.Count - 1);
            }
        }

        /// <summary>
        /// Загружает актуальные настройки производителей для того чтобы отобразить полную картину выработки ими ресурсов.
        /// </summary>
        public void LoadActualState()
        {
            // The count is read once before the loop, so producers added during the loop are not
            // visited.
            for (int i = 0, i_count = Producers.Count; i < i_count; i++)
            {
                ResourceProductionBuildingComponent producer = Producers[i];
                if (producer == null)
                    continue;
                producer.LoadActualState();
            }
        }

        /// <summary>
        /// Разряжает все ячейки.
        /// </summary>
        public void Discharge()
        {
            // The list is walked with foreach, so it must not change while a producer discharges,
            // or the enumerator throws.
            foreach (var producer in Producers)
            {
                if (producer != null)
                    producer.Discharge();
            }
        }

        /// <summary>
        /// Заполняет ячейки ресурсами подключенными к ним производителями.
        /// В случае если какой-то производитель окажется невостребованным будет занято только часть ячеек, что станет причиной недостаточности выработки ресурсов со стороны этого производителя.
        /// </summary>
        /// <param name="calculateRoutes">Если TRUE будет построенная цепочки для доставки ресурсов от производителей в их ячейки, при FALSE цепочки останеться невычисленными.</param>
        /// <param name="saveCurrentState">Если TRUE ресурсы со старых ячеек не будут выгружены.</param>
        /// <param name="minTileResourcesAmount">Минимальное количество ресурса в одной ячейке.</param>
        public void EngageCells(MapContainer map, bool calculateRoutes = true, bool saveCurrentState = false, int minTileResourcesAmount = -1)
        {
            // Any negative value, including the default -1, falls back to
            // GameConst.MinTileResourcesAmount; zero and positive values are used as given.
            minTileResourcesAmount = minTileResourcesAmount < 0 ? GameConst.MinTileResourcesAmount : minTileResourcesAmount;
            //очищаем от уничтоженных
            for (int i = 0; i < Producers.Count; )
            {
                var producer = Producers[i];
                if (producer == null || producer.gameObject == null)
                {
                    Producers.RemoveAt(i);
                    continue;
                }
                i++;
            }
            // With saveCurrentState true, existing sacks stay in place and count toward each
            // producer's cap below.
            if (!saveCurrentState)
            {
                ClearResourceSacks(Producers, map);
                CellsClear.SafeInvoke();
            }
            // When false, each producer keeps the route from its previous calculation.
            if (calculateRoutes)
                CalculateRoutes(map, Producers);
            //Выбор строителей с построенной веткой
            var workProducers = new List<ResourceProductionBuildingComponent>(Producers);
            for (int i = 0; i < workProducers.Count; )
            {
                ResourceProductionBuildingComponent producer = workProducers[i];
                // Only producers whose building BuildingsManager reports as finished and that have
                // a route take part.
                if (!BuildingsManager.Instance.IsBuildFinished(producer.ClientId) ||
                    producer.MapRoute == null)
                    workProducers.RemoveAt(i);
                else
                    i++;
            }
            //Сортировка строителей по длине пути
            workProducers.Sort(RouteLengthComparison);
            //Заполняем выработанные ячейки единицами ресурса
            while (workProducers.Count > 0)
            {
                // Each iteration either removes the producer at index or advances index by one, so
                // index stays in range for exactly the number of producers present at the start of
                // the pass.
                int index = 0;
                for (int i = 0, i_count = workProducers.Count; i < i_count; i++)
                {
                    ResourceProductionBuildingComponent producer = workProducers[index];
                    // Cap example: if the minimum per cell is 50, cost is 2 × 50 = 100, and a
                    // producer holding 350 may take 350 / 100 = 3 cells, or fewer if
                    // MaxTilesMineCanEngage is smaller.
                    int cost = DispenceResourceDevider * minTileResourcesAmount;
                    int maxRoutes = producer.ResourceAmount / cost;
                    if (maxRoutes > GameConst.MaxTilesMineCanEngage)
                        maxRoutes = GameConst.MaxTilesMineCanEngage;
                    // A producer already at its cap, including sacks kept by saveCurrentState or a
                    // cap of zero, leaves without a new cell; every exit from the working list
                    // calls UpdateResourceSacks.
                    if (producer.ResourceSacks.Count >= maxRoutes)
                    {
                        workProducers.RemoveAt(index);
                        producer.UpdateResourceSacks();
                        continue;
                    }

                    MapRoute fullRoute = producer.MapRoute;
                    if (fullRoute == null)
                        workProducers.RemoveAt(index);
                    // First choice is the first usable cell along the producer's own route.
                    MapCell nextCell = FindFree(fullRoute, map);
                    if (nextCell != null)
                    {
                        int sacksBefore = producer.ResourceSacks.Count;
                        EngageCell(producer, nextCell);
                        // An unchanged sack count means no sack could be created, for example when
                        // no prefab exists for the resource type, so the producer is dropped
                        // rather than retried on every pass.
                        if (producer.ResourceSacks.Count >= maxRoutes || producer.ResourceSacks.Count == sacksBefore)
                        {
                            workProducers.RemoveAt(index);
                            producer.UpdateResourceSacks();
                        }
                        else
                            index++;
                    }
                    else if (producer.EngagedCellsCount > 0)
                    {
                        producer.UpdateResourceSacks();
                        workProducers.RemoveAt(index);
                    }
                    else
                    {
                        // With nothing engaged yet, a breadth-first search from the building's
                        // entrance takes the nearest usable cell anywhere on connected tiles; at
                        // most one cell is gained this way before the producer leaves.
                        nextCell = FindFree(producer, map);
                        if (nextCell != null)
                        {
                            EngageCell(producer, nextCell);
                            producer.UpdateResourceSacks();
                            workProducers.RemoveAt(index);
                        }
                        else
                        {
                            workProducers.RemoveAt(index);
                            producer.UpdateResourceSacks();
                        }
                    }
                }
                // After each pass, producers whose engaged cells reached their cap are dropped;
                // the outer loop ends once the working list is empty.
                FilterEngaged(workProducers);
            }
            // Raised once when placement ends, even if no cell was taken.
            CellsEngaged.SafeInvoke();
        }

        /// <summary>
        /// Получает массив мешков с ресурсами.
        /// </summary>
        /// <returns>Коллекция ресурсных мешков.</returns>
        public RaidResourceSacksCollection GetRaidResourceSacksCollection()
        {
            // Copies each tracked sack's amount, resource type, position, rotation and owner ids;
            // every sack needs an Owner, which EngageCell assigns right after creation.
            var resourceSacksCollection = new RaidResourceSacksCollection(ResourceSacks.Count);
            for (int i = 0, i_length = ResourceSacks.Count; i < i_length; i++)
            {
                var access = ResourceSacks[i];
                resourceSacksCollection.Add(
                    new RaidResourceSack
                    {
                        ResourceAmount = access.ResourceAmount,
                        ResourceType = (ResourceTypes)access.ResourceType,
                        Position = access.Position,
                        Rotation = access.Rotation,
                        OwnerCatalogId = access.Owner.ServerId,
                        OwnerClientId = access.Owner.ClientId
                    });
            }
            return resourceSacksCollection;
        }

        /// <summary>
        /// Получает контроллер производителя, который владеет заданным кометнтом тайла.
        /// </summary>
        /// <param name="component">Компонет тайла.</param>
        /// <returns>Компонент котроллера производителя.</returns>
        public ResourceProductionBuildingComponent GetProductionBuildingComponent(TileComponent component)
        {
            // Linear search by reference that returns null when no producer matches; entries are
            // dereferenced without a null check.
            for (int i = 0, i_count = Producers.Count; i < i_count; i++)
            {
                ResourceProductionBuildingComponent producer = Producers[i];
                if (producer.TileComponent == component)
                    return producer;
            }
            return null;
        }

        #region Private и Internal

        private void EditOnActivated(EditController editController, MapContainer mapContainer)
        {
            // On the player's map, entering edit mode removes every sack so that cells are free
            // while editing; they are placed again when edit mode ends.
            if (CityBuilderController.Instance.IsPlayerMap)
                ClearResourceSacks(Producers, mapContainer);
        }

        private void EditControllerOnProcessEditAction(EditActionBase editAction)
        {
            // Only deletions matter here; other edit actions leave sacks in place.
            if (!(editAction is DeleteObject))
                return;
            TileComponent tileComponent = editAction.TileComponent;
            ResourceProductionBuildingComponent producer = tileComponent.GetComponent<ResourceProductionBuildingComponent>();
            // Unlike Remove, a deleted producer's sacks are destroyed without raising
            // ClearProducerCells.
            if (producer != null)
            {
                ClearResourceSacks(producer, PlayerMapLoader.Instance.MapContainer);
                Producers.Remove(producer);
            }
        }

        private void EditOnDeactivated(EditController editController, bool b)
        {
            // Rebuilds routes and sacks with the default arguments once editing ends.
            if (CityBuilderController.Instance.IsPlayerMap)
                EngageCells(PlayerMapLoader.Instance.MapContainer);
        }

        private void OnPlayerMapLoadComplete()
        {
            // Producer state is refreshed first so that the ResourceAmount caps used by
            // EngageCells reflect current data.
            LoadActualState();
            EngageCells(PlayerMapLoader.Instance.MapContainer);
        }

        private void OnBuildingsDataUpdated()
        {
            // Only reloads state; sacks are not rebuilt until EngageCells runs again.
            LoadActualState();
        }

        private static void EngageCell(ResourceProductionBuildingComponent producer, MapCell cell)
        {
            // The tile already in the cell supplies the facing: its first direction at this
            // position becomes the sack's rotation; cells from FindFree passed CanEngageTile, so
            // two directions exist.
            TileComponent designTile = cell.GetTile();
            ResourceSackComponent newRess = CreateResourceSack(producer.ResourceType);
            // When creation fails the producer's sack list is unchanged, which the caller checks
            // to stop retrying.
            if (newRess == null)
                return;
            newRess.Owner = producer;
            newRess.ResourceType = producer.ResourceType;
            newRess.Position = cell.Position;
            newRess.Rotation = GameMath.DirectionToRotation(designTile.GetDirectionsInPosition(cell.Position)[0]);

            // The grid position is set on the tile component first, because the world position is
            // computed from it.
            newRess.TileComponent.Position = cell.Position;
            newRess.transform.position = GameMath.RealPosition(newRess.TileComponent.Position);
            newRess.transform.rotation = GameMath.RealRotation(newRess.TileComponent.Rotation);
            newRess.gameObject.SetActive(true);
            // The sack is registered with both the producer and the cell; ClearResourceSacks later
            // removes it from the cell at the same position.
            producer.ResourceSacks.Add(newRess);
            cell.Add(newRess.TileComponent as TileComponent);
        }

        private static MapCell FindFree(MapRoute route, MapContainer map)
        {
            // Walks route points in order and returns the first cell without alley content whose
            // tile passes CanEngageTile, or null; map.Cell is called without a bounds check, so
            // route points must lie inside the map.
            for (int i = 0, i_length = route.PointsCount; i < i_length; i++)
            {
                Services.IntVector2 routePoint = route.GetPoint(i);
                MapCell cell = map.Cell(routePoint);
                if (cell.HaveAlleyContent())
                    continue;
                TileComponent tile = cell.GetTile();
                if (CanEngageTile(tile, cell, map))
                    return cell;
            }
            return null;
        }

        private static MapCell FindFree(ResourceProductionBuildingComponent producer, MapContainer map)
        {
            // Breadth-first search over tile endpoints; an endpoint is marked as checked only when
            // dequeued, so it may be queued more than once, and cells outside the map or without a
            // tile end their branch.
            Queue<TileEndpoint> tiles = new Queue<TileEndpoint>();
            List<TileEndpoint> checkedTiles = new List<TileEndpoint>();
            tiles.Enqueue(producer.GetEntranceEndpont());
            MapCell target = null;
            while (tiles.Count > 0)
            {
                TileEndpoint endpoint = tiles.Dequeue();
                checkedTiles.Add(endpoint);
                if (!map.ContainsCell(endpoint.Offset))
                    continue;
                MapCell cell = map.Cell(endpoint.Offset);
                TileComponent tile = cell.GetTile();
                if (!cell.HaveAlleyContent() && CanEngageTile(tile, cell, map))
                {
                    target = cell;
                    break;
                }
                if (tile == null)
                    continue;
                Services.IntVector2[] neighbourDirections = tile.GetDirectionsInPosition(endpoint.Offset);
                for (int i = 0, i_count = neighbourDirections.Length; i < i_count; i++)
                {
                    Services.IntVector2 nextDirection = neighbourDirections[i];
                    // Each neighbour records the step taken to reach it as its direction, so equal
                    // offsets reached from different sides count as different endpoints.
                    TileEndpoint nextEndpoint = new TileEndpoint { Offset = endpoint.Offset + nextDirection, Direction = nextDirection };
                    if (!checkedTiles.SafeContains(nextEndpoint))
                        tiles.Enqueue(new TileEndpoint { Offset = endpoint.Offset + nextDirection, Direction = nextDirection });
                }
            }
            return target;
        }

        private static bool CanEngageTile(TileComponent tile, MapCell cell, MapContainer map)
        {
            // Empty cells and the map's start component are never used for sacks.
            if (tile == null || tile == map.StartComponent)
                return false;
            // Only straight segments qualify: exactly two opposite directions such as (1,0) and
            // (-1,0); a corner like (1,0),(0,1) or a junction with three directions is rejected.
            Services.IntVector2[] directions = tile.GetDirectionsInPosition(cell.Position);
            //prohibit points for route
            if (directions.Length != 2)
                return false;
            if (directions[0] != -directions[1])
                return false;
            return true;
        }

        private static void CalculateRoutes(MapContainer map, IList<ResourceProductionBuildingComponent> producers)
        {
            for (int i = 0, i_count = producers.Count; i < i_count; i++)
            {
                ResourceProductionBuildingComponent producer = producers[i];
                // No null check here; EngageCells prunes null and destroyed producers before
                // calling this.
                producer.CalculateMapRoute(map);
            }
        }

        private static void ClearResourceSacks(IList<ResourceProductionBuildingComponent> producers, MapContainer map)
        {
            for (int i = 0, i_count = producers.Count; i < i_count; i++)
            {
                ResourceProductionBuildingComponent producer = producers[i];
                ClearResourceSacks(producer, map);
            }
        }

        private static void ClearResourceSacks(ResourceProductionBuildingComponent producer, MapContainer map)
        {
            // Null or destroyed sacks are only dropped from the static list; sacks no longer in
            // that list are skipped without touching the map; the rest are taken off their cell,
            // deactivated and destroyed.
            foreach (var ress in producer.ResourceSacks)
            {
                if (ress == null ||
                    ress.gameObject == null)
                {
                    ResourceSacks.Remove(ress);
                    continue;
                }
                if (!ResourceSacks.Contains(ress))
                    continue;
 
                Services.IntVector2 ressPos = ress.TileComponent.Position;

                // A position outside the map is logged, but the sack is still untracked and
                // destroyed.
                if (map.ContainsCell(ressPos))
                {
                    MapCell cell = map.Cell(ress.TileComponent.Position);
                    cell.Remove(ress.TileComponent);
                } else
                    Debug.LogError("Map have no cell: " + ressPos, ress);

                ResourceSacks.Remove(ress);
                ress.gameObject.SetActive(false);
                ress.gameObject.Destroy();
            }
            // Emptied after the loop, since a foreach collection cannot be modified during
            // enumeration.
            producer.ResourceSacks.Clear();
        }

        private static ResourceSackComponent CreateResourceSack(int resourceType)
        {
            try
            {
                string resourceSackType = string.Empty;
                // Only Gold and Mana have prefab names here; for any other type the name is left
                // unset, and the lookup below decides whether a sack is made.
                if (resourceType == (int)ResourceTypes.Gold)
                    resourceSackType = "GoldTier1ResourceSack";
                if (resourceType == (int)ResourceTypes.Mana)
                    resourceSackType = "ManaTier1ResourceSack";

                SyncAssetCollection prefabs = SyncAssetCollections.ResourceSacks;
                if (!prefabs.Contains(resourceSackType))
                {
                    Debug.Log("Not found resource sack for resource type " + resourceType);
                    return null;
                }
                // The new instance is parented under the map transform, starts with an amount of 0
                // and joins the static ResourceSacks list at once, before the caller assigns an
                // owner.
                var newPrefab = prefabs.GetItem(resourceSackType).CityPrefab;
                GameObject resObj = (GameObject)UnityEngine.Object.Instantiate(newPrefab);
                ResourceSackComponent res = resObj.GetComponent<ResourceSackComponent>();
                res.TileComponent.Type = newPrefab.name;
                res.TileComponent.Layout = res.TileGridLayout;


                res.transform.parent = MapManager.Instance.MapTransform;
                res.ResourceType = resourceType;
                res.ResourceAmount = 0;
                ResourceSacks.Add(res);
                return res;
            }
            catch (Exception ex)
            {
                // Any exception is logged and null is returned, which callers treat as no sack
                // created.
                UnityEngine.Debug.LogException(ex);
            }
            return null;
        }

        /// <summary>
        /// Убирает из списка забитых производителей.
        /// </summary>
        /// <param name="producers">Список производителей.</param>
        private static void FilterEngaged(IList<ResourceProductionBuildingComponent> producers)
        {
            // Uses a fixed multiplier of 2 and GameConst.MinTileResourcesAmount, clamped to
            // between 0 and MaxTilesMineCanEngage; for example, an amount of 250 with a minimum of
            // 50 gives 250 / 100 = 2, so a producer with two engaged cells is removed.
            for (int i = 0; i < producers.Count; )
            {
                var producer = producers[i];
                int engagedCells = producer.EngagedCellsCount;
                var cost = (2 * GameConst.MinTileResourcesAmount);
                int maxRoutes = producer.ResourceAmount / cost;
                maxRoutes = Mathf.Clamp(maxRoutes, 0, GameConst.MaxTilesMineCanEngage);
                if (engagedCells >= maxRoutes)
                {
                    producers.RemoveAt(i);
                    continue;
                }
                i++;
                if (i >= producers.Count)
                    break;
            }
        }

        private static int RouteLengthComparison(ResourceProductionBuildingComponent p1, ResourceProductionBuildingComponent p2)
        {
            // The routes are non-null because EngageCells drops producers without routes before
            // sorting.
            return MapRoute.LengthComparison(p1.MapRoute, p2.MapRoute);
        }

        #endregion
    }
}
