/*
 * Runs a stack of screens as a drawable game component. AddScreen gives a screen its manager and
 * controlling player, and loads its content once the manager has loaded its own. Update walks a
 * copy of the stack from the top: only the first screen found transitioning on or active handles
 * input, and every screen below it is told that another screen has focus and covers it. Draw walks
 * from the bottom, so upper screens paint over lower ones.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ScreenSystem
{
    /// <summary>
    /// Holds the stack of screens: reads input once a frame for the topmost screen that has
    /// focus, updates every screen and draws the visible ones from the bottom up.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        /// <summary>
        /// List order is bottom to top; the last entry is the topmost screen.
        /// </summary>
        private readonly List<GameScreen> screens = new List<GameScreen>();
        private readonly InputState input = new InputState();
        private readonly string fontName;
        private bool isInitialized;

        public ContentManager Content
        {
            get { return Game.Content; }
        }

        public SpriteBatch SpriteBatch { get; private set; }

        public SpriteFont Font { get; private set; }

        public ScreenManager(string fontName, Game game)
            : base(game)
        {
            this.fontName = fontName;
        }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            Font = Content.Load<SpriteFont>(fontName);

            isInitialized = true;
            // The copy matters because a screen's LoadContent may add screens. Since isInitialized
            // is already true, AddScreen loads those new screens itself, and they are not in the
            // copy, so each loads once.
            foreach (GameScreen screen in screens.ToArray())
            {
                screen.LoadContent();
            }
        }

        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;

            // Screens added before the graphics device exists load with the manager.
            if (isInitialized)
            {
                screen.LoadContent();
            }
            screens.Add(screen);
        }

        public void RemoveScreen(GameScreen screen)
        {
            // Removing a screen that is not in the list does nothing.
            screens.Remove(screen);
        }

        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        public override void Update(GameTime gameTime)
        {
            // Read once, before any screen runs, so every HandleInput in this frame sees the same
            // snapshot.
            input.Update();

            bool otherScreenHasFocus = false;
            bool coveredByOtherScreen = false;

            // Top to bottom, over a copy: screens may add or remove screens as they update.
            List<GameScreen> screensToUpdate = new List<GameScreen>(screens);
            for (int i = screensToUpdate.Count - 1; i >= 0; i--)
            {
                GameScreen screen = screensToUpdate[i];
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // With [level, pause], pause updates first with false, false, becomes active and
                // takes input. The level then gets true, true and transitions off toward Hidden. A
                // screen that is itself transitioning off neither takes focus nor covers the
                // screens below it.
                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input, gameTime);
                        otherScreenHasFocus = true;
                    }
                    coveredByOtherScreen = true;
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens.ToArray())
            {
                // Screens that are transitioning on or off are still drawn; only Hidden ones are
                // skipped.
                if (screen.ScreenState != ScreenState.Hidden)
                {
                    screen.Draw(gameTime);
                }
            }
        }
    }
}
