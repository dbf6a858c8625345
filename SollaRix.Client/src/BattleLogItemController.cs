/*
 * Fills one row of the battle log from a raid event and lets the player open that raid's replay.
 * BattleLogSectionController creates the rows and calls Initialize with an event item and itself.
 * The row takes its result text and color from one of the controller's four formats, chosen by
 * whether the local player was the attacker and whether the attacker won any stars. Initialize
 * stores the raid and the controller only when the event holds raid info, and the replay handler
 * attached in Awake reads those stored fields.
 */
using UnityEngine;

public class BattleLogItemController : MonoBehaviour {

    /// <summary>
    /// Checked for a row the local player won: an attack that earned stars, or a defence where the
    /// attacker earned none.
    /// </summary>
    public SollaRix.Client.UI.GameUI.ToggleControl background;

    public UILabel levelLabel;
    public UILabel nicknameLabel;

    public UIGrid championGrid;

    /// <summary>
    /// Icons are matched to champions by comparing each GameObject's name with the catalog entry's
    /// Type.
    /// </summary>
    public GameObject[] championIcons;

    public UILabel goldLabel;
    public UILabel elixirLabel;

    public UILabel ratingLabel;
    public UILabel resultLabel;

    public SollaRix.Client.UI.GameUI.ToggleControl[] stars;

    public UILabel ratingDiffLabel;

    public UIButtonController replayButton;
    public UIButtonController revengeButton;

    /// <summary>
    /// Set at the end of a successful Initialize and read by the replay click handler.
    /// </summary>
    private SollaRix.Services.Containers.Events.Raid.EventRaidInfoContainer _info;
    private SollaRix.UIScreens.Inbox.BattleLogSectionController _controller;
    private SollaRix.Services.Containers.Events.EventItemContainer _eventItem;

    /// <summary>
    /// _eventItem is stored before the content check, but when the content is not raid info the
    /// method returns and leaves every label, _info and _controller as they were.
    /// </summary>
    public void Initialize(SollaRix.Services.Containers.Events.EventItemContainer eventItem, SollaRix.UIScreens.Inbox.BattleLogSectionController controller) {
        _eventItem = eventItem;
        SollaRix.Services.Containers.Events.Raid.EventRaidInfoContainer raidInfo = eventItem.Content as SollaRix.Services.Containers.Events.Raid.EventRaidInfoContainer;
        if (raidInfo == null) {
            return;
        }

        SollaRix.Services.Containers.Credentials.PlayerContainer player = SollaRix.Client.Network.Scenarios.PlayerIdentityScenario.Instance.Player;
        Assets.Scripts.UIScreens.Inbox.BattleLogTextFormat battleLogTextFormat;
        // The row shows the other party. As attacker it shows the defender's level, name and
        // rating with the attacker's rating change; as defender it shows the reverse. Any stars
        // above zero count as a won attack, so 2 stars give AttackWonFormat to an attacker and
        // DefenceLostFormat to a defender.
        if (player.Id == raidInfo.AttackerId) {
            battleLogTextFormat = raidInfo.AttackerStars > 0 ? controller.AttackWonFormat : controller.AttackLostFormat;

            background.Checked = raidInfo.AttackerStars > 0;

            levelLabel.text = raidInfo.DefenderLevel.ToString(System.Globalization.CultureInfo.InvariantCulture);
            nicknameLabel.text = raidInfo.DefenderNickname;
            ratingLabel.text = raidInfo.DefenderRating.ToString(System.Globalization.CultureInfo.InvariantCulture);
            ratingDiffLabel.text = raidInfo.AttackerRatingDiff.ToString(System.Globalization.CultureInfo.InvariantCulture);
        } else {
            battleLogTextFormat = raidInfo.AttackerStars > 0 ? controller.DefenceLostFormat : controller.DefenceWonFormat;

            background.Checked = raidInfo.AttackerStars <= 0;

            levelLabel.text = raidInfo.AttackerLevel.ToString(System.Globalization.CultureInfo.InvariantCulture);
            nicknameLabel.text = raidInfo.AttackerNickname;
            ratingLabel.text = raidInfo.AttackerRating.ToString(System.Globalization.CultureInfo.InvariantCulture);
            ratingDiffLabel.text = raidInfo.DefenderRatingDiff.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        resultLabel.text = battleLogTextFormat.Text;
        resultLabel.color = battleLogTextFormat.Color;

        goldLabel.text = raidInfo.MinedGold.ToString(System.Globalization.CultureInfo.InvariantCulture);
        elixirLabel.text = raidInfo.MinedMana.ToString(System.Globalization.CultureInfo.InvariantCulture);

        // All icons are hidden first so that a reused row does not keep icons from the raid it
        // showed before.
        System.Array.ForEach(championIcons, (x) => {
            x.SetActive(false);
        });

        if (raidInfo.UsedChampions != null) {
            foreach (int championId in raidInfo.UsedChampions) {
                // Every icon whose name matches is shown, so duplicate names light up together,
                // and a champion with no matching icon shows nothing.
                SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer champion = SollaRix.Client.Network.Scenarios.ReferenceDataScenario.Instance.GetChampionsCatalogEntry(championId);

                foreach (GameObject championIcon in championIcons) {
                    if (championIcon.name == champion.Type) {
                        championIcon.SetActive(true);
                    }
                }
            }
        }

        // Stars fill from the first index. With 3 stars and AttackerStars of 2, indices 0 and 1
        // are checked and index 2 is not.
        for (int i = 0; i < stars.Length; i++) {
            stars[i].Checked = i < raidInfo.AttackerStars;
        }

        _info = raidInfo;
        _controller = controller;
    }

    /// <summary>
    /// Handlers are attached once per instance here rather than in Initialize, so reinitializing a
    /// reused row adds no duplicate handlers. Either button may be left unset.
    /// </summary>
    private void Awake() {
        if (replayButton != null) {
            replayButton.Click += OnReplayButtonClick;
        }
        if (revengeButton != null) {
            revengeButton.Click += OnRevengeButtonClick;
        }
    }

    private void OnReplayButtonClick(UIButtonController obj) {
        int playerId = SollaRix.Client.Network.Scenarios.PlayerIdentityScenario.Instance.Player.Id;
        // The analytics event is sent only when the local player was the defender of the replayed
        // raid, tagged with the event id and the player's tower house and current level.
        if (_info.AttackerId != playerId && _info.DefenderId == playerId) {
            SollaRix.Client.Analytics.StatisticsArgValue.SendEvent(SollaRix.Client.Analytics.Statistics.Instance, SollaRix.Client.Analytics.StatisticsEvents.Replay_checked, new System.Collections.Generic.Dictionary<string, string> { { "Rep_ID", _eventItem.Id.ToString() }, { "TH_level", SollaRix.Client.Network.Scenarios.PlayerIdentityScenario.Instance.Player.TowerHouseLevel.ToString() }, { "Player_Level", SollaRix.Client.Network.Scenarios.PlayerIdentityScenario.Instance.Player.CurrentLevel.ToString() } });
        }

        // The journal panel and the player castle screen are closed before the map download screen
        // opens for this raid's replay.
        _controller.InboxJournalPanelController.Hide();

        SollaRix.Client.UI.GameUI.PlayerCastle.CloseScreen();
        SollaRix.Client.UI.GameUI.MapDownloadScreen.ShowScreenReplay(_info);
    }

    private void OnRevengeButtonClick(UIButtonController obj) {
        Debug.Log("Revenge button clicked");
    }
}
