/*
 * Places the camera from a text position and an orthographic size: StringArg1 holds x, y and z as
 * name-value pairs, and IntArg1 holds the size. If any part is missing or the size is not above
 * zero, the camera is left alone, but the command still finishes.
 */
using SollaRix.Client.Camera;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using UnityEngine;
using Debug = System.Diagnostics.Debug;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandSetCameraPosition : BaseCommand, ITutorialCommand
    {
        public CommandSetCameraPosition(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {}


        void ITutorialCommand.Execute()
        {
            var xValue = ParseComponent("x:", _args.StringArg1);
            var yValue = ParseComponent("y:", _args.StringArg1);
            var zValue = ParseComponent("z:", _args.StringArg1);
            var zoomValue = _args.IntArg1;


            if (xValue.HasValue && yValue.HasValue && zValue.HasValue && zoomValue > 0)
            {
                var newPos = new Vector3 {x = xValue.Value, y = yValue.Value, z = zValue.Value};
                // The camera is reached through static members of CameraController, not through
                // the links.
                CameraController.CamTransform.position = newPos;
                CameraController.Camera.orthographicSize = zoomValue;
            }

            _isDone = true;
        }


        /// <summary>
        /// Finds componentName, then the next separator after it, and parses the text between the
        /// two; for example "x:1.5;y:10;z:-3;" gives 1.5 for "x:". Each pair needs a trailing
        /// separator, so a final "z:-3" with no ";" after it returns null.
        /// </summary>
        public static float? ParseComponent(string componentName, string componentsString, string separator = ";")
        {
            // Only the first match counts, so a repeated name uses its first value.
            var startSub = componentsString.IndexOf(componentName, System.StringComparison.InvariantCulture);
            if (startSub < 0)
            {
                return null;
            }

            var endSub = startSub + componentName.Length;


            startSub = componentsString.IndexOf(separator, endSub, System.StringComparison.InvariantCulture);
            if (startSub < 0)
            {
                return null;
            }


            var length = startSub - endSub;


            var valueStr = componentsString.Substring(endSub, length);
            // AllowThousands lets "1,200.5" parse as 1200.5; text that is not a number gives null.
            float result;
            // Uses the invariant culture, so the decimal mark is always a point.
            if (float.TryParse(valueStr, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                return result;
            }

            return null;
        }
    }
}
