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
using SollaRix.Client.Mechanics.Raid.ResourceGathering;
using SollaRix.Client.Mechanics.Raid.ResourceGathering.Layouts;
using SollaRix.Client.Mechanics.Raid.ResourceGathering.Prefabs;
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
            typeof(SollaRix.UIScreens.IncorrectClientVersionPanelController),
            typeof(SollaRix.Client.PushNotifications.PushNotificationsService), typeof(SollaRix.Client.Analytics.StatisticsComponent),
        };

        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// A tile's side in world units, as GameConst has it.
        /// </summary>
        public const float TileSize = 2f;

        /// <summary>
        /// Loads the first scene, as Unity does on start: the tuning values with the server to
        /// connect to, the UI root, and the game logic object, which starts the game on its first
        /// frame.
        /// </summary>
        public static GameLogic Load(string host, int port, bool tutorial = false)
        {
            Companions();
            RegisterResources();
            // The game restarts by loading its first scene again.
            Application.RegisterLevel(0, "Game", () => Build(host, port, tutorial));
            return Build(host, port, tutorial);
        }

        static GameLogic Build(string host, int port, bool tutorial)
        {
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
            ShapeMusic(UnityEngine.Object.FindObjectOfType<MusicManager>());
            RaidLoot();
            var iap = Serialized.Build(typeof(SollaRix.Purchases.IAPManager), "IAPManager");
            Serialized.SetField(iap.GetComponent<SollaRix.Purchases.IAPManager>(), "packs", CrystalPacks());
            iap.SetActive(true);
            var ui = Serialized.Build(typeof(GameUI), "UI Root");
            ShapeChat(ui.GetComponentsInChildren<PlayerCastleScreen>(true)[0].Controls.ChatScroll);
            ShapeRaidResult(ui.GetComponentsInChildren<VictoryDefeatPanelController>(true)[0]);
            ShareTileUI(ui);
            ShapeCrystalPacks(ui.GetComponentsInChildren<Assets.Scripts.UIScreens.Builder.Shop.ShopController>(true)[0]);
            ShapeShop(ui.GetComponentsInChildren<Assets.Scripts.UIScreens.Builder.Shop.ShopController>(true)[0]);
            ShapeTutorialScreen(Serialized.Build(typeof(SollaRix.Client.Tutorial.UI.TutorialScreenController), "TutorialScreen", ui.transform));
            ShapeBattleMap(ui);
            ShapeCastleStars(GameUIMap(ui).Controls.CastleTemplate);
            ShapeBuildingMenus(ui);
            ShapeJournal(ui);
            var registration = ui.GetComponentsInChildren<Assets.Scripts.UIScreens.RegistrationScreen>(true)[0].Controls;
            registration.NicknameInput.label = registration.NicknameLabel;
            HideWindows(ui);

            // The game logic wakes before the UI root, whose screens start its activities.
            var logic = Serialized.Build(typeof(GameLogic), "GameLogic");
            logic.SetActive(true);
            ui.SetActive(true);
            return logic.GetComponent<GameLogic>();
        }

        static Assets.Scripts.UIControllers.MapController GameUIMap(GameObject ui)
        {
            return ui.GetComponentsInChildren<Assets.Scripts.UIScreens.BattleMap.BattleMapController>(true)[0].Controls.PvEMapController;
        }

        /// <summary>
        /// A plain NGUI button whose click calls the handler, as a scene's onClick does.
        /// </summary>
        static UIButton Button(string name, Transform parent, EventDelegate.Callback click)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.AddComponent<BoxCollider>();
            var button = go.AddComponent<UIButton>();
            button.onClick.Add(new EventDelegate(click));
            return button;
        }

        /// <summary>
        /// The battle map screen holds the one PvE map (which the game UI and the castle screen
        /// link as well), its close button, the attack button and the opponent search that its PvP
        /// button opens. It waits hidden until the castle's battle map button opens it; the map
        /// preview has a button back to the castle. The map's castle template waits hidden, and its
        /// selection tween, when played, shows the castle's loot.
        /// </summary>
        static void ShapeBattleMap(GameObject ui)
        {
            var gameUI = ui.GetComponent<GameUI>();
            var castle = ui.GetComponentsInChildren<PlayerCastleScreen>(true)[0];
            var battleMap = ui.GetComponentsInChildren<Assets.Scripts.UIScreens.BattleMap.BattleMapController>(true)[0];
            var screen = battleMap.Controls.BattleMapScreen.transform;
            var map = GameUIMap(ui);
            map.transform.SetParent(screen, false);
            battleMap.Controls.CloseButton.transform.SetParent(screen, false);
            foreach (var copy in ui.GetComponentsInChildren<Assets.Scripts.UIControllers.MapController>(true))
                if (copy != map) UnityEngine.Object.DestroyImmediate(copy.gameObject);
            Serialized.SetField(gameUI, "_mapController", map);
            castle.Controls.MapController = map;
            var template = map.Controls.CastleTemplate;
            template.gameObject.SetActive(false);
            template.GetComponent<UIPlayTween>().onFinished.Add(new EventDelegate(template, "TweenPlayed"));

            Serialized.Build(typeof(AttackPvpCastleButtonController), "AttackPvpCastleButton", screen).SetActive(true);
            var search = Serialized.Build(typeof(Assets.Scripts.UIScreens.BattleMap.PVP.OpponentSelectionScreen), "OpponentSelection", screen);
            Button("PvpButton", screen, () => search.SetActive(true));
            screen.gameObject.SetActive(false);
            castle.Controls.SelectPveMapButton.Button.onClick.Add(new EventDelegate(gameUI.LevelSelectButtonClick));
            Button("BackToPlayerCastle", ui.GetComponentsInChildren<Assets.Scripts.UIScreens.MapPreview.MapPreviewScreen>(true)[0].Controls.Panel.transform,
                gameUI.BackToPlayerCastleButtonClick);
        }

        /// <summary>
        /// The music manager has music and sounds on, and a blank placeholder for each clip.
        /// </summary>
        static void ShapeMusic(MusicManager music)
        {
            Serialized.SetField(music, "_enableMusic", true);
            Serialized.SetField(music, "_enableSounds", true);
            foreach (var clip in Serialized.Fields(typeof(MusicManager)).Where(f => f.FieldType == typeof(AudioClip)))
                clip.SetValue(music, new AudioClip { name = clip.Name });
        }

        /// <summary>
        /// A blank placeholder prefab for each asset the catalog names, carrying the game's
        /// components that the asset's kind calls for. The castle's resource components are on the
        /// castle's buildings alone: the raid gives its storages their raid controller itself.
        /// </summary>
        static void RegisterPrefabs(AssetsCatalogObject catalog)
        {
            var layouts = catalog.Layouts.ToDictionary(l => l.Name);
            foreach (var tile in catalog.Tiles)
                foreach (var path in new[] { tile.CityPath, tile.RunPath })
                    View<TileViewSettings>(path, tile.Name, layouts);
            foreach (var trap in catalog.Traps)
            {
                var settings = View<TrapViewSettings>(trap.CityPath, trap.Name, layouts).GetComponent<TrapViewSettings>();
                Scaffolds(settings);
                var ruined = catalog.RuinedTraps.FirstOrDefault(r => trap.Name.StartsWith(r.Name.Replace("Ruined", "")));
                settings.RuinedType = ruined != null ? ruined.Name : null;
                RunTrap(trap.RunPath, trap.Name, layouts);
            }
            foreach (var building in catalog.Buildings)
                foreach (var path in new[] { building.CityPath, building.RunPath })
                {
                    var prefab = View<BuildingViewSettings>(path, building.Name, layouts);
                    Scaffolds(prefab.GetComponent<BuildingViewSettings>());
                    if (path == building.RunPath)
                        continue;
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
                Prefab(entry.Path, entry.Name).AddComponent<RaidResourcesLayoutComponent>();
            foreach (var character in catalog.Characters)
                Champion(character.Path, character.Name);
            foreach (var pile in RaidPiles)
                Pile(pile);
        }

        /// <summary>
        /// The controller each kind of trap carries in the raid, by the start of its catalog name.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<string, Type> TrapControllers = new System.Collections.Generic.Dictionary<string, Type>
        {
            { "FloorMines", typeof(SollaRix.Client.Mechanics.TrapControllers.FloorMines.FloorminesTrapController) },
        };

        /// <summary>
        /// A trap as the raid shows it: its controller, with what the controller's settings link, and
        /// a trigger the size of a tile that the champion runs into.
        /// </summary>
        static void RunTrap(string path, string name, System.Collections.Generic.Dictionary<string, GridLayout> layouts)
        {
            var controller = TrapControllers.First(t => name.StartsWith(t.Key)).Value;
            var prefab = Serialized.Build(controller, name);
            Resources.Register(path, prefab);
            prefab.SetActive(true);
            prefab.AddComponent<TrapViewSettings>();
            Layout(prefab, name, layouts);
            Projections(prefab);
            var trigger = prefab.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.size = new Vector3(TileSize, 2f, TileSize);
        }

        /// <summary>
        /// The ultimate each champion's prefab is set to, by the champion's catalog name.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<string, UnitController.Ultimates> ChampionUltimates = new System.Collections.Generic.Dictionary<string, UnitController.Ultimates>
        {
            { "Warrior", UnitController.Ultimates.Rage },
            { "Archer", UnitController.Ultimates.Dash },
        };

        /// <summary>
        /// The champion's animator controller, with the layers and states the game reads: the wall
        /// bounce and the bounce-outs play to their layer's Last state, the dizzy bounce holds, and
        /// the Return clip ends with the event that turns the champion round.
        /// </summary>
        static readonly RuntimeAnimatorController ChampionAnimator = MakeChampionAnimator();

        static RuntimeAnimatorController MakeChampionAnimator()
        {
            var animator = new RuntimeAnimatorController { name = "Champion" };
            animator.AddState(0, "idle", "Base Layer.Idle", 1f);
            animator.AddState(0, "wallBounce", "Base Layer.WallBounce", 0.5f, "Base Layer.Last", condition: "wallDizzy", conditionValue: false);
            animator.AddState(0, "wallBounce", "Base Layer.WallBounceDizzy", 1f, condition: "wallDizzy");
            animator.AddState(0, "return", "Base Layer.Return", 0.8f, clipEvent: "OnAnimationFinished");
            animator.AddState(3, "wallBounceOutR", "WallBounceOutR Layer.WallBounceOutR", 0.5f, "WallBounceOutR Layer.Last");
            animator.AddState(4, "wallBounceOutL", "WallBounceOutL Layer.WallBounceOutL", 0.5f, "WallBounceOutL Layer.Last");
            return animator;
        }

        /// <summary>
        /// A champion as its prefab holds it: the unit with the controllers, ultimates and effects
        /// it links, its animator, the skinned model, and a trigger capsule on a kinematic body
        /// that meets traps, storages and loot.
        /// </summary>
        static void Champion(string path, string name)
        {
            var prefab = Serialized.Build(typeof(UnitController), name);
            var unit = prefab.GetComponent<UnitController>();
            unit.CurrentUltimate = ChampionUltimates[name];
            // The prefab's run tuning: the code's defaults suit tiles of 10 units, so each distance
            // and speed is scaled to the scene's tile.
            const float run = TileSize / 10f;
            Scale(run, unit.Settings, "CommonSpeed", "MaxSpeed");
            Scale(run, unit, "Acceleration");
            Scale(run, unit.Turn, "TurnEnd", "TurnStart", "TurnSwipeReceiveDist");
            Scale(run, unit.JumpIn, "JumpHeight", "TotalJumpDistance");
            Scale(run, unit.JumpOut, "JumpHeight", "TotalJumpDistance");
            Scale(run, unit.TumbleIn, "TotalTumbleDistance");
            Scale(run, unit.TumbleOut, "TotalTumbleDistance");
            Scale(run, unit.TrapBounce, "TrapBounceDistance");
            Scale(run, unit.UltimateDashTrack, "DashMaxDistance", "StartSpeed", "BrakingAcceleration");
            Scale(run, unit.UltimateShieldRushTrack, "RushMaxDistance", "StartSpeed", "BrakingAcceleration");
            Scale(run, unit.UltimateDestructiveLeapTrack, "Distance", "Height");
            Scale(run, unit.UltimateFlightTrack, "TurnEnd", "TurnStartDistance", "TurnSwipeReceiveDist", "SpeedBonus");
            // The effects' art: each effect prefab is a particle system, each effect material a blank one.
            var effects = unit.EffectSettings;
            foreach (var effect in typeof(SollaRix.Client.Character.Effects.EffectSettings).GetFields().Select(f => f.GetValue(effects)))
                foreach (var art in effect.GetType().GetFields())
                {
                    if (art.FieldType == typeof(Material) && art.GetValue(effect) == null)
                        art.SetValue(effect, new Material(Shader.Find("Diffuse")));
                    else if (art.FieldType == typeof(GameObject) && art.GetValue(effect) is GameObject particles && particles.GetComponent<ParticleSystem>() == null)
                        particles.AddComponent<ParticleSystem>();
                }
            // The roar's wave is a field with its core and its rings of particles.
            var wave = effects.RoarWave.RoarWaveEffectPrefab;
            Blank<MeshRenderer>(wave);
            foreach (var part in new[] { "Core", "Rings" })
            {
                var piece = new GameObject(part);
                piece.transform.SetParent(wave.transform, false);
                Blank<MeshRenderer>(piece);
            }
            wave.transform.FindChild("Rings").gameObject.AddComponent<ParticleSystem>();
            prefab.AddComponent<Animator>().runtimeAnimatorController = ChampionAnimator;
            prefab.AddComponent<SollaRix.Client.Character.AnimatorController>();
            var capsule = prefab.AddComponent<CapsuleCollider>();
            capsule.isTrigger = true;
            capsule.center = new Vector3(0f, 1f, 0f);
            var body = prefab.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;
            var model = new GameObject("Model");
            model.transform.SetParent(prefab.transform, false);
            Blank<SkinnedMeshRenderer>(model);
            var bone = new GameObject("Root");
            bone.transform.SetParent(model.transform, false);
            model.GetComponent<SkinnedMeshRenderer>().rootBone = bone.transform;
            Resources.Register(path, prefab);
            prefab.SetActive(true);
        }

        /// <summary>
        /// Multiplies the named float fields of the settings by the factor.
        /// </summary>
        static void Scale(float factor, object settings, params string[] fields)
        {
            foreach (var field in fields)
            {
                var f = settings.GetType().GetField(field);
                f.SetValue(settings, (float)f.GetValue(settings) * factor);
            }
        }

        /// <summary>
        /// A renderer of blank art: one blank material.
        /// </summary>
        static void Blank<TRenderer>(GameObject go) where TRenderer : Renderer
        {
            go.AddComponent<TRenderer>().sharedMaterials = new[] { new Material(Shader.Find("Diffuse")) };
        }

        /// <summary>
        /// The loot piles the raid lays out, by the field of the raid's loot prefabs list that
        /// links them, under Run/RaidResources/.
        /// </summary>
        static readonly string[] RaidPiles = { "StarStoragePrefab", "GoldStoragePrefab", "ManaStoragePrefab", "GoldPrefab", "ManaPrefab" };

        static void Pile(string name)
        {
            var prefab = Prefab("Run/RaidResources/" + name, name);
            prefab.AddComponent<RaidResourceComponent>();
            var trigger = prefab.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.size = new Vector3(TileSize / 2, 2f, TileSize / 2);
        }

        /// <summary>
        /// The raid's loot prefabs list, linking the registered piles.
        /// </summary>
        static void RaidLoot()
        {
            var loot = new GameObject("RaidResourcesPrefabs");
            loot.SetActive(false);
            var list = loot.AddComponent<RaidResourcesPrefabsListComponent>();
            foreach (var pile in RaidPiles)
                Serialized.SetField(list, pile, Resources.Load("Run/RaidResources/" + pile));
            loot.SetActive(true);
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

        /// <summary>
        /// The scaffolds a building shows while it is constructed or upgraded.
        /// </summary>
        static void Scaffolds(BuildingViewSettings settings)
        {
            settings.BuildingRiggerType = "BuildingRigger";
            settings.UpgradingRiggerType = "UpgradingRigger";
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
        /// The tutorial's overlay under the UI root, known to the tutorial by its marker; the input
        /// blocker, the hero and the arrows wait hidden until a tutorial command shows them.
        /// </summary>
        static void ShapeTutorialScreen(GameObject screen)
        {
            screen.AddComponent<TutorialMarkerComponent>();
            foreach (var part in new[] { "_blockPanel", "_hero", "_arrow", "_swipeArrow" })
                screen.transform.FindChild(part).gameObject.SetActive(false);
            screen.SetActive(true);
        }

        /// <summary>
        /// A campaign castle shows the stars won on it: its visited state's container holds the three
        /// star sprites.
        /// </summary>
        static void ShapeCastleStars(Assets.Scripts.UIScreens.BattleMap.PVE.CastleController castle)
        {
            var visited = (Assets.Scripts.UIScreens.BattleMap.PVE.CastleVisitedStateControls)Serialized.Fields(castle.GetType())
                .First(f => f.Name == "_visitedStateControls").GetValue(castle);
            for (var i = 0; i < 3; i++)
            {
                var star = new GameObject("Star" + i);
                star.transform.SetParent(visited.StarsContainer.transform, false);
                star.AddComponent<UISprite>();
            }
        }

        /// <summary>
        /// The crystal packs the in-app purchase manager offers: store product id and crystals.
        /// </summary>
        static CrystalPackDescription[] CrystalPacks()
        {
            return new[] { CrystalPack("crystals.pack1", 500), CrystalPack("crystals.pack2", 1200) };
        }

        static CrystalPackDescription CrystalPack(string id, int amount)
        {
            var pack = new CrystalPackDescription();
            Serialized.SetField(pack, "id", id);
            Serialized.SetField(pack, "title", amount + " Crystals");
            Serialized.SetField(pack, "amount", amount);
            return pack;
        }

        /// <summary>
        /// The shop's crystal section is the one that offers the crystal packs: one entry per pack,
        /// cloned from its hidden template into its grid.
        /// </summary>
        static void ShapeCrystalPacks(Assets.Scripts.UIScreens.Builder.Shop.ShopController shop)
        {
            var old = shop.CrystalSection.gameObject;
            var section = Serialized.Build(typeof(Assets.Scripts.UIScreens.Builder.Shop.CrystalsShopSection), old.name, old.transform.parent)
                .GetComponent<Assets.Scripts.UIScreens.Builder.Shop.CrystalsShopSection>();
            UnityEngine.Object.DestroyImmediate(old);
            section.gameObject.SetActive(true);
            section.itemTemplate = Serialized.Build(typeof(GemShopItemController), "GemPack", section.grid.transform);
            shop.CrystalSection = section;
        }

        /// <summary>
        /// The shop is its own window object, hidden until a section is opened (the castle's shop
        /// button opens the economy); each tab, tapped, shows its section. The entries the sections
        /// sell: gold and elixir for crystals (a tenth of the capacity, and a fill) with the crystal
        /// packs, the buildings of the catalog and the builders hut with the economy, the trap and
        /// the roads with the defence, the shields by their ids.
        /// </summary>
        static void ShapeShop(Assets.Scripts.UIScreens.Builder.Shop.ShopController shop)
        {
            shop.uiObject = shop.gameObject;
            shop.gameObject.SetActive(false);
            var sections = new[] { shop.CrystalSection, shop.EconomySection, shop.DefenceSection, shop.ShieldSection };
            shop.SectionActivator.TabItems = sections.Select(section =>
            {
                var tab = Button(section.name + "Tab", shop.SectionActivator.transform, () => shop.SectionActivator.Activate(section.gameObject));
                var toggle = tab.gameObject.AddComponent<UIToggle>();
                toggle.onChange.Add(new EventDelegate(() => section.gameObject.SetActive(toggle.value)));
                section.gameObject.SetActive(false);
                return new Assets.Scripts.UIControllers.CustomToggleControllers.TabItem { AssociatedObject = section.gameObject, Toggle = toggle };
            }).ToArray();
            var castle = shop.transform.root.GetComponentsInChildren<PlayerCastleScreen>(true)[0];
            castle.Controls.ShopButtonGameObject.AddComponent<BoxCollider>();
            castle.Controls.ShopButtonGameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => shop.OpenEconomySection()));
            ShopItems(shop.CrystalSection, ShopItem<ResourceBundleShopItemController>("Gold", 10), ShopItem<ResourceFillShopItemController>("Gold", 0),
                ShopItem<ResourceBundleShopItemController>("Mana", 10), ShopItem<ResourceFillShopItemController>("Mana", 0));
            ShopItems(shop.EconomySection, ShopItem<BuildingShopItemController>("GoldMineTier1Building", 0), ShopItem<BuildingShopItemController>("ManaMineTier1Building", 0),
                ShopItem<BuildingShopItemController>("GoldStorageTier1Building", 0), ShopItem<BuildingShopItemController>("ManaStorageTier1Building", 0),
                ShopItem<BuildingShopItemController>("TavernTier1Building", 0), ShopItem<BuildingShopItemController>("MagicForgeTier1Building", 0),
                ShopItem<BuildersRoomShopItemController>("", 0));
            ShopItems(shop.DefenceSection, ShopItem<TrapShopItemController>("FloorMinesTier1Trap", 0), ShopItem<TileShopItemController>("RoadTier1TileB", 0),
                ShopItem<TileShopItemController>("RoadTier1TileL", 0), ShopItem<TileShopItemController>("RoadTier1TileT", 0));
            ShopItems(shop.ShieldSection, ShopItem<CastleShieldShopItemController>("1 day", 1), ShopItem<CastleShieldShopItemController>("2 days", 2));
        }

        static ShopItemController ShopItem<T>(string item, int amount) where T : ShopItemController
        {
            var entry = Serialized.Build(typeof(T), typeof(T).Name.Replace("ShopItemController", "") + item).GetComponent<T>();
            entry.Item = item;
            entry.ItemAmount = amount;
            return entry;
        }

        static void ShopItems(Assets.Scripts.UIScreens.Builder.Shop.ShopSection section, params ShopItemController[] entries)
        {
            var items = (System.Collections.Generic.List<ShopItemController>)Serialized.Fields(typeof(Assets.Scripts.UIScreens.Builder.Shop.ShopSection)).First(f => f.Name == "_items").GetValue(section);
            foreach (var entry in entries)
            {
                entry.transform.SetParent(section.transform, false);
                entry.gameObject.SetActive(true);
                items.Add(entry);
            }
        }

        /// <summary>
        /// The castle screen and the shop link the scene's one tile UI (rotate and remove buttons by
        /// the selected tile), not tile UIs of their own.
        /// </summary>
        static void ShareTileUI(GameObject ui)
        {
            var tileUI = SollaRix.Client.UIScreens.Builder.TileUIController.Instance;
            var castle = ui.GetComponentsInChildren<PlayerCastleScreen>(true)[0];
            var shop = ui.GetComponentsInChildren<Assets.Scripts.UIScreens.Builder.Shop.ShopController>(true)[0];
            UnityEngine.Object.DestroyImmediate(castle.Controls.TileUIController.gameObject);
            UnityEngine.Object.DestroyImmediate(shop.TileUIController.gameObject);
            castle.Controls.TileUIController = tileUI;
            shop.TileUIController = tileUI;
        }

        /// <summary>
        /// The raid result panel shows three stars, each a lit and an unlit sprite, and its rating
        /// label sits in a row of its own, which the panel hides when there is no rating.
        /// </summary>
        static void ShapeRaidResult(VictoryDefeatPanelController panel)
        {
            // The panel the result shows is the controller's own, which its return hides.
            UnityEngine.Object.DestroyImmediate(panel.Controls.Panel.gameObject);
            panel.Controls.Panel = panel.gameObject.AddComponent<UIWidget>();
            var rating = new GameObject("Rating");
            rating.transform.SetParent(panel.transform, false);
            panel.Controls.RatingLabel.transform.SetParent(rating.transform, false);
            panel.Controls.Stars = new GameUI.ToggleControl[3];
            for (var i = 0; i < 3; i++)
            {
                var star = new GameObject("Star" + i);
                star.transform.SetParent(panel.transform, false);
                panel.Controls.Stars[i] = new GameUI.ToggleControl();
                foreach (var lit in new[] { true, false })
                {
                    var sprite = new GameObject(lit ? "Active" : "Passive");
                    sprite.transform.SetParent(star.transform, false);
                    if (lit) panel.Controls.Stars[i].Active = sprite.AddComponent<UISprite>();
                    else panel.Controls.Stars[i].Passive = sprite.AddComponent<UISprite>();
                }
            }
            panel.gameObject.SetActive(false);
        }

        /// <summary>
        /// The stats of the champion window, each with a row of its own.
        /// </summary>
        static readonly string[] StatIcons = { "health", "trainCost", "energyBurn", "trainTime", "cooldownTime", "durationTime" };

        /// <summary>
        /// The menus of the selected building sit on the castle screen's panel, which the screen
        /// shows once the castle is the game's screen. The tavern and the forge share one champion
        /// window, which goes back to the palette or the forge; each slot of the palette and of the
        /// forge is for one champion type of the catalog. The windows and the menus, each with its
        /// buttons, wait hidden until the game shows one.
        /// </summary>
        static void ShapeBuildingMenus(GameObject ui)
        {
            var panel = ui.GetComponentsInChildren<PlayerCastleScreen>(true)[0].Controls.Panel;
            panel.SetActive(false);
            var menus = Serialized.Build(typeof(SollaRix.Client.UI.ContextUI.ContextUIController), "ContextUI", panel.transform)
                .GetComponent<SollaRix.Client.UI.ContextUI.ContextUIController>();
            var info = menus.Tavern.ChampionInfoWindow;
            var palette = menus.Tavern.ChampionsPalleteWindow;
            var forge = menus.MagicForge.MainWindow;
            foreach (var copy in new MonoBehaviour[] { info.ChampionsPalleteWindow, info.MagicForgeWindow, palette.ChampionInfoWindowController,
                forge.ChampionInfoWindowController, menus.ChampionTrainingProgressManager, menus.Shop })
                UnityEngine.Object.DestroyImmediate(copy.gameObject);
            info.ChampionsPalleteWindow = palette;
            info.MagicForgeWindow = forge;
            palette.ChampionInfoWindowController = info;
            forge.ChampionInfoWindowController = info;
            menus.ChampionTrainingProgressManager = ui.GetComponentsInChildren<ChampionTrainingProgressManager>(true)[0];
            // The champion window's stat rows each show a blank placeholder icon of the Icons atlas.
            foreach (var stat in StatIcons)
                ((SollaRix.UIScreens.Builder.Buildings.Tavern.ChampionInfo.UIChampionPropertySettings)Serialized.Fields(info.GetType())
                    .Single(f => f.Name == "_" + stat + "Settings").GetValue(info)).IconData = "Icons." + stat;
            var types = new[] { "Knight", "Ranger" };
            palette.ItemControllers = ChampionSlots(palette.ItemControllers, types, (slot, type) => slot.ChampionType = type);
            forge.ItemControllers = ChampionSlots(forge.ItemControllers, types, (slot, type) => slot.ChampionType = type);
            menus.BuildersHut.InfoButton.transform.SetParent(menus.BuildersHut.Container.transform, false);
            menus.EditMode.RotateButtonController.transform.SetParent(menus.EditMode.Container.transform, false);
            menus.EditMode.SwapButtonController.transform.SetParent(menus.EditMode.Container.transform, false);
            foreach (var window in new Component[] { info, palette, forge, menus.Basic, menus.Instant.ContextUI, menus.Tavern.NormalContextUI,
                menus.Tavern.BoostedContextUI, menus.Tavern.TrainNormalContextUI, menus.Tavern.TrainBoostContextUI, menus.MagicForge.StallContextUI,
                menus.MagicForge.ProgressContextUI, menus.Mines.BasicContextUI, menus.Mines.NormalContextUI, menus.Mines.BoostedContextUI,
                menus.BuildersHut.Container, menus.EditMode.Container })
                window.gameObject.SetActive(false);
            menus.gameObject.SetActive(true);
        }

        static T[] ChampionSlots<T>(T[] slots, string[] types, Action<T, string> setType) where T : Component
        {
            for (var i = types.Length; i < slots.Length; i++)
                UnityEngine.Object.DestroyImmediate(slots[i].gameObject);
            for (var i = 0; i < types.Length; i++)
            {
                setType(slots[i], types[i]);
                slots[i].name = types[i];
            }
            return slots.Take(types.Length).ToArray();
        }

        /// <summary>
        /// The inbox journal, a window of the UI root that waits hidden until the castle's inbox
        /// button opens it: a defence and an attack tab, each a battle log whose grid holds the
        /// hidden row template (three stars, an icon per champion type, named by the type).
        /// </summary>
        static void ShapeJournal(GameObject ui)
        {
            var journal = Serialized.Build(typeof(InboxJournalPanelController), "InboxJournal", ui.transform).GetComponent<InboxJournalPanelController>();
            journal.sections = new[]
            {
                JournalSection(journal, SollaRix.UIScreens.Inbox.BattleLogSectionController.RaidType.Defence),
                JournalSection(journal, SollaRix.UIScreens.Inbox.BattleLogSectionController.RaidType.Attack)
            };
            Button("InboxButton", ui.GetComponentsInChildren<PlayerCastleScreen>(true)[0].Controls.Panel.transform, () => journal.gameObject.SetActive(true));
        }

        static InboxJournalPanelController.Section JournalSection(InboxJournalPanelController journal, SollaRix.UIScreens.Inbox.BattleLogSectionController.RaidType type)
        {
            var tab = Serialized.Build(typeof(UIButtonController), type + "Tab", journal.transform);
            tab.SetActive(true);
            var views = new[] { "Active", "Inactive" }.Select(view => new GameObject(view)).ToArray();
            foreach (var view in views) view.transform.SetParent(tab.transform, false);
            var log = Serialized.Build(typeof(SollaRix.UIScreens.Inbox.BattleLogSectionController), type + "Log", journal.transform)
                .GetComponent<SollaRix.UIScreens.Inbox.BattleLogSectionController>();
            log.raidType = type;
            UnityEngine.Object.DestroyImmediate(log.ItemTemplate);
            log.ItemTemplate = Serialized.Build(typeof(BattleLogItemController), "Row", log.Grid.transform);
            var row = log.ItemTemplate.GetComponent<BattleLogItemController>();
            row.stars = Enumerable.Range(0, 3).Select(i => new GameUI.ToggleControl { Active = Sprite("Star" + i + "On", row.transform), Passive = Sprite("Star" + i + "Off", row.transform) }).ToArray();
            row.championIcons = ChampionSlots(row.championIcons.Select(icon => icon.transform).ToArray(), new[] { "Knight", "Ranger" }, (icon, name) => { })
                .Select(icon => icon.gameObject).ToArray();
            return new InboxJournalPanelController.Section { tab = tab.GetComponent<UIButtonController>(), activeView = views[0], inactiveView = views[1], section = log };
        }

        static UISprite Sprite(string name, Transform parent)
        {
            var sprite = new GameObject(name);
            sprite.transform.SetParent(parent, false);
            return sprite.AddComponent<UISprite>();
        }

        /// <summary>
        /// Message boxes are panels of the UI root, shown over whichever window asked; they, the raid
        /// notice and the update prompt wait hidden until the game shows them.
        /// </summary>
        static void HideWindows(GameObject ui)
        {
            foreach (var box in ui.GetComponentsInChildren<Assets.Scripts.UIControllers.UIMessageBoxController>(true))
            {
                box.transform.SetParent(ui.transform, false);
                box.gameObject.SetActive(true);
                box.Panel.gameObject.SetActive(false);
            }
            ui.GetComponentsInChildren<SollaRix.UIScreens.Inbox.Notification.InboxNotificationPanelController>(true)[0].gameObject.SetActive(false);
            var update = UnityEngine.Object.FindObjectOfType<SollaRix.UIScreens.IncorrectClientVersionPanelController>();
            ((GameObject)Serialized.Fields(update.GetType()).First(f => f.Name == "uiObject").GetValue(update)).SetActive(false);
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
            Serialized.Companions[typeof(UIScrollView)] = new[] { typeof(UIPanel) };
            foreach (var type in new[] { typeof(ChampionTrainingProgressController), typeof(BuildingProgressController),
                typeof(SollaRix.UIScreens.Builder.Buildings.Mines.ResourcePopupControl), typeof(SollaRix.UIScreens.Builder.Buildings.StatusIcons.UIBuildingStatusIconControl),
                typeof(Assets.Scripts.UIScreens.Builder.Buildings.Mines.MinesSceneUIItemController),
                typeof(Assets.Scripts.UIScreens.Builder.Buildings.BuildingInfo.BuildingInfoViewComponent) })
                Serialized.Companions[type] = widget;
        }

        /// <summary>
        /// Registers the assets catalog, the tutorial table, a placeholder prefab for each asset the
        /// catalog names, and the atlas holder.
        /// </summary>
        public static void RegisterResources()
        {
            var catalog = Serialized.Load(Path.Combine(ResourcesFolder, "AssetsCatalogData.json"), ScriptableObject.CreateInstance<AssetsCatalogObject>());
            Resources.Register("AssetsCatalogData", catalog);
            RegisterPrefabs(catalog);
            var table = Serialized.Load(Path.Combine(ResourcesFolder, "TutorialCommandTable.json"), ScriptableObject.CreateInstance<TutorialCommandTable>());
            Resources.Register("TutorialCommandTable", table);
            RegisterAtlases();
        }

        /// <summary>
        /// The atlas holder that icons are shown from, with a blank placeholder atlas for each
        /// "Atlas.Sprite" icon info that the game gives: the tutorial table's hero, the resource
        /// icons and the fallback icon that the game's code names, the icons of the buildings,
        /// champions and ultimates that the server's reference data names, and the champion
        /// window's stat icons.
        /// </summary>
        static void RegisterAtlases()
        {
            var holder = ScriptableObject.CreateInstance<SollaRix.Client.Extensions.AtlasTools.AtlasHolder>();
            holder.AtlasCollection = new System.Collections.Generic.List<UIAtlas>
            {
                Atlas("Tutorial", "Hero"),
                Atlas("Traps", "goldCoinIcon", "elixirDropIcon", "buildCancelButton"),
                Atlas("Icons", new[] { "TownHallIcon", "GoldMineIcon", "ManaMineIcon", "GoldStorageIcon", "ManaStorageIcon", "TavernIcon", "MagicForgeIcon",
                    "BuildersHutIcon", "FloorMinesIcon", "PortalIcon", "RoadIcon", "RoadTurnIcon", "RoadForkIcon",
                    "KnightIcon", "KnightBigIcon", "RangerIcon", "RangerBigIcon", "RageIcon", "DashIcon" }.Concat(StatIcons).ToArray()),
            };
            Resources.Register("AtlasHolder", holder);
        }

        /// <summary>
        /// An atlas holding a sprite of each name; it is an asset, as an atlas prefab is.
        /// </summary>
        static UIAtlas Atlas(string name, params string[] sprites)
        {
            var atlas = new GameObject(name);
            Resources.Register("Atlases/" + name, atlas);
            var placeholder = atlas.AddComponent<UIAtlas>();
            placeholder.spriteList = sprites.Select(sprite => new UISpriteData { name = sprite }).ToList();
            return placeholder;
        }
    }
}
