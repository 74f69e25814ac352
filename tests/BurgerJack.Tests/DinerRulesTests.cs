/*
 * Checks the diner's scoring and counter rules on real game objects that use the content of a game
 * built by GameDriver, without running any screen. A helper builds customers and advances them
 * with GameTime steps; the scores expected from Scoreboard.ScoreCustomer encode the order's value
 * times a mood multiplier, then the streak bonuses. The counter tests send a tray down a counter
 * and compare the event names in the order they fired.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace BurgerJack.Tests
{
    public class DinerRulesTests
    {
        private readonly ContentManager content;
        private readonly FoodItemIconSpriteManager icons;
        private readonly GraphicsDevice graphics;

        public DinerRulesTests()
        {
            // xUnit builds the class anew for each test, so each test gets a new game, of which
            // only the content and graphics device are kept.
            BurgerJackGame game = new GameDriver().Game;
            content = game.Content;
            graphics = game.GraphicsDevice;
            icons = new FoodItemIconSpriteManager(content);
        }

        private static GameTime Seconds(double seconds)
        {
            // Only the elapsed part carries the step; total game time stays zero on every call.
            return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
        }

        /// <summary>
        /// A customer at a counter who has walked for the given seconds at one counter length a second.
        /// </summary>
        private Customer Customer(int counter, double walked, bool angry = false, params FoodItem[] order)
        {
            Customer customer = new Customer(1f, icons, content);
            customer.Initialize(Vector2.Zero, Vector2.One, counter, false, angry);
            // Without given items the order is a single Coffee.
            foreach (FoodItem item in order.Length > 0 ? order : new[] { FoodItem.Coffee })
            {
                customer.AddToOrder(item);
            }
            // One update of the walked seconds: 0.3 puts the customer three tenths along the
            // counter.
            customer.Update(Seconds(walked));
            return customer;
        }

        [Fact]
        public void ScoreMultipliesTheOrderByTheCustomersMood()
        {
            Scoreboard board = new Scoreboard(100, 4, content);
            // Coffee with SausageWithEgg is worth 65, and 0.3 s scores it triple: 195.
            Assert.Equal(3 * 65, board.ScoreCustomer(Customer(1, 0.3, false, FoodItem.Coffee, FoodItem.SausageWithEgg)));
            // A lone Coffee is 25; at 0.6 s it doubles to 50, at 0.8 s it stays 25 and at 0.1 s it
            // scores 0; counters 1, 3, 2, 1 keep any two in a row apart.
            Assert.Equal(2 * 25, board.ScoreCustomer(Customer(3, 0.6)));
            Assert.Equal(1 * 25, board.ScoreCustomer(Customer(2, 0.8)));
            Assert.Equal(0, board.ScoreCustomer(Customer(1, 0.1)));
            // The board starts at 100, so 100 + 195 + 50 + 25 + 0.
            Assert.Equal(100 + 195 + 50 + 25, board.Score);
            // The customer who scored zero is still counted as served.
            Assert.Equal(4, board.TotalCustomersServed);
        }

        [Fact]
        public void GrumpyCustomerScoresSinglyWhateverTheMood()
        {
            Scoreboard board = new Scoreboard(0, 4, content);
            Customer grumpy = Customer(1, 0.15, true);
            Assert.True(grumpy.IsGrumpy);
            // At twice the pace 0.15 s counts as 0.3 s, which gives Satisfied.
            Assert.Equal(CustomerMood.Satisfied, grumpy.Mood); // walks twice as fast
            // 25 is the Coffee's plain value, not the triple a Satisfied mood earns.
            Assert.Equal(25, board.ScoreCustomer(grumpy));
        }

        [Fact]
        public void ServingEachCounterInTurnTriplesTheLastScore()
        {
            Scoreboard board = new Scoreboard(0, 2, content);
            // With two counters, serving 0 then 1 serves each in turn: 75, then 3 × 75 = 225.
            Assert.Equal(75, board.ScoreCustomer(Customer(0, 0.3)));
            Assert.Equal(3 * 75, board.ScoreCustomer(Customer(1, 0.3)));
            Assert.Equal(1, board.TotalDownTheLineBonuses);
        }

        [Fact]
        public void ServingOneCounterAgainDoublesUpToEightTimesThenStartsOverAtDouble()
        {
            Scoreboard board = new Scoreboard(0, 4, content);
            List<int> scores = new List<int>();
            for (int i = 0; i < 5; i++)
            {
                scores.Add(board.ScoreCustomer(Customer(2, 0.3)));
            }
            // Each repeat at counter 2 doubles the last score to 8 × 75 = 600, then the fifth
            // starts over at 2 × 75.
            Assert.Equal(new[] { 75, 150, 300, 600, 150 }, scores);
            // The second to fifth serves each counted a bonus.
            Assert.Equal(4, board.TotalBackToBackBonuses);
        }

        [Fact]
        public void ServingFuriousCustomersInARowDoublesEachTime()
        {
            Scoreboard board = new Scoreboard(0, 4, content);
            // At 0.95 s the customer is furious: the first doubles 25 to 50 and the second, next
            // in the run, is 4 × 25.
            Assert.Equal(2 * 25, board.ScoreCustomer(Customer(1, 0.95)));
            Assert.Equal(4 * 25, board.ScoreCustomer(Customer(3, 0.95)));
            // An angry customer breaks the run and scores the plain 25.
            Assert.Equal(25, board.ScoreCustomer(Customer(1, 0.8)));
            Assert.Equal(2, board.TotalFireBreakerBonuses);
        }

        [Fact]
        public void OrderOfTwoItemsIsCentredWhereItsFirstItemAloneIs()
        {
            // DrawFG moves these shared sprites, so their positions after a draw show where that
            // order's icons were laid out.
            Sprite[] small = GameDriver.Read<Sprite[]>(icons, "smallIcons");
            Sprite coffee = small[(int)FoodItem.Coffee];
            Sprite sausage = small[(int)FoodItem.SausageWithEgg];
            SpriteBatch batch = new SpriteBatch(graphics);
            batch.Begin();
            Customer(0, 0.3, false, FoodItem.Coffee).DrawFG(CustomerMood.Satisfied, true, 0, false, false, batch);
            // Read before the second draw moves the same sprite.
            float alone = coffee.Position.X;
            Customer(0, 0.3, false, FoodItem.Coffee, FoodItem.SausageWithEgg).DrawFG(CustomerMood.Satisfied, true, 0, false, false, batch);
            batch.End();
            // The two-item order spans from Coffee's left edge to the sausage's right edge,
            // Position being a centre; the midpoint must match the lone Coffee to three decimal
            // places.
            Assert.Equal(alone, (coffee.Position.X - coffee.HalfSize.X + sausage.Position.X + sausage.HalfSize.X) / 2, 3);
        }

        [Fact]
        public void CustomerMoodWorsensAlongTheCounterAndTheOrderIsPlacedOnce()
        {
            // No walking yet, so the handler is in place before any progress.
            Customer customer = Customer(0, 0);
            int ordersPlaced = 0;
            customer.OrderPlaced += (s, e) => ordersPlaced++;

            List<CustomerMood> moods = new List<CustomerMood>();
            for (int step = 0; step < 5; step++)
            {
                // Five 0.2 s steps take the customer from 0 to the end of the counter.
                customer.Update(Seconds(0.2));
                moods.Add(customer.Mood);
            }
            Assert.Equal(new[] { CustomerMood.Deciding, CustomerMood.Satisfied, CustomerMood.Annoyed, CustomerMood.Angry, CustomerMood.Furious }, moods);
            // The order is placed once across the five updates.
            Assert.Equal(1, ordersPlaced);
            Assert.Equal(1f, customer.CounterProgress);
        }

        private Counter CounterWith(Customer customer, Tray tray, List<string> events)
        {
            Counter counter = new Counter(true, Vector2.Zero, false, Vector2.Zero, content);
            // Each handler records a name, so the test can compare the order events fired.
            counter.OrderFilled += (s, e) => events.Add("filled");
            counter.TrayFinished += (s, e) => events.Add("wasted");
            counter.CustomerComplained += (s, e) => events.Add("complained");
            counter.AddCustomer(customer);
            SlidingTray slidingTray = new SlidingTray(icons, content);
            slidingTray.Initialize(Vector2.Zero, Vector2.One, tray);
            counter.AddSlidingTray(slidingTray);
            return counter;
        }

        [Fact]
        public void MatchingTrayServesTheCustomerItMeets()
        {
            Tray tray = new Tray();
            tray.AddItem(FoodItem.Coffee);
            List<string> events = new List<string>();
            Counter counter = CounterWith(Customer(0, 0.3), tray, events);
            for (int i = 0; i < 20; i++)
            {
                // Twenty 0.05 s steps make one second of play.
                counter.Update(Seconds(0.05));
            }
            Assert.Equal(new[] { "filled" }, events);
            // The served customer stays in play.
            Assert.Equal(1, counter.FindCustomersInPlayCount());
        }

        [Fact]
        public void UnmatchedTrayGoesToWasteAndTheCustomerComplainsAtTheEnd()
        {
            Tray tray = new Tray();
            tray.AddItem(FoodItem.Hashbrown);
            List<string> events = new List<string>();
            Counter counter = CounterWith(Customer(0, 0.3), tray, events);
            for (int i = 0; i < 80; i++)
            {
                // Eighty steps make four seconds, enough for the tray to pass the customer and
                // reach the end.
                counter.Update(Seconds(0.05));
            }
            // The complaint comes before the tray is wasted.
            Assert.Equal(new[] { "complained", "wasted" }, events);
            // The complaining customer has left play.
            Assert.Equal(0, counter.FindCustomersInPlayCount());
        }
    }
}
