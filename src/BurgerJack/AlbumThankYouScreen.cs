/*
 * Shows one thank-you image as the body of a menu pane titled "Thank You!". The three prompts pass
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
    public class AlbumThankYouScreen : BaseMenuPane
    {
        private Sprite thankyou;

        public AlbumThankYouScreen(Prompt leftPrompt, Prompt middlePrompt, Prompt rightPrompt)
            : base("Thank You!", leftPrompt, middlePrompt, rightPrompt)
        {
        }

        public override void LoadContent()
        {
            base.LoadContent();

            this.thankyou = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Menu/Album/thankyou"));
            this.thankyou.OriginPreset = OriginPreset.TopCenter;
            // With a top-center origin, x 960 puts the image's horizontal middle at the center of
            // a 1920-unit-wide layout, with its top edge at y 300.
            this.thankyou.Position = new Vector2(960, 300);
        }

        protected override void DrawBody(GameTime gameTime)
        {
            SpriteBatch batch = ScreenManager.SpriteBatch;

            // GameScale is the batch's transform matrix, so the layout positions above are scaled
            // by it when drawn.
            batch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, GameScale);
                this.thankyou.Draw(batch);
            batch.End();
        }
    }
}
