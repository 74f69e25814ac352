/*
 * Runs the bonus round: one arrow color cycles across every untapped counter, and the cook taps
 * the counter of its current row, which freezes that counter at the color showing when tapped.
 * HandleInput records each tap, UpdateGameplay advances the color and calls TriggerWin once every
 * counter is tapped, and TriggerWin scores by the largest number of counters sharing one color,
 * builds the next screen and ends as a win or a loss. UpdateEnd then plays the cook's victory or
 * fail pose according to completeFailure.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ScreenSystem;

namespace BurgerJack
{
    public class BonusGameplay : BaseGameplaySceen
    {
        // Static properties.
        private const float TITLE_DELAY = 2.5f;
        private const float TITLE_FADE = 0.5f;
        private const float INTRO_SECS = 3.0f;
        private const float END_ANIM_DELAY_SECS = 1.0f;
        /// <summary>
        /// ARROW_POSITIONS and ARROW_COLORS hold four entries and are indexed up to NUM_COUNTERS −
        /// 1, so NUM_ROWS must not exceed 4.
        /// </summary>
        private const int NUM_COUNTERS = NUM_ROWS;

        private static readonly Vector2[] ARROW_POSITIONS = new Vector2[]
        {
            new Vector2(1190, 351),
            new Vector2(1222, 533),
            new Vector2(1249, 719),
            new Vector2(1276, 907)
        };

        private static readonly Color[] ARROW_COLORS = new Color[]
        {
            Color.Gold,
            Color.Blue,
            Color.Red,
            Color.LimeGreen
        };

        // Instance properties.
        private float arrowBlinkSeconds;
        private TimeSpan arrowAccumulator;
        /// <summary>
        /// Index into ARROW_COLORS shown on every untapped counter.
        /// </summary>
        private int currentArrow;

        private int countersTapped;
        /// <summary>
        /// Per row: whether it was tapped and which arrow index was current then (−1 until tapped);
        /// the tally beside it counts taps per arrow index, not per row.
        /// </summary>
        private bool[] tappedCounter;
        private int[] tappedArrow;
        private int[] tappedArrowTally; 
        /// <summary>
        /// Set by TriggerWin and read by UpdateEnd to choose the fail pose over the victory pose.
        /// </summary>
        private bool completeFailure;

        // Graphics.
        private Sprite bonusStageText;
        private Sprite legend;
        private Sprite[] arrows;
        private Sprite noServiceSign;

        public BonusGameplay(int initialScore, int previousAttempts, int initialAllowedWaste, int initialAllowedComplaints, TimeOfDay timeOfDay, bool showIceCreamMachine, float arrowBlinkSeconds, int currentScene)
            : base(TimeSpan.FromSeconds(INTRO_SECS), initialScore, previousAttempts, initialAllowedWaste, initialAllowedComplaints, timeOfDay, showIceCreamMachine, 0, NUM_ROWS - 1, currentScene, false)
        {
            this.arrowBlinkSeconds = arrowBlinkSeconds;
            this.currentArrow = 0;

            this.countersTapped = 0;
            this.tappedCounter = new bool[NUM_COUNTERS];
            this.tappedArrow = new int[NUM_COUNTERS];
            this.tappedArrowTally = new int[NUM_COUNTERS];
            for (int i = 0; i < NUM_COUNTERS; ++i)
            {
                this.tappedCounter[i] = false;
                this.tappedArrow[i] = -1;
                this.tappedArrowTally[i] = 0;
            }
            this.completeFailure = false;

            this.TransitionOnTime = this.TransitionOffTime = TimeSpan.FromSeconds(0.25);
        }

        public override void LoadContent()
        {
            base.LoadContent();

            bonusStageText = new Sprite(
                ScreenManager.Content.Load<Texture2D>(
                    @"GFX/Ingame/Bonus_Stage/Text_Bonus_Stage"));
            bonusStageText.OriginPreset = OriginPreset.Center;
            // With a centered origin, a center y of 50 plus half the height puts the top edge at y
            // 50.
            bonusStageText.Position = new Vector2(800, 50 + bonusStageText.HalfSize.Y);

            legend = new Sprite(
                ScreenManager.Content.Load<Texture2D>(
                    @"GFX/Ingame/Bonus_Stage/Bonus_Legend"));
            legend.OriginPreset = OriginPreset.TopCenter;
            legend.Position = new Vector2(800, 300);

            arrows = new Sprite[NUM_COUNTERS];
            for (int i = 0; i < NUM_COUNTERS; ++i)
            {
                arrows[i] = new Sprite(
                    ScreenManager.Content.Load<Texture2D>(
                        @"GFX/Ingame/Bonus_Stage/Arrows_Counter/arrow" + (i + 1)));
                arrows[i].Position = ARROW_POSITIONS[i];
            }

            noServiceSign = new Sprite(
                ScreenManager.Content.Load<Texture2D>(
                "GFX/Ingame/Items/Others/No_Service_Sign"));
            noServiceSign.OriginPreset = OriginPreset.BottomCenter;

            Audio.PlayMusic(BurgerJackMusic.Bonus);
        }

        public override void HandleInput(InputState input, GameTime gameTime)
        {
            base.HandleInput(input, gameTime);

            if (this.GameplayScreenState == GameplayScreenState.Playing)
            {
                if (input.IsNewKeyPress(Keys.Z, ControllingPlayer) ||
                    input.IsNewButtonPress(Buttons.X, ControllingPlayer) || // XBOX 360
                    input.IsNewButtonPress(Buttons.LeftTrigger, ControllingPlayer) ||
                    input.IsNewButtonPress(Buttons.RightThumbstickLeft, ControllingPlayer))
                {
                    // The idle check means TapCounter will succeed, and the per-row flag makes
                    // each counter count once; pressing again on a tapped row does nothing.
                    if (this.Cook.IsIdle && !this.tappedCounter[this.Cook.RowIndex])
                    {
                        this.tappedCounter[this.Cook.RowIndex] = true;
                        this.tappedArrow[this.Cook.RowIndex] = this.currentArrow;
                        // Tapping rows 0 and 2 while arrow 1 is lit leaves tappedArrowTally[1] at
                        // 2.
                        this.tappedArrowTally[this.currentArrow]++;
                        countersTapped++;
                        this.Cook.TapCounter();

                        Audio.PlaySoundEffect(BurgerJackSoundEffect.BonusTap);
                    }
                }
            }
        }

        protected override void UpdateIntro(GameTime gameTime)
        {
            base.UpdateIntro(gameTime);
            // From 2.5 s the title grows by 1.0 scale per second and fades over 0.5 s, reaching
            // zero alpha at 3.0 s, when INTRO_SECS ends the intro.
            if (this.IntroAccumulator.TotalSeconds >= TITLE_DELAY)
            {
                bonusStageText.Scale +=
                    new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds);
                bonusStageText.Color = Color.White * MathHelper.Lerp(1.0f, 0.0f,
                    ((float)this.IntroAccumulator.TotalSeconds - TITLE_DELAY) /
                    TITLE_FADE);
            }
        }

        protected override void UpdateGameplay(GameTime gameTime)
        {
            base.UpdateGameplay(gameTime);

            this.arrowAccumulator += gameTime.ElapsedGameTime;
            if (this.arrowAccumulator.TotalSeconds >
                this.arrowBlinkSeconds / (this.countersTapped + 1))
            {
                // The modulo wraps the index back to 0 after the last arrow; the wait before a
                // change, arrowBlinkSeconds / (countersTapped + 1), shrinks as counters are
                // tapped.
                currentArrow = (currentArrow + 1) % NUM_COUNTERS;
                this.arrowAccumulator -= TimeSpan.FromSeconds(
                    this.arrowBlinkSeconds * (NUM_COUNTERS - this.countersTapped));

                Audio.PlaySoundEffect(BurgerJackSoundEffect.BonusArrowChange);
            }

            if (countersTapped == NUM_COUNTERS)
            {
                TriggerWin();
            }
        }

        protected override void UpdateEnd(GameTime gameTime)
        {
            base.UpdateEnd(gameTime);

            // Waits for the last tap animation to end and one second into the end phase; Victory
            // and Fail start animations that never clear themselves, so the cook stops being idle
            // and this branch runs once.
            if (this.Cook.IsIdle)
            {
                if (this.EndAccumulator.TotalSeconds > END_ANIM_DELAY_SECS)
                {
                    if (this.completeFailure)
                    {
                        // Bad thing
                        Cook.Fail();
                    }
                    else
                    {
                        // Good thing
                        this.Cook.Victory();
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
            // Immediate mode draws in call order, so the counters and arrows cover the background,
            // the cook covers them, and the HUD, title and legend come last.
            spriteBatch.Begin(SpriteSortMode.Immediate,
                BlendState.AlphaBlend,
                SamplerState.LinearClamp,
                DepthStencilState.None,
                RasterizerState.CullCounterClockwise,
                null, this.GameScale);

            // BackgroundSprites must hold at least five entries.
            for (int i = 0; i < 5; i++)
            {
                this.BackgroundSprites[i].Draw(spriteBatch);
            }
            if (this.IceCreamMachineSprite != null)
            {
                this.IceCreamMachineSprite.Draw(spriteBatch);
            }
            for (int i = 0; i < NUM_COUNTERS; ++i)
            {
                // Signs alternate between 200 and 300 pixels right of each counter start, 44
                // pixels down.
                this.noServiceSign.Position = COUNTER_STARTS[i] +
                    new Vector2(i % 2 == 0 ? 200 : 300, 44);
                this.noServiceSign.Draw(spriteBatch);

                arrows[i].Color = this.GetArrowColor(i);
                arrows[i].Draw(spriteBatch);
            }
            this.Cook.Draw(spriteBatch);
            if (this.ShadowSprite != null)
            {
                this.ShadowSprite.Draw(spriteBatch);
            }

            AllowedWaste.Draw(spriteBatch);
            this.Scoreboard.Draw(spriteBatch);

            if (this.GameplayScreenState == GameplayScreenState.Intro)
            {
                bonusStageText.Draw(spriteBatch);
            }

            legend.Draw(spriteBatch);

            spriteBatch.End();
            base.Draw(gameTime);
        }

        private Color GetArrowColor(int i)
        {
            // A tapped counter keeps the color current at its tap; the others follow the cycling
            // arrow.
            if (this.tappedCounter[i])
            {
                return ARROW_COLORS[tappedArrow[i]];
            }
            return ARROW_COLORS[currentArrow];
        }

        protected override void TriggerWin()
        {
            // max is the largest number of counters tapped on one arrow; when reached from
            // UpdateGameplay every counter is tapped, so it is at least 1.
            int max = 0;
            for (int i = 0; i < NUM_COUNTERS; ++i)
            {
                max = tappedArrowTally[i] > max ? tappedArrowTally[i] : max;
            }
            
            this.completeFailure = false;
            int nextScene = -1;
            // Example: taps on arrows 0, 0, 2, 0 give tallies 3, 0, 1, 0 and max 3, which raises
            // the allowed waste by one and moves to the next scene.
            switch (max)
            {
                // Horrible stuff.
                case 4:
                    this.Scoreboard.AwardDoubleScoreBonus();
                    nextScene = this.CurrentScene + 1;
                    break;
                case 3:
                    AllowedWaste.AllowedWasteTally += 1;
                    nextScene = this.CurrentScene + 1;
                    break;
                case 2:
                    nextScene = this.CurrentScene + 1;
                    // Two on one color still builds the next scene but ends the round as a loss.
                    this.completeFailure = true;
                    break;
                case 1:
                    // Every counter on a different color keeps the same script index, so the next
                    // screen is built from this scene again.
                    nextScene = this.CurrentScene;
                    break;
                case 0:
                default:
                    nextScene = this.CurrentScene + 1;
                    break;
            }

            // NextScreen is built before the base win or loss call, with zero previous attempts,
            // the current score and the possibly raised waste allowance.
            this.NextScreen = CreateScreenFromScript(nextScene, 0, this.Scoreboard.Score,
                this.AllowedWaste.AllowedWasteTally, this.InitialAllowedComplaints);

            if (this.completeFailure)
            {
                base.TriggerLoss();
            }
            else
            {
                base.TriggerWin();
            }
        }
    }
}
