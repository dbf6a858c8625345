/*
 * Wraps Console log messages in Unity rich-text tags for colour, size, bold and italic, and picks
 * raycast hits from a cast along a transform's forward axis. Every colour helper builds the same
 * #RRGGBBAA string: each 0..1 channel is scaled to 0..255 and printed as two lowercase hex digits.
 * CalculateRaycastHits and GetRaycastHit chain together: the first returns all hits along the ray,
 * and the second keeps the first hit whose object has a given component.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.Client
{
    /// <summary>
    /// Extension methods for the Debug class
    /// </summary>
    public static class DebugExtentions
    {
        public static void LogColored(this object debugMessage, Color color, Object context = null)
        {
            // The cast truncates rather than rounds, so a channel of 0.5 gives (int)127.5 = 127,
            // printed as 7f. Channels outside 0..1 do not fit in two digits.
            var red = string.Format("{0:x2}", (int)(255 * color.r));
            var green = string.Format("{0:x2}", (int)(255 * color.g));
            var blue = string.Format("{0:x2}", (int)(255 * color.b));
            var alpha = string.Format("{0:x2}", (int)(255 * color.a));

            var hexString = "#" + red + green + blue + alpha;

            Debug.Log("<color=" + hexString + ">" + debugMessage + "</color>", context);
        }

        public static string FormatColored(this string s, Color color)
        {
            var red = string.Format("{0:x2}", (int)(255 * color.r));
            var green = string.Format("{0:x2}", (int)(255 * color.g));
            var blue = string.Format("{0:x2}", (int)(255 * color.b));
            var alpha = string.Format("{0:x2}", (int)(255 * color.a));
            var hexString = string.Format("#{0}{1}{2}{3}", red, green, blue, alpha);
            return string.Format("<color={0}>{1}</color>", hexString, s);
        }

        public enum FontStyle
        {
            Bold,
            Italic
        }

        public static void LogFormatted(object debugMessage, Color color, int fontSize, params FontStyle[] fontStyles)
        {
            bool bold = false, italic = false;

            // Styles may repeat or be empty. Each one only sets a flag, so the order and count of
            // entries make no difference.
            foreach (var fontStyle in fontStyles)
            {
                switch (fontStyle)
                {
                    case FontStyle.Bold:
                        bold = true;
                        break;
                    case FontStyle.Italic:
                        italic = true;
                        break;
                }
            }

            var red = string.Format("{0:x2}", (int)(255 * color.r));
            var green = string.Format("{0:x2}", (int)(255 * color.g));
            var blue = string.Format("{0:x2}", (int)(255 * color.b));
            var alpha = string.Format("{0:x2}", (int)(255 * color.a));

            var hexString = "#" + red + green + blue + alpha;

            var str = "<size=" + fontSize + "><color=" + hexString + ">" + debugMessage + "</color></size>";

            // Bold wraps outside size and colour, and italic wraps outside bold, giving
            // <i><b><size=..><color=..>msg</color></size></b></i>.
            if (bold)
                str = "<b>" + str + "</b>";

            if (italic)
                str = "<i>" + str + "</i>";

            Debug.Log(str);
        }

        public static RaycastHit GetRaycastHit<T>(this IEnumerable<RaycastHit> raycastHits) where T : Component
        {
            // Returns the first match in the sequence's order, and RaycastAll gives no guaranteed
            // order, so this is not necessarily the nearest hit. With no match it returns a
            // default RaycastHit, whose transform is null.
            foreach (RaycastHit hit in raycastHits.Where((hit) => { return hit.transform.GetComponent<T>() != null; }))
            {
                return hit;
            }

            return new RaycastHit();
        }

        public static IEnumerable<RaycastHit> CalculateRaycastHits(this Transform transform, float heightPositionOffset, float distance)
        {
            // The offset is along world up, not the transform's local up.
            Vector3 castingPosition = transform.position + Vector3.up * heightPositionOffset;
            return Physics.RaycastAll(castingPosition, transform.forward, distance);
        }
    }
}
