/*
 * Drives the game through its main menu with GameDriver, pressing keys and running time, then
 * checks the screens the manager holds, the top screen, the music and the files under the driver's
 * data folder. The parameterless GameDriver gives the trial, as the IsTrialMode check below shows,
 * and passing false gives the full game. The full game's menu lacks Game Features, so each entry
 * sits one index lower there: Free Album is 2 in the trial and 1 in the full game, and Exit is 6
 * and 5.
 */
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using ScreenSystem;
using Xunit;

namespace BurgerJack.Tests
{
    /// <summary>
    /// The main menu's jobs. Trial menu: Game Features, New Game, Free Album!, Controls, High Scores,
    /// Credits, Exit (and Scene Select in a Debug build); the full game has no Game Features.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void EscapeLeavesTheMainMenuForPressStart()
        {
            GameDriver driver = new GameDriver();
            driver.StartToMainMenu();
            driver.Press(Keys.Escape);
            driver.Run(1);
            // Escape on the main menu replaces the whole stack with the title screen rather than
            // leaving the menu beneath it, and Assert.Single fails if any other screen remains.
            Assert.IsType<SplashScreen>(Assert.Single(driver.Screens.GetScreens()));
        }

        [Fact]
        public void SigningOutReturnsToTheTitleScreen()
        {
            GameDriver driver = new GameDriver();
            driver.StartToMainMenu();
            Guide.SimulateSignOut(PlayerIndex.One);
            driver.Run(1);
            // The pane's messageText is read by field name through GameDriver.Read, and only its
            // fixed ending is compared.
            Assert.EndsWith(" signed out.  \nReturning to title screen.", GameDriver.Read<string>(Assert.IsType<TextMenuPane>(driver.Top), "messageText"));

            driver.Press(Keys.Enter); // Continue
            driver.Run(1);
            Assert.IsType<SplashScreen>(Assert.Single(driver.Screens.GetScreens()));
        }

        [Fact]
        public void GameFeaturesUnlockLeavesTheGameATrial()
        {
            GameDriver driver = new GameDriver();
            driver.StartToMainMenu();
            SellScreen features = Assert.IsType<SellScreen>(driver.Choose(0));
            driver.Press(Keys.Y); // Unlock Game
            driver.Run(1);
            // Pressing Unlock Game does not by itself end trial mode, and the features screen
            // stays on top instead of being replaced.
            Assert.True(Guide.IsTrialMode);
            Assert.Same(features, driver.Top);

            driver.Press(Keys.Escape); // Back
            driver.Run(1);
            Assert.IsType<MainMenu>(Assert.Single(driver.Screens.GetScreens()));
        }

        [Fact]
        public void FreeAlbumShowsTheAlbumInTheTrialAndThanksInTheFullGame()
        {
            GameDriver trial = new GameDriver();
            trial.StartToMainMenu();
            Assert.IsType<AlbumSellScreen>(trial.Choose(2));
            // Opening the album offer switches the music to the album loop, and backing out must
            // bring the menu music back.
            Assert.Equal("AlbumLoop", trial.Music.Name);
            trial.Press(Keys.Escape);
            trial.Run(1);
            Assert.IsType<MainMenu>(trial.Top);
            Assert.Equal("Menu", trial.Music.Name);

            GameDriver full = new GameDriver(false);
            full.StartToMainMenu();
            // Without Game Features, Free Album is entry 1 in the full game and thanks the player
            // instead of offering the album.
            Assert.IsType<AlbumThankYouScreen>(full.Choose(1));
        }

        [Fact]
        public void ControlsHighScoresAndCreditsOpenAndBackReturns()
        {
            GameDriver driver = new GameDriver();
            driver.StartToMainMenu();
            // The high-score file sits in the shared area under the test host's folder; checking
            // it before and after the table opens shows it is created on first view.
            string scores = Path.Combine(driver.DataFolder, "testhost", "Shared", "HighScores", "scores.dat");

            Assert.IsType<ControlsScreen>(driver.Choose(3));
            driver.Press(Keys.Escape);
            driver.Run(1);
            Assert.False(File.Exists(scores));
            // Read against the menu order above, this 1 lands on High Scores, one past Controls,
            // so the offset counts from the entry last chosen; the Credits choice below follows
            // the same way.
            Assert.IsType<HighScoresScreen>(driver.Choose(1));
            Assert.True(File.Exists(scores));
            // A fresh table holds only empty rows, each with the placeholder tag.
            Assert.All(driver.Storage.GetHighScores(), row => Assert.Equal("--", row.Gamertag));

            driver.Press(Keys.Escape); // Back transitions off, then the screen is gone
            // Checked straight after the key and before any Run, the screen is still on the stack
            // while it transitions off.
            Assert.Equal(ScreenState.TransitionOff, driver.Top.ScreenState);
            driver.Run(1);
            Assert.IsType<CreditsScreen>(driver.Choose(1));
            driver.Press(Keys.Escape);
            driver.Run(1);
            Assert.IsType<MainMenu>(Assert.Single(driver.Screens.GetScreens()));
        }

