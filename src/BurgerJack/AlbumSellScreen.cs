/*
 * Runs an upsell screen that cycles through artist logos under a fixed "buy game" image while
 * album music loops. The constructor fills one display time per logo, LoadContent loads the logos
 * in the same order, Update advances a shared index when the current logo's time runs out, and
 * DrawBody draws the logo at that index. The index is used against both lists, so durations and
 * artistLogos must stay the same length and in matching order.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace BurgerJack
{
    public class AlbumSellScreen : BaseMenuPane
    {
        public AlbumSellScreen(Prompt leftPrompt, Prompt middlePrompt, Prompt rightPrompt)
            : base("Unlock Full Game?", leftPrompt, middlePrompt, rightPrompt)
        {
            currentIndex = 0;
            accumulator = TimeSpan.Zero;

            // Entry i is how long logo i (in LoadContent load order) stays on screen, so the seven
            // entries pair with the seven LoadArtistLogo calls.
            durations = new List<TimeSpan>();
            durations.Add(TimeSpan.FromSeconds(8));
            durations.Add(TimeSpan.FromSeconds(6));
            durations.Add(TimeSpan.FromSeconds(8));
            durations.Add(TimeSpan.FromSeconds(7));
            durations.Add(TimeSpan.FromSeconds(11));
            durations.Add(TimeSpan.FromSeconds(7));
            durations.Add(TimeSpan.FromSeconds(12));
        }

        private Sprite albumSell;
        List<Sprite> artistLogos;

        int currentIndex;
        TimeSpan accumulator;

        List<TimeSpan> durations;

        public override void LoadContent()
        {
            base.LoadContent();

            // With the TopCenter origin, X 960 is the horizontal middle of the image, not its left
            // edge.
            albumSell = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Menu/Album/Buy_game"));
            albumSell.OriginPreset = OriginPreset.TopCenter;
            albumSell.Position = new Vector2(960, 300);

            artistLogos = new List<Sprite>();

            // Load order defines each logo's index and therefore which durations entry it uses.
            LoadArtistLogo("GFX/Menu/Album/The_League");
            LoadArtistLogo("GFX/Menu/Album/Juanitos");
            LoadArtistLogo("GFX/Menu/Album/Sam_Fielding");
            LoadArtistLogo("GFX/Menu/Album/Alex_Marlow");
            LoadArtistLogo("GFX/Menu/Album/Steep");
            LoadArtistLogo("GFX/Menu/Album/Jamie_Rowan");
            LoadArtistLogo("GFX/Menu/Album/Casey_Brook");

            Audio.PlayMusic(BurgerJackMusic.AlbumLoop);
        }

        private void LoadArtistLogo(string path)
        {
            Sprite tempSprite = new Sprite(ScreenManager.Content.Load<Texture2D>(path));
            tempSprite.OriginPreset = OriginPreset.Center;

            artistLogos.Add(tempSprite);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The timer only runs while this screen has focus, so a covering popup pauses the
            // current logo.
            if (!otherScreenHasFocus)
            {
                accumulator += gameTime.ElapsedGameTime;

                // Strict comparison plus resetting to zero drops any overshoot; for example, index
                // 1 (6 s) switches on the first frame past 6 s, and after index 6 the modulo wraps
                // back to 0.
                if (accumulator > durations[currentIndex])
                {
                    accumulator = TimeSpan.Zero;

                    currentIndex = (currentIndex + 1) % durations.Count;
                }
            }
        }

        protected override void DrawBody(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend,
                SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, GameScale);
            {
                albumSell.Draw(spriteBatch);

                // Position and colour are set on every draw, so any logo's position is fixed at
                // draw time whatever LoadContent left it with.
                Sprite artist = artistLogos[currentIndex];
                artist.Position = new Vector2(860, 730);
                artist.Color = Color.White;
                artist.Draw(spriteBatch);
            }
            spriteBatch.End();
        }
    }
}
