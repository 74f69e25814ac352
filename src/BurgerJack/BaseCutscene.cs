using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using ScreenSystem;

namespace BurgerJack
{
    /// <summary>
    /// An abstract base cutscene for cutscene views.
    /// </summary>
    public abstract class BaseCutscene : BaseScriptScreen
    {
        public enum Speakers
        {
            Sam,
            Jack,
            Boy,
            Girl
        }

        private const string SAM = "Sam:";
        private const string JACK = "Jack:";
        private const string BOY = "Boy:";
        private const string GIRL = "Girl:";

        protected const float DIALOG_DURATION_SHORT = 1f;
        protected const float DIALOG_DURATION_MED = 3f;
        protected const float DIALOG_DURATION_LONG = 5f;

        public const float FADE_DURATION = 1f;


        protected BaseCutsceneShot CurrentShot
        {
            get
            {
                // Returns null once shotIndex has run past the last shot. Update relies on this
                // null to move on to the next scene.
                if (shots != null && shotIndex < shots.Count)
                    return shots[shotIndex];
                return null;
            }
        }

        // Shot sequence
        protected List<BaseCutsceneShot> shots;
        /// <summary>
        /// Index into shots. It may equal shots.Count after the last shot finishes, so every reader
        /// must check it against the count.
        /// </summary>
        protected int shotIndex;

        /// <summary>
        /// Get's the speaker's name.
        /// </summary>
        /// <param name="speaker"></param>
        /// <returns></returns>
        public static string GetSpeakerName(Speakers speaker)
        {
            // Each name includes its trailing colon because the dialog shot shows it as a label to
            // the left of the line.
            switch (speaker)
            {
                case Speakers.Sam: return SAM;
                case Speakers.Jack: return JACK;
                case Speakers.Boy: return BOY;
                case Speakers.Girl: return GIRL;
            }
            // Only values outside the enum reach this point.
            return "";
        }

        public static Color GetSpeakerColor(Speakers speaker)
        {
            switch (speaker)
            {
                case Speakers.Sam: return Color.DarkOrange;
                case Speakers.Jack: return Color.PaleTurquoise;
                case Speakers.Boy: return Color.PaleGreen;
                case Speakers.Girl: return Color.Yellow;
            }
            // Only values outside the enum reach this point, and they get white text.
            return Color.White;
        }

        /// <summary>
        /// Construct a new cutscene view.
        /// </summary>
        protected BaseCutscene(int currentScene, int previousAttempts, int initialScore, int initialAllowedWaste, int initialAllowedComplaints)
            : base(currentScene, previousAttempts, initialScore, initialAllowedWaste, initialAllowedComplaints)
        {
            // Leaving cutscenes should be nearly instant.
            TransitionOffTime = TimeSpan.FromSeconds(.01f);

            // Shots are added after this constructor runs, so the list must exist before any
            // AddShot call.
            shots = new List<BaseCutsceneShot>();
            shotIndex = 0;
        }

        /// <summary>
        /// Loads all content needed by this cutscene view.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            // Only shots already added at this point get their content loaded. Any shot added
            // later would draw with unloaded sprites.
            foreach (BaseCutsceneShot shot in shots)
            {
                shot.LoadContent(ScreenManager.Content);
            }
        }

        /// <summary>
        /// Handles player input for the cutscene.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="gameTime"></param>
        public override void HandleInput(InputState input, GameTime gameTime)
        {
            base.HandleInput(input, gameTime);

            #region A Button/ Enter

            // Prompt cutscene to continue if needed.
            if (input.IsNewKeyPress(Keys.Enter, this.ControllingPlayer)
            || input.IsNewButtonPress(Buttons.A, this.ControllingPlayer)
            )
            {
                // A dialog shot is skipped at once on a press, whatever its timer shows. Other
                // shots are only asked to stop waiting, and they ignore the prompt before their
                // fade-out.
                if (CurrentShot is BaseDialogShot)
                    shotIndex++;
                else
                    CurrentShot.Prompt();
            }

            #endregion

            #region Back Button/ Backspace

            // Skip to the next scene
            if (input.IsNewKeyPress(Keys.Back, this.ControllingPlayer)
            || input.IsNewButtonPress(Buttons.Back, this.ControllingPlayer)
            )
            {
                // Back skips the rest of the cutscene, not just the current shot.
                LoadNextScene();
            }
            #endregion
        }

        /// <summary>
        /// Updates the cutscene view.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        /// <param name="otherScreenHasFocus">Whether another screen in the screen stack has focus.</param>
        /// <param name="coveredByOtherScreen">Whether another screen in the screen stack is covering this one.</param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update the shot.
            if (!otherScreenHasFocus)
            {
                if (CurrentShot == null)
                {
                    // An empty shot list ends up here on the first focused update, so a cutscene
                    // with no shots moves straight to the next scene.
                    LoadNextScene();
                }
                else
                {
                    // Advance the sequence if the current shot has completed.
                    if (CurrentShot.Finished)
                    {
                        shotIndex++;

                        if (shotIndex >= shots.Count)
                        {
                            LoadNextScene();
                            // The return keeps the code from calling Update on the null shot past
                            // the end.
                            return;
                        }
                    }
                    // When a shot has just finished, the next shot gets its first Update in the
                    // same frame, which starts its music cue.
                    CurrentShot.Update(gameTime);
                }
            }
        }

        /// <summary>
        /// Draws the cutscene view.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Draw(GameTime gameTime)
        {
            // After the last shot nothing is drawn, but base.Draw still runs.
            if (shotIndex < shots.Count)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

                // Apply any camera offsets and draw the scene.
                spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.LinearClamp,
                    DepthStencilState.None, RasterizerState.CullCounterClockwise, null, Matrix.CreateScale(CurrentShot.CameraZoom) * Matrix.CreateTranslation(CurrentShot.CameraOffset.X, CurrentShot.CameraOffset.Y, 0) * GameScale);
                CurrentShot.DrawScene(spriteBatch);
                spriteBatch.End();

                // Draw any foreground and overlay elements.
                spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.LinearClamp,
                    DepthStencilState.None, RasterizerState.CullCounterClockwise, null, GameScale);
                CurrentShot.DrawOverlay(spriteBatch);

                spriteBatch.End();
            }

            base.Draw(gameTime);
        }

        /// <summary>
        /// Adds a cutscene shot to the sequence.
        /// </summary>
        /// <param name="shot">The cutscene shot.</param>
        protected void AddShot(BaseCutsceneShot shot)
        {
            shots.Add(shot);
        }

        /// <summary>
        /// Load the next scene from the script.
        /// </summary>
        protected virtual void LoadNextScene()
        {
            // Cutscene sounds are stopped before the next screen loads so they do not carry over
            // into it.
            Audio.StopCutsceneSounds();
            // The next scene is always CurrentScene + 1, and the initial values are passed through
            // unchanged.
            LoadingScreen.Load(ScreenManager, false, this.ControllingPlayer,
                CreateScreenFromScript(CurrentScene + 1, PreviousAttempts, InitialScore, InitialAllowedWaste, InitialAllowedComplaints));
        }
    }
}
