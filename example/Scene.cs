// The host's part of Unity for the game: the first scene's root objects, created in code, and the
// assets the game loads through Resources, registered from the data files shipped with the game.
// Art is not part of the game's code: prefabs are blank placeholders carrying the game's components.
using System;
using System.IO;
using System.Linq;
using SollaRix.Client;
using SollaRix.Client.Collections.Catalogs;
using SollaRix.Client.Network;
using SollaRix.Client.Tutorial;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Layouts;
using SollaRix.Client.CityBuilder.Projections;
using SollaRix.Client.CityBuilder.ViewSettings;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.Mechanics.Buildings.Resources.Storage;
using SollaRix.Client.UI;
using SollaRix.Services.Enums;
using UnityEngine;

namespace SollaRix.Example
{
    public static class Scene
    {
        /// <summary>
        /// The scene's objects besides the tuning values, the UI root and the game logic.
        /// </summary>
        public static readonly Type[] SceneObjects =
        {
            typeof(SollaRix.Client.Camera.CameraController), typeof(MusicManager), typeof(SollaRix.Client.UIInput.TouchController),
            typeof(SollaRix.Client.CityBuilder.GridLinesMeshGenerator), typeof(SollaRix.Client.UIScreens.Builder.TileUIController), typeof(EasyTouch),
        };

        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// Loads the first scene, as Unity does on start: the tuning values with the server to
        /// connect to, the UI root, and the game logic object, which starts the game on its first
        /// frame.
        /// </summary>
        public static GameLogic Load(string host, int port, bool tutorial = false)
        {
            Companions();
            RegisterResources();

            var constObject = Serialized.Build(typeof(GameConst), "GameConst");
            var gameConst = constObject.GetComponent<GameConst>();
            gameConst.m_TutorialEnabled = tutorial;
            var server = constObject.AddComponent<NamePortServerDesc>();
            Serialized.SetField(server, "defines", new[] { "RELEASE_STORE" });
            Serialized.SetField(server, "hostName", host);
            Serialized.SetField(server, "port", port);
            gameConst.m_ServerSettings.list = new ServerDesc[] { server };
            constObject.SetActive(true);

            foreach (var type in SceneObjects)
                Serialized.Build(type, type.Name).SetActive(true);
            var ui = Serialized.Build(typeof(GameUI), "UI Root");
            ShapeChat(ui.GetComponentsInChildren<PlayerCastleScreen>(true)[0].Controls.ChatScroll);
            ui.SetActive(true);

            var logic = Serialized.Build(typeof(GameLogic), "GameLogic");
            logic.SetActive(true);
            return logic.GetComponent<GameLogic>();
        }

        /// <summary>
        /// A blank placeholder prefab for each asset the catalog names, carrying the game's
        /// components that the asset's kind calls for.
        /// </summary>
        static void RegisterPrefabs(AssetsCatalogObject catalog)
        {
            var layouts = catalog.Layouts.ToDictionary(l => l.Name);
            foreach (var tile in catalog.Tiles)
                foreach (var path in new[] { tile.CityPath, tile.RunPath })
                    View<TileViewSettings>(path, tile.Name, layouts);
            foreach (var trap in catalog.Traps)
                foreach (var path in new[] { trap.CityPath, trap.RunPath })
                    View<TrapViewSettings>(path, trap.Name, layouts);
            foreach (var building in catalog.Buildings)
                foreach (var path in new[] { building.CityPath, building.RunPath })
                {
                    var prefab = View<BuildingViewSettings>(path, building.Name, layouts);
                    if (building.Name.StartsWith("TownHall"))
                    {
                        prefab.AddComponent<TownHallStorageComponent>().ResourceType = (int)ResourceTypes.Gold;
                        prefab.AddComponent<TownHallStorageComponent>().ResourceType = (int)ResourceTypes.Mana;
                    }
                    else if (building.Name.Contains("Mine"))
                        prefab.AddComponent<ResourceProductionBuildingComponent>().ResourceType = (int)Resource(building.Name);
                    else if (building.Name.Contains("Storage"))
                        prefab.AddComponent<ResourceStorageBuildingComponent>().ResourceType = (int)Resource(building.Name);
                }
            foreach (var rigger in catalog.Riggers)
                Projections(Prefab(rigger.Path, rigger.Name));
            foreach (var ruined in catalog.RuinedTraps)
                foreach (var path in new[] { ruined.CityPath, ruined.RunPath })
                    Projections(Prefab(path, ruined.Name));
            foreach (var sack in catalog.ResourceSacks)
            {
                var prefab = Prefab(sack.Path, sack.Name);
                prefab.AddComponent<TileComponent>();
                prefab.AddComponent<ResourceSackComponent>().ResourceType = (int)Resource(sack.Name);
                Layout(prefab, sack.Name, layouts);
                prefab.AddComponent<BoxCollider>();
            }
            foreach (var grave in catalog.ChampionGraves)
                Layout(Prefab(grave.Path, grave.Name), grave.Name, layouts);
            foreach (var entry in catalog.Roadblocks)
                foreach (var path in new[] { entry.CityPath, entry.RunPath })
                    Prefab(path, entry.Name);
            foreach (var entry in catalog.Skyboxes)
                foreach (var path in new[] { entry.CityPath, entry.RunPath })
                    Prefab(path, entry.Name);
            foreach (var entry in catalog.ResourceLayouts)
                Prefab(entry.Path, entry.Name);
        }

