/*
 * Shows a still aerial image of the arena while the camera slides sideways across it. On the first
 * Update the flyover sound starts once. For the first PAN seconds of Accumulator the camera X is
 * interpolated from -20 to -680, and after that it stays at -680. DrawScene draws the image first,
 * so whatever the base class draws lands on top of it. The sprite is created in LoadContent, so
 * LoadContent has to run before DrawScene.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace BurgerJack
{
    public class ArenaAerialPanShot : BaseCutsceneShot
    {
        #region Const

        private const float PAN = 8.0f;
        private const float HOLD = 4.0f;
        private const float FADE = 2.0f;
        /// <summary>
        /// HOLD and FADE are only used here, in the sum 8 + 4 + 2 = 14 that goes to the base
        /// constructor.
        /// </summary>
        private const float TOTAL = PAN + HOLD + FADE;

        #endregion

        #region Data

        private bool playedSoundEffect;

        private Sprite arenaAerial;

        #endregion

        public ArenaAerialPanShot(BaseCutscene parent)
            : base(1.0f, 2, TOTAL, false, null, true, parent)
        {
            this.playedSoundEffect = false;
        }

        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);

            this.arenaAerial = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/Arena_aerial"));
            this.arenaAerial.Position = new Vector2(0, 0);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // The flag makes the sound start on the first Update only, not on every frame.
            if (!playedSoundEffect)
            {
                Parent.Audio.PlaySoundEffect(BurgerJackSoundEffect.ArenaFlyover);
                playedSoundEffect = true;
            }

            // Pan
            if (Accumulator.TotalSeconds < PAN)
            {
                // Worked example: at 2 seconds the fraction is 0.25, which gives -20 + 0.25 ×
                // (-660) = -185. At 4 seconds it gives -350. The int cast truncates toward zero.
                int newCameraX = (int)MathHelper.Lerp(-20, -680, (float)(Accumulator.TotalSeconds / PAN));

                CameraOffset = new Vector2(newCameraX, 0);
            }
            else
            {
                CameraOffset = new Vector2(-680, 0);
            }
        }

        public override void DrawScene(SpriteBatch spriteBatch)
        {
            arenaAerial.Draw(spriteBatch);

            base.DrawScene(spriteBatch);
        }
    }

}
