/*
 * Runs one diner level: the constructor stores the level's parameters, LoadContent builds NUM_ROWS
 * counters and food stations, places intro sprites and picks the music, then each frame
 * HandleInput moves trays and food while UpdateIntro or UpdateGameplay (called through the base
 * class) advance the scene. Counters report back through events, which feed the score, the waste
 * allowance and the loss triggers. SpawnCustomers releases the level's fixed customer budget at
 * random intervals across the open counters, and the level is won once no customers remain to
 * spawn or in play. TriggerWin and the loss methods set NextScreen before handing off to the base
 * class.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using ScreenSystem;

namespace BurgerJack
{
    public class DinerGameplay: BaseGameplaySceen
    {
        /// <summary>
        /// The base receives INTRO_SECS as intro length, a flag that is true only when every row
        /// has an open counter, and the larger of countersOpen and foodStationsOpen minus one (for
        /// example 3 counters and 2 stations pass 2).
        /// </summary>
        public DinerGameplay(
            string levelName, 
            int initialScore, 
            int previousAttempts,
            int initialAllowedWaste,
            int initialAllowedComplaints,
            int customers, 
            int angryCustomers, 
            float customerSpeed,
            float minCustomerSpawnPeriod,
            float maxCustomerSpawnPeriod,
            int minOrderSize,
            int maxOrderSize,
            TimeOfDay timeOfDay,
            int countersOpen,
            int foodStationsOpen,
            bool counter1Wet,
            bool counter2Wet,
            bool counter3Wet,
            bool counter4Wet,
            int currentScene) :
            base(
            TimeSpan.FromSeconds(INTRO_SECS), 
            initialScore, 
            previousAttempts,
            initialAllowedWaste,
            initialAllowedComplaints,
            timeOfDay,
            countersOpen == NUM_ROWS,
            countersOpen,
            Math.Max(countersOpen, foodStationsOpen) - 1,
            currentScene,
            true)
        {
            this.levelName = levelName;
            this.unspawnedCustomerCount = customers;
            this.unspawnedAngryCustomerCount = angryCustomers;
            this.customerSpeed = customerSpeed;
            this.minCustomerSpawnPeriod = minCustomerSpawnPeriod;
            this.maxCustomerSpawnPeriod = maxCustomerSpawnPeriod;
            this.minOrderSize = minOrderSize;
            this.maxOrderSize = maxOrderSize;
            this.countersOpen = countersOpen;
            this.foodStationsOpen = foodStationsOpen;
            // LoadContent indexes this array for every row, so NUM_ROWS may not exceed these four
            // entries.
            this.countersWet = new bool[] { counter1Wet, counter2Wet, counter3Wet, counter4Wet };

            // Toggles between the two mopping frames during the intro.
            mopBlinker = new BlinkAnimation(0.5f, 0.5f);

            controlsHintPopupShown = false;
            hintPopupVisible = false;

            TransitionOnTime = TransitionOffTime = TimeSpan.FromSeconds(0.25);
        }

        /// <summary>
        /// Title timing: it slides in for 0.5 s, holds until 3.0 s, then fades over 0.5 s, ending
        /// at 3.5 s, which matches INTRO_SECS.
        /// </summary>
        private const float TITLE_IN = 0.5f;
        private const float TITLE_DELAY = 2.5f;
        private const float TITLE_FADE = 0.5f;

        // the intro cutscene lasts for 3.5 seconds
        private const float INTRO_SECS = 3.5f;

        private float customerSpeed;
        private float minCustomerSpawnPeriod;
        private float maxCustomerSpawnPeriod;
        private int minOrderSize;
        private int maxOrderSize;
        private int countersOpen;
        private bool[] countersWet;
        private int foodStationsOpen;

        private string levelName;

        private bool mopDuringIntro;

        private BlinkAnimation mopBlinker;

        private Counter[] counters;
        private FoodStation[] foodStations;

        /// <summary>
        /// Both counts drop as customers spawn; when equal at load time every customer is angry.
        /// </summary>
        private int unspawnedCustomerCount;
        private int unspawnedAngryCustomerCount;

        /// <summary>
        /// Recounted from the counters on each gameplay update while no popup is showing.
        /// </summary>
        private int customersInPlay;

        private float nextCustomerSpawnPeriod;
        private TimeSpan timeSinceLastSpawn;
        /// <summary>
        /// Counter the next customer joins; chosen so it differs from lastSpawnIndex when more than
        /// one counter is open.
        /// </summary>
        private int nextSpawnIndex;
        private int lastSpawnIndex;

        private static readonly Random RNG = new Random();

        private bool controlsHintPopupShown;
        private bool hintPopupVisible;

        private Sprite grillItem;

        private Sprite remainingCustomerIcon;
        private TextSprite remainingCustomerText;

        private Sprite[] heroMopping;

        private TextSprite titleText;

        private Sprite controlsHintPopup;
        private Sprite continuePrompt;

        private ScoreTallyPanel scoreTallyPanel;

        public override void LoadContent()
        {
            base.LoadContent();

            titleText = new TextSprite(ScreenManager.Content.Load<SpriteFont>("GFX/Game_Font/Header_Font"));
            titleText.Text = levelName;
            titleText.OriginPreset = OriginPreset.Center;

            FoodItem[] foodArray;
            // foodArray entry i belongs to food station i, so its four entries bound NUM_ROWS just
            // as countersWet does.
            if (this.TimeOfDay == TimeOfDay.Morning)
            {
                foodArray = new FoodItem[4] { FoodItem.Coffee, FoodItem.SausageWithEgg, FoodItem.Hashbrown, FoodItem.IceCream };

                grillItem = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Ingame/Items/Others/Grill_Egg"));
            }
            else
            {
                foodArray = new FoodItem[] { FoodItem.Coke, FoodItem.Hamburger, FoodItem.Fries, FoodItem.IceCream };

                grillItem = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Ingame/Items/Others/Grill_Hamburger"));
            }

            grillItem.Position = new Vector2(1570, 510);
            grillItem.OriginPreset = OriginPreset.Center;

            counters = new Counter[NUM_ROWS];
            foodStations = new FoodStation[NUM_ROWS];
            for (int i = 0; i < NUM_ROWS; ++i)
            {
                // X is half the counter's length shifted 300 right on even rows and 300 left on
                // odd rows; Y sits 45 below the counter start.
                Vector2 standardCounterPosition = new Vector2(
                    (COUNTER_ENDS[i].X - COUNTER_STARTS[i].X) / 2 + (i % 2 == 0 ? 300 : -300),
                    COUNTER_STARTS[i].Y + 45);

                // Only the first countersOpen rows are open, and the same prefix rule applies to
                // food stations below.
                counters[i] = new Counter(
                    (i < countersOpen),
                    standardCounterPosition,
                    countersWet[i],
                    COUNTER_STARTS[i],
                    ScreenManager.Content);
                counters[i].OrderFilled += new EventHandler<CustomerEventArgs>(DinerGameplay_OrderFilled);
                counters[i].TrayFinished += new EventHandler<SlidingTrayEventArgs>(DinerGameplay_TrayFinished);
                counters[i].CustomerComplained += new EventHandler<CustomerEventArgs>(DinerGameplay_CustomerComplained);
                foodStations[i] = new FoodStation(foodArray[i], (i < foodStationsOpen), FOOD_STATION_ICONS[i], iconManager);
            }

            // A zero first period means the first customer spawns on the first gameplay update
            // with any elapsed time.
            nextCustomerSpawnPeriod = 0.0f;
            timeSinceLastSpawn = TimeSpan.FromSeconds(nextCustomerSpawnPeriod);
            nextSpawnIndex = RNG.Next(countersOpen);
            lastSpawnIndex = 0;

            remainingCustomerIcon = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Ingame/Items/GUI/Remaining_Customers_Icon"));
            remainingCustomerIcon.OriginPreset = OriginPreset.LowerLeft;
            remainingCustomerIcon.Position = new Vector2(140, 1000);
            remainingCustomerText = new TextSprite(ScreenManager.Content.Load<SpriteFont>("GFX/Game_Font/Remaining_Customers_Font"));
            remainingCustomerText.OriginPreset = OriginPreset.LowerLeft;
            remainingCustomerText.Position = remainingCustomerIcon.Position + new Vector2(remainingCustomerIcon.Size.X + 30.0f, 20.0f);

            // Only the first wet counter gets the mopping hero during the intro; any later wet
            // counters are ignored here.
            int mopCounterIndex = -1;
            mopDuringIntro = false;
            for (int counterIndex = 0; counterIndex < NUM_ROWS; ++counterIndex)
            {
                if (countersWet[counterIndex])
                {
                    mopCounterIndex = counterIndex;
                    mopDuringIntro = true;
                    break;
                }
            }

            if (mopDuringIntro)
            {
                heroMopping = new Sprite[2];
                heroMopping[0] = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Ingame/Character_Sprites/Hero/Hero_mopping_01"));
                heroMopping[1] = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Ingame/Character_Sprites/Hero/Hero_mopping_02"));
                heroMopping[0].OriginPreset = heroMopping[1].OriginPreset = OriginPreset.LowerRight;
                // Both frames share one position so swapping them only changes the pose.
                heroMopping[0].Position = heroMopping[1].Position = COUNTER_STARTS[mopCounterIndex] + new Vector2(80, 12);
            }

            controlsHintPopup = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Ingame/controls_hint_popup"));
            controlsHintPopup.OriginPreset = OriginPreset.Center;
            controlsHintPopup.Position = new Vector2(800, 540);

            continuePrompt = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Ingame/continue_prompt"));
            continuePrompt.Position = new Vector2(
                1920 / 2 + 240,
                270 + 810 - 180);

            BurgerJackMusic gameplayMusicType;

            // Any TimeOfDay other than these three throws, so a new value needs its own music
            // case.
            switch (TimeOfDay)
            {
                case TimeOfDay.Morning:
                    gameplayMusicType = BurgerJackMusic.Morning;
                    break;
                case TimeOfDay.Noon:
                    gameplayMusicType = BurgerJackMusic.Noon;
                    break;
                case TimeOfDay.Night:
                    gameplayMusicType = BurgerJackMusic.Night;
                    break;
                default:
                    throw new Exception("invalid time of day - music not set");
            }

            this.scoreTallyPanel = new ScoreTallyPanel(new Vector2(200, 250), ScreenManager.Content);

            // Equal counts mean every customer is angry, and this also holds when both are zero;
            // either way the dramatic track overrides the time-of-day music.
            if (this.unspawnedCustomerCount == this.unspawnedAngryCustomerCount)
            {
                gameplayMusicType = BurgerJackMusic.Dramatic;
            }

            Audio.PlayMusic(gameplayMusicType);
        }

        /// <summary>
        /// Raised by a counter when a customer's order is filled; each one scores that customer.
        /// </summary>
        void DinerGameplay_OrderFilled(object sender, CustomerEventArgs e)
        {
            this.Scoreboard.ScoreCustomer(e.Customer);

            Audio.PlaySoundEffect(BurgerJackSoundEffect.CustomerServed);
        }

        /// <summary>
        /// Only a tray that finishes without a customer counts as waste. Loss is checked after any
        /// finished tray once the tally goes below zero: with an allowance of 2, the third wasted
        /// tray makes it -1 and ends the level. Each decrement also restarts the HUD blink.
        /// </summary>
        void DinerGameplay_TrayFinished(object sender, SlidingTrayEventArgs e)
        {
            if (e.SlidingTray.Customer == null)
            {
                this.AllowedWaste.AllowedWasteTally--;

                Audio.PlaySoundEffect(BurgerJackSoundEffect.TrayWasted);
            }

            if (this.AllowedWaste.AllowedWasteTally < 0)
            {
                this.TriggerLossByWaste();
            }
        }

        /// <summary>
        /// Marks the counter whose customer complained, then ends the level at once, so a single
        /// complaint is enough to lose.
        /// </summary>
        void DinerGameplay_CustomerComplained(object sender, CustomerEventArgs e)
        {
            counters[e.Customer.CounterIndex].CustomerCausedFiring = true;

            this.TriggerLossByComplaints();
        }

        public override void HandleInput(InputState input, GameTime gameTime)
        {
            base.HandleInput(input, gameTime);

            // Input is ignored outside the Playing state; while the hint popup is up, only a menu
            // select (which closes it) is handled.
            if (GameplayScreenState == GameplayScreenState.Playing)
            {
                if (hintPopupVisible)
                {
                    // if the popup is showing
                    if (input.IsMenuSelect(ControllingPlayer))
                    {
                        hintPopupVisible = false;
                    }
                }
                else
                {
                    // cook actions
                    if (input.IsNewKeyPress(Keys.Z, ControllingPlayer) ||
                        input.IsNewButtonPress(Buttons.X, ControllingPlayer) ||
                        input.IsNewButtonPress(Buttons.LeftTrigger, ControllingPlayer) ||
                        input.IsNewButtonPress(Buttons.RightThumbstickLeft, ControllingPlayer))
                    {
                        // send tray
                        if (Cook.RowIndex < countersOpen)
                        {
                            // A null result means the cook held no tray, so nothing slides and no
                            // sound plays.
                            Tray trayToSend = Cook.SendTray();
                            if (trayToSend != null)
                            {
                                // there WAS a tray associated with the cook, so create sliding tray
                                SlidingTray slidingTray = new SlidingTray(iconManager, ScreenManager.Content);
                                // The tray runs along the cook's row from counter start to end,
                                // both shifted down by one.
                                slidingTray.Initialize(COUNTER_STARTS[Cook.RowIndex] + new Vector2(0, 1), COUNTER_ENDS[Cook.RowIndex] + new Vector2(0, 1), trayToSend);
                                counters[Cook.RowIndex].AddSlidingTray(slidingTray);

                                Audio.PlaySoundEffect(BurgerJackSoundEffect.TraySlide);
                            }
                        }
                    }
                    if (input.IsNewKeyPress(Keys.C, ControllingPlayer) ||
                        input.IsNewButtonPress(Buttons.B, ControllingPlayer) ||
                        input.IsNewButtonPress(Buttons.RightTrigger, ControllingPlayer) ||
                        input.IsNewButtonPress(Buttons.RightThumbstickRight, ControllingPlayer))
                    {
                        // pickup food
                        if (Cook.RowIndex < foodStationsOpen)
                        {
                            if (Cook.TakeItem(foodStations[Cook.RowIndex].FoodItem))
                            {
                                Audio.PlaySoundEffect(BurgerJackSoundEffect.TakeItem);
                            }
                        }
                    }
                    if (input.IsNewKeyPress(Keys.X, ControllingPlayer) ||
                        input.IsNewButtonPress(Buttons.Y, ControllingPlayer))
                    {
                        // Returns food to the station on the cook's row; unlike pickup, this does
                        // not compare the row with foodStationsOpen.
                        if (Cook.DropItem(foodStations[Cook.RowIndex].FoodItem))
                        {
                            Audio.PlaySoundEffect(BurgerJackSoundEffect.ReturnFood);
                        }
                    }
                }
            }
        }

        protected override void UpdateIntro(GameTime gameTime)
        {
            base.UpdateIntro(gameTime);

            // Resetting the position every frame keeps the title at 800 during the hold phase
            // between slide-in and fade.
            titleText.Position = new Vector2(800, 400);

            if (IntroAccumulator.TotalSeconds >= TITLE_IN + TITLE_DELAY)
            {
                titleText.Scale += new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds);
                // Past 3.0 s the title grows by the frame's elapsed seconds on both axes and fades
                // linearly; at 3.25 s the factor is 0.5, so alpha is 0.5.
                titleText.Color = Color.White * MathHelper.Lerp(1.0f, 0.0f, ((float)IntroAccumulator.TotalSeconds - TITLE_IN - TITLE_DELAY) / TITLE_FADE);
            }
            else if (IntroAccumulator.TotalSeconds < TITLE_IN)
            {
                // Squared progress eases the slide in from just off the left edge; at 0.25 s,
                // proportion is 0.25, a quarter of the way.
                float proportion = (float)IntroAccumulator.TotalSeconds / TITLE_IN;
                proportion *= proportion;

                titleText.Position = new Vector2(MathHelper.Lerp(-titleText.HalfSize.X, 800, proportion), 400);
            }

            if (mopDuringIntro)
            {
                mopBlinker.Update(gameTime);
            }
        }

        protected override void UpdateGameplay(GameTime gameTime)
        {
            base.UpdateGameplay(gameTime);

            // The hint popup freezes the counters, spawning and the win check until it is
            // dismissed.
            if (!hintPopupVisible)
            {
                customersInPlay = 0;
                for (int counterIndex = 0; counterIndex < NUM_ROWS; ++counterIndex)
                {
                    counters[counterIndex].Update(gameTime);
                    customersInPlay += counters[counterIndex].FindCustomersInPlayCount();
                }

                SpawnCustomers(gameTime);

                // Winning requires both no customers left to spawn and none still at a counter.
                if (unspawnedCustomerCount == 0 && customersInPlay == 0)
                {
                    TriggerWin();
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend,
                SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, GameScale);
            {
                // Each row draws its counter background before that row's background sprite, so
                // BackgroundSprites needs NUM_ROWS + 1 entries.
                BackgroundSprites[0].Draw(spriteBatch);

                for (int i = 0; i < NUM_ROWS; ++i)
                {
                    counters[i].DrawBG(spriteBatch);
                    BackgroundSprites[1 + i].Draw(spriteBatch);
                }

                if (IceCreamMachineSprite != null)
                {
                    IceCreamMachineSprite.Draw(spriteBatch);
                }

                // During a mopping intro the cook is hidden and the mopping hero is drawn after
                // the counter foregrounds instead.
                if (GameplayScreenState != GameplayScreenState.Intro || !mopDuringIntro)
                {
                    Cook.Draw(spriteBatch);
                }

                for (int i = 0; i < NUM_ROWS; ++i)
                {
                    counters[i].DrawFG(spriteBatch);
                }

                if (GameplayScreenState == GameplayScreenState.Intro &&
                    mopDuringIntro)
                {
                    heroMopping[(mopBlinker.On ? 0 : 1)].Draw(spriteBatch);
                }

                if (ShadowSprite != null)
                {
                    ShadowSprite.Draw(spriteBatch);
                }

                Cook.DrawTrayContentsIcons(spriteBatch);

                for (int i = 0; i < NUM_ROWS; ++i)
                {
                    foodStations[i].Draw(spriteBatch);
                }

                grillItem.Draw(spriteBatch);

                AllowedWaste.Draw(spriteBatch);

                DrawRemainingCustomers(spriteBatch);

                Scoreboard.Draw(spriteBatch);

                if (GameplayScreenState == GameplayScreenState.Intro)
                {
                    titleText.Draw(spriteBatch);
                }

                // various overlays and popups

                if (hintPopupVisible)
                {
                    // Dims the whole 1920x1080 scene with half-transparent black behind the popup.
                    spriteBatch.Draw(PixelTexture, new Rectangle(0, 0, 1920, 1080), new Color(0.0f, 0.0f, 0.0f, 0.5f));

                    controlsHintPopup.Draw(spriteBatch);

                    continuePrompt.Draw(spriteBatch);
                }

                // The score tally shows only for a win; the continue prompt appears once the end
                // timer finishes.
                if (GameplayScreenState == GameplayScreenState.End
                    && !this.EndedInLoss)
                {
                    this.scoreTallyPanel.Draw(spriteBatch);

                    if (EndTimerFinished)
                    {
                        continuePrompt.Draw(spriteBatch);
                    }
                }
            }
            spriteBatch.End();

            // Called after End, so the base draws in its own batch on top of everything here.
            base.Draw(gameTime);
        }

        protected override void TriggerWin()
        {
            // The attempt bonus is added before the tally is read, so Score already includes it.
            // For example, an initial score of 1000, a final score of 2500 and a bonus of 200 give
            // a level score of 1300.
            int attemptsBonus = Scoreboard.AwardAttemptBonus(this.PreviousAttempts);
            this.scoreTallyPanel.InitialScore = this.InitialScore;
            this.scoreTallyPanel.CustomersServed = Scoreboard.TotalCustomersServed;
            this.scoreTallyPanel.LevelScore = Scoreboard.Score - attemptsBonus - this.InitialScore;
            this.scoreTallyPanel.AttemptsBonus = attemptsBonus;
            this.scoreTallyPanel.TotalScore = Scoreboard.Score;

            Cook.Victory();

            // The next scene starts with zero previous attempts, the current score and the waste
            // allowance carried over, and the base TriggerWin runs only after NextScreen is set.
            NextScreen = CreateScreenFromScript(CurrentScene + 1,
                0,
                Scoreboard.Score,
                AllowedWaste.AllowedWasteTally,
                this.InitialAllowedComplaints);

            base.TriggerWin();
        }

        private void TriggerLossByWaste()
        {
            Cook.Fail();

            // The attempt count is incremented before the fail cutscene is built, so the cutscene
            // receives the updated count along with the level's starting values.
            IncrementPreviousAttempts();

            this.NextScreen = new FailCutscene(FailCutscene.FailType.Waste, CurrentScene, PreviousAttempts, InitialScore, InitialAllowedWaste, InitialAllowedComplaints);

            base.TriggerLoss();
        }

        private void TriggerLossByComplaints()
        {
            Cook.Fail();

            IncrementPreviousAttempts();

            this.NextScreen = new FailCutscene(FailCutscene.FailType.Complaint, CurrentScene, PreviousAttempts, InitialScore, InitialAllowedWaste, InitialAllowedComplaints);

            base.TriggerLoss();

        }

        private GameOverScreen CreateGameoverScreen()
        {
            Prompt continuePrompt, quitPrompt = null, savePrompt = null;

            // The save-and-quit option appears only when the scene has a save point above zero and
            // the game is not in trial mode; savePrompt stays null.
            bool showSavePrompt = FindSceneForSaving(CurrentScene) > 0
                    && !Guide.IsTrialMode;

            if (showSavePrompt)
            {
                quitPrompt = new SaveAndQuitPrompt();
                quitPrompt.OnSelected += delegate(object s, EventArgs e)
                {
                    SaveGame();
                    LoadingScreen.Load(ScreenManager, false, ControllingPlayer, new MainMenu());
                };
            }
            else
            {
                quitPrompt = new QuitPrompt();
                quitPrompt.OnSelected += delegate(object s, EventArgs e)
                {
                    LoadingScreen.Load(ScreenManager, false, ControllingPlayer, new MainMenu());
                };
            }

            continuePrompt = new ContinuePrompt();
            // Continue reloads the same scene, keeping the previous attempts and the starting
            // score but with a waste allowance of 1.
            continuePrompt.OnSelected += delegate(object s, EventArgs e)
            {
                LoadingScreen.Load(ScreenManager, false, ControllingPlayer,
                    CreateScreenFromScript(CurrentScene,
                        PreviousAttempts,
                        InitialScore,
                        1,
                        InitialAllowedComplaints));
            };

            GameOverScreen screen = new GameOverScreen(quitPrompt, savePrompt, continuePrompt);

            return screen;
        }

        // Spawn some customers
        private void SpawnCustomers(GameTime gameTime)
        {
            // Time keeps accumulating even after every customer has spawned.
            timeSinceLastSpawn += gameTime.ElapsedGameTime;

            if (unspawnedCustomerCount > 0)
            {
                if (timeSinceLastSpawn.TotalSeconds > nextCustomerSpawnPeriod)
                {
                    // Subtracting the period, rather than zeroing, keeps the overshoot; at most
                    // one customer spawns per update.
                    timeSinceLastSpawn -= TimeSpan.FromSeconds(nextCustomerSpawnPeriod);

                    Customer customer = new Customer(
                        customerSpeed, 
                        iconManager,
                        ScreenManager.Content);

                    // Chance of anger is remaining angry divided by remaining total; for example,
                    // 3 of 10 is 30%. When all remaining customers are angry it is always true,
                    // and when none are it is never true.
                    bool angryCustomer = RNG.Next(unspawnedCustomerCount) < unspawnedAngryCustomerCount;

                    // Angry customers step through the open counters in cyclic order until they
                    // reach a dry one.
                    while (angryCustomer && countersWet[nextSpawnIndex])
                    {
                        nextSpawnIndex = (nextSpawnIndex + 1) % countersOpen;
                    }

                    customer.Initialize(COUNTER_STARTS[nextSpawnIndex], COUNTER_ENDS[nextSpawnIndex], nextSpawnIndex, countersWet[nextSpawnIndex], angryCustomer);
                    customer.OrderPlaced += new EventHandler(Customer_OrderPlaced);

                    // Size lies in minOrderSize through the smaller of maxOrderSize and
                    // foodStationsOpen; for example, min 1, max 3 and 2 stations give Next(1, 3),
                    // so 1 or 2.
                    int orderSize = RNG.Next(minOrderSize, Math.Min(maxOrderSize + 1, foodStationsOpen + 1));

                    // NOTE: This is definitely not the most efficient way to do this, but the number in the inner loop so far are tiny
                    for (int i = 0; i < orderSize; ++i)
                    {
                        // Starts at a random open station and probes forward cyclically to the
                        // first item not already ordered; the size cap above keeps enough distinct
                        // items available.
                        int adderIndex = RNG.Next(foodStationsOpen);
                        while (customer.Order.Contains(foodStations[adderIndex].FoodItem))
                        {
                            adderIndex = (adderIndex + 1) % foodStationsOpen;
                        }
                        customer.AddToOrder(foodStations[adderIndex].FoodItem);
                    }

                    counters[nextSpawnIndex].AddCustomer(customer);

                    unspawnedCustomerCount--;
                    if (customer.IsGrumpy)
                    {
                        unspawnedAngryCustomerCount--;
                    }

                    lastSpawnIndex = nextSpawnIndex;
                    // Adds an offset of 1 to countersOpen-1, so the next counter differs from the
                    // last; with 4 open and last 2 it is 3, 0 or 1. With one counter open the
                    // offset is 1 and the result stays 0.
                    nextSpawnIndex = (lastSpawnIndex + 1 + RNG.Next(countersOpen-1)) % countersOpen;

                    // The next gap is uniform between the minimum and maximum spawn periods.
                    nextCustomerSpawnPeriod = minCustomerSpawnPeriod + (float)(RNG.NextDouble()) * (maxCustomerSpawnPeriod - minCustomerSpawnPeriod);
                }
            }
        }

        private void Customer_OrderPlaced(object sender, EventArgs e)
        {
            // The controls popup appears on the first placed order, at most once per screen, and
            // only when ShowHintPopups is true.
            if (ShowHintPopups && !controlsHintPopupShown)
            {
                hintPopupVisible = true;
                controlsHintPopupShown = true;
            }
        }

        private void DrawRemainingCustomers(SpriteBatch spriteBatch)
        {
            remainingCustomerIcon.Draw(spriteBatch);

            // Total remaining counts customers still to spawn plus those counted in play at the
            // last gameplay update.
            remainingCustomerText.Text = (unspawnedCustomerCount + customersInPlay).ToString();
            remainingCustomerText.Draw(spriteBatch);
        }

        protected bool ShowHintPopups
        {
            get
            {
                // Hint popups show only when the current scene maps to save point zero.
                return FindSceneForSaving(CurrentScene) == 0;
            }
        }
    }
}
