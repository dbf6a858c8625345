/*
 * Turns replay resource lists into plain sack records, each holding a resource type, amount, grid
 * position, rotation, owners and layout, and keeps them in a list-backed collection. The
 * collection is built either from a replay container or empty with a capacity. Anyone can
 * enumerate or index it, but only this assembly can add, remove or copy out sacks. The static
 * GetResourceSacks does the same mapping straight into an array.
 */
using System.Collections;
using System.Collections.Generic;
using SollaRix.Services.Containers.Raid.Replay;
using SollaRix.Services.Enums;
using SollaRix.Services;

namespace SollaRix.Client.Mechanics.Buildings.Resources.Production
{
	public sealed class RaidResourceSack
	{
		public ResourceTypes ResourceType;
		public int ResourceAmount;
		public IntVector2 Position;
		public byte Rotation;
		public int OwnerCatalogId;
		public int OwnerClientId;
		public string LayoutType;
	}

	public sealed class RaidResourceSacksCollection : IEnumerable<RaidResourceSack>
	{
		private readonly List<RaidResourceSack> _resourceSacks;

		/// <summary>
		/// Sizes the list to the item count first, then copies each item field by field, so the
		/// sacks keep the container's order.
		/// </summary>
		public RaidResourceSacksCollection(ReplayResourcesListContainer container) : this( container.Items.Length )
		{
			// Mapping ReplayResourcesItemContainer -> RaidResourceSack
			foreach (var item in container.Items)
			{
				_resourceSacks.Add( new RaidResourceSack
				{
					Position = item.Position,
					Rotation = item.Rotation,
					OwnerCatalogId = item.OwnerCatalogId,
					OwnerClientId = item.OwnerClientId,
					ResourceAmount = item.ResourceAmount,
					ResourceType = item.ResourceType,
					LayoutType = item.LayoutType
				} );
			}
		}

		public RaidResourceSacksCollection(int capacity)
		{
			_resourceSacks = new List<RaidResourceSack>( capacity );
		}

		IEnumerator<RaidResourceSack> IEnumerable<RaidResourceSack>.GetEnumerator()
		{
			return _resourceSacks.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _resourceSacks.GetEnumerator();
		}

		public int Count
		{
			get { return _resourceSacks.Count; }
		}

		public RaidResourceSack this[int index]
		{
			get { return _resourceSacks[index]; }
		}

		internal void Add(RaidResourceSack raidResourceSack)
		{
			_resourceSacks.Add( raidResourceSack );
		}

		/// <summary>
		/// Returns false when the sack is not in the list; matching is by reference, since
		/// RaidResourceSack does not override equality.
		/// </summary>
		internal bool Remove(RaidResourceSack raidResourceSack)
		{
			return _resourceSacks.Remove( raidResourceSack );
		}

		internal RaidResourceSack[] GetResourceSacks()
		{
			// Returns a new array, so later Add or Remove calls do not change what the caller
			// holds.
			return _resourceSacks.ToArray();
		}

		public static RaidResourceSack[] GetResourceSacks(ReplayResourcesListContainer container)
		{
			// A null container or item array gives an empty array instead of an exception.
			if (container == null || container.Items == null)
			{
				return new RaidResourceSack[0];
			}

			var items = container.Items;
			var sacks = new RaidResourceSack[items.Length];

			for (int i = 0, count = items.Length; i < count; i++)
			{
				var item = items[i];
				sacks[i] = new RaidResourceSack
				{
					Position = item.Position,
					Rotation = item.Rotation,
					OwnerCatalogId = item.OwnerCatalogId,
					OwnerClientId = item.OwnerClientId,
					ResourceAmount = item.ResourceAmount,
					ResourceType = item.ResourceType,
					LayoutType = item.LayoutType
				};
			}

			return sacks;
		}
	}
}