        [Fact]
        public void ExitOffersTheAlbumInTheTrialAndEndsTheFullGameAtOnce()
        {
            GameDriver trial = new GameDriver();
            trial.StartToMainMenu();
            // In the trial, Exit (entry 6) brings up the album offer first, and Quit there closes
            // every screen.
            Assert.IsType<AlbumSellScreen>(trial.Choose(6));
            trial.Press(Keys.X); // Quit
            trial.Run(1);
            Assert.Empty(trial.Screens.GetScreens());

            GameDriver full = new GameDriver(false);
            full.StartToMainMenu();
            // The full game's Exit is entry 5 and empties the stack at once, with no further Run.
            full.Choose(5);
            Assert.Empty(full.Screens.GetScreens());
        }

        [Fact]
        public void NewGameStartsTheIntroAndAsksFirstWhenASaveExists()
        {
            GameDriver driver = new GameDriver();
            driver.StartToMainMenu();
            // The save is written after the menu was built, so the test goes back to the title and
            // in again for the menu to list Continue Game.
            driver.Storage.SaveGame(new Savegame { NextScene = 4, Score = 10, AllowedWaste = 1 });
            driver.Press(Keys.Escape);
            driver.Run(1);
            driver.Press(Keys.Enter); // back to the menu, which now offers Continue Game
            driver.Run(1);

            // With Continue Game listed, New Game moves to entry 2 and asks for confirmation
            // instead of starting.
            Assert.IsType<TextMenuPane>(driver.Choose(2)); // New Game: "Are you sure?"
            driver.Press(Keys.Escape); // Cancel
            driver.Run(1);
            Assert.IsType<MainMenu>(driver.Top);
            // Cancelling leaves the save in place; only the confirmation below deletes it.
            Assert.True(driver.Storage.SavegameExists());

            // Enter here reopens the New Game prompt, so New Game is still selected after the
            // cancel.
            driver.Press(Keys.Enter);
            driver.Run(1);
            driver.Press(Keys.Enter); // Confirm
            driver.Run(1);
            // Confirming deletes the save and leaves the intro as the only screen.
            Assert.IsType<IntroCutscene>(Assert.Single(driver.Screens.GetScreens()));
            Assert.False(driver.Storage.SavegameExists());
        }

        [Fact]
        public void TrialStopsTheScriptAtTheAlbumTheNoticeAndTheEnd()
        {
            GameDriver driver = new GameDriver();
            // In the trial, script entries 2, 9 and 14 bring up the album offer or the trial
            // notice in place of the scene; Continue from the first two goes on into a diner
            // level.
            Assert.IsType<AlbumSellScreen>(driver.StartScene(2));
            driver.Press(Keys.Enter); // Continue
            driver.Run(1);
            Assert.IsType<DinerGameplay>(driver.Top);

            driver = new GameDriver();
            Assert.IsType<TrialProgressScreen>(driver.StartScene(9));
            driver.Press(Keys.Enter);
            driver.Run(1);
            Assert.IsType<DinerGameplay>(driver.Top);

            driver = new GameDriver();
            Assert.IsType<TrialProgressScreen>(driver.StartScene(14));
            driver.Press(Keys.X); // Quit
            driver.Run(1);
            // At entry 14, Quit ends the trial play and leaves only the main menu.
            Assert.IsType<MainMenu>(Assert.Single(driver.Screens.GetScreens()));
        }

        [Fact]
        public void UnlockingRestartsAtTheLogoAndThanksThePlayer()
        {
            GameDriver driver = new GameDriver();
            driver.StartToMainMenu();
            // Clearing the simulated trial while the menu is up makes the game restart from the
            // logo after one Run, dropping every other screen.
            Guide.SimulateTrialMode = false;
            driver.Run(1);
            Assert.IsType<LogoScreen>(Assert.Single(driver.Screens.GetScreens()));

            // Seven more Runs take the game past the logo, and the player is thanked before the
            // title screen comes up.
            driver.Run(7);
            Assert.IsType<AlbumThankYouScreen>(driver.Top);
            driver.Press(Keys.Enter); // Continue
            driver.Run(1);
            Assert.IsType<SplashScreen>(Assert.Single(driver.Screens.GetScreens()));
        }
    }
}
