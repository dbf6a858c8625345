/*
 * Checks that game statistics reach the Flurry, AppsFlyer and GA plugins as logged in PluginLog.
 * After login the player id and a login event are reported. A town hall upgrade reports its start,
 * and only its finish reports the new level. Each helper scans the whole log for one matching
 * call.
 */
using System.Collections.Generic;
using System.Linq;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Tests.Game;
using Xunit;

namespace SollaRix.Tests.Tutorial
{
    public class StatisticsTests
    {
        static bool Flurry(string name, string key, string value)
        {
            // With a null key, any Flurry event with that name matches; otherwise its second
            // argument must be a string dictionary holding that key with that value.
            return PluginLog.Calls.Any(c => c.Sdk == "Flurry" && c.Method == "LogEvent" && Equals(c.Args[0], name)
                && (key == null || c.Args.Length > 1 && ((Dictionary<string, string>)c.Args[1]).TryGetValue(key, out var v) && v == value));
        }

        static bool AppsFlyer(string method, string name, string value = null)
        {
            // A null value matches any second argument; otherwise the second argument must equal
            // the given string.
            return PluginLog.Calls.Any(c => c.Sdk == "AppsFlyer" && c.Method == method && Equals(c.Args[0], name) && (value == null || Equals(c.Args[1], value)));
        }

        static bool GA(string method, string name, object value = null)
        {
            // The value is compared as an object, so a float 2f does not match an int 2.
            return PluginLog.Calls.Any(c => c.Sdk == "GA" && c.Method == method && Equals(c.Args[0], name) && (value == null || Equals(c.Args[1], value)));
        }

        static int TownHallCatalogId(GameSession game)
        {
            // Returns the server id of the building whose client id is 1, or 0 if there is none;
            // the test waits for it to become 2.
            lock (game.Server.SyncRoot)
                return game.Server.GetDevice(game.DeviceId).Buildings.Where(b => b.TowerBuildingClientId == 1).Select(b => b.TowerBuildingServerId).FirstOrDefault();
        }

        [Fact]
        public void The_games_statistics_events_reach_every_analytics_sdk()
        {
            using (var game = new GameSession().Registered())
            {
                PluginLog.Clear();
                game.Start();
                game.UntilCastleLoaded();
                var id = PlayerIdentityScenario.Instance.Player.Id.ToString();
                // The same player id is set as the user id in GA and AppsFlyer.
                Assert.True(GA("SetCustomUserID", id) && AppsFlyer("setCustomerUserID", id));
                Assert.Contains(PluginLog.Calls, c => c.Sdk == "Flurry" && c.Method == "LogUserID" && Equals(c.Args[0], id));
                Assert.True(Flurry("Player_Logged_In", null, null) && AppsFlyer("trackEvent", "Player_Logged_In") && GA("Design.NewEvent", "Player_Logged_In"));

                // Upgrading the town hall reports the process, and only its end the new level.
                PluginLog.Clear();
                BuildingProcessScenario.Instance.StartUpgrade(1, 1);
                Assert.NotNull(BuildingProcessScenario.Instance.GetProcess(1));
                Assert.True(Flurry("Process_Start", "Building_Level", "2"));
                Assert.Contains(PluginLog.Calls, c => c.Sdk == "AppsFlyer" && c.Method == "trackRichEvent" && Equals(c.Args[0], "Process_Start"));
                // Starting the upgrade must not report the new town hall level yet.
                Assert.False(Flurry("MainHall_Level", null, null));
                BuildingProcessScenario.Instance.InstantFinishBuilding(2, 1);
                // The new level is sent as the string "2" to Flurry and AppsFlyer, but as the
                // float 2 to GA.
                Assert.True(Flurry("MainHall_Level", "Level", "2") && AppsFlyer("trackEvent", "MainHall_Level", "2") && GA("Design.NewEvent", "MainHall_Level", 2f));
                // The server's answers come in, so no request is left waiting for the next game.
                game.RunUntil(() => TownHallCatalogId(game) == 2);
                // Ten more frames let the remaining answers arrive before the session is disposed.
                game.Frames(10);
            }
        }
    }
}
