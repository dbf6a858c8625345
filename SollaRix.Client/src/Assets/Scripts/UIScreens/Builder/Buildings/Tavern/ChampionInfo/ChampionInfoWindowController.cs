/*
 * Fills a champion detail window in one of two modes and routes its button clicks. Info mode shows
 * one champion's stats; upgrade mode compares a "from" and a "to" champion. Both Show methods
 * reuse pooled property rows cloned from a template and fill the ultimate section. They repurpose
 * the single action button (Dismiss or Upgrade) by swapping a stored delegate. They also store a
 * back action in `_close` that reopens the window the player came from. Awake wires the button
 * clicks and OnDestroy unhooks them, while dismissing an unfinished champion goes through a
 * confirmation box whose handlers are attached per use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.UIControllers;
using SollaRix.Client.Extensions;
using SollaRix.Services.Containers.Ultimates;
using SollaRix.UIControllers;
using SollaRix.UIScreens.Builder.Buildings.Tavern.ChampionInfo;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.Buildings.Tavern.ChampionInfo
{
    /// <summary>
    /// Unity component on the window root; the public Show methods are its entry points, and each
    /// one activates the window as its last visible step.
    /// </summary>
    public sealed class ChampionInfoWindowController : MonoBehaviour
    {
        #region serialized members

        [SerializeField]
        private UILabel      _titleLabel;

        [SerializeField]
        private UISprite     _iconSprite;

        /// <summary>
        /// Prototype row cloned by PreparePropertyItems; it is switched off again after cloning so
        /// it never shows in the grid itself.
        /// </summary>
        [SerializeField]
        private UIMultiProgressBarControl _propertyTemplate;

        [SerializeField]
        private UIGrid _propertyGrid;

        /// <summary>
        /// ExpandProperties anchors this container to one of the two widgets below: to the expanded
        /// one when the action button is hidden, to the collapsed one when it shows.
        /// </summary>
        [SerializeField]
        private UIWidget _propertyGridContainer;

        [SerializeField]
        private UIWidget _expandedWidgetAnchorsContainer;

        [SerializeField]
        private UIWidget _collapsedWidgetAnchorsContainer;

        [SerializeField]
        private UIButtonController _closeButtonController;

        [SerializeField]
        private UIButtonController _backButtonController;

        /// <summary>
        /// Single action button shared by both modes; each show call reassigns its visibility,
        /// label, colours and click behaviour.
        /// </summary>
        [SerializeField]
        private UIButtonController _releaseButtonController;

        [SerializeField]
        private UISprite _ultimateIconSprite;

        [SerializeField]
        private UILabel _ultimateNameLabel;

        [SerializeField]
        private UILabel _ultimateDescriptionLabel;

        [SerializeField]
        private UIPropertyTextController _ultimatePropertyTemplate;

        [SerializeField]
        private UIGrid _ultimatePropertyGrid;

        /// <summary>
        /// Applies to the champion portrait only; the ultimate icon always passes true to ShowIcon.
        /// </summary>
        [Tooltip("Will character icon size be snapped to atlas size")]
        [SerializeField]
        private bool _snapCharacterIconSizeToAtlasSize;

        /// <summary>
        /// Each settings object gives one row its title, icon and pixel-perfect flag. Health, train
        /// time, train cost and energy burn fill property rows 0 to 3, and cooldown and duration
        /// fill the ultimate rows.
        /// </summary>
        [SerializeField]
        private UIChampionPropertySettings _healthSettings;

        [SerializeField]
        private UIChampionPropertySettings _trainCostSettings;

        [SerializeField]
        private UIChampionPropertySettings _energyBurnSettings;

        [SerializeField]
        private UIChampionPropertySettings _trainTimeSettings;

        [SerializeField]
        private UIChampionPropertySettings _cooldownTimeSettings;

        [SerializeField]
        private UIChampionPropertySettings _durationTimeSettings;

        #endregion serialized members

        /// <summary>
        /// Reopened when leaving this window: the palette after info mode or a release, the forge
        /// after upgrade mode.
        /// </summary>
        public Assets.Scripts.UIScreens.Builder.Buildings.Tavern.ChampionsPallete.ChampionsPalleteWindowController ChampionsPalleteWindow;

        public Assets.Scripts.UIScreens.Builder.Buildings.MagicForge.MagicForgeWindowController MagicForgeWindow;

        public UIMessageBoxController ReleaseMessageBox;

        /// <summary>
        /// Last champion passed in; in upgrade mode this holds the "from" champion, not the one
        /// named in the title.
        /// </summary>
        private SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer _champion;
        /// <summary>
        /// Set only by the tavern overload of ShowInfo and read by Release and the accept handler;
        /// the other show calls leave the previous value in place.
        /// </summary>
        private SollaRix.Client.Mechanics.Buildings.Taverns.TavernAvatar _tavern;

        #region editor settings

        /// <summary>
        /// Name goes to {0} and level to {1}; for example, name "Archer" at level 3 gives "Archer
        /// (Level 3)".
        /// </summary>
        [SerializeField]
        private string _titleFormat = "{0} (Level {1})";

        /// <summary>
        /// {0} is the current value and {1} is the change to the upgraded value, so health going
        /// from 100 to 140 renders "100 + 40". A drop appears as a negative second term.
        /// </summary>
        [SerializeField]
        private string _updatePropertyFormat = "{0} + {1}";

        [SerializeField]
        private Color _dismissButtonColor = Color.red;

        [SerializeField]
        private Color _upgradeButtonColor = Color.green;

        #endregion editor settings

        /// <summary>
        /// Back-button action chosen by the last show call. It starts as a no-op so calling it is
        /// never null, and it is reset after use, on Close and on destroy.
        /// </summary>
        private Action _close = () => {} ;
        /// <summary>
        /// Starts as a no-op so a click before any show does nothing. It is cleared after every
        /// click, so the action runs at most once per show.
        /// </summary>
        private Action _releaseButtonClickBehaviour = () => {};

        /// <summary>
        /// Pools grow on demand and never shrink; rows beyond the requested count are deactivated
        /// instead of destroyed.
        /// </summary>
        private readonly List<UIMultiProgressBarControl> _propertyItems = new List<UIMultiProgressBarControl>();
        private readonly List<UIPropertyTextController> _ultimatePropertyItems = new List<UIPropertyTextController>();

        /// <summary>
        /// Raised by Upgrade when the action button is clicked in upgrade mode; the window itself
        /// changes no champion data.
        /// </summary>
        public event Action UpgradeChampion;

        /// <summary>
        /// Keeps the tavern for Release and lets Dismiss appear only once the tavern's preparation
        /// is finished.
        /// </summary>
        public void ShowInfo(SollaRix.Client.Mechanics.Buildings.Taverns.TavernAvatar tavern)
        {
            _tavern = tavern;
            ShowInfo(tavern.GetChampionsCatalogEntryContainer(), tavern.PreparationFinished);
        }
        /// <summary>
        /// Shows one champion's values using bar layer 1 of each row. A true canDismiss reveals
        /// Dismiss and collapses the grid; it also hides the back button, so the window can then be
        /// left only via Close or Dismiss.
        /// </summary>
        public void ShowInfo(SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer champion, bool canDismiss)
        {
            _champion = champion;
            if (_titleLabel != null) _titleLabel.text = string.Format(_titleFormat, champion.Name, _champion.Level);
            if (_iconSprite != null) SollaRix.Client.Extensions.AtlasTools.AtlasHolder.ShowIcon(_iconSprite, _champion.BigIcon, _snapCharacterIconSizeToAtlasSize);
            // Four fixed rows; the index assignments below must stay within this count.
            PreparePropertyItems(4);
            UIMultiProgressBarControl propertyItem = _propertyItems[0];
            propertyItem.Title = _healthSettings.Name;
            propertyItem.Text = champion.Health.ToString(CultureInfo.InvariantCulture);
            propertyItem.ShowIcon(_healthSettings.IconData, _healthSettings.PixelPerfect);
            // Only layer 1 is used here; in upgrade mode that same layer holds the current value
            // and layer 0 holds the target.
            propertyItem.SetLayerValue(1, champion.GetNormalizedHealth());
            propertyItem.ShowLayer(1);
            propertyItem = _propertyItems[1];
            propertyItem.Title = _trainTimeSettings.Name;
            propertyItem.Text = _champion.PreparationTime.ToUIString();
            propertyItem.ShowIcon(_trainTimeSettings.IconData, _trainTimeSettings.PixelPerfect);
            propertyItem.SetLayerValue(1, _champion.GetNormalizedPreparationTime());
            propertyItem.ShowLayer(1);
            propertyItem = _propertyItems[2];
            propertyItem.Title = _trainCostSettings.Name;
            propertyItem.Text = _champion.PreparationPrice.ToString(CultureInfo.CurrentCulture);
            propertyItem.ShowIcon(_trainCostSettings.IconData, _trainCostSettings.PixelPerfect);
            propertyItem.SetLayerValue(1, _champion.GetNormalizedPreparationPrice());
            propertyItem.ShowLayer(1);
            propertyItem = _propertyItems[3];
            propertyItem.Title = _energyBurnSettings.Name;
            propertyItem.Text = _champion.EnergyBurnSpeed.ToUIString();
            propertyItem.ShowIcon(_energyBurnSettings.IconData, _energyBurnSettings.PixelPerfect);
            propertyItem.SetLayerValue(1, _champion.GetNormalizedEnergyBurnSpeed());
            propertyItem.ShowLayer(1);
            // With no ultimate, the ultimate icon, labels and rows keep whatever an earlier show
            // call put there.
            var ultimate = _champion.GetUltimatesCatalogEntry();
            if (ultimate != null)
            {
                if (_ultimateIconSprite != null) SollaRix.Client.Extensions.AtlasTools.AtlasHolder.ShowIcon(_ultimateIconSprite, ultimate.Icon, true);
                if (_ultimateNameLabel != null) _ultimateNameLabel.text = ultimate.Name;
                if (_ultimateDescriptionLabel != null) _ultimateDescriptionLabel.text = ultimate.Description;
                ShowUltimateProperties(ultimate);
            }
            // Without a button reference the whole block is skipped, which also leaves the grid
            // anchors as they were.
            if (_releaseButtonController != null)
            {
                var show = canDismiss;
                _releaseButtonController.gameObject.SetActive(show);
                if (show)
                {
                    _releaseButtonController.Sprite.color = _dismissButtonColor;
                    _releaseButtonController.Text = "Dismiss";
                    _releaseButtonClickBehaviour = Release;
                    // The button's stored default tint is updated along with the sprite colour, so
                    // a later state change of the button does not restore the old colour.
                    _releaseButtonController.GetComponent<UIButton>().defaultColor = _dismissButtonColor;
                }
                // A hidden button means an expanded grid, e.g. canDismiss false anchors the
                // container to the expanded widget.
                ExpandProperties(!show);
            }
            gameObject.SetActive(true);
            // Repositioning is requested a frame later, after the window and any newly cloned rows
            // have become active.
            SollaRix.GameLogic.Instance.AfterFrames(1, () =>
                        {
                            _propertyGrid.repositionNow = true;
                        });
            // In info mode, Back returns to the champion palette.
            _close = CloseInfo;
            _backButtonController.gameObject.SetActive(!canDismiss);
        }
        /// <summary>
        /// Title, portrait and ultimate come from toChampion. Each row shows fromChampion's value
        /// plus the difference, with layer 0 holding the target bar and layer 1 the current bar.
        /// The back button is always shown and returns to the magic forge.
        /// </summary>
        public void ShowUpgrade(SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer fromChampion, SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer toChampion, bool showUpgradeButton = false)
        {
            _champion = fromChampion;
            if (_titleLabel != null) _titleLabel.text = string.Format(_titleFormat, toChampion.Name, toChampion.Level);
            if (_iconSprite != null) SollaRix.Client.Extensions.AtlasTools.AtlasHolder.ShowIcon(_iconSprite, toChampion.BigIcon, _snapCharacterIconSizeToAtlasSize);
            PreparePropertyItems(4);
            UIMultiProgressBarControl propertyItem = _propertyItems[0];
            propertyItem.Title = _healthSettings.Name;
            // For example, fromChampion.Health 100 and toChampion.Health 140 give "100 + 40", with
            // the longer bar on layer 0 behind the shorter one.
            propertyItem.Text = string.Format(_updatePropertyFormat, fromChampion.Health, toChampion.Health - fromChampion.Health);
            propertyItem.ShowIcon(_healthSettings.IconData, _healthSettings.PixelPerfect);
            propertyItem.SetLayerValue(0, toChampion.GetNormalizedHealth());
            propertyItem.SetLayerValue(1, fromChampion.GetNormalizedHealth());
            propertyItem.ShowLayers(2);
            propertyItem = _propertyItems[1];
            propertyItem.Title = _trainTimeSettings.Name;
            // Both the base time and the time difference go through ToUIString, while price and
            // energy burn are formatted by string.Format directly.
            propertyItem.Text = string.Format(_updatePropertyFormat, fromChampion.PreparationTime.ToUIString(), (toChampion.PreparationTime - fromChampion.PreparationTime).ToUIString());
            propertyItem.ShowIcon(_trainTimeSettings.IconData, _trainTimeSettings.PixelPerfect);
            propertyItem.SetLayerValue(0, toChampion.GetNormalizedPreparationTime());
            propertyItem.SetLayerValue(1, fromChampion.GetNormalizedPreparationTime());
            propertyItem.ShowLayers(2);
            propertyItem = _propertyItems[2];
            propertyItem.Title = _trainCostSettings.Name;
            propertyItem.Text = string.Format(_updatePropertyFormat, fromChampion.PreparationPrice, toChampion.PreparationPrice - fromChampion.PreparationPrice);
            propertyItem.ShowIcon(_trainCostSettings.IconData, _trainCostSettings.PixelPerfect);
            propertyItem.SetLayerValue(0, toChampion.GetNormalizedPreparationPrice());
            propertyItem.SetLayerValue(1, fromChampion.GetNormalizedPreparationPrice());
            propertyItem.ShowLayers(2);
            propertyItem = _propertyItems[3];
            propertyItem.Title = _energyBurnSettings.Name;
            propertyItem.Text = string.Format(_updatePropertyFormat, fromChampion.EnergyBurnSpeed, toChampion.EnergyBurnSpeed - fromChampion.EnergyBurnSpeed);
            propertyItem.ShowIcon(_energyBurnSettings.IconData, _energyBurnSettings.PixelPerfect);
            propertyItem.SetLayerValue(0, toChampion.GetNormalizedEnergyBurnSpeed());
            propertyItem.SetLayerValue(1, fromChampion.GetNormalizedEnergyBurnSpeed());
            propertyItem.ShowLayers(2);
            var ultimate = toChampion.GetUltimatesCatalogEntry();
            if (ultimate != null)
            {
                if (_ultimateIconSprite != null) SollaRix.Client.Extensions.AtlasTools.AtlasHolder.ShowIcon(_ultimateIconSprite, ultimate.Icon, true);
                if (_ultimateNameLabel != null) _ultimateNameLabel.text = ultimate.Name;
                if (_ultimateDescriptionLabel != null) _ultimateDescriptionLabel.text = ultimate.Description;
                ShowUltimateProperties(ultimate);
            }
            if (_releaseButtonController != null)
            {
                // showUpgradeButton defaults to false, which hides the button and expands the
                // grid.
                _releaseButtonController.gameObject.SetActive(showUpgradeButton);
                if (showUpgradeButton)
                {
                    _releaseButtonController.Sprite.color = _upgradeButtonColor;
                    _releaseButtonController.GetComponent<UIButton>().defaultColor = _upgradeButtonColor;
                    _releaseButtonController.Text = "Upgrade";
                    _releaseButtonClickBehaviour = Upgrade;
                }
                ExpandProperties(!showUpgradeButton);
            }
            gameObject.SetActive(true);
            SollaRix.GameLogic.Instance.AfterFrames(1, () =>
                        {
                            _propertyGrid.repositionNow = true;
                        });
            // In upgrade mode, Back reopens the magic forge window.
            _close = CloseUpgarde;
            _backButtonController.gameObject.SetActive(true);
        }

        /// <summary>
        /// Switches the container's anchor target, and ResetAnchors applies the new target
        /// immediately. It does nothing without a container, but it needs both anchor widgets
        /// assigned.
        /// </summary>
        private void ExpandProperties(bool expand)
        {
            if (_propertyGridContainer != null)
            {
                _propertyGridContainer.SetAnchor(expand ? _expandedWidgetAnchorsContainer.gameObject : _collapsedWidgetAnchorsContainer.gameObject);
                _propertyGridContainer.ResetAnchors();

            }
        }

        /// <summary>
        /// Subscribes each button handler once per component lifetime. A missing reference is only
        /// logged, and the Show methods null-check just some of them.
        /// </summary>
        private void Awake()
        {
            #region validate

            if (_titleLabel == null) Debug.LogError("TitleLabel reference missing!", this);
            if (_iconSprite == null) Debug.LogError("IconSprite reference missing!", this);
            if (_propertyTemplate == null) Debug.LogError("PropertyTemplate reference missing!", this);
            if (_closeButtonController != null) _closeButtonController.Click += CloseButtonOnClick;
            else Debug.LogError("CloseButtonController reference missing!", this);
            if (_backButtonController != null) _backButtonController.Click += BackButtonOnClick;
            else Debug.LogError("CloseButtonController reference missing!", this);
            if (_releaseButtonController != null) _releaseButtonController.Click += ReleaseButtonOnClick;
            else Debug.LogError("ReleaseButtonController reference missing!", this);
            if (ReleaseMessageBox == null) Debug.LogError("ReleaseMessageBox reference missing!", this);
            if (_ultimateIconSprite == null) Debug.LogError("UltimateIconSprite reference missing!", this);
            if (_ultimateDescriptionLabel == null) Debug.LogError("UltimateDescriptionLabel reference missing!", this);
            if (_ultimatePropertyGrid == null) Debug.LogError("UltimatePropertyGrid reference missing!", this);
            if (_ultimatePropertyTemplate == null) Debug.LogError("UltimatePropertyTemplate reference missing!", this);

            #endregion validate
        }
        /// <summary>
        /// Undoes Awake's subscriptions so the buttons stop calling into a destroyed window.
        /// </summary>
        private void OnDestroy()
        {
            if (_closeButtonController != null) _closeButtonController.Click -= CloseButtonOnClick;
            if (_backButtonController != null) _backButtonController.Click -= BackButtonOnClick;
            if (_releaseButtonController != null) _releaseButtonController.Click -= ReleaseButtonOnClick;
            _close = () => { };
        }

        /// <summary>
        /// Used as `_close` in upgrade mode; needs MagicForgeWindow assigned.
        /// </summary>
        private void CloseUpgarde()
        {
            MagicForgeWindow.gameObject.SetActive(true);
        }
        /// <summary>
        /// Used as `_close` in info mode; needs ChampionsPalleteWindow assigned.
        /// </summary>
        private void CloseInfo()
        {
            ChampionsPalleteWindow.gameObject.SetActive(true);
        }

        /// <summary>
        /// An Invisibility ultimate gets two rows (cooldown and duration); every other type gets
        /// one (cooldown). The grid is repositioned only on the two paths that finish filling their
        /// rows.
        /// </summary>
        private void ShowUltimateProperties(SollaRix.Services.Containers.Ultimates.UltimatesDataCatalogEntryContainer ultimate)
        {
            IUltimateDataContainer ultimateContainer = ultimate.UltimateContainer;
            PrepareUltimatePropertyItems(ultimateContainer.UltimateType == UltimateType.Invisibility ? 2 : 1);
            // The pool may hold fewer rows than requested when the template is missing, so the
            // count is checked before indexing.
            if(_ultimatePropertyItems.Count < 1) return;
            UIPropertyTextController property = _ultimatePropertyItems[0];
            property.Title = _cooldownTimeSettings.Name;
            property.Value = ultimateContainer.CooldownTime.ToUIString();
            property.ShowIcon(_cooldownTimeSettings.IconData, _cooldownTimeSettings.PixelPerfect);
            if (ultimateContainer.UltimateType != UltimateType.Invisibility)
            {
                _ultimatePropertyGrid.Reposition();
                return;
            }
            // The type enum and the actual class are checked separately. A container that reports
            // Invisibility but is not an InvisibilityContainer logs a warning, and its second row
            // keeps its previous content.
            var invisibility = ultimateContainer as InvisibilityContainer;
            if (invisibility == null)
            {
                UnityEngine.Debug.LogWarning("InvisibilityContainer is null!");
                return;
            }
            if(_ultimatePropertyItems.Count < 2) return;
            property = _ultimatePropertyItems[1];
            property.Title = _durationTimeSettings.Name;
            // Duration is read as seconds, e.g. 90 becomes a span of 1 minute 30 seconds before
            // formatting.
            property.Value = TimeSpan.FromSeconds(invisibility.Duration).ToUIString();
            property.ShowIcon(_durationTimeSettings.IconData, _durationTimeSettings.PixelPerfect);
            _ultimatePropertyGrid.Reposition();
        }

        /// <summary>
        /// Activates the first count pooled rows and deactivates the rest, then clones the template
        /// until the pool holds count rows. For example, a pool of 2 with count 4 keeps both rows
        /// active and adds two clones. The template is switched on around cloning so the clones
        /// start active.
        /// </summary>
        private void PreparePropertyItems(int count)
        {
            for (var i = 0; i < _propertyItems.Count; i++)
            {
                var propertyItem = _propertyItems[i];
                propertyItem.gameObject.SetActive(i < count);
            }
            if (_propertyItems.Count < count)
            {
                _propertyTemplate.gameObject.SetActive(true);
                for (var i = _propertyItems.Count; i < count; i++)
                {
                    var item = Instantiate(_propertyTemplate) as UIMultiProgressBarControl;
                    if (item == null)
                    {
                        Debug.LogError("PropertyTemplate is not UIMultiProgressBarControl", this);
                        return;
                    }
                    // After reparenting under the grid, the clone takes the template's local scale
                    // and world position; the grid later moves it into its slot.
                    item.transform.parent = _propertyGrid.transform;
                    item.transform.localScale = _propertyTemplate.transform.localScale;
                    item.transform.position = _propertyTemplate.transform.position;
                    _propertyItems.Add(item);
                }
                _propertyTemplate.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same pooling as PreparePropertyItems for ultimate rows, except that a missing template
        /// stops it early with fewer rows than requested.
        /// </summary>
        private void PrepareUltimatePropertyItems(int count)
        {
            for (var i = 0; i < _ultimatePropertyItems.Count; i++)
            {
                var propertyItem = _ultimatePropertyItems[i];
                propertyItem.SetActive(i < count);
            }
            if (_ultimatePropertyItems.Count < count)
            {
                if(_ultimatePropertyTemplate == null) return;
                _ultimatePropertyTemplate.SetActive(true);
                for (var i = _ultimatePropertyItems.Count; i < count; i++)
                {
                    var item = Instantiate(_ultimatePropertyTemplate) as UIPropertyTextController;
                    if (item == null)
                    {
                        Debug.LogError("UltimatePropertyTemplate is not UIMultiProgressBarControl", this);
                        return;
                    }
                    item.transform.parent = _ultimatePropertyGrid.transform;
                    item.transform.localScale = _ultimatePropertyTemplate.transform.localScale;
                    item.transform.position = _ultimatePropertyTemplate.transform.position;
                    _ultimatePropertyItems.Add(item);
                }
                _ultimatePropertyTemplate.SetActive(false);
            }
        }

        /// <summary>
        /// Close hides the window without returning anywhere and discards the back action.
        /// </summary>
        private void CloseButtonOnClick(UIButtonController uiButtonController)
        {
            gameObject.SetActive(false);
            _close = () => { };
        }
        /// <summary>
        /// Hides the window first, then runs the stored return action and clears it, so the next
        /// back click only hides.
        /// </summary>
        private void BackButtonOnClick(UIButtonController uiButtonController)
        {
            gameObject.SetActive(false);
            _close();
            _close = () => { };
        }
        /// <summary>
        /// Runs the current mode's action once; later clicks do nothing until a show call assigns a
        /// new behaviour.
        /// </summary>
        private void ReleaseButtonOnClick(UIButtonController uiButtonController)
        {
            _releaseButtonClickBehaviour();
            _releaseButtonClickBehaviour = () => { };
        }

        /// <summary>
        /// Without a tavern it does nothing. Finished preparation releases the champion at once and
        /// reopens the palette; otherwise the player must confirm, and accepting stops the
        /// preparation instead.
        /// </summary>
        private void Release()
        {
            if (_tavern == null)
            {
                return;
            }

            var champion = _tavern.GetChampionContainer();
            if (champion == null)
            {
                Debug.LogError("Champion container not found");
                return;
            }
            if (_tavern.PreparationFinished)
            {
                _tavern.ReleaseChampion();
                gameObject.SetActive(false);
                ChampionsPalleteWindow.Show(_tavern);
            }
            else
            {
                // Handlers are attached here and removed in ReleaseMessageBoxOnClosed, which both
                // outcomes reach.
                ReleaseMessageBox.Accepted += ReleaseMessageBoxOnAccepted;
                ReleaseMessageBox.Closed += ReleaseMessageBoxOnClosed;
                ReleaseMessageBox.Show();
            }
        }
        /// <summary>
        /// The event is raised before hiding, so subscribers run while the window is still active.
        /// </summary>
        private void Upgrade()
        {
            if (UpgradeChampion != null) UpgradeChampion();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Also called by the accept handler, so either outcome hides the box and detaches both
        /// handlers.
        /// </summary>
        private void ReleaseMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController)
        {
            ReleaseMessageBox.Hide();
            ReleaseMessageBox.Accepted -= ReleaseMessageBoxOnAccepted;
            ReleaseMessageBox.Closed -= ReleaseMessageBoxOnClosed;
        }
        /// <summary>
        /// Stops preparation and tears down the box, then hides this window and reopens the palette
        /// for the same tavern.
        /// </summary>
        private void ReleaseMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            _tavern.StopChampionPreparation();
            ReleaseMessageBoxOnClosed(uiMessageBoxController);
            gameObject.SetActive(false);
            ChampionsPalleteWindow.Show(_tavern);
        }
    }
}
