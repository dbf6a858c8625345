/*
 * Fills an info window describing one trap building, and can also show what its next level would
 * add. The public Show looks the building up in the reference data and hides every optional
 * section. It then dispatches on the trap type to a typed overload. Each overload writes its own
 * extra labels, asks ShowGeneral to fill the shared damage and defence rating rows, and then
 * reveals its own section. In upgrade mode each value is followed by " + " and the difference to
 * the next level's catalog entry. Controls must be assigned before Show or Hide is called, because
 * every path reads it without a null check.
 */
using System;
using Assets.Scripts.Client.Mechanics.DefenceRating;
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Traps;

namespace Assets.Scripts.UIScreens.Info
{
    public class TrapInfoWindow : IInfoWindow
    {
        /// <summary>
        /// Serialized bundle of the window's labels and sections; it is read on every call and is
        /// never created in this class.
        /// </summary>
        public TrapInfoWindowControls Controls;

        public TrapInfoWindow()
        {}

        /// <summary>
        /// Two lookups with the same id are needed: the trap catalog item supplies the typed
        /// TrapContainer, and the general catalog item supplies NextLevelId and, for mines,
        /// RechargePrice. The window is activated at the end even when the matching overload
        /// returned early or the trap type is not listed in the switch.
        /// </summary>
        public void Show(int buildingId, bool showUpgradeInfo)
        {
            var trapsCatalogItem = ReferenceDataScenario.Instance.GetTrapsCatalogItem(buildingId);
            var towerCatalogItem = ReferenceDataScenario.Instance.GetCatalogItem(buildingId);

            var trap = trapsCatalogItem.TrapContainer;

            // Hiding every optional section first keeps the labels of a previously shown trap of
            // another type off screen; each overload re-enables only its own section.
            InitializeControls();
            // Each "as" cast yields null when the container's runtime class does not match its
            // TrapType, and the overload then skips all its work. Only the two mine types also
            // receive the current recharge price.
            switch (trap.TrapType)
            {
                case TrapType.Ballista:
                    Show(trap as BallistaTrapContainer, showUpgradeInfo, towerCatalogItem.NextLevelId);
                    break;
                case TrapType.BallistaMissle:
                    Show(trap as BallistaMissileContainer, showUpgradeInfo, towerCatalogItem.NextLevelId);
                    break;
                case TrapType.Coals:
                    Show(trap as CoalsTrapContainer, showUpgradeInfo, towerCatalogItem.NextLevelId);
                    break;
                case TrapType.Discthrower:
                    Show(trap as DiscthrowerTrapContainer, showUpgradeInfo, towerCatalogItem.NextLevelId);
                    break;
                case TrapType.DiscthrowerMissle:
                    Show(trap as DiscthrowerMissileContainer, showUpgradeInfo, towerCatalogItem.NextLevelId);
                    break;
                case TrapType.Electroshockers:
                    Show(trap as ElectroshockersTrapContainer, showUpgradeInfo, towerCatalogItem.NextLevelId);
                    break;
                case TrapType.Flametower:
                    Show(trap as FlametowerTrapContainer, showUpgradeInfo, towerCatalogItem.NextLevelId);
                    break;
                case TrapType.Floormines:
                    Show(trap as FloorminesTrapContainer, showUpgradeInfo, towerCatalogItem.NextLevelId, towerCatalogItem.RechargePrice);
                    break;
                case TrapType.Hiddenarrows:
                    Show(trap as HiddenarrowsTrapContainer, showUpgradeInfo, towerCatalogItem.NextLevelId);
                    break;
                case TrapType.Hiddenspikes:
                    Show(trap as HiddenspikesTrapContainer, showUpgradeInfo, towerCatalogItem.NextLevelId);
                    break;
                case TrapType.Threadmill:
                    Show(trap as ThreadmillTrapContainer, showUpgradeInfo, towerCatalogItem.NextLevelId);
                    break;
                case TrapType.Wallmines:
                    Show(trap as WallminesTrapContainer, showUpgradeInfo, towerCatalogItem.NextLevelId, towerCatalogItem.RechargePrice);
                    break;
            }

            Controls.Window.gameObject.SetActive(true);
        }

