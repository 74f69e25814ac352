/*
 * Shows the arena background with two light beams that swing open and shut and then fade, playing
 * the concert-end sound once. Update derives both beams' rotation and alpha from the shot's
 * Accumulator, and DrawScene draws the background, the beams, then the base shot.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BurgerJack
{
    public class ArenaLightsShot : BaseCutsceneShot
    {
        private const float FADE_DELAY = 8;
        private const float FADE_DURATION = 1;

        /// <summary>
        /// Makes the sound play on the first Update only.
        /// </summary>
        private bool playedSoundEffect;

        private Sprite arena;
        private Sprite lightLeft;
        private Sprite lightRight;

        public ArenaLightsShot(BaseCutscene parent) : base(1, 0, FADE_DELAY + FADE_DURATION, false, null, true, parent)
        {
            this.playedSoundEffect = false;
        }

        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);

            arena = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/Arena_background"));
            arena.Position = new Vector2(0, 0);

            lightLeft = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/Lightbeam_left"));
            // Origin and Position are the same point, so rotation pivots the beam about (0, 872)
            // without moving it.
            lightLeft.Origin = new Vector2(0, 872);
            lightLeft.Position = new Vector2(0, 872);

            lightRight = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/Lightbeam_right"));
            // The origin x, 1864 − 748 = 1116, is pinned to screen x 1920 as this beam's pivot.
            lightRight.Origin = new Vector2(1864 - 748, 872);
            lightRight.Position = new Vector2(1920, 872);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (!this.playedSoundEffect)
            {
                this.Parent.Audio.PlaySoundEffect(BurgerJackSoundEffect.ConcertEnd);
                this.playedSoundEffect = true;
            }

            const float MAX_ROT = 22.5F * (float)(Math.PI / 180);
            float theta = 0;
            if (this.Accumulator.TotalSeconds < FADE_DELAY)
            {
                // cos(πt/2) − 1 runs from 0 to −2 and back every 4 s, so theta swings from 0 to
                // −45° at t = 2 and back to 0 at t = 4 and t = 8, meeting the zero used from
                // FADE_DELAY without a jump.
                theta = MAX_ROT * 
                    ((float)Math.Cos((Math.PI / 2) * this.Accumulator.TotalSeconds) - 1);
            }

            this.lightLeft.Rotation = -theta;
            this.lightRight.Rotation = theta;

            float alpha = 1;
            if (this.Accumulator.TotalSeconds >= FADE_DELAY)
            {
                // After 8 s alpha falls from 1 to 0 over one second, 0.5 at 8.5 s.
                alpha = MathHelper.Lerp(1, 0,
                    ((float)this.Accumulator.TotalSeconds - FADE_DELAY) / FADE_DURATION);
            }
            this.lightLeft.Color = this.lightRight.Color = Color.White * alpha;
        }

        public override void DrawScene(SpriteBatch spriteBatch)
        {
            this.arena.Draw(spriteBatch);
            this.lightLeft.Draw(spriteBatch);
            this.lightRight.Draw(spriteBatch);
            base.DrawScene(spriteBatch);
        }
    }
}