        static ResourceTypes Resource(string name)
        {
            return name.StartsWith("Gold") ? ResourceTypes.Gold : ResourceTypes.Mana;
        }

        static GameObject Prefab(string path, string name)
        {
            var prefab = new GameObject(name);
            Resources.Register(path, prefab);
            return prefab;
        }

        static GameObject View<TSettings>(string path, string name, System.Collections.Generic.Dictionary<string, GridLayout> layouts) where TSettings : Component
        {
            var prefab = Prefab(path, name);
            prefab.AddComponent<TSettings>();
            Layout(prefab, name, layouts);
            Projections(prefab);
            return prefab;
        }

        static void Layout(GameObject prefab, string name, System.Collections.Generic.Dictionary<string, GridLayout> layouts)
        {
            var layout = prefab.AddComponent<TileGridLayout>();
            layout.Markers = layouts[name].Markers;
            layout.Attached = layouts[name].Attached;
        }

        /// <summary>
        /// The four views of the object, one per quarter turn.
        /// </summary>
        static void Projections(GameObject prefab)
        {
            var projections = prefab.AddComponent<ProjectionControllerComponent>();
            projections.Projections = new GameObject[4];
            for (var i = 0; i < 4; i++)
            {
                projections.Projections[i] = new GameObject("Deg" + 90 * i);
                projections.Projections[i].transform.SetParent(prefab.transform, false);
            }
        }

        /// <summary>
        /// The chat's scroll view holds a table whose first child is the inactive row template.
        /// </summary>
        static void ShapeChat(UIScrollView scroll)
        {
            var table = new GameObject("Table");
            table.transform.SetParent(scroll.transform, false);
            table.AddComponent<UITable>();
            var row = Serialized.Build(typeof(ChatMessageController), "Row", table.transform);
            row.AddComponent<UITable>();
            var message = row.GetComponent<ChatMessageController>();
            message.Nickname.gameObject.AddComponent<UIButton>();
            message.Nickname.gameObject.AddComponent<BoxCollider>();
            message.Message.gameObject.AddComponent<BoxCollider>();
        }

        /// <summary>
        /// What sits beside the game's UI components in its prefabs.
        /// </summary>
        static void Companions()
        {
            var widget = new[] { typeof(UIWidget) };
            Serialized.Companions[typeof(UIButtonController)] = new[] { typeof(UIButton), typeof(UISprite) };
            Serialized.Companions[typeof(Assets.Scripts.UIControllers.UILabelController)] = new[] { typeof(UILabel) };
            Serialized.Companions[typeof(ShopItemController)] = new[] { typeof(UIButton) };
            Serialized.Companions[typeof(HelpShiftButton)] = new[] { typeof(UIButtonController) };
            Serialized.Companions[typeof(SollaRix.UIScreens.Builder.Scene.ProgressBars.UIProgressView)] = new[] { typeof(UIProgressBar), typeof(UILabel) };
            Serialized.Companions[typeof(Assets.Scripts.UIControllers.CustomToggleControllers.ToggleAlpha)] = new[] { typeof(UIToggle), typeof(UISprite) };
            Serialized.Companions[typeof(EnemyCastleController)] = new[] { typeof(UIPlayTween) };
            Serialized.Companions[typeof(Assets.Scripts.UIScreens.BattleMap.PVE.CastleController)] = new[] { typeof(UIPlayTween) };
            foreach (var type in new[] { typeof(ChampionTrainingProgressController), typeof(BuildingProgressController),
                typeof(SollaRix.UIScreens.Builder.Buildings.Mines.ResourcePopupControl), typeof(SollaRix.UIScreens.Builder.Buildings.StatusIcons.UIBuildingStatusIconControl),
                typeof(Assets.Scripts.UIScreens.Builder.Buildings.Mines.MinesSceneUIItemController),
                typeof(Assets.Scripts.UIScreens.Builder.Buildings.BuildingInfo.BuildingInfoViewComponent) })
                Serialized.Companions[type] = widget;
        }

        /// <summary>
        /// Registers the assets catalog, the tutorial table, and a placeholder prefab for each asset
        /// the catalog names.
        /// </summary>
        public static void RegisterResources()
        {
            var catalog = Serialized.Load(Path.Combine(ResourcesFolder, "AssetsCatalogData.json"), ScriptableObject.CreateInstance<AssetsCatalogObject>());
            Resources.Register("AssetsCatalogData", catalog);
            RegisterPrefabs(catalog);
            var table = Serialized.Load(Path.Combine(ResourcesFolder, "TutorialCommandTable.json"), ScriptableObject.CreateInstance<TutorialCommandTable>());
            Resources.Register("TutorialCommandTable", table);
        }
    }
}
