/*
 * Draws one line of the window dialog: the hero and Sam at the counter, with the base class
 * showing the text box at the bottom of the screen. The constructor records each character's pose
 * and whether the speaker's mouth moves. Update advances a BlinkAnimation and places Sam on a walk
 * path or at his standing spot. DrawScene picks, for each character, a pose frame or the talking
 * frame, then draws the counter over them. The talking frame appears only for the speaker, only
 * while the blinker is on and only outside transitions.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ScreenSystem;

namespace BurgerJack
{
    /// <summary>
    /// A dialog shot for the Window Cutscene.
    /// </summary>
    public class WindowDialogShot : BaseDialogShot
    {
        #region HeroState enum

        /// <summary>
        /// Determines the pose of the hero sprite.
        /// </summary>
        public enum HeroState
        {
            Stand,
            LookUp,
        }

        #endregion
        #region OwnerState enum

        /// <summary>
        /// Determines the pose of the owner sprite.
        /// </summary>
        public enum OwnerState
        {
            OffScreen,
            WalkIn,
            WalkOut,
            Stand,
            LookUp,
        }

        #endregion
        #region Fields

        HeroState heroState;
        OwnerState ownerState;
        bool moveMouth;
        /// <summary>
        /// True only when Sam speaks; it decides whose mouth moves, so on Jack's lines the hero's
        /// mouth is the one that moves.
        /// </summary>
        bool ownerTalks;

        /// <summary>
        /// Its On flag switches between the talking and closed-mouth frames; Update advances it
        /// every frame.
        /// </summary>
        BlinkAnimation blinker;

        Sprite hero;
        Sprite heroLook;
        Sprite heroTalk;
        Sprite owner;
        Sprite ownerLook;
        Sprite ownerTalk;
        Sprite counter;


        #endregion
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ownerState">The pose of the owner for this shot.</param>
        /// <param name="heroState">The pose of the hero for this shot.</param>
        /// <param name="moveMouth">True if the speaker should open their mouth.</param>
        /// <param name="speaker">The person who delivering the line.</param>
        /// <param name="line">The dialog text.</param>
        /// <param name="transitionOnTime">The transition time for the shot.</param>
        /// <param name="transitionOffTime">The transition time for the shot.</param>
        /// <param name="duration">THe amount of time the shot should play.</param>
        /// <param name="waitForPrompt">True if the shot should wait for a prompt when finished.</param>
        /// <param name="parent">The parent cutscene this shot belongs to.</param>
        public WindowDialogShot(OwnerState ownerState, HeroState heroState, bool moveMouth, 
            BaseCutscene.Speakers speaker, string line,
            float transitionOnTime, float transitionOffTime, float duration, bool waitForPrompt, 
            BaseCutscene parent)
            : base(speaker, DialogLocation.Bottom, line,
            transitionOnTime, transitionOffTime, duration,
            waitForPrompt, null, false, parent)
        {
            this.ownerState = ownerState;
            this.heroState = heroState;
            this.moveMouth = moveMouth;
            this.ownerTalks = (speaker == BaseCutscene.Speakers.Sam);

            blinker = new BlinkAnimation(.200f, .350f);
        }
        #endregion
        #region Content Management


        /// <summary>
        /// Load graphics content for this screen.
        /// </summary>
        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);

            counter = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Window/counter"));
            counter.Position = new Vector2(0, 738);

            //Hero Sprite
            hero = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Window/hero"));
            // All three hero frames share one lower-right anchor at (550, 742), so switching
            // frames never shifts him.
            hero.OriginPreset = OriginPreset.LowerRight;
            hero.Position = new Vector2(550, 742);
            heroLook = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Window/hero_look"));
            heroLook.OriginPreset = OriginPreset.LowerRight;
            heroLook.Position = new Vector2(550, 742);
            heroTalk = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Window/hero_talk"));
            heroTalk.OriginPreset = OriginPreset.LowerRight;
            heroTalk.Position = new Vector2(550, 742);

            //Owner Sprite
            owner = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Window/owner"));
            // The owner frames get their positions in Update, not here.
            owner.OriginPreset = OriginPreset.LowerRight;
            ownerLook = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Window/owner_look"));
            ownerLook.OriginPreset = OriginPreset.LowerRight;
            ownerTalk = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Window/owner_talk"));
            ownerTalk.OriginPreset = OriginPreset.LowerRight;
        }
        #endregion

        #region Update & Draw


        /// <summary>
        /// Updates the window shot.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            blinker.Update(gameTime);

            switch (ownerState)
            {
                case OwnerState.WalkIn:
                    // Sam moves from x 2400 to 1600 over Duration; the bob has a 1 s period and is
                    // -1 at whole seconds, where y is 742. With the cutscene's 3 s walk-in he ends
                    // at (1600, 742), his standing spot in the following shots.
                    float x = MathHelper.Lerp(2400, 1600, (float)Accumulator.TotalSeconds / Duration);
                    float bobbing = (float)Math.Sin(2 * Math.PI * Accumulator.TotalSeconds - Math.PI / 2);
                    float y = 8f * bobbing + 750;
                    // All three owner frames move together, so whichever one is drawn appears in
                    // the same place.
                    owner.Position = ownerLook.Position = ownerTalk.Position = new Vector2(x, y);
                    break;
                case OwnerState.WalkOut:
                    // The reverse of the walk-in: from the standing spot at 1600 out to 2400 by
                    // the end of Duration.
                    x = MathHelper.Lerp(1600, 2400, (float)Accumulator.TotalSeconds / Duration);
                    bobbing = (float)Math.Sin(2 * Math.PI * Accumulator.TotalSeconds - Math.PI / 2);
                    y = 8f * bobbing + 750;
                    owner.Position = ownerLook.Position = ownerTalk.Position = new Vector2(x, y);
                    break;
                default:
                    // Stand, LookUp and OffScreen put Sam at the standing spot; in the OffScreen
                    // case DrawScene does not draw him.
                    owner.Position = ownerLook.Position = ownerTalk.Position = new Vector2(1600, 742);
                    break;
            }
        }

        /// <summary>
        /// Draws the scene of the shot.
        /// </summary>
        public override void DrawScene(SpriteBatch spriteBatch)
        {
            switch (heroState)
            {
                case HeroState.Stand:
                    // The hero shows the talking frame only if this shot moves mouths, Sam is not
                    // the speaker, the blinker is on and no transition is running; otherwise he
                    // shows his standing pose.
                    if (moveMouth && (ownerTalks == false) && blinker.On && TransitioningOn == false && TransitioningOff == false)
                        heroTalk.Draw(spriteBatch);
                    else
                        hero.Draw(spriteBatch);
                    break;
                case HeroState.LookUp:
                    // Looking up uses the same talking frame; only the resting pose differs.
                    if (moveMouth && (ownerTalks == false) && blinker.On && TransitioningOn == false && TransitioningOff == false)
                        heroTalk.Draw(spriteBatch);
                    else
                        heroLook.Draw(spriteBatch);
                    break;
            }

            // Clears the mirroring first, so only the WalkOut case below draws Sam flipped.
            owner.SpriteEffects = ownerLook.SpriteEffects = ownerTalk.SpriteEffects = SpriteEffects.None;
            switch (ownerState)
            {
                case OwnerState.Stand:
                    if (moveMouth && (ownerTalks) && blinker.On && TransitioningOn == false && TransitioningOff == false)
                        ownerTalk.Draw(spriteBatch);
                    else
                        owner.Draw(spriteBatch);
                    break;
                case OwnerState.LookUp:
                    if (moveMouth && (ownerTalks) && blinker.On && TransitioningOn == false && TransitioningOff == false)
                        ownerTalk.Draw(spriteBatch);
                    else
                        ownerLook.Draw(spriteBatch);
                    break;
                // Walking in uses the standing frames, unflipped.
                case OwnerState.WalkIn:
                    if (moveMouth && (ownerTalks) && blinker.On && TransitioningOn == false && TransitioningOff == false)
                        ownerTalk.Draw(spriteBatch);
                    else
                        owner.Draw(spriteBatch);
                    break;
                case OwnerState.WalkOut:
                    // Flipped to face his walk toward larger x; ownerLook is not used in this
                    // case, so it is left unflipped.
                    owner.SpriteEffects = ownerTalk.SpriteEffects = SpriteEffects.FlipHorizontally;
                    if (moveMouth && (ownerTalks) && blinker.On && TransitioningOn == false && TransitioningOff == false)
                        ownerTalk.Draw(spriteBatch);
                    else
                        owner.Draw(spriteBatch);
                    break;
            }

            // The counter is drawn after both characters, so it layers over them.
            counter.Draw(spriteBatch);


            base.DrawScene(spriteBatch);
        }
        #endregion
    }
}
