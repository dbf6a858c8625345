/*
 * Parses and edits object names that end in a suffix of the form "Tier<number><type
 * keyword><optional special symbol>". It classifies names as tiles, traps, buildings and so on
 * from that suffix. The static constructor builds NameSuffixRegex once from the keyword fields.
 * Each query method runs that regex and reads a capture group: group 1 is the tier digits, group 2
 * the type keyword and group 3 the special symbol. The parallel arrays TileSpecialSymbols and
 * TileSpecialNames convert tile symbols to names and back.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SollaRix.Client.CityBuilder.TilesRandomizer
{
    public static class TileNameParser
    {
        /// <summary>
        /// Built once in the static constructor, so later changes to TierKeyword,
        /// ObjectTypeKeywords, ObjectSpecialSymbols or MaxSpecialSymbols do not change it.
        /// </summary>
        public static readonly Regex NameSuffixRegex;
        public static readonly Regex TileNameRegex;

        public static string TierKeyword = "Tier";
        /// <summary>
        /// Order matters: IsTile, IsTrap and IsBuilding compare against indexes 0, 1 and 2.
        /// </summary>
        public static string[] ObjectTypeKeywords = {"Tile", "Trap", "Building", "RoadBlock", "ResourceSack", "ChampionGrave"};
        public static string[] RotatableTraps = { "Ballista", "Diskthrower", "WallMines", "FloorMines", "Treadmill" };
        public static char[] ObjectSpecialSymbols = { 'B', 'L', 'X', 'T', 'S', 'G', 'M', 'O' };
        public static ushort MaxSpecialSymbols = 1;

        /// <summary>
        /// Index-aligned with TileSpecialNames, for example "L" at index 1 pairs with "Turn".
        /// IsStraightTile relies on index 0 and IsStartTile on index 4.
        /// </summary>
        public static readonly string[] TileSpecialSymbols = { "B", "L", "X", "T", "S" };
        public static readonly string[] TileSpecialNames = { "Straight", "Turn", "Cross", "T", "Start" };

        static TileNameParser()
        {
            // Static field initializers run before this body, so the keyword arrays are already
            // set when the regex is built.
            NameSuffixRegex = ConstructNameSuffixRegex(TierKeyword, ObjectTypeKeywords, ObjectSpecialSymbols, MaxSpecialSymbols);            
            // Case-sensitive, and needs exactly one of B, S, L, T or X right after "Tile" at the
            // end of the string.
            TileNameRegex = new Regex(@"Tier(\d+)Tile([BSLTX]{1})$");
        }

        public static bool IsObjectNameValid(this string name)
        {
            return NameSuffixRegex.IsMatch(name);
        }

        public static string GetObjectNameSuffix(this string name)
        {
            // For "ForestTier2TileB" the match is "Tier2TileB". The pattern has no start anchor,
            // so any prefix is allowed.
            var match = NameSuffixRegex.Match(name);
            return match.Success && match.Groups.Count >= 1 ? match.Groups[0].Value : string.Empty;
        }

        public static short GetObjectTier(this string name)
        {
            var match = NameSuffixRegex.Match(name);
            short tier;
            // Returns -1 for names without the suffix, and also when the digits do not fit in a
            // short, because TryParse then fails.
            if (match.Success && match.Groups.Count >= 2 && short.TryParse(match.Groups[1].Value, out tier))
                return tier;
            return -1;
        }

        public static string GetObjectType(this string name)
        {
            var match = NameSuffixRegex.Match(name);
            // The regex ignores case, so this returns the keyword as written in the name. The ==
            // checks in IsTile and the others are case-sensitive and need the exact casing.
            return match.Success && match.Groups.Count >= 3 ? match.Groups[2].Value : string.Empty;
        }

        public static string SetTier(this string name, short tier)
        {
            // Returns an empty string, not the original name, when the name has no valid suffix.
            if (!IsObjectNameValid(name))
                return string.Empty;

            var match = NameSuffixRegex.Match(name);
            if (match.Success && match.Groups.Count >= 2)
            {
                var group = match.Groups[1];
                short oldTier;
                if (short.TryParse(group.Value, out oldTier))
                {
                    if (oldTier == tier)
                        return name;

                    // Replaces only the tier digits in place. For example, "Tier2TileB" with tier
                    // 10 removes "2" at its index and inserts "10", giving "Tier10TileB".
                    name = name.Remove(@group.Index, @group.Length);
                    return name.Insert(@group.Index, tier.ToString(CultureInfo.InvariantCulture));
                }
            }

            return string.Empty;
        }
        
        public static bool IsTile(this string name)
        {
            return GetObjectType(name) == TileNameParser.ObjectTypeKeywords[0];
        }

        public static string GetObjectSpecialSymbol(this string name)
        {
            var match = NameSuffixRegex.Match(name);
            // The symbol part is {0,1}, so "Tier3Trap" still matches and this returns an empty
            // string.
            return match.Success && match.Groups.Count >= 4 ? match.Groups[3].Value : string.Empty;
        }

        public static bool IsStraightTile(this string name)
        {
            return GetObjectSpecialSymbol(name) == TileSpecialSymbols[0];
        }

        public static bool IsStartTile(this string name)
        {
            // Also counts any name containing "start" in any letter case, even without the S
            // symbol.
            return GetObjectSpecialSymbol(name) == TileSpecialSymbols[4] || name.ToLower().Contains("start");
        }

        public static bool IsTrap(this string name)
        {
            return GetObjectType(name) == TileNameParser.ObjectTypeKeywords[1];
        }

        public static bool IsBuilding(this string name)
        {
            return GetObjectType(name) == TileNameParser.ObjectTypeKeywords[2];
        }

        public static bool IsTavern(this string name)
        {
            return IsBuilding(name) && name.ToLower().Contains("tavern");
        }

        public static bool IsMagicForge(this string name)
        {
            return IsBuilding(name) && name.ToLower().Contains("magicforge");
        }

        public static bool IsStraightTileSpecialSymbol(this string symbol)
        {
            return TileSpecialSymbols[0] == symbol;
        }

        public static bool IsStartTileSpecialSymbol(this string symbol)
        {
            return TileSpecialSymbols[4] == symbol;
        }

        public static bool IsRotatableTrap(this string trapName)
        {
            // Case-sensitive substring test on the whole name, so "Tier1TrapBallista" and
            // "BallistaTier1Trap" both count.
            return RotatableTraps.Any(rotatableTrapName => trapName.Contains(rotatableTrapName));
        }

        public static string TranslateToSymbol(string name)
        {
            var index = Array.IndexOf(TileSpecialNames, name);
            // Maps a name to the symbol at the same index, for example "Cross" to "X". Unknown
            // names give an empty string.
            return index < 0 || index >= TileSpecialSymbols.Length ? string.Empty : TileSpecialSymbols[index];
        }

        public static string TranslateToName(string symbol)
        {
            var index = Array.IndexOf(TileSpecialSymbols, symbol);
            return index < 0 || index >= TileSpecialNames.Length ? string.Empty : TileSpecialNames[index];
        }
        
        
        /// <summary>
        /// For the default fields this builds
        /// "Tier(\d+)(Tile|Trap|Building|RoadBlock|ResourceSack|ChampionGrave)([BLXTSGMO]{0,1})$",
        /// case-insensitive. Keywords and symbols are inserted unescaped, so each must be literal
        /// regex text.
        /// </summary>
        private static Regex ConstructNameSuffixRegex(string tierKeyword, string[] objectTypeKeywords, char[] specialSymbols, ushort maxSpecialSymbolsCount = 1)
        {
            var builder = new StringBuilder();
            builder.Append(tierKeyword);
            builder.Append(@"(\d+)"); // Save match

            builder.Append('('); // Keyword start
            {
                for (int i = 0, count = objectTypeKeywords.Length; i < count; i++)
                {
                    builder.Append(objectTypeKeywords[i]);
                    builder.Append(i == count - 1 ? ')' : '|');
                }
            } // Keyword end

            builder.Append('('); // Special symbols start
            {
                // An empty symbol array would produce "[]", which does not form a valid character
                // class.
                builder.Append('[');
                for (int i = 0, count = specialSymbols.Length; i < count; i++)
                {
                    builder.Append(specialSymbols[i]);
                }
                builder.Append(']');

                builder.Append(@"{0,");
                builder.Append(maxSpecialSymbolsCount);
                builder.Append('}');
            } //Special symbols end
            builder.Append(')');

            builder.Append('$');

            return new Regex(builder.ToString(), RegexOptions.IgnoreCase);
        }
    }
}
