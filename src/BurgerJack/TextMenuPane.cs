/*
 * Shows a titled pane whose body is a fixed block of text, with title and up to three prompts
 * handled by the base pane. The constructor only stores the text; LoadContent wraps it in a text
 * sprite, and DrawBody draws that sprite in its own scaled sprite batch pass.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;


namespace BurgerJack
{
    public class TextMenuPane : BaseMenuPane
    {
        string messageText;
        TextSprite message;

        public TextMenuPane(string titleText, string messageText,
                            Prompt leftPrompt, Prompt middlePrompt, Prompt rightPrompt)
            : base(titleText, leftPrompt, middlePrompt, rightPrompt)
        {
            this.messageText = messageText;
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // The sprite is built here rather than in the constructor, so DrawBody must not run
            // before LoadContent or message is still null.
            message = new TextSprite(ScreenManager.Content.Load<SpriteFont>("GFX/Game_Font/Scene_Font"));
            message.Text = messageText;            
            message.Position = new Vector2(300, 300);

        }

        protected override void DrawBody(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // This method opens and closes its own batch, so the caller must not already be inside
            // a Begin/End pair, or XNA throws.
            spriteBatch.Begin(SpriteSortMode.Deferred,
                              BlendState.AlphaBlend,
                              SamplerState.LinearClamp,
                              DepthStencilState.None,
                              RasterizerState.CullCounterClockwise,
                              null, GameScale);
            message.Draw(spriteBatch);            
            spriteBatch.End();
        }
    }
}
