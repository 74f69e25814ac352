/*
 * Exercises the storage service: saving, loading and deleting a savegame, the five-row high-score
 * table, and the return to the title screen when the player's folder disappears. SelectDevices
 * readies the shared device and the player-one device, and asserts that both are ready before the
 * direct tests use storage.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BurgerJack.Tests
{
    public class StorageTests
    {
        private static IStorageService SelectDevices(GameDriver driver)
        {
            IStorageService storage = driver.Storage;
            storage.PromptForSharedDevice();
            storage.SetNewPlayer(PlayerIndex.One, null, null);
            // One Step lets both device selections complete.
            driver.Step();
            Assert.True(storage.SharedSaveDeviceReady && storage.IndividualSaveDeviceReady);
            return storage;
        }

        [Fact]
        public void SavegameIsSavedLoadedAndDeleted()
        {
            IStorageService storage = SelectDevices(new GameDriver());
            Assert.False(storage.SavegameExists());
            // With no save present, LoadGame returns null.
            Assert.Null(storage.LoadGame());

            storage.SaveGame(new Savegame { NextScene = 7, PreviousAttempts = 2, Score = 1234, AllowedWaste = 3 });
            Savegame loaded = storage.LoadGame();
            // All four fields come back unchanged.
            Assert.Equal(new[] { 7, 2, 1234, 3 }, new[] { loaded.NextScene, loaded.PreviousAttempts, loaded.Score, loaded.AllowedWaste });

            storage.DeleteSavegame();
            Assert.False(storage.SavegameExists());
        }

        [Fact]
        public void HighScoreTableStartsWithFiveEmptyRowsAndKeepsTheBestFive()
        {
            IStorageService storage = SelectDevices(new GameDriver());
            List<HighScore> empty = storage.GetHighScores();
            Assert.Equal(5, empty.Count);
            Assert.All(empty, row => Assert.Equal(("--", 0), (row.Gamertag, row.Score)));

            int rank;
            // Ranks start at 1: 300 goes first, 500 then takes rank 1, and 400 falls between them
            // at rank 2.
            Assert.True(storage.PostHighScore(new HighScore { Gamertag = "A", Score = 300 }, out rank));
            Assert.Equal(1, rank);
            Assert.True(storage.PostHighScore(new HighScore { Gamertag = "B", Score = 500 }, out rank));
            Assert.Equal(1, rank);
            Assert.True(storage.PostHighScore(new HighScore { Gamertag = "C", Score = 400 }, out rank));
            Assert.Equal(2, rank);
            // A score of 0 does not place, since it does not beat the empty rows' 0.
            Assert.False(storage.PostHighScore(new HighScore { Gamertag = "D", Score = 0 }, out rank));

            List<HighScore> table = storage.GetHighScores();
            // The table stays sorted best first and is padded to five with placeholder rows.
            Assert.Equal(new[] { "B", "C", "A", "--", "--" }, table.Select(row => row.Gamertag));
            Assert.Equal(new[] { 500, 400, 300, 0, 0 }, table.Select(row => row.Score));
        }

        [Fact]
        public void RemovingThePlayersFolderReturnsToTheTitleScreen()
        {
            GameDriver driver = new GameDriver();
            driver.StartToMainMenu();
            // The player-one folder is searched for anywhere under the data folder, and Single
            // requires exactly one match.
            Directory.Delete(Directory.GetDirectories(driver.DataFolder, "Player1", SearchOption.AllDirectories).Single(), true);
            driver.Run(1);
            // After one Run, the lost device is reported in a message pane.
            Assert.Equal("Your storage device was disconnected.  \nReturning to title screen.", GameDriver.Read<string>(Assert.IsType<TextMenuPane>(driver.Top), "messageText"));

            driver.Press(Keys.Enter); // Continue
            driver.Run(1);
            Assert.IsType<SplashScreen>(Assert.Single(driver.Screens.GetScreens()));
        }
    }
}