        private void InitializeControls()
        {
            Controls.ElectroshockersControls.ControlsContainer.gameObject.SetActive(false);
            Controls.FlameThrowerControls.ControlsContainer.gameObject.SetActive(false);
            Controls.ThreadmillControls.ControlsContainer.gameObject.SetActive(false);
            Controls.RechargableTrapsControls.ControlsContainer.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the launcher damage. With upgrade info it appends the difference to the next
        /// level: for example, current 40 and next 55 append " + " and the formatted 15. If the
        /// next level id does not resolve to the same container class, it logs an error and returns
        /// before ShowGeneral, so the damage label keeps its earlier text.
        /// </summary>
        private void Show(BallistaTrapContainer ballistaTrapContainer, bool showUpgardeInfo, int nextLevelId)
        {
            if (ballistaTrapContainer != null)
            {
                // ToUIString is applied to the raw value here and to the raw difference below, so
                // the two parts are formatted separately.
                string damageString = ballistaTrapContainer.LauncherDamage.ToUIString();
                if (showUpgardeInfo)
                {
                    var catalogItem = ReferenceDataScenario.Instance.GetTrapsCatalogItem(nextLevelId);
                    var nextlevelInfo = catalogItem.TrapContainer as BallistaTrapContainer;
                    if (nextlevelInfo == null)
                    {
                        UnityEngine.Debug.LogError("Next level trap info not found");
                        return;
                    }
                    
                    damageString += " + " + (nextlevelInfo.LauncherDamage - ballistaTrapContainer.LauncherDamage).ToUIString();
                }

                ShowGeneral(damageString, showUpgardeInfo);
            }
        }

        /// <summary>
        /// Same flow as the ballista overload, reading Damage instead of LauncherDamage.
        /// </summary>
        private void Show(BallistaMissileContainer ballistaMissileContainer, bool showUpgardeInfo, int nextLevelId)
        {
            if (ballistaMissileContainer != null)
            {
                string damageString = ballistaMissileContainer.Damage.ToUIString();
                if (showUpgardeInfo)
                {
                    var catalogItem = ReferenceDataScenario.Instance.GetTrapsCatalogItem(nextLevelId);
                    var nextlevelInfo = catalogItem.TrapContainer as BallistaMissileContainer;
                    if (nextlevelInfo == null)
                    {
                        UnityEngine.Debug.LogError("Next level trap info not found");
                        return;
                    }

                    damageString += " + " + (nextlevelInfo.Damage - ballistaMissileContainer.Damage).ToUIString();
                }

                ShowGeneral(damageString, showUpgardeInfo);
            }
        }

        /// <summary>
        /// Same flow as the ballista overload, reading Damage.
        /// </summary>
        private void Show(CoalsTrapContainer coalsTrapContainer, bool showUpgardeInfo, int nextLevelId)
        {
            if (coalsTrapContainer != null)
            {
                string damageString = coalsTrapContainer.Damage.ToUIString();
                if (showUpgardeInfo)
                {
                    var catalogItem = ReferenceDataScenario.Instance.GetTrapsCatalogItem(nextLevelId);
                    var nextlevelInfo = catalogItem.TrapContainer as CoalsTrapContainer;
                    if (nextlevelInfo == null)
                    {
                        UnityEngine.Debug.LogError("Next level trap info not found");
                        return;
                    }

                    damageString += " + " + (nextlevelInfo.Damage - coalsTrapContainer.Damage).ToUIString();
                }

                ShowGeneral(damageString, showUpgardeInfo);
            }
        }

        /// <summary>
        /// Same flow as the ballista overload, using this container's LauncherDamage.
        /// </summary>
        private void Show(DiscthrowerTrapContainer discthrowerTrapContainer, bool showUpgardeInfo, int nextLevelId)
        {
            if (discthrowerTrapContainer != null)
            {
                string damageString = discthrowerTrapContainer.LauncherDamage.ToUIString();
                if (showUpgardeInfo)
                {
                    var catalogItem = ReferenceDataScenario.Instance.GetTrapsCatalogItem(nextLevelId);
                    var nextlevelInfo = catalogItem.TrapContainer as DiscthrowerTrapContainer;
                    if (nextlevelInfo == null)
                    {
                        UnityEngine.Debug.LogError("Next level trap info not found");
                        return;
                    }

                    damageString += " + " + (nextlevelInfo.LauncherDamage - discthrowerTrapContainer.LauncherDamage).ToUIString();
                }

                ShowGeneral(damageString, showUpgardeInfo);
            }
        }

        /// <summary>
        /// Same flow, reading Damage.
        /// </summary>
        private void Show(DiscthrowerMissileContainer discthrowerMissileContainer, bool showUpgardeInfo, int nextLevelId)
        {
            if (discthrowerMissileContainer != null)
            {
                string damageString = discthrowerMissileContainer.Damage.ToUIString();
                if (showUpgardeInfo)
                {
                    var catalogItem = ReferenceDataScenario.Instance.GetTrapsCatalogItem(nextLevelId);
                    var nextlevelInfo = catalogItem.TrapContainer as DiscthrowerMissileContainer;
                    if (nextlevelInfo == null)
                    {
                        UnityEngine.Debug.LogError("Next level trap info not found");
                        return;
                    }

                    damageString += " + " + (nextlevelInfo.Damage - discthrowerMissileContainer.Damage).ToUIString();
                }

                ShowGeneral(damageString, showUpgardeInfo);
            }
        }

        /// <summary>
        /// Besides damage, shows the stun time from ShokingDuration with an "s" suffix. The stun
        /// label is written before the next-level lookup. If that lookup fails, the label holds the
        /// current value but the section stays hidden, because the return skips the SetActive at
        /// the end.
        /// </summary>
        private void Show(ElectroshockersTrapContainer electroshockersTrapContainer, bool showUpgardeInfo, int nextLevelId)
        {
            if (electroshockersTrapContainer != null)
            {
                // This is plain string concatenation, so the value uses its default ToString
                // format followed by "s".
                Controls.ElectroshockersControls.StunDuration.text = electroshockersTrapContainer.ShokingDuration + "s";

                string damageString = electroshockersTrapContainer.Damage.ToUIString();
                if (showUpgardeInfo)
                {
                    var catalogItem = ReferenceDataScenario.Instance.GetTrapsCatalogItem(nextLevelId);
                    var nextlevelInfo = catalogItem.TrapContainer as ElectroshockersTrapContainer;
                    if (nextlevelInfo == null)
                    {
                        UnityEngine.Debug.LogError("Next level trap info not found");
                        return;
                    }

                    damageString += " + " + (nextlevelInfo.Damage - electroshockersTrapContainer.Damage).ToUIString();
                    // Appends the stun duration difference; for example, 2 and 3 give "2s + 1s".
                    Controls.ElectroshockersControls.StunDuration.text += " + " + (nextlevelInfo.ShokingDuration - electroshockersTrapContainer.ShokingDuration) + "s";
                }

                ShowGeneral(damageString, showUpgardeInfo);
                Controls.ElectroshockersControls.ControlsContainer.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// The burning effect totals are the per-step value times the step count. For example, 5
        /// damage per step over 4 steps gives 20, and 0.5 s per step over 4 steps gives "2s".
        /// </summary>
        private void Show(FlametowerTrapContainer flametowerTrapContainer, bool showUpgardeInfo, int nextLevelId)
        {
            if (flametowerTrapContainer != null)
            {
                Controls.FlameThrowerControls.BurningEffectDamage.text = (flametowerTrapContainer.InfluenceStepDamage * flametowerTrapContainer.InfluenceStepsTotal).ToUIString();
                Controls.FlameThrowerControls.BurningEffectDuration.text = flametowerTrapContainer.InfluenceStepDuration * flametowerTrapContainer.InfluenceStepsTotal + "s";

                string damageString = flametowerTrapContainer.Damage.ToUIString();
                if (showUpgardeInfo)
                {
                    var catalogItem = ReferenceDataScenario.Instance.GetTrapsCatalogItem(nextLevelId);
                    var nextlevelInfo = catalogItem.TrapContainer as FlametowerTrapContainer;
                    if (nextlevelInfo == null)
                    {
                        UnityEngine.Debug.LogError("Next level trap info not found");
                        return;
                    }

                    damageString += " + " + (nextlevelInfo.Damage - flametowerTrapContainer.Damage).ToUIString();
                    // Each delta compares totals, not per-step values: next 6 × 5 = 30 minus
                    // current 5 × 4 = 20 appends " + " and 10.
                    Controls.FlameThrowerControls.BurningEffectDamage.text += " + " + (nextlevelInfo.InfluenceStepDamage * nextlevelInfo.InfluenceStepsTotal - flametowerTrapContainer.InfluenceStepDamage * flametowerTrapContainer.InfluenceStepsTotal).ToUIString();
                    Controls.FlameThrowerControls.BurningEffectDuration.text += " + " + (nextlevelInfo.InfluenceStepDuration * nextlevelInfo.InfluenceStepsTotal - flametowerTrapContainer.InfluenceStepDuration * flametowerTrapContainer.InfluenceStepsTotal) + "s";
                }
                else
                {
                    // Outside upgrade mode the castle defence rating is also appended to the
                    // burning damage line as a colour tag, the same addition ShowGeneral makes to
                    // the main damage line.
                    var defenceRatingColor = Controls.DefenceRatingHighlightColor;
                    var defenceRatingString = GetHighlightedString(DefenceRatingManager.CastleDerfenceRatingInt.ToUIString(), defenceRatingColor);
                    Controls.FlameThrowerControls.BurningEffectDamage.text += " + " + defenceRatingString;
                }

                ShowGeneral(damageString, showUpgardeInfo);
                Controls.FlameThrowerControls.ControlsContainer.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Mine overload: shows damage plus the recharge price passed in from the building's
        /// general catalog item.
        /// </summary>
        private void Show(FloorminesTrapContainer floorminesTrapContainer, bool showUpgardeInfo, int nextLevelId, int rechargePrice)
        {
            if (floorminesTrapContainer != null)
            {
                string damageString = floorminesTrapContainer.Damage.ToUIString();

                Controls.RechargableTrapsControls.RechargePrice.text = rechargePrice.ToUIString();
                if (showUpgardeInfo)
                {
                    var catalogItem = ReferenceDataScenario.Instance.GetTrapsCatalogItem(nextLevelId);
                    var nextlevelInfo = catalogItem.TrapContainer as FloorminesTrapContainer;
                    if (nextlevelInfo == null)
                    {
                        UnityEngine.Debug.LogError("Next level trap info not found");
                        return;
                    }

                    damageString += " + " + (nextlevelInfo.Damage - floorminesTrapContainer.Damage).ToUIString();
                    // The next level's price comes from the general catalog, not the trap catalog,
                    // because only the general item carries RechargePrice. For example, 200 now
                    // and 250 next append " + " and 50.
                    Controls.RechargableTrapsControls.RechargePrice.text += " + " + (ReferenceDataScenario.Instance.GetCatalogItem(nextLevelId).RechargePrice - rechargePrice).ToUIString();
                }

                ShowGeneral(damageString, showUpgardeInfo);
                Controls.RechargableTrapsControls.ControlsContainer.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Same flow as the ballista overload, reading Damage.
        /// </summary>
        private void Show(HiddenarrowsTrapContainer hiddenarrowsTrapContainer, bool showUpgardeInfo, int nextLevelId)
        {
            if (hiddenarrowsTrapContainer != null)
            {
                string damageString = hiddenarrowsTrapContainer.Damage.ToUIString();
                if (showUpgardeInfo)
                {
                    var catalogItem = ReferenceDataScenario.Instance.GetTrapsCatalogItem(nextLevelId);
                    var nextlevelInfo = catalogItem.TrapContainer as HiddenarrowsTrapContainer;
                    if (nextlevelInfo == null)
                    {
                        UnityEngine.Debug.LogError("Next level trap info not found");
                        return;
                    }

                    damageString += " + " + (nextlevelInfo.Damage - hiddenarrowsTrapContainer.Damage).ToUIString();
                }

                ShowGeneral(damageString, showUpgardeInfo);
            }
        }

        /// <summary>
        /// Same flow as the ballista overload, reading Damage.
        /// </summary>
        private void Show(HiddenspikesTrapContainer hiddenspikesTrapContainer, bool showUpgardeInfo, int nextLevelId)
        {
            if (hiddenspikesTrapContainer != null)
            {
                string damageString = hiddenspikesTrapContainer.Damage.ToUIString();
                if (showUpgardeInfo)
                {
                    var catalogItem = ReferenceDataScenario.Instance.GetTrapsCatalogItem(nextLevelId);
                    var nextlevelInfo = catalogItem.TrapContainer as HiddenspikesTrapContainer;
                    if (nextlevelInfo == null)
                    {
                        UnityEngine.Debug.LogError("Next level trap info not found");
                        return;
                    }

                    damageString += " + " + (nextlevelInfo.Damage - hiddenspikesTrapContainer.Damage).ToUIString();
                }

                ShowGeneral(damageString, showUpgardeInfo);
            }
        }

        /// <summary>
        /// The damage row shows InfluenceStepDamage, the per-step value, not a total. Speed uses
        /// plain ToString, and its delta is concatenated unformatted.
        /// </summary>
        private void Show(ThreadmillTrapContainer threadmillTrapContainer, bool showUpgardeInfo, int nextLevelId)
        {
            if (threadmillTrapContainer != null)
            {
                string damageString = threadmillTrapContainer.InfluenceStepDamage.ToUIString();

                Controls.ThreadmillControls.Speed.text = threadmillTrapContainer.Speed.ToString();
                if (showUpgardeInfo)
                {
                    var catalogItem = ReferenceDataScenario.Instance.GetTrapsCatalogItem(nextLevelId);
                    var nextlevelInfo = catalogItem.TrapContainer as ThreadmillTrapContainer;
                    if (nextlevelInfo == null)
                    {
                        UnityEngine.Debug.LogError("Next level trap info not found");
                        return;
                    }

                    damageString += " + " + (nextlevelInfo.InfluenceStepDamage - threadmillTrapContainer.InfluenceStepDamage).ToUIString();
                    Controls.ThreadmillControls.Speed.text += " + " + (nextlevelInfo.Speed - threadmillTrapContainer.Speed);
                }
                
                ShowGeneral(damageString, showUpgardeInfo);
                Controls.ThreadmillControls.ControlsContainer.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Same flow as the floormines overload, for the wallmines container.
        /// </summary>
        private void Show(WallminesTrapContainer wallminesTrapContainer, bool showUpgardeInfo, int nextLevelId, int rechargePrice)
        {
            if (wallminesTrapContainer != null)
            {
                string damageString = wallminesTrapContainer.Damage.ToUIString();

                Controls.RechargableTrapsControls.RechargePrice.text = rechargePrice.ToUIString();
                if (showUpgardeInfo)
                {
                    var catalogItem = ReferenceDataScenario.Instance.GetTrapsCatalogItem(nextLevelId);
                    var nextlevelInfo = catalogItem.TrapContainer as WallminesTrapContainer;
                    if (nextlevelInfo == null)
                    {
                        UnityEngine.Debug.LogError("Next level trap info not found");
                        return;
                    }

                    damageString += " + " + (nextlevelInfo.Damage - wallminesTrapContainer.Damage).ToUIString();
                    Controls.RechargableTrapsControls.RechargePrice.text += " + " + (ReferenceDataScenario.Instance.GetCatalogItem(nextLevelId).RechargePrice - rechargePrice).ToUIString();
                }

                ShowGeneral(damageString, showUpgardeInfo);
                Controls.RechargableTrapsControls.ControlsContainer.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Writes the shared damage row. In upgrade mode the defence rating row is hidden.
        /// Otherwise that row shows the castle's rating, and the damage text gets " + " and the
        /// same rating wrapped in a colour tag. This call overwrites Damage.text, so overloads must
        /// pass the full damage string rather than writing that label themselves.
        /// </summary>
        private void ShowGeneral(string damageString, bool showUpgradeInfo)
        {
            Controls.Damage.text = damageString;

            if (showUpgradeInfo)
            {
                Controls.DefenceRatingContainer.gameObject.SetActive(false);
            }
            else
            {
                Controls.DefenceRating.text = DefenceRatingManager.CastleDerfenceRatingInt.ToUIString();
                // Lets the label read the bracketed colour tag from GetHighlightedString as a
                // colour instead of printing it literally.
                Controls.Damage.supportEncoding = true;

                var defenceRatingColor = Controls.DefenceRatingHighlightColor;
                var defenceRatingString = GetHighlightedString(DefenceRatingManager.CastleDerfenceRatingInt.ToUIString(), defenceRatingColor);
                Controls.Damage.text += " + " + defenceRatingString;
            }
        }

        /// <summary>
        /// Builds a "[RRGGBB]text[-]" tag by scaling the colour's 0–1 channels to 0–255 and
        /// truncating them. For example, r 1, g 0.5 and b 0 give FF, 7F and 00, so "42" becomes
        /// "[FF7F00]42[-]". Alpha is ignored.
        /// </summary>
        private string GetHighlightedString(string stringToHighlight, UnityEngine.Color highlightColor)
        {
            var hexRed = string.Format("{0:X2}", (Int32)(byte.MaxValue * highlightColor.r));
            var hexGreen = string.Format("{0:X2}", (Int32)(byte.MaxValue * highlightColor.g));
            var hexBlue = string.Format("{0:X2}", (Int32)(byte.MaxValue * highlightColor.b));

            var resultString = string.Format("[{1}]{0}[-]", stringToHighlight, hexRed + hexGreen + hexBlue);
            return resultString;
        }

        /// <summary>
        /// Only deactivates the window; labels and section states keep their last values until the
        /// next Show.
        /// </summary>
        public void Hide()
        {
            Controls.Window.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Serializable so Unity can show and store these references as a nested block in the inspector
    /// of the object that holds the window.
    /// </summary>
    [Serializable]
    public sealed class TrapInfoWindowControls
    {
        public UIWidget Window;

        public UILabel Damage;

        public UIWidget DefenceRatingContainer;
        public UILabel DefenceRating;
        /// <summary>
        /// Colour used for the defence rating appended to damage lines.
        /// </summary>
        public UnityEngine.Color DefenceRatingHighlightColor;

        /// <summary>
        /// Optional sections: InitializeControls hides all four, and only the matching overload
        /// shows one again.
        /// </summary>
        public TrapFlameThrowerControls FlameThrowerControls;
        public TrapElectroshockersControls ElectroshockersControls;
        public TrapThreadmillControls ThreadmillControls;
        public RechargableTrapsControls RechargableTrapsControls;
    }

    /// <summary>
    /// Section shown only for Flametower traps.
    /// </summary>
    [Serializable]
    public sealed class TrapFlameThrowerControls
    {
        public UIWidget ControlsContainer;
        public UILabel BurningEffectDamage;
        public UILabel BurningEffectDuration;
    }

    /// <summary>
    /// Section shown only for Electroshockers traps.
    /// </summary>
    [Serializable]
    public sealed class TrapElectroshockersControls
    {
        public UIWidget ControlsContainer;
        public UILabel StunDuration;
    }

    /// <summary>
    /// Section shown only for Threadmill traps.
    /// </summary>
    [Serializable]
    public sealed class TrapThreadmillControls
    {
        public UIWidget ControlsContainer;
        public UILabel Speed;
    }

    /// <summary>
    /// Shared by Floormines and Wallmines, the two types that are given a recharge price.
    /// </summary>
    [Serializable]
    public sealed class RechargableTrapsControls
    {
        public UIWidget ControlsContainer;
        public UILabel RechargePrice;
    }

}
