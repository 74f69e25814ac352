/*
 * Plays scenes through GameDriver by script entry number and checks what follows a debug scene
 * start and a level lost to wasted trays.
 */
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BurgerJack.Tests
{
    public class PlayTests
    {
        [Fact]
        public void DebugMenuStartsTheSceneItNames()
        {
            GameDriver driver = new GameDriver();
            // StartScene opens a script entry by number, and entry 3 is the fryer cutscene.
            Assert.IsType<FryerCutscene>(driver.StartScene(3));
        }

        [Fact]
        public void WastingTraysFiresThePlayerAndContinueReplaysTheLevelOnceMore()
        {
            GameDriver driver = new GameDriver();
            DinerGameplay level = Assert.IsType<DinerGameplay>(driver.StartScene(1));
            driver.Run(18); // the title, then the first order brings up the controls hint
            driver.Press(Keys.Enter);
            // Two wrong trays are sent, each followed by a Run, and together they are enough to
            // fire the player.
            for (int tray = 0; tray < 2; tray++)
            {
                // coffee and sausage together match no order of one item
                foreach (Keys key in new[] { Keys.C, Keys.Down, Keys.C, Keys.Up, Keys.Z })
                {
                    driver.Act(key);
                }
                driver.Run(4);
            }
            // A further Run comes before the check for the fire cutscene, whose single dialog line
            // names the waste.
            driver.Run(4);
            FailCutscene fired = Assert.IsType<FailCutscene>(driver.Top);
            Assert.Contains("You waste more money", GameDriver.DialogLines(fired).Single());

            driver.Run(3);
            driver.Press(Keys.Enter);
            driver.Run(1);
            Assert.IsType<GameOverScreen>(driver.Top);
            driver.Press(Keys.Enter); // Continue
            driver.Run(1);
            DinerGameplay retry = Assert.IsType<DinerGameplay>(Assert.Single(driver.Screens.GetScreens()));
            Assert.NotSame(level, retry);
            // Continue builds a new level rather than reusing the old one, and records the failed
            // try in PreviousAttempts.
            Assert.Equal(1, GameDriver.Read<int>(retry, "PreviousAttempts"));
        }
    }
}
