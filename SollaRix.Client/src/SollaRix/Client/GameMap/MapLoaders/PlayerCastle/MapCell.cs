using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Services;

namespace SollaRix.Client.GameMap.MapLoaders.PlayerCastle
{
    /// <summary>
    /// One cell of a MapContainer: every component whose footprint covers it. A component is added
    /// and removed through the cell of its origin, which fills or clears all the cells of its
    /// footprint and tells the owner through ContainerAdd and ContainerRemove.
    /// </summary>
    public sealed class MapCell : IEnumerable<TileComponent>
    {
        private readonly List<TileComponent> _components = new List<TileComponent>();
        private readonly MapContainer _owner;

        public Action<TileComponent> ContainerAdd;
        public Action<TileComponent> ContainerRemove;

        public MapCell(IntVector2 position, MapContainer owner)
        {
            Position = position;
            _owner = owner;
        }

        public IntVector2 Position { get; private set; }

        public int Count
        {
            get { return _components.Count; }
        }

        public TileComponent this[int index]
        {
            get { return _components[index]; }
        }

        /// <summary>
        /// Places the component with its origin on this cell: its Position becomes this cell's,
        /// and it is put into every cell its layout covers at its current rotation.
        /// </summary>
        public void Add(TileComponent component)
        {
            component.Position = Position;

            foreach (MapCell cell in Footprint(component, component.Rotation))
            {
                if (!cell._components.Contains(component))
                {
                    cell._components.Add(component);
                }
            }

            ContainerAdd.SafeInvoke(component);
        }

        /// <summary>
        /// Takes the component, placed with its origin on this cell at its current rotation, off
        /// the map.
        /// </summary>
        public void Remove(TileComponent component)
        {
            Remove(component, component.Rotation);
        }

        /// <summary>
        /// Takes the component, placed with its origin on this cell at the given rotation, off the
        /// map.
        /// </summary>
        public void Remove(TileComponent component, byte rotation)
        {
            foreach (MapCell cell in Footprint(component, rotation))
            {
                cell._components.Remove(component);
            }

            ContainerRemove.SafeInvoke(component);
        }

        public bool Contains(TileComponent component)
        {
            return _components.Contains(component);
        }

        /// <summary>
        /// Empties this cell only; the owner is not told.
        /// </summary>
        public void Clear()
        {
            _components.Clear();
        }

        /// <summary>
        /// The road tile of the cell, or null.
        /// </summary>
        public TileComponent GetTile()
        {
            return Find(TileType.Tile);
        }

        public TileComponent GetTrap()
        {
            return Find(TileType.Trap);
        }

        /// <summary>
        /// The first path piece of the cell: a road tile or a free-standing building.
        /// </summary>
        public TileComponent GetAnyAlley()
        {
            foreach (TileComponent component in EnumerateAlleys())
            {
                return component;
            }

            return null;
        }

        /// <summary>
        /// The path piece of the cell that lies outside the buildings, that is its road tile.
        /// </summary>
        public TileComponent GetOutsideAlley()
        {
            foreach (TileComponent component in EnumerateAlleys())
            {
                if (component.TileType == TileType.Tile)
                {
                    return component;
                }
            }

            return null;
        }

        /// <summary>
        /// Path pieces of the cell, the same ones the MapContainer keeps as alleys.
        /// </summary>
        public IEnumerable<TileComponent> EnumerateAlleys()
        {
            for (int i = 0; i < _components.Count; i++)
            {
                TileComponent component = _components[i];
                if (component != null && MapContainer.RequieresAlleyUpdate(component))
                {
                    yield return component;
                }
            }
        }

        public IEnumerable<TileComponent> EnumerateTiles()
        {
            for (int i = 0; i < _components.Count; i++)
            {
                TileComponent component = _components[i];
                if (component != null && component.TileType == TileType.Tile)
                {
                    yield return component;
                }
            }
        }

        /// <summary>
        /// True when something that is not a road tile or a building, such as a trap or a resource
        /// sack, lies in the cell.
        /// </summary>
        public bool HaveAlleyContent()
        {
            for (int i = 0, count = _components.Count; i < count; i++)
            {
                TileComponent component = _components[i];
                if (component != null && component.TileType != TileType.Tile && component.TileType != TileType.Building)
                {
                    return true;
                }
            }

            return false;
        }

        public int CountOf(TileType tileType)
        {
            int result = 0;
            for (int i = 0, count = _components.Count; i < count; i++)
            {
                TileComponent component = _components[i];
                if (component != null && component.TileType == tileType)
                {
                    result++;
                }
            }

            return result;
        }

        public IEnumerator<TileComponent> GetEnumerator()
        {
            return _components.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(Position);
            sb.Append(':');
            for (int i = 0, count = _components.Count; i < count; i++)
            {
                TileComponent component = _components[i];
                sb.Append(' ');
                sb.Append(component != null ? component.Type : "null");
            }

            return sb.ToString();
        }

        private TileComponent Find(TileType tileType)
        {
            for (int i = 0, count = _components.Count; i < count; i++)
            {
                TileComponent component = _components[i];
                if (component != null && component.TileType == tileType)
                {
                    return component;
                }
            }

            return null;
        }

        /// <summary>
        /// The cells of the map that the component covers with its origin on this cell: its
        /// layout's marker cells for the rotation, or this cell alone when it has no layout.
        /// Cells beyond the map are left out.
        /// </summary>
        private IEnumerable<MapCell> Footprint(TileComponent component, byte rotation)
        {
            TileGridLayout layout = component.Layout;
            if (layout == null || layout.Markers.Count == 0)
            {
                yield return this;
                yield break;
            }

            IntVector2[] positions = layout.GetMarkerPositions(Position, rotation);
            for (int i = 0, length = positions.Length; i < length; i++)
            {
                if (_owner.ContainsCell(positions[i]))
                {
                    yield return _owner.Cell(positions[i]);
                }
            }
        }
    }
}
