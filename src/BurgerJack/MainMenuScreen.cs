using System;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using ScreenSystem;




namespace BurgerJack
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    public class MainMenu : BaseBurgerJackMenuScreen
    {
        TextSprite overlayMessage;

        public override void LoadContent()
        {
            base.LoadContent();

            overlayMessage = new TextSprite(ScreenManager.Content.Load<SpriteFont>("GFX/Game_Font/HighScore_Font"));
            overlayMessage.Text = "studio.example";
            overlayMessage.Position = new Vector2(200, 100);

            ScreenManager.Content.Load<SpriteFont>("GFX/Game_Font/Scene_Font");

            // Create our menu entries.
            if (Guide.IsTrialMode)
            {
                MainMenuEntry buyGameEntry = new MainMenuEntry("Game Features", true, ScreenManager.Content);
                buyGameEntry.Selected += buyGameEntry_Selected;
                MenuEntries.Add(buyGameEntry);
            }
            if ( Storage.SavegameExists() )
            {
                MainMenuEntry continueGameEntry = new MainMenuEntry("Continue Game", true, ScreenManager.Content);
                continueGameEntry.Selected += continueGameEntry_Selected;
                MenuEntries.Add(continueGameEntry);
            }
            MainMenuEntry newGameEntry = new MainMenuEntry("New Game", true, ScreenManager.Content);
            MainMenuEntry albumEntry = new MainMenuEntry("Free Album!", true, ScreenManager.Content);
            MainMenuEntry controlsEntry = new MainMenuEntry("Controls", true, ScreenManager.Content);
            MainMenuEntry hiScoresEntry = new MainMenuEntry("High Scores", true, ScreenManager.Content);
            MainMenuEntry creditsEntry = new MainMenuEntry("Credits", true, ScreenManager.Content);
            MainMenuEntry exitEntry = new MainMenuEntry("Exit", true, ScreenManager.Content);

            // Hook up menu event handlers.
            newGameEntry.Selected += newGameEntry_Selected;
            albumEntry.Selected += albumEntry_Selected;
            controlsEntry.Selected += controlsEntry_Selected;
            hiScoresEntry.Selected += hiScoresEntry_Selected;
            creditsEntry.Selected += creditsEntry_Selected;
            exitEntry.Selected += exitEntry_Selected;

            // Add entries to the menu.
            MenuEntries.Add(newGameEntry);
            MenuEntries.Add(albumEntry);
            MenuEntries.Add(controlsEntry);
            MenuEntries.Add(hiScoresEntry);
            MenuEntries.Add(creditsEntry);
            MenuEntries.Add(exitEntry);
#if DEBUG
            MainMenuEntry sceneSelectEntry = new MainMenuEntry("Scene Select", true, ScreenManager.Content);
            sceneSelectEntry.Selected += (s, e) => ScreenManager.AddScreen(new ScreenSelectDebugMenu(), ControllingPlayer);
            MenuEntries.Add(sceneSelectEntry);
#endif

            // Start playing menu music.
            Audio.PlayMusic(BurgerJackMusic.Menu);
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin(SpriteSortMode.Deferred,
                              BlendState.AlphaBlend,
                              SamplerState.LinearClamp,
                              DepthStencilState.None,
                              RasterizerState.CullCounterClockwise,
                              null, GameScale);
            overlayMessage.Draw(spriteBatch);
            spriteBatch.End();
            
        }

        void buyGameEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            BackPrompt backPrompt = new BackPrompt();
            BuyPrompt buyPrompt = new BuyPrompt();
            SellScreen sellScreen = new SellScreen(buyPrompt, null, backPrompt);
            backPrompt.OnSelected += delegate(object sSender, EventArgs sEventArgs)
            {
                sellScreen.ExitScreen();
            };
            buyPrompt.OnSelected += delegate(object sSender, EventArgs sEventArgs)
            {
                if (ControllingPlayer != null)
                {
                    if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
                    {
                        if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Privileges.AllowPurchaseContent)
                        {
                            try
                            {
                                Guide.ShowMarketplace((PlayerIndex)ControllingPlayer);
                            }
                            catch (GuideAlreadyVisibleException)
                            {
                            }
                        }
                    }
                }
            };
            ScreenManager.AddScreen(sellScreen, ControllingPlayer);
        }

        void albumEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            BackPrompt backPrompt = new BackPrompt();
            BuyPrompt buyPrompt = new BuyPrompt();
            BaseMenuPane interstitialScreen = null;

            // This tests if we are in Trial Mode
            if (Guide.IsTrialMode)
            {
                Audio.StopMusic();
                interstitialScreen = new AlbumSellScreen(buyPrompt, null, backPrompt);
                backPrompt.OnSelected += delegate(object sSender, EventArgs sEventArgs)
                {
                    interstitialScreen.ExitScreen();
                    Audio.PlayMusic(BurgerJackMusic.Menu); // above interferes with menu music
                };
                buyPrompt.OnSelected += delegate(object sSender, EventArgs sEventArgs)
                {
                    if (ControllingPlayer != null)
                    {
                        if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
                        {
                            if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Privileges.AllowPurchaseContent)
                            {
                                try
                                {
                                    Guide.ShowMarketplace((PlayerIndex)ControllingPlayer);
                                }
                                catch (GuideAlreadyVisibleException)
                                {
                                }
                            }
                        }
                    }
                };
            }

            // This is what happens if we are not in Trial Mode
            else
            {
                interstitialScreen = new AlbumThankYouScreen(null, null, backPrompt);
                backPrompt.OnSelected += delegate(object sSender, EventArgs sEventArgs)
                {
                    interstitialScreen.ExitScreen();
                };
            }
            ScreenManager.AddScreen(interstitialScreen, ControllingPlayer);
        }

        void hiScoresEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            BackPrompt backPrompt = new BackPrompt();
            HighScoresScreen highScoresScreen = new HighScoresScreen(null, null, null, backPrompt);
            backPrompt.OnSelected += delegate(object hSender, EventArgs hEventArgs)
            {
                highScoresScreen.ExitScreen();
            };
            ScreenManager.AddScreen(highScoresScreen, ControllingPlayer);
        }

        void controlsEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            BackPrompt backPrompt = new BackPrompt();
            ControlsScreen controlsScreen = new ControlsScreen(null, null, backPrompt);
            backPrompt.OnSelected += delegate(object cSender, EventArgs cEventArgs)
            {
                controlsScreen.ExitScreen();
            };
            ScreenManager.AddScreen(controlsScreen, ControllingPlayer);
        }

        void creditsEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            BackPrompt backPrompt = new BackPrompt();
            CreditsScreen creditsScreen = new CreditsScreen(null, null, backPrompt);
            backPrompt.OnSelected += delegate(object cSender, EventArgs cEventArgs)
            {
                creditsScreen.ExitScreen();
            };
            ScreenManager.AddScreen(creditsScreen, ControllingPlayer);
        }

        /// <summary>
        /// Event handler for when the Continue menu entry is selected.
        /// </summary>
        void continueGameEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            //
            // Load game.
            //
            Savegame savegame = Storage.LoadGame();
            LoadingScreen.Load(ScreenManager, false, ControllingPlayer,
                CreateScreenFromScript(savegame.NextScene, savegame.PreviousAttempts, savegame.Score, savegame.AllowedWaste
                            ,0));
        }

        /// <summary>
        /// Event handler for when the New Game menu entry is selected.
        /// </summary>
        void newGameEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (Storage.SavegameExists())
            {
                //
                // Ask if they are sure they want to overwrite progress.
                //
                ConfirmPrompt confirmPrompt = new ConfirmPrompt();
                confirmPrompt.OnSelected += delegate(object dSender, EventArgs dEventArgs)
                {
                    StartNewGame();
                };
                CancelPrompt cancelPrompt = new CancelPrompt();
                TextMenuPane dialogBox = new TextMenuPane("Are you sure?", "A saved game already exists.  Starting \n" +
                                                            "a new game will erase the current \n" +
                                                            "saved game.  Are you sure you want to \n" +
                                                            "start a new game?", confirmPrompt, null, cancelPrompt);
                cancelPrompt.OnSelected += delegate(object dSender, EventArgs dEventArgs)
                {
                    dialogBox.ExitScreen();
                };
                ScreenManager.AddScreen(dialogBox, null);
            }
            else
            {
                StartNewGame();
            }
        }

        void StartNewGame()
        {
            // delete any saved game because we are starting a new one
            if (Storage.SavegameExists())
            {
                Storage.DeleteSavegame();
            }
            LoadingScreen.Load(ScreenManager, false, ControllingPlayer,
                CreateScreenFromScript(0, 0, 0, 1, 0));
        }

        /// <summary>
        /// Event handler for when the Exit menu entry is selected.
        /// </summary>
        void exitEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
            {
                BackPrompt backPrompt = new BackPrompt();
                BuyPrompt buyPrompt = new BuyPrompt();
                QuitPrompt quitPrompt = new QuitPrompt();
                AlbumSellScreen albumSellScreen = new AlbumSellScreen(quitPrompt, buyPrompt, backPrompt);
                backPrompt.OnSelected += delegate(object sSender, EventArgs sEventArgs)
                {
                    albumSellScreen.ExitScreen();
                    Audio.PlayMusic(BurgerJackMusic.Menu);
                };
                buyPrompt.OnSelected += delegate(object sSender, EventArgs sEventArgs)
                {
                    if (ControllingPlayer != null)
                    {
                        if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
                        {
                            if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Privileges.AllowPurchaseContent)
                            {
                                try
                                {
                                    Guide.ShowMarketplace((PlayerIndex)ControllingPlayer);
                                }
                                catch (GuideAlreadyVisibleException)
                                {
                                }
                            }
                        }
                    }
                };
                quitPrompt.OnSelected += delegate(object sSender, EventArgs sEventArgs)
                {
                    LoadingScreen.ExitGame(ScreenManager);
                };
                ScreenManager.AddScreen(albumSellScreen, ControllingPlayer);
            }
            else
            {
                LoadingScreen.ExitGame(ScreenManager);
            }
        }

        /// <summary>
        /// When the user cancels the main menu, ask if they want to exit the
        /// sample.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            LoadingScreen.Load(ScreenManager, false, null, new SplashScreen());
        }
    }
}
