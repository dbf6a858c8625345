/*
 * Adds up the defence rating of every tile on a map, looking each tile's type up in the reference
 * catalog, and keeps the total in static fields that the two properties read. The properties
 * return the last computed value until CalculateDefenceRating runs again, and a null map resets
 * both to zero.
 */
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.MapFormats.v4;
using UnityEngine;

namespace Assets.Scripts.Client.Mechanics.DefenceRating
{
    public static class DefenceRatingManager
    {
        private static int _castleDefenceRatingInt;
        private static float _castleDefenceRating = 0f;

        public static float CastleDerfenceRating
        {
            get { return DefenceRatingManager._castleDefenceRating; }
        }

        public static int CastleDerfenceRatingInt
        {
            get
            {
                return DefenceRatingManager._castleDefenceRatingInt;
            }
        }

        public static void CalculateDefenceRating(Map map)
        {
            if (map == null)
            {
                _castleDefenceRating = 0;
                _castleDefenceRatingInt = 0;
                return;
            }

            var defenceRating = 0F;

            foreach (var tile in map.Tiles)
            {
                defenceRating += ReferenceDataScenario.Instance.GetCatalogItem(tile.Type).DefenceRating;
            }

            _castleDefenceRating = defenceRating;
            // FloorToInt rounds down, so a sum of 12.7 is stored here as 12 while the float
            // property keeps 12.7.
            _castleDefenceRatingInt = Mathf.FloorToInt(defenceRating);
        }
    }
}
