/*
 * Shows a cutscene shot of the owner's face with a dialog line along the bottom. LoadContent loads
 * the face parts after the base shot's content. Each frame, Update uses a blink timer to flap the
 * mouth and bob the moustache while the owner is speaking. DrawScene then draws the parts chosen
 * by the mood, tinted as Update left them, and finishes with the base shot's drawing. Outside
 * transitions, the talking pose appears only when ownerSpeaking is true.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BurgerJack
{
    public class OwnerDialogShot : BaseDialogShot
    {
        public enum OwnerMood
        {
            Neutral,
            Happy,
            Angry
        }

        #region Constants

        /// <summary>
        /// Resting spot of the moustache. Update offsets it from here while the owner talks and
        /// puts it back here otherwise.
        /// </summary>
        private static readonly Vector2 MOUSTACHE_POSITION = new Vector2(1140, 580);        

        /// <summary>
        /// Ties the default fade-in and fade-out of this shot to the cutscene's own fade length.
        /// </summary>
        private const float DEFAULT_TRANSITION_TIME = BaseCutscene.FADE_DURATION;
        private const float DEFAULT_DURATION = 3f;

        #endregion

        #region Fields
        
        OwnerMood mood;
        bool ownerSpeaking;

        BlinkAnimation blinker;

        Sprite ownerBackground;
        Sprite ownerEyebrows;
        Sprite ownerEyebrowsAngry;
        Sprite ownerEyebrowsHappy;
        Sprite ownerMoustache;
        Sprite ownerMouth;
        Sprite ownerMouthOpen;
        Sprite ownerMouthHappy;
        Sprite eye;

        #endregion

        #region Constructors

        public OwnerDialogShot(OwnerMood mood, bool ownerSpeaking,
            BaseCutscene.Speakers speaker, string line, float transitionOnTime = DEFAULT_TRANSITION_TIME,
            float transitionOffTime = DEFAULT_TRANSITION_TIME, float duration = DEFAULT_DURATION,
            bool waitForPrompt = false, BurgerJackMusic? musicToPlay = null,
            bool stopCurrentMusic = true, BaseCutscene parent = null)
            : base(speaker, DialogLocation.Bottom, line, transitionOnTime, transitionOffTime,
            duration, waitForPrompt, musicToPlay, stopCurrentMusic, parent)
        {
            this.mood = mood;
            this.ownerSpeaking = ownerSpeaking;

            // This one timer drives the talking animation: while it is on, the mouth opens and the
            // moustache lifts.
            this.blinker = new BlinkAnimation(.2f, .35f);
        }
        #endregion

        #region Methods

        #region Loading Assets

        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);

            this.ownerBackground = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/Intro/Owner_And_Cutscenes/"
                + @"Background/Owner_background"));
            this.ownerBackground.Position = new Vector2(0, -100);

            this.ownerEyebrows = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/Intro/Owner_And_Cutscenes/"
                + @"Owner_eyebrows"));
            this.ownerEyebrows.Position = new Vector2(1250, 190);

            // Loads the same texture as ownerEyebrows; only its position differs, 90 pixels lower
            // than the neutral brows.
            this.ownerEyebrowsAngry = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/Intro/Owner_And_Cutscenes/"
                + @"Owner_eyebrows"));
            this.ownerEyebrowsAngry.Position = new Vector2(1250, 280);

            this.ownerEyebrowsHappy = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/Intro/Owner_And_Cutscenes/"
                + @"Owner_eyebrows_happy"));
            this.ownerEyebrowsHappy.Position = new Vector2(1250, 140);

            this.ownerMoustache = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/Intro/Owner_And_Cutscenes/"
                + @"Owner_moustache"));
            this.ownerMoustache.Position = MOUSTACHE_POSITION;

            // The closed mouth reuses a texture from the hero's cutscene art.
            this.ownerMouth = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/Intro/Hero/Hero_mouth_thinking"));
            this.ownerMouth.Position = new Vector2(1430, 740);

            this.ownerMouthOpen = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/Intro/Owner_And_Cutscenes/Owner_mouth"));
            this.ownerMouthOpen.Position = new Vector2(1400, 720);

            this.ownerMouthHappy = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/Intro/Owner_And_Cutscenes/Owner_mouth_happy"));
            this.ownerMouthHappy.Position = new Vector2(1390, 720);

            this.eye = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/Intro/Hero/Hero_eyes_01"));
            this.eye.OriginPreset = OriginPreset.Center;
        }
        #endregion

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            this.blinker.Update(gameTime);

            // While the shot fades in or out, the else branch holds the face in its resting pose.
            if (!TransitioningOn && !TransitioningOff)
            {
                // Example: when Accumulator is half of StateDuration, sin(π/2) is 1, so the
                // moustache sits 3 pixels above MOUSTACHE_POSITION. At the start and end of the on
                // phase the offset is 0.
                if (ownerSpeaking && this.blinker.On)
                {
                    this.ownerMoustache.Position = MOUSTACHE_POSITION + new Vector2(0,
                        -3*(float)Math.Sin(MathHelper.Pi * this.blinker.Accumulator.TotalSeconds / this.blinker.StateDuration));
                    // The mouths are swapped by tint, not by skipping draws. DrawScene draws a
                    // closed mouth and the open mouth every frame, and Transparent hides whichever
                    // is unused.
                    this.ownerMouth.Color = Color.Transparent;
                    this.ownerMouthOpen.Color = Color.White;
                    this.ownerMouthHappy.Color = Color.Transparent;
                }
                else
                {
                    this.ownerMoustache.Position = MOUSTACHE_POSITION;
                    this.ownerMouth.Color = Color.White;
                    this.ownerMouthOpen.Color = Color.Transparent;
                    this.ownerMouthHappy.Color = Color.White;
                }
            }
            else
            {
                this.ownerMoustache.Position = MOUSTACHE_POSITION;
                this.ownerMouth.Color = Color.White;
                this.ownerMouthOpen.Color = Color.Transparent;
                this.ownerMouthHappy.Color = Color.White;
            }
        }

        public override void DrawScene(SpriteBatch spriteBatch)
        {
            this.ownerBackground.Draw(spriteBatch);

            // Each mood draws its closed mouth together with ownerMouthOpen. Which of the two
            // shows depends on the colors Update set.
            switch (mood)
            {
                case OwnerMood.Neutral:
                    this.ownerEyebrows.Draw(spriteBatch);
                    this.ownerMouth.Draw(spriteBatch);
                    this.ownerMouthOpen.Draw(spriteBatch);
                    break;

                case OwnerMood.Happy:
                    this.ownerEyebrowsHappy.Draw(spriteBatch);
                    this.ownerMouthHappy.Draw(spriteBatch);
                    this.ownerMouthOpen.Draw(spriteBatch);
                    break;

                case OwnerMood.Angry:
                    this.ownerEyebrowsAngry.Draw(spriteBatch);
                    this.ownerMouth.Draw(spriteBatch);
                    this.ownerMouthOpen.Draw(spriteBatch);
                    break;
            }
            this.ownerMoustache.Draw(spriteBatch);

            // One eye sprite is drawn twice, each time offset from the background at (0, -100), so
            // the eye centers land at (1230, 452) and (1528, 484).
            this.eye.Position = this.ownerBackground.Position + new Vector2(1230, 552);
            this.eye.Draw(spriteBatch);
            this.eye.Position = this.ownerBackground.Position + new Vector2(1528, 584);
            this.eye.Draw(spriteBatch);
            // Called last, so the base shot's drawing comes after the owner's face.
            base.DrawScene(spriteBatch);
        }
        #endregion
    }
}
