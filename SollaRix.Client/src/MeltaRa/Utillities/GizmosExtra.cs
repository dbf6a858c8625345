using UnityEngine;

namespace MeltaRa.Utillities
{
    /// <summary>
    /// Editor gizmo helpers that draw a circle as a closed polyline and a line with a two-stroke
    /// arrowhead.
    /// </summary>
    public static class GizmosExtra
    {
        public static void GizmosDrawCircle(Vector3 position, Vector3 up, float size, int divisions)
        {
            // The first spoke is up turned 90° about X, so up (0,1,0) gives (0,0,size). Each step
            // turns it 360/divisions degrees around up, so 4 divisions draw a square and 0 draws
            // nothing.
            var delta = Quaternion.Euler(90, 0, 0)*up*size;

            for (var i = 0; i < divisions; i++)
            {
                var newDelta = Quaternion.AngleAxis(360f/divisions, up)*delta;
                Gizmos.DrawLine(position + delta, position + newDelta);
                delta = newDelta;
            }
        }

        public static void GizmosDrawArrow(Vector3 @from, Vector3 to, float arrowSize)
        {
            Gizmos.DrawLine(@from, to);
            var arrowHeads = to - @from;
            arrowHeads = arrowHeads.normalized*arrowSize;
            // The heads turn about Z, so they fan out in the XY plane, each arrowSize long.
            Gizmos.DrawLine(to, to - Quaternion.Euler(0, 0, 45)*arrowHeads);
            Gizmos.DrawLine(to, to - Quaternion.Euler(0, 0, -45)*arrowHeads);
        } 
    }
}
