/*
 * Tracks the running score, the number of customers served and the number of combo bonuses, and
 * draws the score and recent combo labels. ScoreCustomer prices each served customer from the
 * ordered items, a mood multiplier and three combo multipliers, and queues a label for each combo
 * that fires. Update moves queued labels into the display list, fades and grows them, and times
 * the score blink started by AwardDoubleScoreBonus. Draw renders the score, pulsing while the
 * blink runs, and stacks the shown labels downward. Update must run between scoring and Draw for
 * new labels to appear.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BurgerJack
{
    public class Scoreboard
    {
        /// <summary>
        /// How long the score pulses after a doubling.
        /// </summary>
        private const float    BLINK_SECS          = 2f;
        /// <summary>
        /// A label set stays for 1 second: at full COMBO_ALPHA for 0.8 s, then fading out while
        /// growing over the last 0.2 s.
        /// </summary>
        private const float    COMBO_DISPLAY_SECS  = 1f;
        private const float    COMBO_FADE_DELAY    = 0.8f;
        private const float    COMBO_ALPHA         = 0.6f;
        /// <summary>
        /// Position of the first label; later labels stack below it.
        /// </summary>
        private static readonly Vector2 COMBO_POSITION      = new Vector2(800, 400);

        public int Score
        {
            get;
            private set;
        }

        public int TotalCustomersServed
        {
            get;
            private set;
        }

        public int TotalDownTheLineBonuses
        {
            get;
            private set;
        }

        public int TotalBackToBackBonuses
        {
            get;
            private set;
        }

        public int TotalFireBreakerBonuses
        {
            get;
            private set;
        }

        /// <summary>
        /// Serving customers at counters 0 up to countersOpen-1 in order completes the
        /// down-the-line combo.
        /// </summary>
        private int countersOpen;
        /// <summary>
        /// The next counter index expected in the down-the-line sequence.
        /// </summary>
        private int downTheLineProgress;
        /// <summary>
        /// Counter of the last customer served, or -1 before any, so the first customer never
        /// counts as back-to-back.
        /// </summary>
        private int backToBackCurrentIndex;
        private int backToBackProgress;
        private int fireBreakerProgress;
        /// <summary>
        /// Collects labels earned since the last Update; comboDisplayQueue holds the set currently
        /// on screen.
        /// </summary>
        private List<TextSprite> comboQueue;
        private List<TextSprite> comboDisplayQueue;
        private TimeSpan comboDisplayTimer;

        private bool blink;
        private TimeSpan blinkAccumulator;

        private TextSprite totalScoreSprite;
        /// <summary>
        /// Eight shared label sprites: index 0 is down-the-line, 1 to 3 are back-to-back levels,
        /// and 4 to 7 are fire-breaker levels. Combos queue these same objects.
        /// </summary>
        private List<TextSprite> comboTexts;

        public Scoreboard(int initialScore, int countersOpen, ContentManager content)
        {
            this.countersOpen = countersOpen;
            this.downTheLineProgress = 0;
            this.backToBackCurrentIndex = -1;
            this.backToBackProgress  = 0;
            this.fireBreakerProgress = 0;

            this.comboQueue = new List<TextSprite>();
            this.comboDisplayQueue = new List<TextSprite>();
            this.comboDisplayTimer = TimeSpan.Zero;

            this.blink = false;
            this.blinkAccumulator = TimeSpan.Zero;

            this.Score = initialScore;
            this.TotalCustomersServed = 0;

            this.TotalBackToBackBonuses = 0;
            this.TotalDownTheLineBonuses = 0;
            this.TotalFireBreakerBonuses = 0;

            this.totalScoreSprite = new TextSprite(content.Load<SpriteFont>("GFX/Game_Font/Score_Font"));
            this.totalScoreSprite.Position = new Vector2(140, 40);
            this.totalScoreSprite.OriginPreset = OriginPreset.UpperLeft;

            SpriteFont comboSubTextFont = content.Load<SpriteFont>("GFX/Game_Font/Combo_Subtext_Font");

            this.comboTexts = new List<TextSprite>();
            for (int i = 0; i < 8; i++){
                TextSprite text = new TextSprite(comboSubTextFont);
                text.OriginPreset = OriginPreset.Center;
                this.comboTexts.Add(text);
            }

            this.comboTexts[0].Text = "Down The Line (x3)";
            this.comboTexts[1].Text = "Back-To-Back (x2)";
            this.comboTexts[2].Text = "Back-To-Back (x4)";
            this.comboTexts[3].Text = "Back-To-Back (x8)";
            this.comboTexts[4].Text = "Fire-Breaker (x2)";
            this.comboTexts[5].Text = "Fire-Breaker (x4)";
            this.comboTexts[6].Text = "Fire-Breaker (x8)";
            this.comboTexts[7].Text = "Fire-Breaker (x16)";
        }

        /// <summary>
        /// Doubles the current score and starts the blink, which Update ends after BLINK_SECS.
        /// </summary>
        public void AwardDoubleScoreBonus()
        {
            this.Score *= 2;
            this.blink = true;
        }

        /// <summary>
        /// Pays 1000 for each attempt below three: attempt 0 gives 3000, attempt 2 gives 1000, and
        /// attempt 3 or more gives nothing. Returns the amount added.
        /// </summary>
        public int AwardAttemptBonus(int attempt)
        {
            int bonus = 1000 * Math.Max(3 - attempt, 0);

            this.Score += bonus;
            return bonus;
        }

        public int ScoreCustomer(Customer customer)
        {
            int moodBonus = 0;

            // The base value is the sum of the item prices; a hamburger, fries and a coke give
            // 60+30+35=125. Items not listed add nothing.
            foreach (FoodItem item in customer.Order)
            {
                switch (item)
                {
                    case (FoodItem.Coffee          ): moodBonus += 25; break;
                    case (FoodItem.Coke            ): moodBonus += 35; break;
                    case (FoodItem.Hamburger       ): moodBonus += 60; break;
                    case (FoodItem.Hashbrown       ): moodBonus += 30; break;
                    case (FoodItem.SausageWithEgg  ): moodBonus += 40; break;
                    case (FoodItem.Fries           ): moodBonus += 30; break;
                    case (FoodItem.IceCream        ): moodBonus += 40; break;
                }
            }

            int multiplier;

            // Satisfied pays x3, Annoyed x2, and Angry and Furious x1. Any other mood pays x0, so
            // that customer scores nothing, yet the combos still update and the customer still
            // counts as served.
            switch (customer.Mood)
            {
                case (CustomerMood.Angry     ):
                case (CustomerMood.Furious   ): multiplier = 1; break;
                case (CustomerMood.Annoyed   ): multiplier = 2; break;
                case (CustomerMood.Satisfied ): multiplier = 3; break;
                default: multiplier = 0; break;
            }

            // A grumpy customer is held at x1 whatever their mood.
            if (customer.IsGrumpy)
            {
                multiplier = 1;
            }

            // the player gets a x1 multiplier for all combos
            int comboBonus = 1;
            comboBonus *= this.UpdateDownTheLineCombo (customer);
            comboBonus *= this.UpdateBackToBackCombo  (customer);
            comboBonus *= this.UpdateFireBreakerCombo (customer);

            this.TotalCustomersServed += 1;

            // For example, a base of 125 with Satisfied x3 and a combo product of 2 scores 750.
            int score = comboBonus * multiplier * moodBonus;
            this.Score += score;

            return score;
        }

        /// <summary>
        /// Tracks service in counter order 0, 1, 2 and so on. A customer at counter 0 out of
        /// sequence restarts the run at 1; any other break resets it to 0. When the run reaches
        /// countersOpen it returns x3 and starts over. With 3 counters, serving 0, 1, 2 pays x3 on
        /// the third, while serving 0 then 2 resets the run.
        /// </summary>
        private int UpdateDownTheLineCombo(Customer customer)
        {
            int bonus = 1;
            if (customer.CounterIndex == this.downTheLineProgress)
            {
                this.downTheLineProgress++;
            }
            else if (customer.CounterIndex == 0)
            {
                this.downTheLineProgress = 1;
            }
            else
            {
                this.downTheLineProgress = 0;
            }

            if (this.downTheLineProgress == this.countersOpen)
            {
                bonus = 3;
                this.downTheLineProgress = 0;

                this.comboQueue.Add(this.comboTexts[0]);

                this.TotalDownTheLineBonuses += 1;
            }

            return bonus;
        }

        /// <summary>
        /// Counts consecutive customers at the same counter: the second pays x2, the third x4 and
        /// the fourth x8. Progress then resets to 0 but the counter is kept, so a fifth customer in
        /// a row pays x2 again.
        /// </summary>
        private int UpdateBackToBackCombo(Customer customer)
        {
            int bonus = 1;
            if (customer.CounterIndex == this.backToBackCurrentIndex)
            {
                this.backToBackProgress++;
            }
            else
            {
                this.backToBackCurrentIndex = customer.CounterIndex;
                this.backToBackProgress = 0;
            }

            if (this.backToBackProgress > 0)
            {
                bonus = (int)Math.Pow(2, this.backToBackProgress);

                // Progress levels 1 to 3 select comboTexts 1 to 3.
                this.comboQueue.Add(this.comboTexts[1 + this.backToBackProgress - 1]);

                this.TotalBackToBackBonuses += 1;

                if (this.backToBackProgress == 3)
                {
                    this.backToBackProgress = 0;
                }
            }

            return bonus;
        }

        /// <summary>
        /// Counts consecutive Furious customers at any counter: x2, then x4, x8 and x16. After x16
        /// the count resets, so the fifth in a row starts again at x2. Any customer who is not
        /// Furious resets the count.
        /// </summary>
        private int UpdateFireBreakerCombo(Customer customer)
        {
            int bonus = 1;
            if (customer.Mood == CustomerMood.Furious)
            {
                this.fireBreakerProgress++;
            }
            else
            {
                this.fireBreakerProgress = 0;
            }

            if (this.fireBreakerProgress > 0)
            {
                bonus = (int)Math.Pow(2, this.fireBreakerProgress);

                // Progress levels 1 to 4 select comboTexts 4 to 7.
                this.comboQueue.Add(this.comboTexts[4 + this.fireBreakerProgress - 1]);

                this.TotalFireBreakerBonuses += 1;

                if (this.fireBreakerProgress == 4)
                {
                    this.fireBreakerProgress = 0;
                }
            }

            return bonus;
        }

        public void Update(GameTime gameTime)
        {
            // New labels replace any set still showing and restart the timer, so only the labels
            // earned since the previous Update are displayed.
            if (this.comboQueue.Count > 0)
            {
                this.comboDisplayQueue.Clear();
                foreach (TextSprite sprite in this.comboQueue)
                {
                    this.comboDisplayQueue.Add(sprite);
                }
                this.comboQueue.Clear();
                this.comboDisplayTimer = TimeSpan.Zero;
            }

            if (this.comboDisplayQueue.Count > 0)
            {
                this.comboDisplayTimer += gameTime.ElapsedGameTime;

                // Reset to full on every frame because the sprites are shared and a previous
                // display may have left them faded or enlarged.
                foreach (TextSprite sprite in this.comboDisplayQueue)
                {
                    sprite.Color = Color.White * COMBO_ALPHA;
                    sprite.Scale = Vector2.One;
                }

                if (this.comboDisplayTimer.TotalSeconds >= COMBO_FADE_DELAY)
                {
                    // progress runs from 0 to 1 over the last 0.2 s. At 0.9 s it is 0.5, giving
                    // alpha 0.3 and scale 1.25.
                    float progress = ((float)this.comboDisplayTimer.TotalSeconds - COMBO_FADE_DELAY) / (COMBO_DISPLAY_SECS - COMBO_FADE_DELAY);

                    float alpha     = MathHelper.Lerp(COMBO_ALPHA, 0f, progress);
                    float scale     = MathHelper.Lerp(1f, 1.5f, progress);

                    foreach (TextSprite sprite in this.comboDisplayQueue)
                    {
                        sprite.Color = Color.White * alpha;
                        sprite.Scale = new Vector2(scale);
                    }
                }

                if (this.comboDisplayTimer.TotalSeconds >= COMBO_DISPLAY_SECS)
                {
                    this.comboDisplayQueue.Clear();
                    this.comboDisplayTimer = TimeSpan.Zero;
                }
            }

            if (this.blink)
            {
                this.blinkAccumulator += gameTime.ElapsedGameTime;

                // Uses a strict greater-than, so the blink ends on the first update after two
                // seconds have passed.
                if (this.blinkAccumulator.TotalSeconds > BLINK_SECS)
                {
                    this.blink = false;
                    this.blinkAccumulator = TimeSpan.Zero;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            float blinkColor = 1;
            if (this.blink)
            {
                // Brightness swings between 0.25 and 0.75 at 8 radians per second, about 1.3
                // pulses per second.
                blinkColor = 0.25f * (float)Math.Sin(this.blinkAccumulator.TotalSeconds * 8) + 0.5f;
            }

            this.totalScoreSprite.Color = Color.White * blinkColor;
            this.totalScoreSprite.Text = this.Score.ToString();
            this.totalScoreSprite.Draw(spriteBatch);

            if (this.comboDisplayQueue.Count > 0)
            {
                Vector2 offset = COMBO_POSITION;
                foreach (TextSprite sprite in this.comboDisplayQueue)
                {
                    sprite.Position = offset;
                    sprite.Draw(spriteBatch);

                    // Each label sits below the previous one by its current height, so labels
                    // spread apart as they grow while fading.
                    offset += new Vector2(0, sprite.Size.Y);
                }
            }
        }
    }
}
