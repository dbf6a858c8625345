using SollaRix.Client.Camera;
using SollaRix.Tests.Game;
using UnityEngine;
using Xunit;

namespace SollaRix.Tests.City
{
    public class CameraTests
    {
        [Fact]
        public void A_pinch_zooms_within_the_presets_limits_and_drags_pan_the_castle_again_and_again()
        {
            using (var game = GameSession.OpenCastle())
            {
                var camera = CameraController.Camera;
                var preset = CameraController.Instance.CityBuilder.ActivePreset;
                // The first touch clamps the view to the castle: zoomed out as far as it fits.
                Drag(game, new Vector2(640f, 360f), new Vector2(630f, 360f));
                var size = camera.orthographicSize;
                Pinch(game, 100f, 100f, 120f, 150f);
                Assert.True(camera.orthographicSize < size, "the pinch did not zoom in");
                Assert.InRange(camera.orthographicSize, preset.MinHeight, preset.MaxHeight);

                for (var i = 0; i < 2; i++)
                {
                    var before = camera.transform.position;
                    Drag(game, new Vector2(700f, 360f), new Vector2(650f, 360f), new Vector2(600f, 360f));
                    Assert.True((camera.transform.position - before).magnitude > 1f, "drag " + (i + 1) + " did not pan");
                }
            }
        }

        /// <summary>
        /// A finger put down at the first point, moved frame by frame through the others, lifted.
        /// </summary>
        static void Drag(GameSession game, params Vector2[] points)
        {
            EasyTouch.RaiseTouchStart(new Gesture { position = points[0] });
            game.Frames(1);
            for (var i = 1; i < points.Length; i++)
            {
                EasyTouch.RaiseTouchDown(new Gesture { position = points[i] });
                game.Frames(1);
            }
            EasyTouch.RaiseTouchUp(new Gesture { position = points[points.Length - 1] });
            game.Frames(1);
        }

        /// <summary>
        /// Two fingers about the middle of the screen, put down the first distance apart and
        /// spread frame by frame to the others (the game takes the first move as the start), then
        /// lifted.
        /// </summary>
        static void Pinch(GameSession game, params float[] spreads)
        {
            var middle = new Vector2(640f, 360f);
            for (var i = 0; i < spreads.Length; i++)
            {
                foreach (var side in new[] { -0.5f, 0.5f })
                {
                    var finger = new Gesture { position = middle + new Vector2(spreads[i] * side, 0f), touchCount = 2 };
                    if (i == 0) EasyTouch.RaiseTouchStart(finger);
                    else EasyTouch.RaiseTouchDown(finger);
                }
                game.Frames(1);
            }
            EasyTouch.RaiseTouchUp(new Gesture { position = middle, touchCount = 2 });
            game.Frames(1);
        }
    }
}
