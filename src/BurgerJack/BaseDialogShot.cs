using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ScreenSystem;

namespace BurgerJack
{
    /// <summary>
    /// A dialog shot between the boss and the player.
    /// </summary>
    public abstract class BaseDialogShot : BaseCutsceneShot
    {
        #region DialogLocation enum

        /// <summary>
        /// Represents the location on the screen where the dialog appears.
        /// </summary>
        public enum DialogLocation
        {
            Top,
            Bottom,
        }

        #endregion
        #region Fields

        /// <summary>
        /// Speaker picks both the text colour and the name label.
        /// </summary>
        BaseCutscene.Speakers speaker;
        DialogLocation location;
        string line;

        Sprite dialogBackground;
        TextSprite speakerSprite;
        TextSprite lineSprite;
        Sprite nextPrompt;

        #endregion
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="speaker">The person who delivering the line.</param>
        /// <param name="location">The location of the dialog box.</param>
        /// <param name="line">The dialog text.</param>
        /// <param name="transitionOnTime">The transition time for the shot.</param>
        /// <param name="transitionOffTime">The transition time for the shot.</param>
        /// <param name="duration">THe amount of time the shot should play.</param>
        /// <param name="waitForPrompt">True if the shot should wait for a prompt when finished.</param>
        /// <param name="musicToPlay">The music to play at the start of the shot.</param>
        /// <param name="stopCurrentMusic">True if the music should be switched.</param>
        /// <param name="parent">The parent cutscene this shot belongs to.</param>
        protected BaseDialogShot(BaseCutscene.Speakers speaker, 
            DialogLocation location, string line,
            float transitionOnTime, float transitionOffTime, float duration, 
            bool waitForPrompt, 
            BurgerJackMusic? musicToPlay, bool stopCurrentMusic,
            BaseCutscene parent)
            : base(transitionOnTime, transitionOffTime, duration, waitForPrompt, 
            musicToPlay, stopCurrentMusic, parent)
        {
            this.speaker = speaker;
            this.location = location;
            this.line = line;
        }


        /// <summary>
        /// Load graphics content for this screen.
        /// </summary>
        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);

            // The line sprite is set up first because the speaker label and the background both
            // size or place themselves from its height.
            lineSprite = new TextSprite(content.Load<SpriteFont>("GFX/Game_Font/Scene_Font"));
            lineSprite.Color = BaseCutscene.GetSpeakerColor(speaker);
            lineSprite.OriginPreset = (location == DialogLocation.Top)
                ? OriginPreset.UpperLeft : OriginPreset.LowerLeft;
            // A Top box hangs its top edge from y=100. A Bottom box rests its bottom edge on
            // y=980.
            lineSprite.Position = new Vector2(300, (location == DialogLocation.Top) ? 100 : 980);
            lineSprite.Text = line;

            speakerSprite = new TextSprite(content.Load<SpriteFont>("GFX/Game_Font/Scene_Font"));
            speakerSprite.Color = BaseCutscene.GetSpeakerColor(speaker);
            speakerSprite.OriginPreset = OriginPreset.UpperRight;
            // The name is right-aligned at x=280, 20 px left of the line text. For Bottom it is
            // lifted by the line height so it lines up with the first row. A 120 px tall line puts
            // it at y=860.
            speakerSprite.Position = new Vector2(280, 
                (location == DialogLocation.Top) ? 100 : (980 - lineSprite.Size.Y));
            speakerSprite.Text = BaseCutscene.GetSpeakerName(speaker);

            dialogBackground = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Dialog_background"));
            dialogBackground.Color = Color.Black * 0.7f;
            dialogBackground.OriginPreset = (location == DialogLocation.Top)
                ? OriginPreset.UpperLeft : OriginPreset.LowerLeft;
            dialogBackground.Position = new Vector2(0, (location == DialogLocation.Top) ? 100 : 980);
            // The vertical scale equals the line's pixel height, so the background grows with
            // multi-line text.
            dialogBackground.Scale = new Vector2(1, lineSprite.Size.Y);

            nextPrompt = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/next_prompt"));
        }

   
        #endregion


        #region Updating and Drawing


        /// <summary>
        /// Draws the overlay of the shot.
        /// </summary>
        public override void DrawOverlay(SpriteBatch spriteBatch)
        {
            dialogBackground.Draw(spriteBatch);
            speakerSprite.Draw(spriteBatch);
            lineSprite.Draw(spriteBatch);

            // The next-prompt icon appears only while the shot is held at its fade-out waiting for
            // input. It is placed on the screen edge opposite the dialog box.
            if (WaitForPrompt && TransitioningOff)
            {
                if (location == DialogLocation.Top)
                {
                    nextPrompt.OriginPreset = OriginPreset.LowerRight;
                    nextPrompt.Position = new Vector2(1720, 980);
                }
                else
                {
                    nextPrompt.OriginPreset = OriginPreset.UpperRight;
                    nextPrompt.Position = new Vector2(1720, 100);
                }
                nextPrompt.Draw(spriteBatch);
            }

            // The base fade is drawn last so the black overlay also covers the dialog.
            base.DrawOverlay(spriteBatch);
        }


        #endregion
    }
}
