/*
 * Opens one shop section chosen by StringArg1 and scrolls it to the item named after the target
 * object. Execute opens the section once. A coroutine on GameLogic then waits one frame before
 * centering, and only after that marks the step done. If the target is missing, the shop is absent
 * or the section name is unknown, no section is kept, and the step still finishes after that
 * frame.
 */
namespace SollaRix.Client.Tutorial
{
    using System.Collections;
    using Assets.Scripts.UIScreens.Builder.Shop;
    using UnityEngine;

    public sealed class CommandShopCenterOnItem : BaseCommand, ITutorialCommand
    {
        private readonly GameLogic _gameLogic;
        private readonly ShopController _shopController;
        private bool _started;
        private ShopSection _current;

        public CommandShopCenterOnItem(ICommandRecord cmd, ITutorialCommandLinks links) : base(cmd)
        {
            _gameLogic = links.GameLogic;
            _shopController = links.ShopController;
        }

        void ITutorialCommand.Execute()
        {
            // Later calls return at once, so the section opens only once and only one coroutine is
            // started.
            if (_started)
            {
                return;
            }

            _started = true;
            if (_args.Target != null)
            {
                var sc = _shopController;
                if (sc != null)
                {
                    // Maps the section name to its open call and to the section to center on. For
                    // example, "Treasure" opens the treasure section and centers in
                    // CrystalSection.
                    switch (_args.StringArg1)
                    {
                        case "Defence":
                            sc.OpenDefenceSection(false);
                            _current = sc.DefenceSection;
                            break;
                        case "Economy":
                            sc.OpenEconomySection(false);
                            _current = sc.EconomySection;
                            break;
                        case "Shields":
                            sc.OpenShieldsSection(false);
                            _current = sc.ShieldSection;
                            break;
                        case "Treasure":
                            sc.OpenTreasureSection(false);
                            _current = sc.CrystalSection;
                            break;
                        default:
                            Debug.LogError("Wrong string param");
                            break;
                    }
                }
                else
                {
                    Debug.LogError("cant find shop");
                }
            }

            // Started even when no section was chosen, so the step completes in every case.
            _gameLogic.StartCoroutine(SkipFrame());
        }

        private IEnumerator SkipFrame()
        {
            // Centering runs on the next frame, after the section was opened in the previous one.
            yield return null;
            if (_current != null)
            {
                _current.CenterOnItem(_args.Target.name);
            }

            // Clears the section reference before the step is marked done.
            _current = null;
            _isDone = true;
        }
    }
}
