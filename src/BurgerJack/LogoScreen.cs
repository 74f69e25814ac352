/*
 * Shows the studio logo on a white screen for a fixed hold, then moves on to the splash screen.
 * When built with the flag set, it shows an album thank-you screen first. Update adds up time only
 * while the screen is active and calls LoadingScreen.Load once the hold is passed. Draw fades the
 * logo by the transition position while the white background stays opaque.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ScreenSystem;

namespace BurgerJack
{
    public class LogoScreen : BaseBurgerJackScreen
    {
        private const float TRANSITION_ON_SECONDS       = 0;
        private const float HOLD_SECONDS                = 4;
        /// <summary>
        /// While the screen exits, the logo fades out over this many seconds.
        /// </summary>
        private const float TRANSITION_OFF_SECONDS      = 2;
        
        private Boolean showAlbumThankYou;
        private TimeSpan duration;
        
        private Sprite background;
        private Sprite logo;

        public LogoScreen(Boolean showAlbumThankYou)
            : base()
        {
            TransitionOnTime  = TimeSpan.FromSeconds(TRANSITION_ON_SECONDS);
            TransitionOffTime = TimeSpan.FromSeconds(TRANSITION_OFF_SECONDS);

            this.showAlbumThankYou = showAlbumThankYou;
            duration = TimeSpan.Zero;
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // A 1x1 white texture made at runtime and scaled to 1920 by 1080 fills the layout
            // area, so no background asset is needed.
            Texture2D whitePixel = new Texture2D((ScreenManager.Content.ServiceProvider.GetService(typeof(IGraphicsDeviceService)) as IGraphicsDeviceService).GraphicsDevice, 1, 1);
            whitePixel.SetData(new Color[] { Color.White });
            this.background = new Sprite(whitePixel);
            this.background.Scale = new Vector2(1920, 1080);

            this.logo = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Ixbero_logo_color"));
            this.logo.OriginPreset = OriginPreset.Center;
            this.logo.Position = new Vector2(960, 480);
        }

        public override void Update(GameTime gameTime, Boolean otherScreenHasFocus, Boolean coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (!otherScreenHasFocus)
            {
                if (ScreenState == ScreenState.Active)
                {
                    // Time is counted only while the screen is fully active. The zero-second
                    // fade-in and the two-second fade-out therefore do not shorten the four-second
                    // hold.
                    duration += gameTime.ElapsedGameTime;
                }

                if (duration > TimeSpan.FromSeconds(HOLD_SECONDS))
                {
                    if (this.showAlbumThankYou)
                    {
                        Prompt prompt = new ContinuePrompt();
                        // The thank-you screen's only prompt, in its right slot, leads on to the
                        // splash screen, so both branches end at the splash screen.
                        prompt.OnSelected += (s, e) =>
                        {
                            LoadingScreen.Load(ScreenManager, false, null, new SplashScreen());
                        };
                        LoadingScreen.Load(ScreenManager, false, null, new AlbumThankYouScreen(null, null, prompt));
                    }
                    else
                    {
                        LoadingScreen.Load(ScreenManager, false, null, new SplashScreen());
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch batch = ScreenManager.SpriteBatch;

            batch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, GameScale);
                this.background.Draw(batch);

                // The logo's color is 1 - TransitionPosition in every channel. At a
                // TransitionPosition of 0.25, every channel is 0.75, which under alpha blending
                // draws the logo at 75 percent over the white background.
                this.logo.Color = new Color(new Vector4(1 - TransitionPosition));
                this.logo.Draw(batch);
            batch.End();

            base.Draw(gameTime);
        }
    }
}
