/*
 * Defines a menu pane titled "Unlock Full Game" that shows one feature image. The image's
 * top-center is anchored at (960, 300). The three prompts pass straight through to BaseMenuPane.
 * The sprite is created in LoadContent, which DrawBody relies on.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ScreenSystem;
#endregion

namespace BurgerJack
{
    public class SellScreen : BaseMenuPane
    {
        Sprite features;

        public SellScreen(Prompt leftPrompt, Prompt middlePrompt, Prompt rightPrompt)
            : base("Unlock Full Game", leftPrompt, middlePrompt, rightPrompt)
        {
        }

        public override void LoadContent()
        {
            base.LoadContent();

            this.features = new Sprite(ScreenManager.Content.Load<Texture2D>(@"GFX/Menu/Sell"));
            this.features.OriginPreset = OriginPreset.TopCenter;
            this.features.Position = new Vector2(960, 300);
        }

        protected override void DrawBody(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // DrawBody opens and closes its own batch with the GameScale transform, so the image
            // scales with the rest of the screen.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp,
                DepthStencilState.None, RasterizerState.CullCounterClockwise, null, GameScale);

            this.features.Draw(spriteBatch);

            spriteBatch.End();
        }

    }
}
