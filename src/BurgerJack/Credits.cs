/*
 * Defines a timed credits screen that draws the menu background, a translucent backing strip and
 * the credits image. It fades through a black overlay while the screen transitions on or off. Time
 * builds up only while no other screen has focus. Once the total reaches DURATION seconds, the
 * screen loads MainMenu through LoadingScreen.
 */
using System;

#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ScreenSystem;
#endregion

namespace BurgerJack
{
    public class Credits : BaseBurgerJackScreen
    {
        private const float DURATION = 8;

        /// <summary>
        /// Holds the game time counted toward DURATION. It starts at zero in the constructor.
        /// </summary>
        private TimeSpan accumulator;

        private Texture2D pixelTexture;
        private Sprite background;

        private Sprite textBackground;
        private Sprite credits;

        public Credits()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.5f);
            TransitionOffTime = TimeSpan.FromSeconds(1.5f);

            this.accumulator = TimeSpan.Zero;
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // A 1×1 white texture, tinted at draw time, serves as a solid fill for the fade
            // overlay.
            pixelTexture = new Texture2D(ScreenManager.GraphicsDevice, 1, 1);
            pixelTexture.SetData(new Color[] { Color.White });

            this.background = new Sprite(ScreenManager.Content.Load<Texture2D>(@"GFX/Menu/Menu_background"));
            this.textBackground = new Sprite(ScreenManager.Content.Load<Texture2D>(@"GFX/Cutscenes/Dialog_background"));
            // Multiplying White by 0.25 scales all channels, which gives a faint, mostly
            // transparent tint in alpha blending.
            this.textBackground.Color = Color.White * 0.25f;
            // The Y scale of 880 stretches the strip downward from y=100. The X scale of 1 keeps
            // the texture's own width.
            this.textBackground.Scale = new Vector2(1, 880);
            this.textBackground.OriginPreset = OriginPreset.UpperLeft;
            this.textBackground.Position = new Vector2(0, 100);

            this.credits = new Sprite(ScreenManager.Content.Load<Texture2D>(@"GFX/Menu/credits"));
            this.credits.OriginPreset = OriginPreset.TopCenter;
            this.credits.Position = new Vector2(960, 100);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (!otherScreenHasFocus)
            {
                // Time is skipped while another screen has focus, so a covering screen pauses the
                // countdown.
                this.accumulator += gameTime.ElapsedGameTime;
                if (this.accumulator.TotalSeconds >= DURATION)
                {
                    LoadingScreen.Load(ScreenManager, false, ControllingPlayer, new MainMenu());
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend,
                SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, GameScale);

            this.background.Draw(spriteBatch);
            this.textBackground.Draw(spriteBatch);
            this.credits.Draw(spriteBatch);

            if (ScreenState == ScreenState.TransitionOn || ScreenState == ScreenState.TransitionOff)
            {
                // Covers the full 1920×1080 area, drawn under the GameScale transform. The black
                // overlay's alpha follows TransitionPosition, so it darkens the scene in step with
                // the transition.
                spriteBatch.Draw(pixelTexture, new Rectangle(0, 0, 1920, 1080),
                    Color.Black * TransitionPosition);
            }

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
