/*
 * Builds a dialog shot that shows the arena backdrop with a boy figure on the left and a girl
 * figure on the right. Each figure has a separate mouth overlay sprite. Update steps a
 * BlinkAnimation every frame. While the shot is not transitioning and the blinker is on, it hides
 * the mouth overlay of the current speaker, chosen by boySpeaking, and shows the other one.
 * Otherwise both overlays stay visible, so only the speaker's mouth flickers. The base dialog is
 * drawn last, on top of the scene.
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
    public class ArenaFiguresDialogShot : BaseDialogShot
    {
        #region Data

        /// <summary>
        /// True makes the boy's mouth overlay flicker; false makes the girl's flicker.
        /// </summary>
        private bool boySpeaking;
        private BlinkAnimation blinker;

        private Sprite arena;
        private Sprite boy;
        private Sprite girl;
        private Sprite boyMouth;
        private Sprite girlMouth;

        #endregion

        public ArenaFiguresDialogShot(bool boySpeaking, BaseCutscene.Speakers speaker, string line, float transitionOnTime, float transitionOffTime, float duration, bool waitForPrompt, BurgerJackMusic? musicToPlay, bool stopCurrentMusic, BaseCutscene parent)
            : base(speaker, DialogLocation.Top, line, transitionOnTime, transitionOffTime, duration, waitForPrompt, musicToPlay, stopCurrentMusic, parent)
        {
            this.boySpeaking = boySpeaking;

            this.blinker = new BlinkAnimation(0.2f, 0.35f);
        }

        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);

            this.arena = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/Arena_background"));
            this.arena.Position = new Vector2(0, 0);

            this.boy = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/Boy"));
            this.boy.Position = new Vector2(0, 300);

            this.girl = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/Girl"));
            this.girl.Position = new Vector2(700, 300);

            this.boyMouth = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/Boy_mouth"));
            // Mouth offsets are relative to each figure's position. The boy's mouth ends up at
            // (294, 786) and the girl's at (930, 870).
            this.boyMouth.Position = boy.Position + new Vector2(294, 486);

            this.girlMouth = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/Girl_mouth"));
            this.girlMouth.Position = girl.Position + new Vector2(230, 570);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            blinker.Update(gameTime);

            if (!TransitioningOn && !TransitioningOff)
            {
                // Blinker on hides the speaker's overlay by setting it to Transparent, which shows
                // the figure underneath. The listener's overlay is set back to White on every
                // frame.
                if (blinker.On)
                {
                    if (boySpeaking)
                    {
                        boyMouth.Color = Color.Transparent;
                        girlMouth.Color = Color.White;
                    }
                    else
                    {
                        boyMouth.Color = Color.White;
                        girlMouth.Color = Color.Transparent;
                    }
                }
                else
                {
                    boyMouth.Color = Color.White;
                    girlMouth.Color = Color.White;
                }
            }
            else
            {
                // During transitions both mouths stay visible, so no flicker shows while the shot
                // fades.
                boyMouth.Color = Color.White;
                girlMouth.Color = Color.White;
            }
        }

        public override void DrawScene(SpriteBatch spriteBatch)
        {
            arena.Draw(spriteBatch);

            boy.Draw(spriteBatch);
            girl.Draw(spriteBatch);

            // The mouths are drawn after the figures so the overlays cover them.
            boyMouth.Draw(spriteBatch);
            girlMouth.Draw(spriteBatch);

            base.DrawScene(spriteBatch);
        }
    }
}
