/*
 * Tracks how many buildings of each type are still free to place, looking every name up in its
 * tier-1 form. The constructor sets each member's free count to its total and then pulls once for
 * each existing structure. After that, Pull and Push move single units out and back in. Queries
 * for unknown types return 0, or -1 for the next town hall level.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.CityBuilder.TilesRandomizer;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services;

namespace SollaRix.Client.Mechanics.Bins.Quantity
{
    public sealed class QuantityBin : IBin
    {
        private readonly Dictionary<String, QuantityBinMember> _members = new Dictionary<String, QuantityBinMember>();

        internal QuantityBin(QuantityBinMember[] members, Structure[] structures)
        {
            if(members == null)
                throw new ArgumentNullException("members");
            if(structures == null)
                throw new ArgumentNullException("structures");

            for (Int32 i = 0, length = members.Length; i < length; i++)
            {
                QuantityBinMember member = members[i];
                if(member == null)
                    throw new ArgumentNullException("member");
                member.FreeCount = member.TotalCount;
                // Members are keyed by Type as given, while lookups first pass the name through
                // SetTier with tier 1, so a member is found only if its Type already matches that
                // form; a later member with the same Type replaces an earlier one.
                _members[member.Type] = member;
            }

            for (Int32 i = 0, length = structures.Length; i < length; i++)
            {
                Structure structure = structures[i];
                // Pull refuses once FreeCount reaches 0, so surplus structures and structures of
                // unknown types leave the counts unchanged.
                Pull(structure.Type);
            }
        }
        #region Implementation of IBin

        public Boolean Contains(String type)
        {
            type = TileNameParser.SetTier(type, 1);
            return _members.ContainsKey(type);
        }

        public Int32 FreeCountOf(String type)
        {
            type = TileNameParser.SetTier(type, 1);
            QuantityBinMember member;
            return _members.TryGetValue(type, out member) ? member.FreeCount : 0;
        }

        public Int32 TotalCountOf(String type)
        {
            type = TileNameParser.SetTier(type, 1);
            QuantityBinMember member;
            return _members.TryGetValue(type, out member) ? member.TotalCount : 0;
        }
        
        public Int32 MaxUpgradeLevel(String type)
        {
            type = TileNameParser.SetTier(type, 1);
            QuantityBinMember member;
            return _members.TryGetValue(type, out member) ? member.MaxUpgradeLevel : 0;
        }
        
        public Int32 NextTownHallLevel(String type)
        {
            type = TileNameParser.SetTier(type, 1);
            QuantityBinMember member;
            if (_members.TryGetValue(type, out member))
            {
                // Computed from the shared total leveling list at the current town hall level, not
                // from the member's stored NextTownHallLevel field.
                Int32 level = ReferenceDataScenario.Instance.TotalLevelingList.FindNextLevel(BuildingProcessScenario.Instance.TownHallLevel, member.CatalogId);
                return level;
            }
            // Reached only for an unknown type, where this lookup fails again and -1 is returned.
            return _members.TryGetValue(type, out member) ? member.NextTownHallLevel : -1;
        }

        public IEnumerable<String> Types
        {
            // The dictionary's live key collection.
            get { return _members.Keys; }
        }

        public Boolean Pull(String type)
        {
            type = TileNameParser.SetTier(type, 1);
            QuantityBinMember member;
            if (_members.TryGetValue(type, out member) && member.FreeCount > 0)
            {
                member.FreeCount--;
                return true;
            }
            return false;
        }

        public Boolean Push(String type)
        {
            type = TileNameParser.SetTier(type, 1);
            QuantityBinMember member;
            if (_members.TryGetValue(type, out member))
            {
                // Each call adds one unit for a known type; it makes no comparison with
                // TotalCount.
                member.FreeCount++;
                return true;
            }
            return false;
        }
        #endregion
    }
}
