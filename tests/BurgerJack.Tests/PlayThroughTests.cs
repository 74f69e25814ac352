/*
 * Plays whole levels and the bonus stage through GameDriver, reading private state by field name
 * to time key presses and to check scores, counters and the screens that follow. Each loop that
 * waits on game state has a step cap, so a stuck game ends the loop instead of hanging the test.
 * The savegames passed to ContinueFrom start play at a given script entry with a given score and
 * allowed waste.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BurgerJack.Tests
{
    public class PlayThroughTests
    {
        [Fact]
        public void ServingEveryCustomerWinsTheLevelAndEnterGoesOn()
        {
            GameDriver driver = new GameDriver(false);
            DinerGameplay level = Assert.IsType<DinerGameplay>(driver.StartScene(1));
            // Halfway through its fade the title is half seen.
            for (int step = 0; step < 100 && GameDriver.Read<TimeSpan>(level, "IntroAccumulator").TotalSeconds < 3.25; step++)
                driver.Step();
            // An alpha of 100 to 155 brackets 127, half of the full 255, with room for one step's
            // drift on either side.
            Assert.InRange(GameDriver.Read<TextSprite>(level, "titleText").Color.A, 100, 155);
            // Fifteen more Runs bring the first order, and with it the controls hint, which Enter
            // then closes.
            driver.Run(15);
            Assert.True(GameDriver.Read<bool>(level, "hintPopupVisible")); // the first level's controls hint
            driver.Press(Keys.Enter);

            // Every customer served by the loop below is taken from the first counter.
            Counter counter = GameDriver.Read<Counter[]>(level, "counters")[0];
            // The loop runs until the level leaves Playing, for at most 200 rounds, and sends one
            // tray in each round where the nearest customer has finished deciding.
            for (int tick = 0; tick < 200 && GameDriver.Read<GameplayScreenState>(level, "GameplayScreenState") == GameplayScreenState.Playing; tick++)
            {
                // Send the order of the customer nearest the register: coffee from row 0, sausage from row 1.
                Customer next = GameDriver.Read<List<Customer>>(counter, "customers").OrderByDescending(c => c.CounterProgress).FirstOrDefault();
                if (next != null && next.Mood != CustomerMood.Deciding)
                {
                    // Each order in this level holds one item, and Single fails on a larger one;
                    // Up puts the cursor back on row 0 so the next coffee tray starts there.
                    bool sausage = next.Order.Single() == FoodItem.SausageWithEgg;
                    foreach (Keys key in sausage ? new[] { Keys.Down, Keys.C, Keys.Up, Keys.Z } : new[] { Keys.C, Keys.Z })
                        driver.Act(key);
                    driver.Run(2);
                }
                driver.Run(1);
            }

            Scoreboard scoreboard = GameDriver.Read<Scoreboard>(level, "Scoreboard");
            // All four customers are served and the allowed-waste tally still reads 1, so no tray
            // was lost.
            Assert.Equal(4, scoreboard.TotalCustomersServed);
            Assert.True(scoreboard.Score > 3000); // the customers, and the first attempt's bonus
            Assert.Equal(1, GameDriver.Read<AllowedWasteHUD>(level, "AllowedWaste").AllowedWasteTally);
            Assert.False(GameDriver.Read<bool>(level, "hintPopupVisible"));

            driver.Run(11); // the score tally, then the continue prompt
            // After the tally the level stays on top until Enter, and the next level then starts
            // alone with this score as its InitialScore.
            Assert.Same(level, driver.Top);
            driver.Press(Keys.Enter);
            driver.Run(1);
            DinerGameplay second = Assert.IsType<DinerGameplay>(Assert.Single(driver.Screens.GetScreens()));
            Assert.Equal(scoreboard.Score, GameDriver.Read<int>(second, "InitialScore"));
        }

        [Fact]
        public void CustomerReachingTheEndFiresThePlayer()
        {
            GameDriver driver = new GameDriver();
            driver.StartScene(1);
            // No tray is sent once the hint closes, so customers reach the end and the
            // unhappy-customer fire cutscene follows.
            driver.Run(18);
            driver.Press(Keys.Enter); // the controls hint
            driver.Run(25);
            FailCutscene fired = Assert.IsType<FailCutscene>(driver.Top);
            Assert.Contains("Too many unhappy customers", GameDriver.DialogLines(fired).Single());
        }

        /// <summary>
        /// Each case gives the arrow wanted in each of the four rows, the screen that should
        /// follow, and the score and allowed waste it starts with. Starting from 1000 and 1: four
        /// arrows alike give 2000, three alike with a different fourth give waste 2, the third case
        /// ends in a loss with both unchanged, and four different arrows repeat the bonus stage.
        /// </summary>
        [Theory]
        [InlineData(new[] { 0, 0, 0, 0 }, typeof(WindowCutscene), 2000, 1)]
        [InlineData(new[] { 1, 1, 1, 2 }, typeof(WindowCutscene), 1000, 2)]
        [InlineData(new[] { 3, 3, 0, 1 }, typeof(WindowCutscene), 1000, 1)]
        [InlineData(new[] { 0, 1, 2, 3 }, typeof(BonusGameplay), 1000, 1)]
        public void BonusTallyDecidesWhatFollows(int[] arrows, System.Type nextType, int score, int waste)
        {
            GameDriver driver = new GameDriver(false);
            // Script entry 5 is the bonus stage.
            BonusGameplay bonus = Assert.IsType<BonusGameplay>(driver.ContinueFrom(new Savegame { NextScene = 5, Score = 1000, AllowedWaste = 1 }));
            // Steps until 2.75 seconds of intro have passed, the midpoint of the bonus title's
            // fade going by the check below.
            for (int step = 0; step < 100 && GameDriver.Read<TimeSpan>(bonus, "IntroAccumulator").TotalSeconds < 2.75; step++)
                driver.Step();
            Assert.InRange(GameDriver.Read<Sprite>(bonus, "bonusStageText").Color.A, 100, 155); // halfway through its fade
            driver.Run(2);
            for (int row = 0; row < 4; row++)
            {
                // tap just after the arrows turn to the colour wanted
                int previous = -1;
                // Waits up to 400 steps for currentArrow to change to the wanted value. The first
                // read only seeds previous, so a row whose arrow already shows that value still
                // waits for it to come round again.
                for (int step = 0; step < 400; step++)
                {
                    driver.Step();
                    int now = GameDriver.Read<int>(bonus, "currentArrow");
                    if (now == arrows[row] && previous != now && previous != -1)
                        break;
                    previous = now;
                }
                // Z taps the row; after a short Run, Down moves to the next row, which is skipped
                // after the last one.
                driver.Press(Keys.Z);
                driver.Run(0.4);
                if (row < 3)
                    driver.Act(Keys.Down);
            }
            // tappedArrow must equal the wanted values row for row, showing that each tap landed
            // on its colour.
            Assert.Equal(arrows, GameDriver.Read<int[]>(bonus, "tappedArrow"));
            // EndedInLoss is expected only for the case that goes to the window cutscene with
            // score and waste unchanged, which is the third case.
            Assert.Equal(nextType == typeof(WindowCutscene) && score == 1000 && waste == 1, GameDriver.Read<bool>(bonus, "EndedInLoss"));

            driver.Run(12);
            // After the stage, the next script screen must be the only one left, starting from the
            // score and waste the case gives.
            BaseScriptScreen next = Assert.IsAssignableFrom<BaseScriptScreen>(Assert.Single(driver.Screens.GetScreens()));
            Assert.IsType(nextType, next);
            Assert.Equal(score, GameDriver.Read<int>(next, "InitialScore"));
            Assert.Equal(waste, GameDriver.Read<int>(next, "InitialAllowedWaste"));
        }

        [Fact]
        public void PauseResumesOrQuitsToTheMainMenu()
        {
            GameDriver driver = new GameDriver();
            DinerGameplay level = Assert.IsType<DinerGameplay>(driver.StartScene(1));
            driver.Run(4);
            // Escape pauses the level, and Escape on the pause screen resumes the same level
            // object.
            driver.Press(Keys.Escape);
            driver.Run(1);
            Assert.IsType<PauseScreen>(driver.Top);
            driver.Press(Keys.Escape); // Resume
            driver.Run(1);
            Assert.Same(level, driver.Top);

            driver.Press(Keys.Escape);
            driver.Run(1);
            driver.Press(Keys.X); // Quit
            driver.Run(1);
            Assert.IsType<TextMenuPane>(driver.Top); // "Are you sure?"
            driver.Press(Keys.Enter);
            driver.Run(1);
            Assert.IsType<MainMenu>(Assert.Single(driver.Screens.GetScreens()));
            // Quitting the trial level after confirmation leaves only the menu, with no save
            // present.
            Assert.False(driver.Storage.SavegameExists());
        }

        [Fact]
        public void SaveAndQuitKeepsTheLevelStartForContinueGame()
        {
            GameDriver driver = new GameDriver(false);
            // Entry 4 is the level that follows the fryer cutscene at entry 3.
            DinerGameplay level = Assert.IsType<DinerGameplay>(driver.ContinueFrom(new Savegame { NextScene = 4, Score = 700, AllowedWaste = 2 }));
            Assert.Equal(700, GameDriver.Read<int>(level, "InitialScore"));
            driver.Run(4);
            driver.Press(Keys.Escape);
            driver.Run(1);
            driver.Press(Keys.X); // Save & Quit
            driver.Run(1);
            driver.Press(Keys.Enter); // "Are you sure?" Confirm
            driver.Run(1);
            Assert.IsType<MainMenu>(Assert.Single(driver.Screens.GetScreens()));

            Savegame saved = driver.Storage.LoadGame();
            Assert.Equal(new[] { 3, 700, 2 }, new[] { saved.NextScene, saved.Score, saved.AllowedWaste }); // from the cutscene before the level
            // With a save present, the full menu's entry 0 is Continue Game, which resumes at the
            // saved cutscene.
            Assert.IsType<FryerCutscene>(driver.Choose(0));
        }

        [Fact]
        public void FinishingPostsTheScoreThenCreditsReturnToTheMainMenu()
        {
            GameDriver driver = new GameDriver(false);
            // Entry 19, the last of the 20-entry script, is the outro.
            Assert.IsType<OutroCutscene>(driver.ContinueFrom(new Savegame { NextScene = 19, Score = 5000, AllowedWaste = 1 }));
            // Back moves past the outro, and the high-score table shows the new score at rank 1
            // under the signed-in gamer's tag.
            driver.Press(Keys.Back);
            driver.Run(1);
            HighScoresScreen scores = Assert.IsType<HighScoresScreen>(driver.Top);
            Assert.Equal(Microsoft.Xna.Framework.Color.Yellow, GameDriver.Read<List<TextSprite>>(scores, "gamertagList")[0].Color); // highlighted
            HighScore best = driver.Storage.GetHighScores().First();
            Assert.Equal((Gamer.SignedInGamers[Microsoft.Xna.Framework.PlayerIndex.One].Gamertag, 5000), (best.Gamertag, best.Score));

            driver.Press(Keys.Enter); // Continue
            driver.Run(1);
            Assert.IsType<Credits>(driver.Top);
            // Reaching the credits deletes the save, and after ten Runs they hand back to the main
            // menu alone.
            Assert.False(driver.Storage.SavegameExists());
            driver.Run(10);
            Assert.IsType<MainMenu>(Assert.Single(driver.Screens.GetScreens()));
        }
    }
}
