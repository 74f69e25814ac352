/*
 * Builds the pause menu pane titled "Paused" from three prompts, and draws a controls image as its
 * body in a separate sprite batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BurgerJack
{
    public class PauseScreen : BaseMenuPane
    {
        #region Fields

        Sprite controls;

        #endregion

        #region Constructors

        public PauseScreen(Prompt leftPrompt, Prompt middlePrompt, Prompt rightPrompt) :
            base("Paused", leftPrompt, middlePrompt, rightPrompt) { }

        #endregion

        #region Methods

        public override void LoadContent()
        {
            base.LoadContent();

            // Uses ScreenManager.Content, so it runs after base.LoadContent. The image's top edge
            // is centered at (960, 300).
            this.controls = new Sprite(ScreenManager.Content.Load<Texture2D>(@"GFX/Menu/Controls"));
            this.controls.OriginPreset = OriginPreset.TopCenter;
            this.controls.Position = new Vector2(960, 300);
        }

        protected override void DrawBody(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // GameScale is passed as the transform matrix, so the controls position is given in
            // unscaled game coordinates.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, GameScale);
                this.controls.Draw(spriteBatch);
            spriteBatch.End();
        }

        #endregion
    }
}
