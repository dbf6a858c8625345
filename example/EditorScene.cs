// The developer city editor's start: the first scene with the editor's start behaviour, as the editor
// scene holds it, and no server; and the part Unity's editor plays for the city editor: it picks the
// map to edit and loads it.
using SollaRix.Client;
using SollaRix.Client.Camera;
using SollaRix.Client.CityBuilder.DevelopmentEditor;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameStart;
using SollaRix.Client.UI;
using SollaRix.Services;
using SollaRix.Services.Containers.Raid.Maps;
using SollaRix.Services.MapFormats.v4;
using UnityEngine;

namespace SollaRix.Example
{
    public static class EditorScene
    {
        /// <summary>
        /// Loads the scene with the editor's start behaviour and runs its first frame, in which the
        /// city builder starts in developer mode and adds the editor's component; then selects the
        /// plainest map there (the start tile alone), loads it as the game loads a castle it shows,
        /// and centres the camera over it.
        /// </summary>
        public static GameLogic Load()
        {
            var logic = Scene.Load(null, 0);
            Serialized.SetField(logic, "m_GameStartBehaviour", ScriptableObject.CreateInstance<EditorBehaviour>());
            ShapeItemsList(GameUI.CityEditor.Controls.ItemsSection);
            EngineLoop.Frame(1f / 30);

            var editor = Object.FindObjectOfType<CityEditorComponent>();
            var start = new Structure { Type = "RoadTier1TileS", Position = new IntVector2(10, 0) };
            editor.Maps = new[] { new Map { Name = "Start", Size = GameConst.PlayerDefaultMapSize, StartPosition = start.Position, Tiles = new[] { start } } };
            editor.SelectedMapIndex = 0;
            var map = editor.Maps[editor.SelectedMapIndex];
            MapManager.Instance.LoadPreviewMap(new PveRaidMapContainer { Map = map });
            // The map is built a frame after its load starts.
            EngineLoop.Frame(1f / 30);
            CameraController.Instance.CenterCameraOverGrid(map.Size);
            return logic;
        }

        /// <summary>
        /// The list's template is a button in the grid, whose label names the piece.
        /// </summary>
        static void ShapeItemsList(CityEditor.CityEditorSectionControls items)
        {
            Object.DestroyImmediate(items.GridElement);
            items.GridElement = Serialized.Build(typeof(UIButtonController), "Item", items.Grid.transform);
        }
    }
}
