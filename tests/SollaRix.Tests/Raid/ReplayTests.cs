/*
 * Checks that a raid's replay, rebuilt from the raid event stored on the defender's device, moves
 * the champion through the same positions and health as the live raid, frame by frame. It also
 * checks that a raid which runs out of energy ends by itself, both live and in its replay. Track
 * adds a FrameRecorder whose LateUpdate samples the champion after every frame while the given
 * action drives the session. Removing the recorder stops the sampling. Each live track is compared
 * with its replay track by length, and then frame by frame by position within 0.01 and by exact
 * health.
 */
using System.Collections.Generic;
using SollaRix.Client.Character;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Events.Raid;
using SollaRix.Services.Enums.Raid;
using SollaRix.Tests.Game;
using UnityEngine;
using Xunit;

namespace SollaRix.Tests.Raid
{
    public class ReplayTests
    {
        [Fact]
        public void A_replay_built_from_the_raids_history_runs_the_champion_the_same_way()
        {
            // Registered gives a session whose server already knows this device; every read of
            // game.Server in these tests is done under its SyncRoot lock.
            using (var game = new GameSession().Registered())
            {
                game.AddRival();
                game.Champions(1).InCastle();
                game.FindOpponent();
                game.Attack(GameUI.MapPreviewScreen.Controls.PvpView);
                // Only frames that have a champion are recorded, so the track starts at the spawn
                // and stops when the character is removed after EndRaid.
                var live = Track(game, () =>
                {
                    game.Frames(5);
                    RaidPlay.Swipe(SwipeType.Up);
                    game.RunToTownHall();
                    game.EndRaid();
                });
                // Waiting for the raid record first means the rival's event list already holds
                // this raid when Events[0] is read below.
                game.WaitForRaidRecord();
                Assert.Equal(RaidClass.Pvp, RaidController.Instance.RaidClass);

                // The replay the defender's battle log opens.
                EventRaidInfoContainer raid;
                // Events[0] is taken as this raid because the rival is fresh; the cast throws if
                // that event carries other content.
                lock (game.Server.SyncRoot) raid = (EventRaidInfoContainer)game.Server.GetDevice(RaidPlay.Rival).Events[0].Content;
                var stars = 0;
                // The handler is attached before the replay starts so the stars the replay reports
                // are caught; the last value reported is the one checked at the end.
                RaidController.Instance.StarsAmountChanged += s => stars = s;
                GameUI.MapDownloadScreen.ShowScreenReplay(raid);
                // Without this wait, the tracking condition below (no character) would already
                // hold and the replay track would be empty.
                game.RunUntil(() => CharacterManager.Character != null);
                var replay = Track(game, () => game.RunUntil(() => CharacterManager.Character == null));

                Assert.Equal(RaidClass.Replay, RaidController.Instance.RaidClass);
                // Equal counts mean the replay kept its champion alive for exactly as many frames
                // as the live raid.
                Assert.Equal(live.Count, replay.Count);
                for (var i = 0; i < live.Count; i++)
                {
                    // A tolerance of 0.01 units allows float drift; the message names the first
                    // frame that diverges.
                    Assert.True(Vector3.Distance(live[i].Item1, replay[i].Item1) < 0.01f, "frame " + i + ": " + live[i].Item1 + " live, " + replay[i].Item1 + " replayed");
                    Assert.Equal(live[i].Item2, replay[i].Item2);
                }
                // The live raid reached the town hall, and the replay must report that single star
                // too.
                Assert.Equal(1, stars);
            }
        }

        [Fact]
        public void A_raid_that_runs_out_of_energy_ends_itself_and_reports_and_so_does_its_replay_where_the_raid_ended()
        {
            using (var game = new GameSession().Registered())
            {
                game.AddRival();
                // Setting a small energy on the server before the attack lets the raid drain it
                // and end without EndRaid being called.
                lock (game.Server.SyncRoot) game.Server.GetDevice(game.DeviceId).Player.Energy = 5;
                game.Champions(1).InCastle();
                game.FindOpponent();
                game.Attack(GameUI.MapPreviewScreen.Controls.PvpView);
                RaidPlay.Swipe(SwipeType.Up);
                // No EndRaid here: the track ends only when the raid removes the champion by
                // itself.
                var live = Track(game, () => game.RunUntil(() => CharacterManager.Character == null));
                // The record lists champion 1 as the only one used.
                Assert.Equal(new[] { 1 }, game.WaitForRaidRecord().Total.UsedChampions);
                Assert.True(RaidController.Instance.Energy <= 0);
                // The server's own energy must also reach zero, so the client's drain was reported
                // and applied.
                game.RunUntil(() => { lock (game.Server.SyncRoot) return game.Server.GetDevice(game.DeviceId).Player.Energy == 0; });

                EventRaidInfoContainer raid;
                lock (game.Server.SyncRoot) raid = (EventRaidInfoContainer)game.Server.GetDevice(RaidPlay.Rival).Events[0].Content;
                GameUI.MapDownloadScreen.ShowScreenReplay(raid);
                game.RunUntil(() => CharacterManager.Character != null);
                var replay = Track(game, () => game.RunUntil(() => CharacterManager.Character == null));

                // Matching counts show the replay stopped on the same frame the live raid ended.
                Assert.Equal(live.Count, replay.Count);
                // A replay that ends on its own leaves the replay panel closed.
                Assert.False(GameUI.ReplayScreen.Controls.Panel.activeSelf);
            }
        }

        /// <summary>
        /// The champion's place and health after each frame while the action runs.
        /// </summary>
        static List<(Vector3, int)> Track(GameSession game, System.Action action)
        {
            var track = new List<(Vector3, int)>();
            System.Action record = () =>
            {
                var c = CharacterManager.Character;
                if (c != null) track.Add((c.transform.position, c.CurrHealth));
            };
            // The recorder lives on its own new GameObject, and Unity calls its LateUpdate once
            // per frame, after the game's Update work.
            var recorder = new GameObject("Track").AddComponent<FrameRecorder>();
            recorder.Record = record;
            // The action pumps frames synchronously, so all samples are taken before this call
            // returns.
            action();
            // Removing the GameObject stops the sampling, so later frames of the session add
            // nothing to this list.
            Object.Destroy(recorder.gameObject);
            return track;
        }
    }

    /// <summary>
    /// Calls its action at the end of every frame.
    /// </summary>
    public sealed class FrameRecorder : MonoBehaviour
    {
        /// <summary>
        /// Must be set before the first LateUpdate, because it is invoked without a null check.
        /// </summary>
        public System.Action Record;

        void LateUpdate()
        {
            Record();
        }
    }
}
