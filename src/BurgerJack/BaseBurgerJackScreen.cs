/*
 * Shared base for the game's screens. It supplies a matrix that scales the 1920x1080 layout to the
 * back buffer, the loaded game script, the controlling player's gamertag, and the storage and
 * audio services. It also turns a scene index into the next screen to show. LoadContent must run
 * before CreateScreenFromScript, because the script that method indexes is loaded there.
 * CreateScreenFromScript builds the scene's screen through CreateScreen, and in trial mode may put
 * a buy or progress screen in front of it. Past the last scene it returns a high-score screen
 * whose continue prompt deletes any savegame and loads the credits.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using ScreenSystem;

namespace BurgerJack
{
    public abstract class BaseBurgerJackScreen : GameScreen
    {
        /// <summary>
        /// In trial mode, any scene index above this value is replaced by the end-of-trial screen
        /// instead of the scene itself.
        /// </summary>
        private const int LAST_TRIAL_SCENE = 13;

        /// <summary>
        /// Set by LoadContent and null until then, so the scene lookups below need LoadContent to
        /// have run first.
        /// </summary>
        protected GameScript Script
        {
            get;
            private set;
        }

        /// <summary>
        /// Maps screen coordinates written for 1920x1080 onto the real back buffer; for a 1280x720
        /// buffer both axes scale by 2/3.
        /// </summary>
        protected Matrix GameScale
        {
            get;
            private set;
        }

        protected string Gamertag
        {
            get
            {
                // Null when no player controls the screen; otherwise the gamertag of the gamer
                // signed in at the controlling player's index.
                if (this.ControllingPlayer != null)
                    return Gamer.SignedInGamers[(PlayerIndex)this.ControllingPlayer].Gamertag;
                else
                    return null;
            }
        }

        /// <summary>
        /// Looked up in the game's service container on every access; the as-cast yields null if no
        /// IStorageService is registered.
        /// </summary>
        protected IStorageService Storage
        {
            get
            {
                return this.ScreenManager.Game.Services.GetService(typeof(IStorageService)) as IStorageService;
            }
        }

        /// <summary>
        /// Resolved from the service container on each access, the same way as Storage.
        /// </summary>
        public IBurgerJackAudioService Audio
        {
            get
            {
                return this.ScreenManager.Game.Services.GetService(typeof(IBurgerJackAudioService)) as IBurgerJackAudioService;
            }
        }

        /// <summary>
        /// Overrides that need GameScale or Script must call this base method before using them.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            // Width and height scale separately, so a back buffer with a different aspect ratio
            // stretches the layout rather than letterboxing it.
            this.GameScale = Matrix.CreateScale(new Vector3(((float)this.ScreenManager.GraphicsDevice.PresentationParameters.BackBufferWidth  / 1920f),
                                                            ((float)this.ScreenManager.GraphicsDevice.PresentationParameters.BackBufferHeight / 1080f),
                                                            1));

            // Load the Game script
            this.Script = GameScript.LoadFromFile();
        }

        public override void HandleInput(InputState input, GameTime gameTime)
        {
            base.HandleInput(input, gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        /// <summary>
        /// Returns the screen for the given scene index and carries the score, attempt count and
        /// waste and complaint allowances into it. Any index at or beyond the script's count ends
        /// the game instead.
        /// </summary>
        protected BaseBurgerJackScreen CreateScreenFromScript(int scene, int previousAttempts, int initialScore, int allowedWaste, int allowedComplaints)
        {
            // For example, with a 20-entry script, scenes 0 to 19 are built from the script and
            // scene 20 leads to the high-score screen.
            if (scene < this.Script.Count)
            {
                // Built up front so the continue prompts below can load it later, after the trial
                // screen has been shown.
                BaseBurgerJackScreen nextScreen = this.CreateScreen(scene, previousAttempts, initialScore, allowedWaste, allowedComplaints);

                // Trial mode intercepts any scene past LAST_TRIAL_SCENE, and scenes 2 and 9; every
                // other scene is returned directly.
                if (Guide.IsTrialMode)
                {
                    // Last trial scene
                    if (scene > LAST_TRIAL_SCENE)
                    {
                        Prompt buyPrompt = new BuyPrompt();
                        // Opens the marketplace only when a controlling player is set, is signed
                        // in and may purchase content. GuideAlreadyVisibleException is swallowed,
                        // so pressing while the guide is already open does nothing.
                        buyPrompt.OnSelected += (object s, EventArgs e) => { if (this.ControllingPlayer != null && Gamer.SignedInGamers[(PlayerIndex)this.ControllingPlayer] != null && Gamer.SignedInGamers[(PlayerIndex)this.ControllingPlayer].Privileges.AllowPurchaseContent) { try { Guide.ShowMarketplace((PlayerIndex)this.ControllingPlayer); } catch (GuideAlreadyVisibleException) { } } };

                        Prompt quitPrompt = new QuitPrompt();
                        // Quitting returns to the main menu; this screen offers no way forward
                        // into the scene.
                        quitPrompt.OnSelected += (object s, EventArgs e) => { LoadingScreen.Load(this.ScreenManager, false, this.ControllingPlayer, new MainMenu()); };

                        // Passes true and a quit prompt here, where the scene 9 screen passes
                        // false and a continue prompt.
                        return new TrialProgressScreen(true, buyPrompt, null, quitPrompt);
                    }
                    else if (scene == 2)
                    {
                        Prompt buyPrompt = new BuyPrompt();
                        buyPrompt.OnSelected += (object s, EventArgs e) => { if (this.ControllingPlayer != null && Gamer.SignedInGamers[(PlayerIndex)this.ControllingPlayer] != null && Gamer.SignedInGamers[(PlayerIndex)this.ControllingPlayer].Privileges.AllowPurchaseContent) { try { Guide.ShowMarketplace((PlayerIndex)this.ControllingPlayer); } catch (GuideAlreadyVisibleException) { } } };

                        Prompt continuePrompt = new ContinuePrompt();
                        // Continue loads the scene built above, so this screen only delays that
                        // scene rather than replacing it.
                        continuePrompt.OnSelected += (object s, EventArgs e) => { LoadingScreen.Load(this.ScreenManager, false, this.ControllingPlayer, nextScreen); };

                        return new AlbumSellScreen(buyPrompt, null, continuePrompt);
                    }
                    else if (scene == 9)
                    {
                        Prompt buyPrompt = new BuyPrompt();
                        buyPrompt.OnSelected += (object s, EventArgs e) => { if (this.ControllingPlayer != null && Gamer.SignedInGamers[(PlayerIndex)this.ControllingPlayer] != null && Gamer.SignedInGamers[(PlayerIndex)this.ControllingPlayer].Privileges.AllowPurchaseContent) { try { Guide.ShowMarketplace((PlayerIndex)this.ControllingPlayer); } catch (GuideAlreadyVisibleException) { } } };

                        Prompt continuePrompt = new ContinuePrompt();
                        continuePrompt.OnSelected += (object s, EventArgs e) => { LoadingScreen.Load(this.ScreenManager, false, this.ControllingPlayer, nextScreen); };

                        // Same buy and continue pair as scene 2, shown on a TrialProgressScreen
                        // instead of the album screen.
                        return new TrialProgressScreen(false, buyPrompt, null, continuePrompt);
                    }
                    else
                    {
                        return nextScreen;
                    }
                }
                else
                {
                    return nextScreen;
                }
            }
            else
            {
                // Past the end of the script, initialScore is the final score; it is recorded with
                // the gamertag, which is null when no player controls the screen.
                string gamertag = this.Gamertag;
                HighScore score = new HighScore { Gamertag = gamertag, Score = initialScore };

                Prompt continuePrompt = new ContinuePrompt();
                HighScoresScreen nextScreen = new HighScoresScreen(score, null, null, continuePrompt);

                // Continuing deletes any existing savegame before loading the credits, so a
                // finished game cannot be resumed from storage.
                continuePrompt.OnSelected += (Object cSender, EventArgs cEventArgs) =>
                {
                    if (this.Storage.SavegameExists())
                    {
                        this.Storage.DeleteSavegame();
                    }
                    LoadingScreen.Load(this.ScreenManager, false, this.ControllingPlayer, new Credits());
                };
                return nextScreen;
            }
        }

        /// <summary>
        /// Maps the type of the script entry to a screen: standard gameplay becomes DinerGameplay,
        /// bonus gameplay becomes BonusGameplay, and a cutscene becomes a screen chosen by its
        /// name. Any other description type yields null.
        /// </summary>
        private BaseBurgerJackScreen CreateScreen(int scene, int previousAttempts, int initialScore, int allowedWaste, int allowedComplaints)
        {
            // The index is not range-checked here; CreateScreenFromScript calls this only when
            // scene is below Script.Count.
            BaseScreenDescription description = this.Script[scene];

            StandardGameplayScreenDescription standard = description as StandardGameplayScreenDescription;
            if (standard != null)
            {
                // Level tuning comes from the description, while the run's state (score, attempts
                // and allowances) comes from the caller, along with the scene index.
                return new DinerGameplay(standard.LevelName, initialScore, previousAttempts, allowedWaste, allowedComplaints,
                                         standard.Customers, standard.AngryCustomers,
                                         standard.CustomerSpeed, standard.MinCustomerSpawnSeconds, standard.MaxCustomerSpawnSeconds,
                                         standard.MinOrderSize,  standard.MaxOrderSize,
                                         standard.TimeOfDay, standard.CountersOpen, standard.FoodStationsOpen,
                                         standard.Counter1Wet, standard.Counter2Wet, standard.Counter3Wet, standard.Counter4Wet, scene);
            }

            BonusGameplayScreenDescription bonus = description as BonusGameplayScreenDescription;
            if (bonus != null)
            {
                return new BonusGameplay(initialScore, previousAttempts, allowedWaste, allowedComplaints,
                                         bonus.TimeOfDay, bonus.ShowIceCreamMachine, bonus.ArrowBlinkSeconds, scene);
            }

            CutsceneScreenDescription cutscene = description as CutsceneScreenDescription;
            if (cutscene != null)
            {
                // Each named cutscene gets its own screen class with the same run-state arguments;
                // an unlisted name throws rather than returning null.
                switch (cutscene.CutsceneName)
                {
                    case (CutsceneName.Intro            ): return new IntroCutscene           (scene, previousAttempts, initialScore, allowedWaste, allowedComplaints);
                    case (CutsceneName.FryerFixed       ): return new FryerCutscene           (scene, previousAttempts, initialScore, allowedWaste, allowedComplaints);
                    case (CutsceneName.StaringOutWindow ): return new WindowCutscene          (scene, previousAttempts, initialScore, allowedWaste, allowedComplaints);
                    case (CutsceneName.OfficeLunch      ): return new OfficeLunchCutscene     (scene, previousAttempts, initialScore, allowedWaste, allowedComplaints);
                    case (CutsceneName.IceCreamMachine  ): return new IceCreamMachineCutscene (scene, previousAttempts, initialScore, allowedWaste, allowedComplaints);
                    case (CutsceneName.BusArrival       ): return new BusArrivalCutscene      (scene, previousAttempts, initialScore, allowedWaste, allowedComplaints);
                    case (CutsceneName.ArenaFlyover     ): return new ArenaFlyoverCutscene    (scene, previousAttempts, initialScore, allowedWaste, allowedComplaints);
                    case (CutsceneName.Concert          ): return new ArenaCutscene           (scene, previousAttempts, initialScore, allowedWaste, allowedComplaints);
                    case (CutsceneName.Outro            ): return new OutroCutscene           (scene, previousAttempts, initialScore, allowedWaste, allowedComplaints);
                    default: throw new Exception("invalid cutscene");
                }
            }

            // Any other description type gives null, which CreateScreenFromScript returns as is
            // for scenes that trial mode does not intercept.
            return null;
        }
    }
}
