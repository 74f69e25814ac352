/*
 * Defines a dialog shot with the text box at the top over a fixed ice cream background. It passes
 * no music and false for stopping current music to BaseDialogShot, so this shot does not request
 * any music change.
 */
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
    public class IceCreamMachineDialogShot : BaseDialogShot
    {
        private Sprite iceCreamBackground;

        public IceCreamMachineDialogShot(BaseCutscene.Speakers speaker, string line, float transitionOnTime, float transitionOffTime, float duration, bool waitForPrompt, BaseCutscene parent)
            : base(speaker, DialogLocation.Top, line, transitionOnTime, transitionOffTime, duration, waitForPrompt, null, false, parent)
        {

        }

        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);

            this.iceCreamBackground = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/Intro/Owner_And_Cutscenes/Background/Ice_cream_background"));
            this.iceCreamBackground.Position = new Vector2(0, 0);
        }

        public override void DrawScene(SpriteBatch spriteBatch)
        {
            // The background is drawn before the base content so the dialog overlays it.
            this.iceCreamBackground.Draw(spriteBatch);

            base.DrawScene(spriteBatch);
        }
    }
}
