/*
 * Drives the raid screen's row of champion buttons, keeping their toggles, icons, health bars and
 * blocked state in step with the controlled character. Awake hooks RaidController events and
 * builds the row through Initialize, which fills the active items from the prepared characters and
 * the raid's champion collection. Each character switch or rebuild calls ReSubscribeToCurrentUnit,
 * which attaches handlers to the current character's death, ultimate, wall-bounce and electroshock
 * events. Those handlers set flags in a shared Disablings value, and AttemptChangeButtonBlock
 * reads them so the buttons unblock only after every blocking effect has ended.
 */
using SollaRix.Client.Extensions;
using SollaRix.Client.Character;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Mechanics.Raid.Champions;
using SollaRix.Client.Network.Scenarios;
using System;
using UnityEngine;
using SollaRix.Client.Mechanics.Buildings.Taverns;
using SollaRix.Client.Extensions.AtlasTools;

namespace SollaRix.Client.UIScreens.Raid
{
	public sealed class ChampionsPalleteController : MonoBehaviour
	{
        /// <summary>
        /// Both events start with an empty handler, so they hold at least one subscriber even when
        /// no one else has attached.
        /// </summary>
        public event Action<String> SelectedItemChanged = s => { };
        public event Action<String> SelectedItemPressed = s => { };

        [SerializeField]
        private ChampionsPalleteItemController[] Items;

        [SerializeField]
        private GameObject Background;

        /// <summary>
        /// Groups the reasons the buttons are blocked. The setters are public and the getters
        /// private, so the flags can be read only through Avaliability.
        /// </summary>
        public struct Disablings
        {
            public bool WallBouncing { private get; set; }
            public bool DeadAnimation { private get; set; }
            public bool ElectroShockStun { private get; set; }
            /// <summary>
            /// Avaliability is true only when all three flags are false.
            /// </summary>
            public bool Avaliability { get { return !(WallBouncing || DeadAnimation || ElectroShockStun); } }

            public void SetDefaultValues()
            {
                WallBouncing = false;
                DeadAnimation = false;
                ElectroShockStun = false;
            }
        }

        /// <summary>
        /// Because this is a field and not a property, setting its members changes the stored
        /// struct in place.
        /// </summary>
        private Disablings _disablings;

        public ChampionsPalleteItemController Selected { get; private set; }

        /// <summary>
        /// Clicking the item that is already selected raises SelectedItemPressed, and any other
        /// item raises SelectedItemChanged. Selected itself changes only in SwitchedCharacter and
        /// Initialize.
        /// </summary>
        public void OnItemClicked(ChampionsPalleteItemController champ)
        {
            if (champ == Selected)
            {
                SelectedItemPressed.SafeInvoke(champ.Champion);
            }
            else
            {
                SelectedItemChanged.SafeInvoke(champ.Champion);
            }
        }

        public void SetBackgroundActive(Boolean toTrue)
        {
            Background.SetActive(toTrue);
        }

        public void SetCurrentChampHpValue(float val)
        {
            for (int i = 0; i < Items.Length; ++i)
            {
                // Unity appends "(Clone)" to the names of instantiated objects, so it is stripped
                // before the name is compared with the champion class.
                if (Items[i].Champion == CharacterManager.Character.name.Replace("(Clone)", string.Empty))
                {
                    Items[i].SetHealthNormalizedValue(val);
                }
            }
        }

        private void Awake()
        {
            RaidController.Instance.NextCharacterSelection += SwitchedCharacter;
            RaidController.Instance.ChampionChanged += SwitchedCharacter;
            RaidController.Instance.OnChampionsCollectionRenewed += Initialize;
            Initialize();
        }
        void OnEnable()
        {

        }

        void OnDestroy()
        {
            RaidController.Instance.NextCharacterSelection -= SwitchedCharacter;
            RaidController.Instance.ChampionChanged -= SwitchedCharacter;
            RaidController.Instance.OnChampionsCollectionRenewed -= Initialize;
        }

