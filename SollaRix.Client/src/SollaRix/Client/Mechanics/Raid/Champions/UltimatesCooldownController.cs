using System.Collections.Generic;
using SollaRix.Client.Character;
using SollaRix.Client.Character.Ultimates;

namespace SollaRix.Client.Mechanics.Raid.Champions
{
    /// <summary>
    /// Keeps each champion class's ultimate cooldown across champion swaps. Every swap spawns a
    /// new champion whose ultimate starts cooled down, while the ultimate of the champion swapped
    /// out goes on cooling; a class is cooled out only when none of its ultimates still cools.
    /// </summary>
    public sealed class UltimatesCooldownController
    {
        private readonly Dictionary<string, List<UltimatesBase>> _ultimates = new Dictionary<string, List<UltimatesBase>>();

        public bool CheckUltimateCooledOut(string championClass)
        {
            RememberCurrentChampionUltimate();

            List<UltimatesBase> ultimates;
            if (championClass == null || !_ultimates.TryGetValue(championClass, out ultimates))
                return true;

            return !ultimates.Exists(u => u.IsCoolingDown);
        }

        public void ClearTimings()
        {
            _ultimates.Clear();
        }

        private void RememberCurrentChampionUltimate()
        {
            UnitController character = CharacterManager.Character;
            RaidChampionDescription description = RaidController.Instance.CurentChampionDescription;
            if (character == null || description == null)
                return;

            List<UltimatesBase> ultimates;
            if (!_ultimates.TryGetValue(description.Class, out ultimates))
            {
                ultimates = new List<UltimatesBase>();
                _ultimates.Add(description.Class, ultimates);
            }
            if (!ultimates.Contains(character.ChampionUltimate))
                ultimates.Add(character.ChampionUltimate);
        }
    }
}
