/*
 * Plays the opening office shot. LoadContent places office sprites at fixed positions. Each Update
 * sways the hands sprite around its resting point and asks for the typing sound once. DrawScene
 * paints the still props with the moving hands layered among them. The shot lasts DURATION
 * seconds, with a one-second transition in, none out and no prompt wait, and passes
 * stopCurrentMusic as true with no music of its own.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ScreenSystem;

namespace BurgerJack
{
    public class TypingShot : BaseCutsceneShot
    {
        #region Constants

        private const float DURATION = 3;

        #endregion
        #region Fields

        Sprite officeBackground;
        Sprite eyes;
        Sprite hands;
        Sprite keyboard;
        Sprite monitor;
        Sprite clock;
        Sprite thoughtBubble;
        /// <summary>
        /// Set by the first Update, so the typing sound is requested only once per shot instance.
        /// </summary>
        bool soundPlayed;

        #endregion
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public TypingShot(BaseCutscene parent)
            : base(1, 0, DURATION, false,
            null, true, parent)
        {
        }


        /// <summary>
        /// Load graphics content for this screen.
        /// </summary>
        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);
            officeBackground = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Office/background"));
            officeBackground.Position = new Vector2(0, 0);

            eyes = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Office/eyes"));
            eyes.Position = new Vector2(842, 516);

            clock = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Office/clock_small_01"));
            clock.Position = new Vector2(150, 150);

            keyboard = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Office/keyboard"));
            keyboard.Position = new Vector2(514, 808);

            monitor = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Office/monitor"));
            monitor.Position = new Vector2(114, 412);

            hands = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Office/hands"));
            hands.Position = new Vector2(630, 796);

            thoughtBubble = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Office/thoughtbubble"));
            thoughtBubble.OriginPreset = OriginPreset.UpperRight;
            thoughtBubble.Position = new Vector2(1670, 250);
        }
        #endregion

        /// <summary>
        /// Updates the shot.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // The hands trace a figure-eight: x swings 18 px either way with a 2/3 s period, and y
            // swings 6 px at twice that rate; at 1/6 s, hx is 18 and hy is 0, so the hands sit at
            // (648, 796).
            float hx = 18 * (float)Math.Sin(3.0 * MathHelper.Pi * Accumulator.TotalSeconds);
            float hy = 6 * (float)Math.Sin(3.0 * MathHelper.Pi * 2 * Accumulator.TotalSeconds);
            hands.Position = new Vector2(630 + hx, 796 + hy);

            if (!soundPlayed)
            {
                Parent.Audio.PlaySoundEffect(BurgerJackSoundEffect.Typing);
                soundPlayed = true;
            }

        }

        /// <summary>
        /// Draws the scene of the shot.
        /// </summary>
        public override void DrawScene(SpriteBatch spriteBatch)
        {
            // Call order sets layering: the hands come after the keyboard and before the monitor
            // and eyes, so those two cover them.
            officeBackground.Draw(spriteBatch);
            clock.Draw(spriteBatch);
            keyboard.Draw(spriteBatch);
            hands.Draw(spriteBatch);
            monitor.Draw(spriteBatch);
            eyes.Draw(spriteBatch);

            base.DrawScene(spriteBatch);
        }
    }
}
