using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using ScreenSystem;

namespace BurgerJack
{
    public class BurgerJackGame : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;
        BurgerJackAudioManager audioManager;

        private bool wasTrialMode;

        public BurgerJackGame()
        {
            graphics = new GraphicsDeviceManager(this);

            // Determine game resolution
            DisplayMode displayMode = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode;
            if (displayMode.Width == 1920 && displayMode.Height == 1080)
            {
                graphics.PreferredBackBufferWidth = 1920;
                graphics.PreferredBackBufferHeight = 1080;
            }
            else
            {
                graphics.PreferredBackBufferWidth = 1280;
                graphics.PreferredBackBufferHeight = 720;
            }

            Content.RootDirectory = "Content";

            screenManager = new ScreenManager("GFX/Game_Font/Debug_Font", this);
            Components.Add(screenManager);
            Components.Add(new GamerServicesComponent(this));

            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);

            #if NETFX_CORE
            #else
            EasyStorage.EasyStorageSettings.SetSupportedLanguages(EasyStorage.Language.English);
            #endif

            StorageManager storageService = new StorageManager(this);
            Components.Add(storageService);
            this.Services.AddService(typeof(IStorageService), storageService);

            audioManager = new BurgerJackAudioManager(this);
            audioManager.LoadContent();
            this.Components.Add(audioManager);
            this.Services.AddService(typeof(IBurgerJackAudioService), audioManager);

            screenManager.AddScreen(new LogoScreen(false), null);
        }

        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            bool isTrialMode = Guide.IsTrialMode;

            // If the game has just been unlocked, restart from the logo screen.
            if (wasTrialMode == true && isTrialMode == false)
            {
                audioManager.StopMusic();
                LoadingScreen.Load(screenManager, false, null, new LogoScreen(true), null);
            }

            wasTrialMode = isTrialMode;
        }

        private void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            if (SplashScreen.LaunchingPlayerIndex != null && e.Gamer.PlayerIndex == SplashScreen.LaunchingPlayerIndex.Value)
            {
                Prompt ok = new ContinuePrompt();
                ok.OnSelected += delegate
                {
                    LoadingScreen.Load(screenManager, false, null, new SplashScreen());
                };
                TextMenuPane menu = new TextMenuPane("Sign-Out", e.Gamer.Gamertag + " signed out.  \nReturning to title screen.", null, null, ok);
                screenManager.AddScreen(menu, e.Gamer.PlayerIndex); 
                SplashScreen.LaunchingPlayerIndex = null;
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Transparent);
            base.Draw(gameTime);
        }
    }
}
