/*
 * Shows the credits image as the body of a menu pane titled "Credits". The three prompts pass
 * unchanged to the base pane, which handles them.
 */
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
    public class CreditsScreen : BaseMenuPane
    {
        private Sprite credits;

        public CreditsScreen(Prompt leftPrompt, Prompt middlePrompt, Prompt rightPrompt)
            : base("Credits", leftPrompt, middlePrompt, rightPrompt)
        {
        }

        public override void LoadContent()
        {
            base.LoadContent();

            this.credits = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Menu/credits"));
            this.credits.OriginPreset = OriginPreset.TopCenter;
            this.credits.Position = new Vector2(960, 300);
            // A scale of 0.625 draws the image at five-eighths of its texture size. For example, a
            // 1600-pixel-wide texture spans 1000 layout units, still centered on x 960.
            this.credits.Scale = new Vector2(0.625f);
        }

        protected override void DrawBody(GameTime gameTime)
        {
            SpriteBatch batch = ScreenManager.SpriteBatch;

            // GameScale is the batch's transform matrix, so the fixed layout coordinates are
            // scaled by it.
            batch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, GameScale);
                this.credits.Draw(batch);
            batch.End();
        }
    }
}
