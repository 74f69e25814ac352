/*
 * Checks the game script loaded from file: its length, that each cutscene appears once, and the
 * limits each diner level keeps. It also checks that a screen asking the script for each entry
 * gets the right screen type, in both the full game and the trial.
 */
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace BurgerJack.Tests
{
    public class ScriptTests
    {
        /// <summary>
        /// A screen that asks the script for scenes as every game screen does.
        /// </summary>
        private class ScriptProbe : BaseBurgerJackScreen
        {
            public BaseBurgerJackScreen Create(int scene)
            {
                return CreateScreenFromScript(scene, 0, 0, 1, 0);
            }
        }

        private static ScriptProbe LoadProbe(bool trial)
        {
            GameDriver driver = new GameDriver(trial);
            ScriptProbe probe = new ScriptProbe();
            // The probe joins the driver's screen manager before it builds any screen from the
            // script.
            driver.Screens.AddScreen(probe, null);
            return probe;
        }

        [Fact]
        public void ScriptPlaysEveryCutsceneOnceWithLevelsBetween()
        {
            GameScript script = GameScript.LoadFromFile();
            Assert.Equal(20, script.Count);
            // Sorting the cutscene names and comparing them with every enum value fails on a
            // missing or a repeated cutscene.
            Assert.Equal(System.Enum.GetValues<CutsceneName>(),
                         script.OfType<CutsceneScreenDescription>().Select(c => c.CutsceneName).OrderBy(c => c));
            Assert.IsType<CutsceneScreenDescription>(script[0]);
            Assert.IsType<StandardGameplayScreenDescription>(script[1]);
            Assert.All(script.OfType<StandardGameplayScreenDescription>(), level =>
            {
                // Order size runs from 1 up to MaxOrderSize, which may not exceed the open food
                // stations. A level with angry customers must have at least one dry counter among
                // the first CountersOpen flags.
                Assert.InRange(level.MinOrderSize, 1, level.MaxOrderSize);
                Assert.InRange(level.MaxOrderSize, 1, level.FoodStationsOpen);
                Assert.True(level.CountersOpen >= 1);
                bool[] wet = { level.Counter1Wet, level.Counter2Wet, level.Counter3Wet, level.Counter4Wet };
                Assert.True(level.AngryCustomers == 0 || wet.Take(level.CountersOpen).Contains(false));
            });
        }

        [Fact]
        public void FullGameMakesTheScriptedScreenForEveryScene()
        {
            ScriptProbe probe = LoadProbe(false);
            GameScript script = GameScript.LoadFromFile();
            for (int scene = 0; scene < script.Count; scene++)
            {
                BaseBurgerJackScreen screen = probe.Create(scene);
                if (script[scene] is CutsceneScreenDescription)
                    Assert.IsAssignableFrom<BaseCutscene>(screen);
                else if (script[scene] is BonusGameplayScreenDescription)
                    Assert.IsType<BonusGameplay>(screen);
                else
                    Assert.IsType<DinerGameplay>(screen);
            }
            // Asking for the entry one past the last yields the high-score screen.
            Assert.IsType<HighScoresScreen>(probe.Create(script.Count));
        }

        [Fact]
        public void TrialInterruptsTheScriptAtItsThreeScenes()
        {
            ScriptProbe probe = LoadProbe(true);
            // In the trial, entries 0 and 13 play as written, while 2, 9 and 14 are replaced by
            // the album offer and the trial notice.
            Assert.IsType<IntroCutscene>(probe.Create(0));
            Assert.IsType<AlbumSellScreen>(probe.Create(2));
            Assert.IsType<TrialProgressScreen>(probe.Create(9));
            Assert.IsType<BusArrivalCutscene>(probe.Create(13));
            Assert.IsType<TrialProgressScreen>(probe.Create(14));
        }
    }
}
