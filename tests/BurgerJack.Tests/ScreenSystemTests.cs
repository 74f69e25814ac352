/*
 * Checks start-up from the logo through sign-in to the main menu, and how the screen manager
 * routes a new key press, using probe screens that count menu-select presses for their controlling
 * player.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using ScreenSystem;
using Xunit;

namespace BurgerJack.Tests
{
    public class ScreenSystemTests
    {
        /// <summary>
        /// Counts each input pass in which IsMenuSelect reports a press for this screen's
        /// ControllingPlayer.
        /// </summary>
        private class ProbeScreen : GameScreen
        {
            public int Presses;

            public override void HandleInput(InputState input, GameTime gameTime)
            {
                if (input.IsMenuSelect(ControllingPlayer))
                {
                    Presses++;
                }
            }
        }

        [Fact]
        public void StartGoesFromLogoThroughSignInToTheMainMenu()
        {
            GameDriver driver = new GameDriver();
            {
                Assert.IsType<LogoScreen>(driver.Top);
                // Seven Runs pass the logo and leave only the splash screen.
                driver.Run(7);
                Assert.IsType<SplashScreen>(Assert.Single(driver.Screens.GetScreens()));

                driver.Press(Keys.Enter);
                // The first Enter signs player one in under the operating system's user name.
                Assert.Equal(System.Environment.UserName, Gamer.SignedInGamers[PlayerIndex.One].Gamertag);

                driver.Press(Keys.Enter);
                driver.Run(1);
                Assert.IsType<MainMenu>(Assert.Single(driver.Screens.GetScreens()));
                Assert.Equal(PlayerIndex.One, driver.Top.ControllingPlayer);
                Assert.Equal("Menu", driver.Music.Name);
            }
        }

        [Fact]
        public void NewKeyPressReachesOnlyTheTopScreenOnce()
        {
            GameDriver driver = new GameDriver();
            {
                ProbeScreen lower = new ProbeScreen();
                ProbeScreen upper = new ProbeScreen();
                // The lower probe has no controlling player, while the upper one belongs to player
                // two.
                driver.Screens.AddScreen(lower, null);
                driver.Screens.AddScreen(upper, PlayerIndex.Two);
                driver.Press(Keys.Enter);
                Assert.Equal(0, upper.Presses); // the keyboard is player one

                // With the upper probe removed, one Space press and one Step give the lower probe
                // exactly one press, so Space also counts as menu select.
                driver.Screens.RemoveScreen(upper);
                driver.Press(Keys.Space);
                driver.Step();
                Assert.Equal(1, lower.Presses);
            }
        }
    }
}
