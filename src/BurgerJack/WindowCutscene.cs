/*
 * Builds the window cutscene: a zoom shot on the hero at the counter, then eight dialog shots
 * between Sam and Jack, over a street backdrop the cutscene animates itself. The cutscene keeps
 * its own clock, advanced only while no other screen has focus, and works out the car and four
 * walker positions from it on looping cycles, so the street keeps moving across shot changes. Draw
 * renders the street, walkers, car and window background in one batch, using the current shot's
 * camera, before the base drawing. WindowZoomShot holds a close-up, then eases the camera out to
 * full view.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ScreenSystem;

namespace BurgerJack
{
    /// <summary>
    /// A cutscene where the owner finds the hero staring out the window.
    /// </summary>
    public class WindowCutscene : BaseCutscene
    {
        #region Lines

        /// <summary>
        /// A \n splits a line over two rows; the dialog box height follows the measured text
        /// height, so these lines get a taller box.
        /// </summary>
        private const string L1 = "Spending the last minute of your \nbreak staring out the window, boy?";
        private const string L2 = "Umm, yeah...";
        private const string L3 = "It's getting busy.";
        private const string L4 = "I was busy enough already.";
        private const string L5 = "Haha!  That was nothing.";
        private const string L6 = "We should open more counters.  \nLet's go!  Your break is over.";
		private const string L7 = "...And don't forget to mop the floor!";
        private const string L8 = "*Sigh*";

        #endregion
        #region Fields

        /// <summary>
        /// Cutscene-wide time, separate from each shot's Accumulator, so the street loops run on
        /// unbroken from shot to shot.
        /// </summary>
        TimeSpan accumulator;

        Sprite background;
        Sprite street;
        Sprite car;
        Sprite[] pedestrians;

        #endregion
        #region Properties
        #endregion
        #region Initialization

        /// <summary>
        /// Construct a window cutscene.
        /// </summary>
		/// <param name="scriptIndex">The index in the cutscene script.</param>
		/// <param name="previousAttempts">The number of previous attempts on the same level.</param>
		/// <param name="initialScore">The total score upon entering the level.</param>
		/// <param name="allowedWaste">The amount of wasted items allowed on the level.</param>
		/// <param name="allowedComplaints">The amount of complaints allowed on the level.</param>
        public WindowCutscene(int scriptIndex, int previousAttempts, int initialScore, int allowedWaste,
            int allowedComplaints) : base(scriptIndex, previousAttempts, initialScore, allowedWaste, allowedComplaints)
        {
            accumulator = TimeSpan.Zero;
			AddShot(new WindowZoomShot(this));
			// Sam walks in over this 3 s duration while Jack looks up; every dialog shot here
			// waits for the prompt and has no transition in.
			AddShot(new WindowDialogShot(WindowDialogShot.OwnerState.WalkIn, WindowDialogShot.HeroState.LookUp, true, Speakers.Sam, L1, 0, 0, 3, true, this));
			// moveMouth is false, so Jack's reply never switches to the talking frame.
			AddShot(new WindowDialogShot(WindowDialogShot.OwnerState.Stand, WindowDialogShot.HeroState.Stand, false, Speakers.Jack, L2, 0f, 0f, 1, true, this));
			AddShot(new WindowDialogShot(WindowDialogShot.OwnerState.Stand, WindowDialogShot.HeroState.Stand, true, Speakers.Sam, L3, 0, 0, 1, true, this));
			AddShot(new WindowDialogShot(WindowDialogShot.OwnerState.Stand, WindowDialogShot.HeroState.Stand, true, Speakers.Jack, L4, 0, 0, 1, true, this));
			AddShot(new WindowDialogShot(WindowDialogShot.OwnerState.Stand, WindowDialogShot.HeroState.Stand, true, Speakers.Sam, L5, 0, 0, 1, true, this));
			AddShot(new WindowDialogShot(WindowDialogShot.OwnerState.Stand, WindowDialogShot.HeroState.Stand, true, Speakers.Sam, L6, 0, 0, 3, true, this));
			// Sam walks out over 5 s, drawn mirrored, while still speaking.
			AddShot(new WindowDialogShot(WindowDialogShot.OwnerState.WalkOut, WindowDialogShot.HeroState.Stand, true, Speakers.Sam, L7, 0, 0, 5, true, this));
			// With Sam off screen only Jack is drawn; this is the only shot with a transition out,
			// lasting 1 s.
			AddShot(new WindowDialogShot(WindowDialogShot.OwnerState.OffScreen, WindowDialogShot.HeroState.LookUp, false, Speakers.Jack, L8, 0f, 1f, 1, true, this));
        }

        #endregion
        #region Content Managment

        /// <summary>
        /// Load graphics and audio content for the game screen.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();
			
			//Setup Background Scene
			background = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Cutscenes/Window/background"));
            street = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Cutscenes/Window/street"));
            car = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Cutscenes/Window/car"));
            car.OriginPreset = OriginPreset.LowerRight;
            // All four walkers share the left-facing texture; index 3 is mirrored below because it
            // walks the other way.
            pedestrians = new Sprite[4];
            for (int i = 0; i < pedestrians.Length; i++)
            {
                pedestrians[i] = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Cutscenes/Window/pedestrian_left"));
                pedestrians[i].OriginPreset = OriginPreset.LowerRight;
            }
            pedestrians[3].SpriteEffects = SpriteEffects.FlipHorizontally;
        }
        #endregion


        #region Update and Draw

        /// <summary>
        /// Updates the cutscene.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // While another screen has focus the clock stops, which freezes every street position.
            if (otherScreenHasFocus == false)
            {
                accumulator += gameTime.ElapsedGameTime;
                // The car loops every 8 s from x 0 to 12000 at y 516, moving 1500 px per second;
                // at 2 s it is at x 3000, and at 8 s it snaps back to 0.
                car.Position = Vector2.Lerp(new Vector2(0, 516), new Vector2(12000, 516),
                    (float)accumulator.TotalSeconds % 8f / 8f);

                float y;
                float bobbing;

                // left 1
                bobbing = (float)Math.Sin(4.0 * MathHelper.Pi * accumulator.TotalSeconds - MathHelper.PiOver2);
                // This sine has a 0.5 s period and is -1 at time zero, so the walker bobs 4 px
                // around y 360, starting at 356; it crosses from x 1600 to -800 every 11 s.
                y = 4f * bobbing + 360;
                pedestrians[0].Position = Vector2.Lerp(new Vector2(1600, y), new Vector2(-800, y),
                    (float)accumulator.TotalSeconds % 11f / 11f);

                // left 2
                bobbing = (float)Math.Sin(3.0 * MathHelper.Pi * accumulator.TotalSeconds - MathHelper.PiOver4);
                // A bob with a 2/3 s period, 4 px around y 370; x runs from 1800 to -400 over 19
                // s.
                y = 4f * bobbing + 370;
                pedestrians[1].Position = Vector2.Lerp(new Vector2(1800, y), new Vector2(-400, y),
                    (float)accumulator.TotalSeconds % 19f / 19f);

                // left 3
                y = 2f * bobbing + 370;
                // This reuses walker 1's bob at half height, on the same 19 s cycle over the same
                // 2200 px, so this walker always stays exactly 100 px to its left.
                pedestrians[2].Position = Vector2.Lerp(new Vector2(1700, y), new Vector2(-500, y),
                    (float)accumulator.TotalSeconds % 19f / 19f);

                // right 1
                bobbing = (float)Math.Sin(4.0 * MathHelper.Pi * accumulator.TotalSeconds - MathHelper.PiOver2);
                // Same bob as walker 0, around y 380; the flipped walker goes right, from -700 to
                // 1800 every 13 s.
                y = 4f * bobbing + 380;
                pedestrians[3].Position = Vector2.Lerp(new Vector2(-700, y), new Vector2(1800, y),
                    (float)accumulator.TotalSeconds % 13f / 13f);
            }
        }

        /// <summary>
        /// Draws the cutscene.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Once shotIndex reaches shots.Count there is no current shot to take the camera from,
            // so the street pass is skipped.
            if (shotIndex < shots.Count)
            {
                var spriteBatch = ScreenManager.SpriteBatch;

                // The scene is scaled by the shot's zoom, shifted by its offset, then multiplied
                // by GameScale; Immediate mode draws in call order, so later sprites cover earlier
                // ones.
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp, 
                    DepthStencilState.None, RasterizerState.CullCounterClockwise, null,
                    Matrix.CreateScale(CurrentShot.CameraZoom) * 
                    Matrix.CreateTranslation(CurrentShot.CameraOffset.X, CurrentShot.CameraOffset.Y, 0) *
                    GameScale);

                street.Draw(spriteBatch);
                for (int i = 0; i < pedestrians.Length; i++)
                {
                    pedestrians[i].Draw(spriteBatch);
                }
                car.Draw(spriteBatch);

                background.Draw(spriteBatch);

                spriteBatch.End();
            }

            base.Draw(gameTime);
        }
        #endregion
    }


    /// <summary>
    /// A shot to zoom into the counter.
    /// </summary>
    public class WindowZoomShot : BaseCutsceneShot
    {
        /// <summary>
        /// The close-up holds for ZOOM_DELAY seconds, then eases out over ZOOM_DURATION, ending
        /// exactly at the shot's 10 s duration.
        /// </summary>
        private const float ZOOM_DELAY = 6;
        private const float ZOOM_DURATION = 4;


        #region Fields

        Sprite hero;
        Sprite counter;

        #endregion
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public WindowZoomShot(BaseCutscene parent)
            : base(1, 0, 10, false, BurgerJackMusic.OwnerDialog, true, parent)
        {
        }


        /// <summary>
        /// Load graphics content for this screen.
        /// </summary>
        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);

            // Starts zoomed 2.5 times with offset 2.5 × (-460, -20) = (-1150, -50), the same value
            // the Update lerp begins from.
            CameraZoom = 2.5f;
            CameraOffset = CameraZoom * new Vector2(-460, -20);

            hero = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Window/hero_look"));
            hero.OriginPreset = OriginPreset.LowerRight;
            hero.Position = new Vector2(550, 742);

            counter = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Window/counter"));
            counter.Position = new Vector2(0, 738);
        }
        #endregion

        #region Updating and Drawing

        /// <summary>
        /// Updates the shot.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (Accumulator.TotalSeconds >= ZOOM_DELAY)
            {
                // At 8 s the fraction is 0.5: zoom is 1.75, and the offset is halfway from 1.75 ×
                // (-460, -20) = (-805, -35) to zero, so (-402.5, -17.5); at 10 s the zoom is 1 and
                // the offset zero. The start offset is rebuilt from the current zoom each frame.
                CameraZoom = MathHelper.Lerp(2.5f, 1f, ((float)Accumulator.TotalSeconds - ZOOM_DELAY) / ZOOM_DURATION);
                CameraOffset = Vector2.Lerp(CameraZoom * new Vector2(-460, -20), 
                    new Vector2(0, 0),
                    ((float)Accumulator.TotalSeconds - ZOOM_DELAY) / ZOOM_DURATION);
            }
        }

        /// <summary>
        /// Draws the scene of the shot.
        /// </summary>
        public override void DrawScene(SpriteBatch spriteBatch)
        {
            hero.Draw(spriteBatch);
            // The counter is drawn after the hero, so it layers over him.
            counter.Draw(spriteBatch);
            base.DrawScene(spriteBatch);
        }
        #endregion
    }
}
