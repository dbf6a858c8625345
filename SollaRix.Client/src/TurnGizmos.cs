/*
 * Draws an editor-only sketch of a turn at a tile junction: four tiles, distance markers for the
 * swipe, turn start and turn ends, straight path lines and a cubic Bezier curve for the left turn.
 * The steps share state in fields, so their order matters. DrawTurnModif stores the marker
 * positions and DrawPath draws from them. BezierSetup may then move the start and end points, and
 * TurnBezier samples the curve between them.
 */
using UnityEngine;

public sealed class TurnGizmos : MonoBehaviour
{
    public int TileSize = 12;
    public float EndTurn = 10f;
    public float StartTurn = 10f;
    public float SwipeReceiveDist = 16f;
    public float CharPosDebug = 13f;
    public float TangentsMult;

    private Vector3 _leftEndPos;
    private Vector3 _rightEndPos;

    private Vector3 _startPos;
    private Vector3 _endPos;
    private Vector3 _charPos;
    private Vector3 _inTang;
	private Vector3 _outTang;

    private void OnDrawGizmos()
    {
        Vector3 pos = transform.position;
        Quaternion rot = transform.rotation;
        // This is integer division, so a TileSize of 12 gives 6 and puts the centre 6 right and 6
        // back of the object, in the middle of its tile. An odd size such as 13 also gives 6.
        int hs = TileSize/2;
        var offset = new Vector3(hs, 0, -hs);

        Vector3 centerPos = pos + rot*offset;

        DrawTilesArea(pos, rot, centerPos);
        DrawTurnModif(centerPos, rot);
        DrawPath(centerPos, rot);
        BezierSetup(centerPos, rot);
        TurnBezier();
    }

    private void DrawTilesArea(Vector3 position, Quaternion rotation, Vector3 centerPos)
    {
        Gizmos.color = Color.white;

        // Each tile spans right and back from its corner, so these four corners draw the object's
        // own tile plus its left, right and rear neighbours.
        DrawTile(position, rotation);
        DrawTile(position + rotation*Vector3.left*TileSize, rotation);
        DrawTile(position + rotation*Vector3.right*TileSize, rotation);
        DrawTile(position + rotation*Vector3.back*TileSize, rotation);

        Gizmos.DrawSphere(centerPos, 0.3f);
    }

    private void DrawTile(Vector3 position, Quaternion rotation)
    {
        var rotatedRVect = rotation*Vector3.right*TileSize;
        Vector3 p2 = position + rotatedRVect;
        Vector3 p3 = position + rotation*Vector3.back*TileSize;
        Vector3 p4 = p3 + rotatedRVect;

        Gizmos.DrawLine(position, p2);
        Gizmos.DrawLine(position, p3);
        Gizmos.DrawLine(p3, p4);
        Gizmos.DrawLine(p2, p4);
    }

    private void DrawTurnModif(Vector3 centerPos, Quaternion rotation)
    {
        Gizmos.color = Color.red;
        DrawModif(centerPos, rotation, Vector3.back, SwipeReceiveDist);

        Gizmos.color = Color.blue;
        _startPos = DrawModif(centerPos, rotation, Vector3.back, StartTurn);
        _leftEndPos = DrawModif(centerPos, rotation, Vector3.left, EndTurn);
        _rightEndPos = DrawModif(centerPos, rotation, Vector3.right, EndTurn);

        _charPos = centerPos + rotation*Vector3.back*CharPosDebug;
        Gizmos.DrawSphere(_charPos, 0.3f);
    }

    private Vector3 DrawModif(Vector3 centerPos, Quaternion rotation, Vector3 dir, float mod)
    {
        Vector3 pos = centerPos + rotation*dir*mod;
        // Crossing the unit direction with down and with up gives opposite unit perpendiculars.
        // Each marker is therefore a 2-unit line across the direction, centred mod units from the
        // centre.
        Vector3 p1 = pos + rotation*Vector3.Cross(dir, Vector3.down);
        Vector3 p2 = pos + rotation*Vector3.Cross(dir, Vector3.up);
        Gizmos.DrawLine(p1, p2);

        return pos;
    }

    private void DrawPath(Vector3 centerPos, Quaternion rotation)
    {
        var offset = TileSize*3f;
        Vector3 left = centerPos + rotation*Vector3.left*offset;
        Vector3 right = centerPos + rotation*Vector3.right*offset;
        Vector3 end = centerPos + rotation*Vector3.back*offset;

        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(left, _leftEndPos);
        Gizmos.DrawLine(right, _rightEndPos);
        Gizmos.DrawLine(end, _startPos);
        Gizmos.DrawLine(_charPos, _startPos);
    }

    private void BezierSetup(Vector3 centerPos, Quaternion rotation)
    {
        _endPos = _leftEndPos;

        // This branch runs only when the character is closer than the turn start. The curve then
        // starts at the character, and the end is pushed further out by the difference. For
        // example, StartTurn 10 and CharPosDebug 7 move the end from 10 to 13 units left of the
        // centre. With the defaults (13 against 10), the branch is skipped.
        if (CharPosDebug < StartTurn)
        {
            _startPos = _charPos;
            Vector3 dir = (_endPos - centerPos).normalized;
            _endPos -= dir*(CharPosDebug - StartTurn);
        }

        _inTang = (centerPos - _startPos).normalized;
        _outTang = (_endPos - centerPos).normalized;
    }

    private void TurnBezier()
    {
        const int STEPS = 100;
        Vector3 prevPoint = _startPos;

        for (int i = 1; i <= STEPS; i++)
        {
            // t runs from 0.01 to 1 in 100 steps. With TangentsMult at its default of 0, the
            // control points equal the endpoints and the curve is a straight line.
            var point = CubicBezier(_startPos, _startPos + _inTang*TangentsMult, _endPos - _outTang*TangentsMult, _endPos, i/100f);
            Gizmos.DrawLine(prevPoint, point);
            prevPoint = point;
        }
    }

    private static Vector3 CubicBezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        t = Mathf.Clamp01(t);
        float t2 = 1f - t;
        
        return t2*t2*t2*p0 + 3f*t2*t2*t*p1 + 3f*t2*t*t*p2 + t*t*t*p3;
    }
}
