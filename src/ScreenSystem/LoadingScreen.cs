using System;
using Microsoft.Xna.Framework;

namespace ScreenSystem
{
    /// <summary>
    /// Moves the game from one set of screens to the next: every current screen exits, and
    /// once they are gone the new screens are added for the controlling player.
    /// </summary>
    public class LoadingScreen : GameScreen
    {
        private readonly GameScreen[] screensToLoad;

        private LoadingScreen(GameScreen[] screensToLoad)
        {
            this.screensToLoad = screensToLoad;
        }

        public static void Load(ScreenManager screenManager, bool loadingIsSlow, PlayerIndex? controllingPlayer, params GameScreen[] screensToLoad)
        {
            ExitAll(screenManager);
            screenManager.AddScreen(new LoadingScreen(screensToLoad), controllingPlayer);
        }

        public static void ExitGame(ScreenManager screenManager)
        {
            ExitAll(screenManager);
            screenManager.Game.Exit();
        }

        private static void ExitAll(ScreenManager screenManager)
        {
            foreach (GameScreen screen in screenManager.GetScreens())
            {
                screen.ExitScreen();
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Once this is the only screen left, the new ones take its place.
            if (ScreenManager.GetScreens().Length == 1)
            {
                ScreenManager.RemoveScreen(this);
                foreach (GameScreen screen in screensToLoad)
                {
                    if (screen != null)
                    {
                        ScreenManager.AddScreen(screen, ControllingPlayer);
                    }
                }
                ScreenManager.Game.ResetElapsedTime();
            }
        }
    }
}
