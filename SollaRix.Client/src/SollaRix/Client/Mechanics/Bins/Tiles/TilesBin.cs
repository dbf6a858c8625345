/*
 * Tracks tile-building availability grouped by subtype, the last underscore-separated segment of
 * each member's Type. The constructor sums member counts and keeps the largest upgrade and town
 * hall limits per subtype. It then marks one member used for each existing structure. Public Pull
 * hands out the first unused member of a subtype and reports its full Type, and Push frees the
 * first used member with a given full Type; both keep the per-subtype free counter in step with
 * the Used flags.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.CityBuilder.TilesRandomizer;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services;

namespace SollaRix.Client.Mechanics.Bins.Tiles
{
    public sealed class TilesBin : IBin
    {
        /// <summary>
        /// Distinct subtypes in first-seen member order, returned by Types and searched by
        /// Contains.
        /// </summary>
        private readonly List<String> _types;
        private readonly List<TilesBinMember> _members;
        private readonly Dictionary<String, Int32> _freeCount;
        private readonly Dictionary<String, Int32> _totalCount;
        private readonly Dictionary<String, Int32> _maxUpgradeLevel;
        private readonly Dictionary<String, Int32> _nextTownHallLevel;

        public TilesBin(List<TilesBinMember> members, Structure[] structures)
        {
            _types = new List<String>();
            _members = new List<TilesBinMember>(members.Count);
            _freeCount = new Dictionary<String, Int32>();
            _totalCount = new Dictionary<String, Int32>();
            _maxUpgradeLevel = new Dictionary<String, Int32>();
            _nextTownHallLevel = new Dictionary<String, Int32>();

            for (Int32 i = 0, length = members.Count; i < length; i++)
            {
                TilesBinMember member = members[i];
                String subType = member.Type;
                String[] suffix = subType.Split(new[]{Convert.ToChar("_")}, StringSplitOptions.RemoveEmptyEntries);
                // For Type "a_b_c" the subtype is "c"; a Type with no non-empty segment, such as
                // "__", gets an empty subtype, and a null Type throws in Split.
                subType = suffix.Length > 0 ? suffix[suffix.Length - 1] : String.Empty;

                member.Used = false;
                member.SubType = subType;

                Int32 total;
                if (_totalCount.TryGetValue(subType, out total))
                {
                    // The free count follows the running total here; structures are subtracted
                    // only after every member has been added.
                    total += member.Count;
                    
                    _totalCount[subType] = total;
                    _freeCount[subType] = total;
                    _maxUpgradeLevel[subType] = Math.Max(_maxUpgradeLevel[subType], member.MaxUpgradeLevel);
                    _nextTownHallLevel[subType] = Math.Max(_nextTownHallLevel[subType], member.NextTownHallLevel);
                }
                else
                {
                    _types.Add(subType);
                    _totalCount[subType] = member.Count;
                    _freeCount[subType] = member.Count;
                    _maxUpgradeLevel[subType] = member.MaxUpgradeLevel;
                    _nextTownHallLevel[subType] = member.NextTownHallLevel;
                }
                _members.Add(member);
            }
            
            for (Int32 i = 0, length = structures.Length; i < length; i++)
            {
                Structure structure = structures[i];
                // Each structure marks at most one unused member with the same tier-1 full Type
                // and lowers that subtype's free count by one, whatever that member's Count is; a
                // structure with no match changes nothing.
                String type = TileNameParser.SetTier(structure.Type, 1);
                Pull(type);
            }
        }

        #region Implementation of IBin

        public Boolean Contains(String type)
        {
            // Linear search of the subtype list using the name as given, without tier
            // normalization.
            return _types.Contains(type);
        }

        public Int32 FreeCountOf(String type)
        {
            type = TileNameParser.SetTier(type, 1);
            Int32 count;
            // TryGetValue leaves count at 0 for an unknown type, so absent types read as 0; the
            // following lookups behave the same way.
            _freeCount.TryGetValue(type, out count);
            return count;
        }

        public Int32 TotalCountOf(String type)
        {
            type = TileNameParser.SetTier(type, 1);
            Int32 count;
            _totalCount.TryGetValue(type, out count);
            return count;
        }
        
        public Int32 MaxUpgradeLevel(String type)
        {
            type = TileNameParser.SetTier(type, 1);
            Int32 level;
            _maxUpgradeLevel.TryGetValue(type, out level);
            return level;
        }
        
        public Int32 NextTownHallLevel(String type)
        {
            type = TileNameParser.SetTier(type, 1);
            // Uses the shared tiles leveling list at the current town hall level.
            Int32 level = ReferenceDataScenario.Instance.TilesLevelingList.FindNextLevel(BuildingProcessScenario.Instance.TownHallLevel, type);
            return level;
        }

        public IEnumerable<String> Types
        {
            get { return _types; }
        }

        public Boolean Pull(String subType, out String type)
        {
            subType = TileNameParser.SetTier(subType, 1);
            for (Int32 i = 0, length = _members.Count; i < length; i++)
            {
                TilesBinMember m = _members[i];
                // Members are scanned in list order, so the earliest unused member of the subtype
                // is handed out and its full Type is returned through type.
                if (m.SubType != subType || m.Used)
                    continue;
                m.Used = true;
                // Indexed with the normalized subType, which equals m.SubType at this point.
                _freeCount[subType]--;
                type = m.Type;
                return true;
            }
            // On failure type is the empty string and no counter changes.
            type = String.Empty;
            return false;
        }

        public Boolean Push(String type)
        {
            type = TileNameParser.SetTier(type, 1);
            for (Int32 i = 0, length = _members.Count; i < length; i++)
            {
                TilesBinMember m = _members[i];
                // Matches the full Type, not the subtype, and frees only the first used member
                // with that Type.
                if (m.Type != type || !m.Used)
                    continue;
                m.Used = false;
                _freeCount[m.SubType]++;
                return true;
            }
            return false;
        }
        #endregion
        
        #region Utility methods
        /// <summary>
        /// Constructor-only counterpart of Push: marks the first unused member whose full Type
        /// equals type, without normalizing it, and returns false if none remains.
        /// </summary>
        private Boolean Pull(String type)
        {
            for (Int32 i = 0, length = _members.Count; i < length; i++)
            {
                TilesBinMember m = _members[i];
                if (m.Type != type || m.Used)
                    continue;
                m.Used = true;
                _freeCount[m.SubType]--;
                return true;
            }
            return false;
        }
        #endregion
    }
}
