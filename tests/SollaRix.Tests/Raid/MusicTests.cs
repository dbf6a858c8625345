/*
 * Checks which clips the MusicManager's audio sources are playing: the city builder theme in the
 * castle, and the raid music once a raid starts, with the theme stopped. It also checks that the
 * floor mine on the rival's road plays its explosion as a one-shot. Playing collects the clips of
 * the sources that are currently playing.
 */
using System.Linq;
using SollaRix.Client.UI;
using SollaRix.Tests.Game;
using UnityEngine;
using Xunit;

namespace SollaRix.Tests.Raid
{
    public class MusicTests
    {
        [Fact]
        public void The_castle_plays_its_theme_and_a_raid_its_music_and_the_trap_sounds()
        {
            using (var game = new GameSession().Registered())
            {
                game.AddRival();
                game.Champions(1).InCastle();
                var music = Object.FindObjectOfType<MusicManager>();
                Assert.Contains(music.CityBuilderMusic, Playing(music));

                game.FindOpponent();
                var champion = game.Attack(GameUI.MapPreviewScreen.Controls.PvpView);
                Assert.Contains(music.RaidMusic, Playing(music));
                Assert.DoesNotContain(music.CityBuilderMusic, Playing(music));

                // The champion runs onto the rival's floor mine.
                RaidPlay.Swipe(SwipeType.Up);
                // Losing health is the sign that the champion has stepped on the mine that
                // AddRival placed on the road from the portal.
                game.RunUntil(() => champion.CurrHealth < champion.MaxHealth);
                // The explosion is looked for among the sources' oneShots, since a one-shot sound
                // does not become a source's playing clip.
                Assert.Contains(music.TrapMinesExplosionSound, music.GetComponentsInChildren<AudioSource>().SelectMany(s => s.oneShots));
            }
        }

        /// <summary>
        /// Collects the clip of each child AudioSource that is currently playing. A source that is
        /// stopped but still holds a clip is left out.
        /// </summary>
        static AudioClip[] Playing(MusicManager music)
        {
            return music.GetComponentsInChildren<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip).ToArray();
        }
    }
}