        /// <summary>
        /// Marks the current champion's item as dead and blocks every other button. DeadAnimation
        /// stays set until DeadAnimationEnd clears it.
        /// </summary>
        private void CurrentUnitDead()
        {
            _disablings.DeadAnimation = true;
            for (int i = 0; i < Items.Length; ++i)
            {
                if (Items[i].Champion == CharacterManager.Character.name.Replace("(Clone)", string.Empty))
                {
                    Items[i].Dead();
                }
                else
                {
                    Items[i].BlockButton(true);
                }
            }
        }
        private void DeadAnimationEnd()
        {
            _disablings.DeadAnimation = false;
            AttemptChangeButtonBlock(false);
        }
        private void UltStarted()
        {
            for (int i = 0; i < Items.Length; ++i)
            {
                if (Items[i].Champion == CharacterManager.Character.name.Replace("(Clone)", string.Empty))
                {
                    Items[i].UltStarted();
                }
            }
        }
        private void UltEnded()
        {
            for (int i = 0; i < Items.Length; ++i)
            {
                if (Items[i].Champion == CharacterManager.Character.name.Replace("(Clone)", string.Empty))
                {
                    Items[i].UltEnded();
                }
            }
        }
        /// <summary>
        /// Handlers are reattached before the null check, so they are attached even when desc is
        /// null. On null, every toggle is turned off and Selected keeps its old value.
        /// </summary>
        private void SwitchedCharacter(RaidChampionDescription desc)
        {
            ReSubscribeToCurrentUnit();
            if (desc == null)
            {
                Debug.LogError("Error Null refference");
                foreach (var i in Items)
                {
                    i.SetToggleEnabled(false);
                }
                return;
            }
            foreach (var i in Items)
            {
                if (i.Champion == desc.Class)
                {
                    i.SetToggleEnabled(true);
                    Selected = i;
                }
                else
                {
                    i.SetToggleEnabled(false);
                }
            }
        }
        private void BlockedByBounce()
        {
            _disablings.WallBouncing = true;
            AttemptChangeButtonBlock(true);
        }
        private void UnBlockedafterBounce()
        {
            _disablings.WallBouncing = false;
            AttemptChangeButtonBlock(false);
        }
        /// <summary>
        /// Blocking is always applied, but unblocking is skipped while any flag remains set. For
        /// example, if a bounce and a stun overlap and the bounce ends first, ElectroShockStun is
        /// still true and the buttons stay blocked. Once the stun also ends, all flags are false
        /// and every button unblocks.
        /// </summary>
        private void AttemptChangeButtonBlock(bool toBlock)
        {
            if (!_disablings.Avaliability && !toBlock)
            {
                return;
            }

            foreach (var i in Items)
            {
                i.BlockButton(toBlock);
            }
        }
        private void ElectroShockStunStart()
        {
            _disablings.ElectroShockStun = true;
            AttemptChangeButtonBlock(true);
        }
        private void ElectroShockStunEnd()
        {
            _disablings.ElectroShockStun = false;
            AttemptChangeButtonBlock(false);
        }
        /// <summary>
        /// Resets all flags, toggles, blocks and health bars to full, then selects the first item.
        /// This needs Items to hold at least one element.
        /// </summary>
        private void Initialize()
        {
            _disablings.SetDefaultValues();
            foreach (var i in Items)
            {
                i.SetToggleEnabled(false);
                i.BlockButton(false);
                i.SetHealthNormalizedValue(1.0f);
            }
            Items[0].SetToggleEnabled(true);
            Selected = Items[0];

            var items = TavernsManager.Instance.GetPreparedCharactersCollection().Count;
            for (var i = 0; i < Items.Length; ++i)
            {
                // With 3 prepared characters and 5 items, items 0 to 2 are shown and items 3 and 4
                // are hidden. Init still runs on all five.
                Items[i].gameObject.SetActive(i < items);
                Items[i].Init();
            }

            var raidChampions = RaidController.Instance.Champions;

            for (int i = 0, len = items; i < len; ++i)
            {
                Items[i].Champion = raidChampions.GetClass(i);
                var raidChampion = raidChampions[i];
                // An empty raid slot keeps its class, but no icon is set for it.
                if (raidChampion != null)
                {
                    Items[i].SetChampionIcon(raidChampion.ChampionCatalogId);
                }
            }

            ReSubscribeToCurrentUnit();
        }

        private void ReSubscribeToCurrentUnit()
        {
            var character = CharacterManager.Character;
            // Returns early when there is no current character or it has no Death component. In
            // that case no effect events are attached.
            if (character == null || character.Death == null)
            {
                return;
            }
            character.Death.DeathStart += CurrentUnitDead;
            character.Death.DeathEnd += DeadAnimationEnd;
            character.ChampionUltimate.UltEffectStarted += UltStarted;
            character.ChampionUltimate.UltEffectEnded += UltEnded;
            character.WallBounce.StartBouncing += BlockedByBounce;
            character.WallBounce.EndBouncing += UnBlockedafterBounce;
            character.TrapElectroshock.StartedEffect += ElectroShockStunStart;
            character.TrapElectroshock.EndedEffect += ElectroShockStunEnd;
        }
    }
}
