using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace BurgerJack
{
    /// <summary>
    /// Base for one timed shot. Accumulator runs from 0 to Duration. The first transitionOnTime
    /// seconds fade in from black and the last transitionOffTime seconds fade out.
    /// </summary>
    public abstract class BaseCutsceneShot
    {
        /// <summary>
        /// Gets the parent cutscene.
        /// </summary>
        protected BaseCutscene Parent { get; private set; }

        /// <summary>
        /// Gets the total duration of the shot.
        /// </summary>
        protected float Duration { get; private set; }

        /// <summary>
        /// Gets the elapsed time of the shot.
        /// </summary>
        protected TimeSpan Accumulator { get; private set; }

        /// <summary>
        /// Gets whether the screen is transitioning on.
        /// </summary>
        protected bool TransitioningOn
        {
            get
            {
                // With transitionOnTime 0 this is never true, so the division in Update never runs
                // with a zero divisor.
                return Accumulator.TotalSeconds < transitionOnTime;
            }
        }

        /// <summary>
        /// Gets whether the screen is transitioning off.
        /// </summary>
        protected bool TransitioningOff
        {
            get
            {
                // Stays true while Accumulator is clamped at Duration. A shot waiting for a prompt
                // sits in this state.
                return Accumulator.TotalSeconds >= Duration - transitionOffTime;
            }
        }

        /// <summary>
        /// Gets the transition factor.
        /// </summary>
        protected float TransitionFactor { get; private set; }

        /// <summary>
        /// Gets whether the shot is waiting for a prompt.
        /// </summary>
        protected bool WaitForPrompt { get; private set; }

        /// <summary>
        /// Gets the camera position offset.
        /// </summary>
        public Vector2 CameraOffset { get; protected set; }

        /// <summary>
        /// Gets the camera zoom factor.
        /// </summary>
        public float CameraZoom { get; protected set; }

        /// <summary>
        /// Gets whether the shot has been completed.
        /// If <see cref="WaitForPrompt"/> is true, this parameter will remain false until the prompt response is received.
        /// If not, the parameter will be set to true once <see cref="Duration"/> has elapsed.
        /// </summary>
        public bool Finished { get; private set; }

        // Transition durations
        private float transitionOnTime;
        private float transitionOffTime;

        // Music cue
        private BurgerJackMusic? musicToPlay;
        private bool stopCurrentMusic;

        // Background fade
        private Texture2D pixelTexture;

        // First update flag
        private bool firstUpdate;

        /// <summary>
        /// Constructs a new cutscene shot.
        /// </summary>
        /// <param name="transitionOnTime">The fade-in transition time.</param>
        /// <param name="transitionOffTime">The fade-out transition time.</param>
        /// <param name="duration">The total duration of the shot.</param>
        /// <param name="waitForPrompt">Whether to wait for a player prompt to finish the shot.</param>
        /// <param name="musicToPlay">Music to play when the shot loads.</param>
        /// <param name="stopCurrentMusic">Whether to stop music that's currently playing when the shot loads.</param>
        /// <param name="parent">The parent cutscene.</param>
        protected BaseCutsceneShot(float transitionOnTime, float transitionOffTime, float duration, bool waitForPrompt,
            BurgerJackMusic? musicToPlay, bool stopCurrentMusic, BaseCutscene parent)
        {
            this.transitionOnTime = transitionOnTime;
            this.transitionOffTime = transitionOffTime;
            this.Duration = duration;
            this.WaitForPrompt = waitForPrompt;
            this.musicToPlay = musicToPlay;
            this.stopCurrentMusic = stopCurrentMusic;
            this.Parent = parent;

            // Music is started on the first Update, not at construction, so it begins when the
            // shot is actually shown.
            firstUpdate = true;
            Accumulator = TimeSpan.Zero;
            TransitionFactor = 0f;
            CameraOffset = Vector2.Zero;
            // A zoom of 1 with zero offset leaves the scene transform as just GameScale.
            CameraZoom = 1f;
        }

        /// <summary>
        /// Loads content for the cutscene.
        /// </summary>
        /// <param name="content">The content manager.</param>
        public virtual void LoadContent(ContentManager content)
        {
            IGraphicsDeviceService graphicsService;
            graphicsService = content.ServiceProvider.GetService(typeof(IGraphicsDeviceService)) as IGraphicsDeviceService;
            // The 1x1 white pixel is tinted black and stretched to draw the fade overlay.
            pixelTexture = new Texture2D(graphicsService.GraphicsDevice, 1, 1);
            pixelTexture.SetData(new[] { Color.White });
        }

        /// <summary>
        /// Updates the shot.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public virtual void Update(GameTime gameTime)
        {
            if (firstUpdate)
            {
                // Music is stopped before the new cue is played. Reversing these two calls would
                // stop the cue that was just started.
                if (stopCurrentMusic)
                    Parent.Audio.StopMusic();
                if (musicToPlay != null)
                    Parent.Audio.PlayMusic(musicToPlay.Value);
                firstUpdate = false;
            }

            // While waiting for a prompt, the clock stops advancing once the fade-out starts, so
            // the shot holds just past that point until Prompt is called.
            if (!WaitForPrompt || !TransitioningOff)
            {
                Accumulator += gameTime.ElapsedGameTime;
                // The clamp keeps Accumulator at or below Duration, so the fade-out factor never
                // goes negative.
                if (Accumulator.TotalSeconds > Duration)
                    Accumulator = TimeSpan.FromSeconds(Duration);
            }

            if (TransitioningOn)
            {
                // Lerp(0, 1, t) is just t. With transitionOnTime 1 and 0.25 s elapsed, the factor
                // is 0.25.
                TransitionFactor = MathHelper.Lerp(0, 1, (float)Accumulator.TotalSeconds / transitionOnTime);
            }
            else if (TransitioningOff)
            {
                // The factor counts down to 0 at Duration. With Duration 5, off-time 1 and 4.5 s
                // elapsed, it is 0.5/1 = 0.5.
                TransitionFactor = MathHelper.Lerp(0, 1, (float)-(Accumulator.TotalSeconds - Duration) / transitionOffTime);
            }
            else
            {
                TransitionFactor = 1;
            }

            // While WaitForPrompt is true the shot never finishes. Prompt clears the flag, and the
            // shot finishes once Duration is reached.
            if (!Finished && !WaitForPrompt && Accumulator >= TimeSpan.FromSeconds(Duration))
                Finished = true;
        }

        /// <summary>
        /// Draws the background layer of the current cutscene shot.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch to draw to.</param>
        public virtual void DrawScene(SpriteBatch spriteBatch)
        {
        }

        /// <summary>
        /// Draws the Foreground layer of the current cutscene shot.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch to draw to.</param>
        public virtual void DrawOverlay(SpriteBatch spriteBatch)
        {
            if (TransitioningOn || TransitioningOff)
            {
                // The rectangle covers the 1920x1080 reference area, which the overlay batch then
                // scales by GameScale. At factor 0 the screen is fully black.
                spriteBatch.Draw(pixelTexture, new Rectangle(0, 0, 1920, 1080), Color.Black * (1f - TransitionFactor));
            }
        }

        /// <summary>
        /// Informs the shot that a player has responded to the prompt to move on.
        /// </summary>
        public void Prompt()
        {
            if (WaitForPrompt)
            {
                // Once the shot is held at its fade-out point, release it so it can finish.
                if (Accumulator.TotalSeconds >= Duration - transitionOffTime)
                {
                    // A prompt before the fade-out point is ignored, so a press cannot cut the
                    // shot short.
                    WaitForPrompt = false;
                }
            }
        }
    }
}
