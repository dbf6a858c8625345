/*
 * Describes the footprint of a placeable object as a list of grid markers and derives its
 * geometry. Awake scans the markers once for the bounding box, size, offset and the square and
 * symmetric flags, which later calls read, so it must run again whenever Markers is replaced.
 * Endpoint and position queries take local marker positions, rotate them, add GetOffset for that
 * rotation and then the placement position. AttachTrapLayout builds a one-marker layout on a game
 * object.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.CityBuilder;
using SollaRix.Services;
using UnityEngine;
using Object = UnityEngine.Object;

public class TileGridLayout : MonoBehaviour
{
    public List<TileGridLayoutMarker> Markers = new List<TileGridLayoutMarker>();

    public bool Attached;

    /// <summary>
    /// Cache filled by the parameterless GetEndpoints; it is not rebuilt when Markers changes
    /// unless it is reset to null, as GenerateTrapLayout does.
    /// </summary>
    TileEndpoint[] _endpoints;
	bool _isSquare;
	bool _isSymmetric;
    IntVector2 _size;
    IntVector2 _offset;
    IntVector2 _min;
    IntVector2 _max;

	public void Awake()
	{
		// Bounds start inverted so the first marker sets both min and max; with no markers they
		// keep these extreme values.
		_min = IntVector2.MaxValue;
        _max = IntVector2.MinValue;
        IntVector2 sizeError = IntVector2.Zero;
		for(int i=0;i<Markers.Count;i++)
		{
			TileGridLayoutMarker marker = Markers[i];
			_min.X = Math.Min(_min.X, marker.X);
			_min.Z = Math.Min(_min.Z, marker.Z);
            _max.X = Math.Max(_max.X, marker.X);
			_max.Z = Math.Max(_max.Z, marker.Z);
		}
        // When the markers on an axis cross or touch zero, one cell is added for the zero column:
        // for X from -1 to 1 the span is 2 and the size becomes 3.
        if (_min.X == 0 || _max.X == 0 || Math.Sign(_min.X) != Math.Sign(_max.X)) sizeError.X ++;
        if (_min.Z == 0 || _max.Z == 0 || Math.Sign(_min.Z) != Math.Sign(_max.Z)) sizeError.Z ++;
        _size = _max - _min + sizeError;
        // Offset measures how far the layout reaches past its mirror image on each axis: X from -1
        // to 2 gives 2 - 1 = 1, while -1 to 1 gives 0; the layout is symmetric only when both axes
        // give 0.
        _offset = _max.Abs() - _min.Abs();
        // A layout counts as square when both sizes match or it is a single row or column.
        _isSquare = _size.X == _size.Z || _size.X == 1 || _size.Z == 1;
		_isSymmetric = _offset == IntVector2.Zero;
    }

	public bool IsSquare
	{
		get { return _isSquare; }
	}

	public bool IsSymmetric
	{
		get { return _isSymmetric; }
    }

    public IntVector2 Size
    {
        get { return _size; }
    }

    public IntVector2 Offset
    {
        get { return _offset; }
    }

    public IntVector2 Min
    {
        get { return _min; }
    }

    public IntVector2 Max
    {
        get { return _max; }
    }

    public TileEndpoint[] GetEndpoints()
    {
        if (_endpoints == null)
        {
            // A lone marker has no neighbours, so every one of its directions becomes an endpoint
            // at offset zero.
            if (Markers.Count == 1)
            {
                IntVector2[] directions = Markers[0].GetDirections();
                _endpoints = new TileEndpoint[directions.Length];
                for (int i = 0, len = directions.Length; i < len; i++)
                {
                    _endpoints[i] = new TileEndpoint { Offset = IntVector2.Zero, Direction = directions[i] };
                }
            }
            else
            {
                List<TileEndpoint> result = new List<TileEndpoint>();
                for (int i = 0, len = Markers.Count; i < len; i++)
                {
                    TileGridLayoutMarker marker = Markers[i];
                    IntVector2[] directions = marker.GetDirections();
                    for (int j = 0, len2 = directions.Length; j < len2; j++)
                    {
                        IntVector2 direction = directions[j];
                        IntVector2 neighbour = marker.Position + direction;
                        bool isOpen = true;
                        // A direction is kept only if no other marker sits in the neighbouring
                        // cell, so directions pointing inside the footprint are dropped.
                        for (int k = 0; k < len; k++)
                        {
                            if (i == k)
                            {
                                continue;
                            }
                            if (Markers[k].Position == neighbour)
                            {
                                isOpen = false;
                            }
                        }
                        if (isOpen)
                        {
                            result.Add(new TileEndpoint { Offset = marker.Position, Direction = direction });
                        }
                    }
                }
                _endpoints = result.ToArray();
            }
        }
        return _endpoints;
    }

	public TileEndpoint[] GetEndpoints(byte rotation)
	{
		return GetEndpoints(IntVector2.Zero, rotation);
	}

    public TileEndpoint[] GetEndpoints(IntVector2 position, byte rotation)
    {
        TileEndpoint[] endpoints = GetEndpoints();
        TileEndpoint[] result = new TileEndpoint[endpoints.Length];

        IntVector2 offset = GetOffset(rotation);
        for (int i = 0, len = endpoints.Length; i < len; i++)
        {
            TileEndpoint endpoint = endpoints[i];
            // Local offsets are rotated first and then shifted by the rotation's offset and the
            // placement position; directions are only rotated.
            endpoint.Offset = position + offset + endpoint.Offset.Rotate(rotation);
			endpoint.Direction = endpoint.Direction.Rotate(rotation);
            result[i] = endpoint;
        }

        return result;
    }

	/// <summary>
	/// Gets the endpoints which are pointed outside.
	/// </summary>
	/// <returns>The endpoints.</returns>
	/// <param name="rotation">Rotation.</param>
	public TileEndpoint[] GetOutsideEndpoints(byte rotation = 0)
	{
        IntVector2 offsetPos = GetOffset(rotation);
		List<TileEndpoint> result = new List<TileEndpoint>(Markers.Count * 4);
		for (int i = 0, len = Markers.Count; i < len; i++)
        {
			TileGridLayoutMarker marker = Markers[i];
			IntVector2 position = marker.Position;

			// Unlike GetEndpoints, this checks every grid direction rather than the marker's own
			// ones, and rebuilds its result on each call.
			for (int j = 0, len2 = IntVector2.GridDirections.Length; j < len2; j++)
			{
				IntVector2 direction = IntVector2.GridDirections[j];
				if (!HaveMarker(position + direction))
				{
					result.Add(new TileEndpoint{ Direction = direction.Rotate(rotation), Offset = offsetPos + position.Rotate(rotation) });
				}
			}
		}
		return result.ToArray();
	}

	/// <summary>
	/// Gets the endpoints which are pointed outside.
	/// </summary>
	/// <returns>The endpoints.</returns>
	/// <param name="position">Position.</param>
	/// <param name="rotation">Rotation.</param>
	public TileEndpoint[] GetOutsideEndpoints(IntVector2 position, byte rotation)
	{
        TileEndpoint[] endpoints = GetOutsideEndpoints(rotation);
        for (int i = 0, len = endpoints.Length; i < len; i++) {
            TileEndpoint endpoint = endpoints[i];
            // The array was newly built by the other overload, so it is shifted in place.
            endpoint.Offset = position + endpoint.Offset;
			endpoints[i] = endpoint;
		}
		return endpoints;
	}

	/// <summary>
	/// Gets the outside positions.
	/// </summary>
	/// <returns>The outside positions.</returns>
	/// <param name="position">Position.</param>
	/// <param name="rotation">Rotation.</param>
	public IntVector2[] GetOutsidePositions(IntVector2 position, byte rotation)
	{
		TileEndpoint[] endpoints = GetOutsideEndpoints(position, rotation);
		IntVector2[] result = new IntVector2[endpoints.Length];
		for (int i = 0, len = endpoints.Length; i < len; i++)
		{
			result[i] = endpoints[i].DirectedPosition;
		}
		return result;
	}

	/// <summary>
	/// Gets the marker positions.
	/// </summary>
	/// <returns>The marker positions.</returns>
	/// <param name="position">Position.</param>
	/// <param name="rotation">Rotation.</param>
	public IntVector2[] GetMarkerPositions(IntVector2 position, byte rotation)
	{
		IntVector2[] markerPositions = GetMarkerPositions();
		IntVector2[] result = new IntVector2[markerPositions.Length];
		IntVector2 offset = GetOffset(rotation);
		for (int i = 0, len = markerPositions.Length; i < len; i++)
		{
            // Same transform as GetEndpoints(position, rotation), so marker cells and endpoints
            // line up for a given placement.
            result[i] = position + offset + markerPositions[i].Rotate(rotation);
		}
		return result;
	}

	public IntVector2[] GetMinMax(IntVector2 position, byte rotation)
	{
		// Index 0 holds the maximum and index 1 the minimum; each starts at the opposite extreme
		// so the first marker sets both, and with no markers they are returned unchanged.
		IntVector2[] output = new[] { IntVector2.MinValue, IntVector2.MaxValue };
		IntVector2[] minMax = GetMarkerPositions(position, rotation);
		for (int i = 0, len = minMax.Length; i < len; i++)
		{
			IntVector2 pos = minMax[i];
			IntVector2 maxPos = output[0];
            IntVector2 minPos = output[1];
            maxPos.X = Math.Max(maxPos.X, pos.X);
			maxPos.Z = Math.Max(maxPos.Z, pos.Z);
            minPos.X = Math.Min(minPos.X, pos.X);
			minPos.Z = Math.Min(minPos.Z, pos.Z);
            output[0] = maxPos;
            output[1] = minPos;
		}
		return output;
	}

    public IntVector2[] GetMinMax(TileComponent tileComponent)
    {
        return GetMinMax(tileComponent.Position, tileComponent.Rotation);
    }

	public IntVector2[] GetMarkerPositions()
	{
		IntVector2[] result = new IntVector2[Markers.Count];
		for (int i = 0, len = Markers.Count; i < len; i++)
		{
			result[i] = Markers[i].Position;
		}

		return result;
	}

	public IntVector2 GetOffset(byte rotation)
	{
		IntVector2 result = IntVector2.Zero;
		// Symmetric layouts and non-square ones get a zero offset.
		if (!IsSymmetric && IsSquare)
		{
			// The four bounding-box corners; the first loop keeps the one farthest from the origin
			// by squared distance, the earliest on ties: for min (-1,-1) and max (2,2) the values
			// are 2, 5, 8 and 5, so (2,2) wins.
			IntVector2[] offsets = new[] { _min, new IntVector2(_min.X, _max.Z), _max, new IntVector2(_max.X, _min.Z) };
			IntVector2 offset = IntVector2.Zero;
			int maxZ = Int32.MinValue;
			for (int i = 0, len = offsets.Length; i < len; i++)
			{
				int mag = offsets[i].SqrMagnitude();
				if (maxZ < mag)
				{
					offset = offsets[i];
					maxZ = mag;
				}
			}

			// The second loop reuses maxZ as the smallest distance so far and picks the corner
			// nearest to the rotated far corner; the returned difference moves that rotated corner
			// onto the bounding box, and is zero when it already lands on a corner.
			maxZ = Int32.MaxValue;
			int rotationIndex = -1;
			for (int i = 0, len = offsets.Length; i < len; i++)
			{
				int mag = (offsets[i]-offset.Rotate(rotation)).SqrMagnitude();
				if (mag < maxZ)
				{
					maxZ = mag;
					rotationIndex = i;
				}
			}
			result = offsets[rotationIndex] - offset.Rotate(rotation);
		}
		return result;
	}

	/// <summary>
	/// Compares footprints by marker positions only: the counts must match and every marker here
	/// needs a marker at the same position in the other layout.
	/// </summary>
	public bool AreaEquals(TileGridLayout other)
	{
		if (other == null)
		{
			return false;
		}
		List<TileGridLayoutMarker> otherMarkers = other.Markers;
		if (Markers.Count != otherMarkers.Count)
		{
			return false;
		}

		for (int i = 0, len = Markers.Count; i < len; i++)
		{
			TileGridLayoutMarker szMarker = Markers[i];
			bool haveEqual = false;
			for (int j = 0, len2 = otherMarkers.Count; j < len2; j++)
			{
				TileGridLayoutMarker markerTool = otherMarkers[j];
				if (markerTool.Position == szMarker.Position)
				{
					haveEqual = true;
					break;
				}
			}

			if (!haveEqual)
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Reuses an existing layout component if there is one, otherwise adds one, then replaces its
	/// markers with the trap layout.
	/// </summary>
	public static TileGridLayout AttachTrapLayout(GameObject gameObject)
	{
        TileGridLayout component = gameObject.GetComponent<TileGridLayout>();
        if (component == null) component = gameObject.AddComponent<TileGridLayout>();
		component.GenerateTrapLayout();
		return component;
	}

	bool HaveMarker(IntVector2 markerPosition)
	{
		for (int i = 0, len = Markers.Count; i < len; i++)
		{
			if (Markers[i].Position == markerPosition)
			{
				return true;
			}
		}
		return false;
    }


	/// <summary>
	/// Clears the endpoint cache and reruns Awake because both depend on Markers, which are
	/// replaced here by one marker with forward and backward set.
	/// </summary>
	void GenerateTrapLayout()
	{
        Attached = false;
        Markers.Clear();
		Markers.Add(new TileGridLayoutMarker { Forward = true, Backward = true });
		_endpoints = null;
		Awake();
	}

}
