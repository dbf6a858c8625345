using System;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Raid.ResourceGathering.Layouts
{
    /// <summary>
    /// How a loot sack is laid out on its tile: the local positions of its piles.
    /// </summary>
    [Serializable]
    public sealed class RaidResourcesLayout
    {
        public Vector3[] PilePositions = new Vector3[0];
    }
}
