using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ScreenSystem;

namespace BurgerJack
{
	/// <summary>
	/// Abstract base class for all gameplay screens. Provides basic functions like pausing, update states, etc. Also
	/// provides the Scoreboard and Cook.
	/// </summary>
	public abstract class BaseGameplaySceen : BaseScriptScreen
	{
		#region Constants
		// protected constants
		/// <summary>
		/// The number of rows the Cook has to move.
		/// </summary>
		protected const int NUM_ROWS = 4;
		// private constant parameters
		/// <summary>
		/// Custom constants to specify how long the jingle for winning and losing the game lasts.
		/// </summary>
		private const float WIN_SECS = 10f, LOSE_SECS = 3f;
		// protected constant arrays
		/// <summary>
		/// Arrays to store the Start and Ending Points of each Cooks rectangular movement area, 
		/// used to calculate his row movement ranges.
		/// </summary>
		protected static readonly Vector2[] COUNTER_STARTS = 
			new Vector2[] { new Vector2(0f, 346f), new Vector2(0f, 528f), new Vector2(0f, 714f), new Vector2(0f, 902f) },
			COUNTER_ENDS = 
				new Vector2[] { new Vector2(1232f, 346f), new Vector2(1250f, 528f), new Vector2(1277f, 714f), new Vector2(1304f, 902f) };
		/// <summary>
		/// Array of the positions of the food station icons.
		/// </summary>
		protected static readonly Vector2[] FOOD_STATION_ICONS =
				new Vector2[] { new Vector2(1570f, 370f), new Vector2(1640f, 450f), new Vector2(1710f, 590f), new Vector2(1710f, 820f) };
		#endregion
		#region Properties

		/// <summary>
		/// Returns whether the game ended in a loss.
		/// </summary>
		protected bool EndedInLoss 
		{ 
			// Set only by TriggerLoss and never cleared. TriggerLoss does not check the state, so
			// a loss after a win still overrides the win's duration and outcome.
			get; 
			private set; 
		}

		/// <summary>
		/// Specifies the time of day. This determines the appearance of the level.
		/// </summary>
		protected TimeOfDay TimeOfDay
		{
			get;
			private set;
		}

		/// <summary>
		/// Specifies whether the Ice Cream machine shall be shown.
		/// </summary>
		protected bool ShowIceCreamMachine
		{
			get;
			private set;
		}

		/// <summary>
		/// The state of the gameplay. Can be Intro, Playing or End.
		/// </summary>
		protected GameplayScreenState GameplayScreenState
		{
			// Moves from Intro to Playing in Update. It reaches End only through TriggerWin or
			// TriggerLoss and never leaves End.
			get;
			private set;
		}

		/// <summary>
		/// Time that has passed since the beginning of the intro.
		/// </summary>
		protected TimeSpan IntroAccumulator
		{
			get;
			private set;
		}

		/// <summary>
		/// Time that has passed since the beginning of the end.
		/// </summary>
		protected TimeSpan EndAccumulator
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns whether the end has finished.
		/// </summary>
		protected bool EndTimerFinished
		{
			get
			{
				// endDuration is zero until TriggerWin or TriggerLoss sets it, so this reads true
				// before any end has started. It is only meaningful together with the End state
				// check.
				return this.EndAccumulator >= this.endDuration;
			}
		}

		/// <summary>
		/// Returns the players scoreboard, which stores his current overall score and the spawning area of new customers.
		/// </summary>
		protected Scoreboard Scoreboard
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns the player's cook, which is controlled via the player's controller.
		/// </summary>
		protected Cook Cook
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns the player's hud of allowed waste.
		/// </summary>
		protected AllowedWasteHUD AllowedWaste
		{
			get;
			private set;
		}

		/// <summary>
		/// The next screen that is being loaded after the level has ended.
		/// </summary>
		protected BaseBurgerJackScreen NextScreen
		{
			// Must be assigned before the end timer finishes, because Update passes it to
			// LoadingScreen.Load at that point.
			get;
			set;
		}
		#endregion
		#region Fields
		// various fields
		private TimeSpan introDuration; // total duration of the intro
		/// <summary>
		/// Zero until an end is triggered, then WIN_SECS or LOSE_SECS.
		/// </summary>
		private TimeSpan endDuration; // total duration of the end
		/// <summary>
		/// Handed unchanged to the Cook in LoadContent.
		/// </summary>
		private int cookMaxRowIndex; // index of the cook's maximum accessible row
		/// <summary>
		/// Handed unchanged to the Scoreboard in LoadContent.
		/// </summary>
		private int countersOpen; // number of counters open for spawning new customers
		private bool waitsForEndPrompt; // whether triggering an end prompt is expected before ending
		private bool endPromptGiven; // whether a prompt was given post game
		#endregion
		#region Sprites and graphics objects
		/// <summary>
		/// An array of the 5 parts the signature background consists of.
		/// </summary>
		protected Sprite[] BackgroundSprites
		{
			// Five parts stacked from top to bottom in index order.
			get;
			private set;
		}

		// a sprite manager for all food items
		protected FoodItemIconSpriteManager iconManager
		{
			// Shared with the Cook, which receives this same instance.
			get;
			private set;
		}

		/// <summary>
		/// A sprite for the ice cream machine.
		/// </summary>
		protected Sprite IceCreamMachineSprite
		{
			// Non-null only for Noon, independent of ShowIceCreamMachine, so draw code must check
			// for null either way.
			get;
			private set;
		}

		/// <summary>
		/// For night, in-game shadows can be enabled by drawing this shadow sprite above
		/// the background parts.
		/// </summary>
		protected Sprite ShadowSprite
		{
			// Null for Noon.
			get;
			private set;
		}

		// a pixel texture for temporary overlay of the background
		protected Texture2D PixelTexture
		{
			get;
			private set;
		}
		#endregion

		/// <summary>
		/// Constructor that provides default values to properties, fields and abstract properties. 
		/// Concrete subclasses call this constructor with appropriate values when defining the super() call.
		/// </summary>
		/// <param name="introDuration">Duration of the intro</param>
		/// <param name="initialScore">Initial score value</param>
		/// <param name="previousAttempts">Previous attempts of the level</param>
		/// <param name="initialAllowedWaste">Initial allowed waste value</param>
		/// <param name="initialAllowedComplaints">Initial allowed complaints value</param>
		/// <param name="timeOfDay">Time of day</param>
		/// <param name="showIceCreamMachine">Whether the ice cream machine shall be shown</param>
		/// <param name="countersOpen">Amount of open counters</param>
		/// <param name="cookMaxRowIndex">Index of cook's max row that he can access</param>
		/// <param name="currentScene">Index of current level scene for saving and resuming games later them</param>
		/// <param name="waitsForEndPrompt">Whether the end waits for a prompt before ending</param>
		protected BaseGameplaySceen(TimeSpan introDuration, int initialScore, int previousAttempts,
			int initialAllowedWaste, int initialAllowedComplaints, TimeOfDay timeOfDay, bool showIceCreamMachine, 
			int countersOpen, int cookMaxRowIndex, int currentScene, bool waitsForEndPrompt) 
			: base(currentScene, previousAttempts, initialScore, initialAllowedWaste, initialAllowedComplaints)
		{
			// record in-level specific constructor parameters
			this.introDuration = introDuration;
			this.TimeOfDay = timeOfDay;
			this.ShowIceCreamMachine = showIceCreamMachine;
			this.countersOpen = countersOpen;
			this.cookMaxRowIndex = cookMaxRowIndex;
			this.waitsForEndPrompt = waitsForEndPrompt;
			this.endPromptGiven = false;
		}

		/// <summary>
		/// Uses and extends from the inherited LoadContent() - loads additionally content like Cook, etc...
		/// </summary>
		public override void LoadContent()
		{
			// let the base class from ScreenSystem load default content
			base.LoadContent();

			#region Hook-Up
			// set state to intro
			this.GameplayScreenState = GameplayScreenState.Intro;
			// reset accumulators
			this.IntroAccumulator = TimeSpan.Zero;
			// Resetting here means a reload of content restarts the intro. The icon manager below
			// must exist before the Cook, which takes it as an argument.
			this.EndAccumulator = TimeSpan.Zero;
			// load food icon sprites
			this.iconManager = new FoodItemIconSpriteManager(this.ScreenManager.Content);
			// load scoreboard
			this.Scoreboard = new Scoreboard(this.InitialScore, this.countersOpen, this.ScreenManager.Content);
			// load cook
			this.Cook = new Cook(this.cookMaxRowIndex, this.iconManager, this.ScreenManager.Content);
			#endregion

			// load background sprites
			this.BackgroundSprites = new Sprite[5];
			// Each part is placed directly below the previous one by adding its height. With five
			// parts 216 px tall, they land at y = 0, 216, 432, 648 and 864.
			Vector2 nextBackgroundSpriteTransform = Vector2.Zero;
			// load based on time of day
			switch (this.TimeOfDay)
			{
				case TimeOfDay.Morning:
					// for all five background sprites
					for (int i = 0; i < this.BackgroundSprites.Length; i++)
					{
						// load morning background sprite
						this.BackgroundSprites[i] =
							new Sprite(this.ScreenManager.Content.Load<Texture2D>("GFX/Ingame/Background/Background_Morning/m" + (i + 1)));
						// set shift position and update it
						this.BackgroundSprites[i].Position = nextBackgroundSpriteTransform;
						nextBackgroundSpriteTransform += new Vector2(0, this.BackgroundSprites[i].Size.Y);
					}
					// no ice cream machine
					this.IceCreamMachineSprite = null;
					// but shadow for in game shadows option
					this.ShadowSprite = new Sprite(
						this.ScreenManager.Content.Load<Texture2D>(
							"GFX/Ingame/Background/Background_Morning/Ingame_background_morning_shadow"));
					// position: lower left screen corner
					this.ShadowSprite.OriginPreset = OriginPreset.LowerLeft;
					// The LowerLeft origin with y = 1080 pins the shadow's bottom edge to the
					// bottom of the 1920x1080 space, whatever the texture height. The preset is
					// set after loading so it uses the real size.
					this.ShadowSprite.Position = new Vector2(0, 1080);
					break;
				case TimeOfDay.Noon:
					// for all five background sprites
					for (int i = 0; i < this.BackgroundSprites.Length; i++)
					{
						// load noon background sprite
						this.BackgroundSprites[i] =
							new Sprite(this.ScreenManager.Content.Load<Texture2D>("GFX/Ingame/Background/Background_Noon/n" + (i + 1)));
						// set shift position and update it
						this.BackgroundSprites[i].Position = nextBackgroundSpriteTransform;
						nextBackgroundSpriteTransform += new Vector2(0, this.BackgroundSprites[i].Size.Y);
					}
					// load ice cream machine sprite
					this.IceCreamMachineSprite =
						new Sprite(this.ScreenManager.Content.Load<Texture2D>(
							"GFX/Ingame/Background/Background_Noon/Icecream_machine"));
					// set position
					this.IceCreamMachineSprite.Position = new Vector2(1610, 650);
					// don't show shadow
					this.ShadowSprite = null;
					break;
				// The night shadow keeps the Sprite defaults: position zero and origin zero, so it
				// is drawn from the top-left corner.
				case TimeOfDay.Night:
					// for all five background sprites
					for (int i = 0; i < this.BackgroundSprites.Length; i++)
					{
						// load night background sprite
						this.BackgroundSprites[i] =
							new Sprite(this.ScreenManager.Content.Load<Texture2D>("GFX/Ingame/Background/Background_Night/e" + (i + 1)));
						// set shift position and update it
						this.BackgroundSprites[i].Position = nextBackgroundSpriteTransform;
						nextBackgroundSpriteTransform += new Vector2(0, this.BackgroundSprites[i].Size.Y);
					}
					// no ice cream machine
					this.IceCreamMachineSprite = null;
					// but shadow for in game shadows option
					this.ShadowSprite = new Sprite(
						this.ScreenManager.Content.Load<Texture2D>(
							"GFX/Ingame/Background/Background_Night/Ingame_background_night_shadow"));
					break;
				default:
					// Any other TimeOfDay aborts loading, so the HUD and pixel texture below are
					// never created.
					throw new Exception("invalid time of day - background sprites not found");
			}

			// load hud
			this.AllowedWaste = new AllowedWasteHUD(this.InitialAllowedWaste, this.ScreenManager.Content);

			// load pixel texture
			this.PixelTexture = new Texture2D(
				(this.ScreenManager.Content.ServiceProvider.GetService(typeof(IGraphicsDeviceService))
				as IGraphicsDeviceService).GraphicsDevice, 1, 1);
			// A 1x1 white pixel, stretched and multiplied by a tint, draws solid overlays in
			// exactly the tint colour.
			this.PixelTexture.SetData<Color>(new Color[] { Color.White });
		}

		/// <summary>
		/// Uses and extends from the inherited HandleInput() - handles pausing, input by cook, 
		/// leaving a post game prompt.
		/// </summary>
		/// <param name="input">InputState object storing everything related to input state</param>
		/// <param name="gameTime">Snapshot of game execution timing</param>
		public override void HandleInput(InputState input, GameTime gameTime)
		{
			// let the base class check input first
			base.HandleInput(input, gameTime);

			// when the gameplay isn't in the end
			if (this.GameplayScreenState != GameplayScreenState.End)
			{
				// only if there is a controlling player
				if (this.ControllingPlayer != null)
				{
					// look up the state of the players gamepad
					GamePadState gamepadState = input.CurrentGamePadStates[(int)this.ControllingPlayer.Value];
					// if the controller professes itself not connected,
					if (!gamepadState.IsConnected)
					{
						// but it was connected before,
						if (input.GamePadWasConnected[(int)this.ControllingPlayer.Value])
						{
							// pause
							Pause();
							// Returning skips the Escape/Start check, so a second pause screen is
							// not opened in the same frame.
							return;
						}
					}
				}

				// check player input for pausing the game
				if (input.IsNewKeyPress(Keys.Escape, this.ControllingPlayer) || 
					input.IsNewButtonPress(Buttons.Start, this.ControllingPlayer))
				{
					// pause
					Pause();
				}

				// check for player's input for moving the cook down
				if (input.IsKeyHeld(Keys.Down, this.ControllingPlayer) ||
					input.IsButtonHeld(Buttons.DPadDown, this.ControllingPlayer) ||
					input.IsButtonHeld(Buttons.LeftThumbstickDown, this.ControllingPlayer))
				{
					// move
					Cook.MoveDown();
				}
				// check for player's input for moving the cook up
				if (input.IsKeyHeld(Keys.Up, this.ControllingPlayer) ||
					input.IsButtonHeld(Buttons.DPadUp, this.ControllingPlayer) ||
					input.IsButtonHeld(Buttons.LeftThumbstickUp, this.ControllingPlayer))
				{
					// move
					Cook.MoveUp();
				}
			}

			// when gameplay is ended and end is finished and the prompt shall be waited for
			if (this.GameplayScreenState == GameplayScreenState.End && this.EndTimerFinished && this.waitsForEndPrompt)
			{
				// check for menu selection key
				if (input.IsMenuSelect(this.ControllingPlayer))
				{
					// record that the end prompt was given
					this.endPromptGiven = true;
				}
			}
		}

		/// <summary>
		/// A final method overriding the general abstract Update() method of Screen from the ScreenSystem.
		/// Handles updating according to current state of the gameplay.
		/// </summary>
		/// <param name="gameTime">Snapshot of game execution timing</param>
		/// <param name="otherScreenHasFocus">Whether another screen has focus</param>
		/// <param name="coveredByOtherScreen">Whether another screen covers the screen</param>
		public sealed override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			// let the base class check input first
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

			// when there's focus,
			if (!otherScreenHasFocus)
			{
				// update needed stuff according to state of gameplay
				switch (this.GameplayScreenState)
				{
					// The frame that passes introDuration switches to Playing without calling
					// UpdateIntro. UpdateGameplay first runs on the next frame. An accumulator
					// exactly equal to the duration still counts as intro.
					case GameplayScreenState.Intro:
						// accumulate
						this.IntroAccumulator += gameTime.ElapsedGameTime;
						// if the duration limit has been reached
						if (this.IntroAccumulator > this.introDuration)
						{
							// switch to playing state
							this.GameplayScreenState = GameplayScreenState.Playing;
						}
						else
						{
							// update anything specific to the intro
							UpdateIntro(gameTime);
						}
						break;
					// Any unrecognised state is treated as Playing.
					case GameplayScreenState.Playing:
					default:
						// basically, check if the day is over, and if yes, then check if the player won or lost
						UpdateGameplay(gameTime);
						break;
					// A loss always proceeds once the timer finishes. A win waits for the
					// menu-select prompt only when waitsForEndPrompt is set.
					case GameplayScreenState.End:
						// accumulate
						this.EndAccumulator += gameTime.ElapsedGameTime;
						// when the ending is finished
						if (this.EndTimerFinished)
						{
							// load next screen directly if no prompt is expected and game was lost or player gave expected prompt
							if (!this.waitsForEndPrompt || this.endPromptGiven || this.EndedInLoss)
							{
								// next screen
								LoadingScreen.Load(this.ScreenManager, false, this.ControllingPlayer, this.NextScreen);
							}
						}
						// else update everything specific to the ending
						else
						{
							// UpdateEnd stops being called once the end timer has finished.
							UpdateEnd(gameTime);
						}
						break;
				}
				// These run in every state, including intro and end, but freeze while another
				// screen has focus.
				Cook.Update(gameTime);
				Scoreboard.Update(gameTime);
				AllowedWaste.Update(gameTime);
			}
		}

		/// <summary>
		/// Uses and extends from the inherited Draw() - draws the fading overlay while the screen
		/// is transitioning.
		/// </summary>
		/// <param name="gameTime">Snapshot of game execution timing</param>
		public override void Draw(GameTime gameTime)
		{
			// Only the transition fade is drawn here. The fade is drawn before base.Draw runs.
			SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;

			// begin sprite batch
			spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp,
				DepthStencilState.None, RasterizerState.CullCounterClockwise, null, GameScale);

			#region Screen Transition (Fade)
			// draw overlay with transition alpha only when screen is leaving or entering
			if (this.ScreenState == ScreenState.TransitionOff || this.ScreenState == ScreenState.TransitionOn)
			{
				// Coordinates are in the 1920x1080 space transformed by GameScale. A
				// TransitionPosition of 0.5 gives half-transparent black, and 1 gives full black.
				spriteBatch.Draw(this.PixelTexture, new Rectangle(0, 0, 1920, 1080),
					Color.Black * TransitionPosition);
			}
			#endregion

			// end sprite batch
			spriteBatch.End();

			// finally let base class do some drawing
			base.Draw(gameTime);
		}

		/// <summary>
		/// Abstract update method called when Intro state has been reached. Concrete subclasses
		/// have to implement this to handle in-level specific intro stuff.
		/// </summary>
		/// <param name="gameTime">Snapshot of game execution timing</param>
		protected virtual void UpdateIntro(GameTime gameTime)
		{
		}

		/// <summary>
		/// Abstract update method called when end state has been reached. Concrete subclasses
		/// have to implement this to handle in-level specific end stuff.
		/// </summary>
		/// <param name="gameTime">Snapshot of game execution timing</param>
		protected virtual void UpdateEnd(GameTime gameTime)
		{
		}

		/// <summary>
		/// Abstract update method called when the gameplay state has been reached. Concrete subclasses
		/// have to implement this to handle in-level specific update factors. Makes sure the end will be
		/// triggered in concrete subclasses.
		/// </summary>
		/// <param name="gameTime">Snapshot of game execution timing</param>
		protected virtual void UpdateGameplay(GameTime gameTime)
		{
		}

		/// <summary>
		/// This method is called when the player wins.
		/// </summary>
		protected virtual void TriggerWin()
		{
			// if the gameplay is not already in its " end state",
			if (this.GameplayScreenState != GameplayScreenState.End)
			{
				// start the win duration
				this.endDuration = TimeSpan.FromSeconds(WIN_SECS);
				// set the gameplay state to ended
				this.GameplayScreenState = GameplayScreenState.End;
				// let music fade out
				Audio.StopMusic();
				// play winning jingle
				Audio.PlaySoundEffect(BurgerJackSoundEffect.WinningJingle);
			}
		}

		/// <summary>
		/// This method is called when the player loses.
		/// </summary>
		protected virtual void TriggerLoss()
		{
			// start the loss duration (doesn't matter if wasn't finished previously since a loss directly ends the whole thing)
			this.endDuration = TimeSpan.FromSeconds(LOSE_SECS);
			// set the gameplay state to ended
			this.GameplayScreenState = GameplayScreenState.End;
			// record that the end was in loss
			this.EndedInLoss = true;
			// let music fade out
			Audio.StopMusic();
			// play loosing jingle
			Audio.PlaySoundEffect(BurgerJackSoundEffect.LosingJingle);
		}

		/// <summary>
		/// Method pausing the game. Adds a pause screen with appropriate prompts to the screen manager.
		/// Pauses the music and gameplay background effects, then plays a click sound.
		/// Level is saved on Save and Quit prompt if the level is saveable.
		/// </summary>
		protected void Pause()
		{
			// create prompts
			Prompt leftPrompt = null, middlePrompt = null, rightPrompt = null;

			#region Creating Prompts
			// depending on whether the current scene is saveable,
			if (FindSceneForSaving(this.CurrentScene) == 0 || Guide.IsTrialMode)
			{
				// then only quit
				leftPrompt = new QuitPrompt();
			}
			else
			{
				// else make it a saving quit prompt
				leftPrompt = new SaveAndQuitPrompt();
			}

			// in trial mode,
			if (Guide.IsTrialMode)
			{
				// make the middle prompt a buy button
				middlePrompt = new BuyPrompt();
			}

			// always make right prompt a resume prompt
			rightPrompt = new ResumePrompt();

			// create pause screen
			PauseScreen pauseScreen = new PauseScreen(leftPrompt, middlePrompt, rightPrompt);
			#endregion

			#region Prompt Reactions
			// default reactions
			// if the game can't be saved at the current level,
			if (FindSceneForSaving(this.CurrentScene) == 0 || Guide.IsTrialMode)
			{
				// subscribe to the quit prompt
				leftPrompt.OnSelected += delegate(Object s, EventArgs e)
				{
					// create additional confirm box - yes and no
					Prompt confirmPrompt = new ConfirmPrompt();
					// This branch quits without saving.
					Prompt cancelPrompt = new CancelPrompt();

					// create mini popup window with background pane as text
					TextMenuPane dialogBox = new TextMenuPane("Are you sure?",
						"Are you sure you want to quit?",
						confirmPrompt,
						null,
						cancelPrompt);

					// subscribe to the user's reaction
					confirmPrompt.OnSelected += delegate(Object dSender, EventArgs dEventArgs)
					{
						// when confirmed, quit
						LoadingScreen.Load(this.ScreenManager, false, this.ControllingPlayer, new MainMenu());
						// as well as the gameplay sounds
						Audio.StopGameplaySounds();
					};
					// just cancel
					cancelPrompt.OnSelected += delegate(Object dSender, EventArgs dEventArgs)
					{
						// cancel
						dialogBox.ExitScreen();
					};

					// show screen as additional instead of replacing
					this.ScreenManager.AddScreen(dialogBox, null);
				};
			}
			// level can be saved when game is exited from there on
			else
			{
				// subscribe to the quit and save prompt
				leftPrompt.OnSelected += delegate(Object s, EventArgs e)
				{
					// create additional confirm box - yes and no
					Prompt confirmPrompt = new ConfirmPrompt();
					// Confirming saves before the main menu is loaded, so progress resumes from
					// the start of this level.
					Prompt cancelPrompt = new CancelPrompt();

					// create mini popup window with background pane as text
					TextMenuPane dialogBox = new TextMenuPane("Are you sure?",
						"Your progress will be saved " +
						"and you can \ncontinue from the start of this level.  \nAre you sure you want to quit?", 
						confirmPrompt,
						null,
						cancelPrompt);

					// subscribe to the user's reaction
					confirmPrompt.OnSelected += delegate(Object dSender, EventArgs dEventArgs)
					{
						// save game first
						SaveGame();
						// then quit
						LoadingScreen.Load(this.ScreenManager, false, this.ControllingPlayer, new MainMenu());
						// as well as the gameplay sounds
						Audio.StopGameplaySounds();
					};
					// just cancel
					cancelPrompt.OnSelected += delegate(Object dSender, EventArgs dEventArgs)
					{
						// cancel
						dialogBox.ExitScreen();
					};

					// show screen as additional instead of replacing
					this.ScreenManager.AddScreen(dialogBox, null);
				};
			}

			// in trial mode,
			if (Guide.IsTrialMode)
			{
				// subscribe to the middle prompt
				middlePrompt.OnSelected += delegate(Object s, EventArgs e)
				{
					// permit only players that can show the marketplace,
					if (this.ControllingPlayer != null &&
						Gamer.SignedInGamers[this.ControllingPlayer.Value] != null &&
						Gamer.SignedInGamers[this.ControllingPlayer.Value].Privileges.AllowPurchaseContent)
					{
						// show the marketplace
						try
						{
							// The null check above guarantees ControllingPlayer has a value for
							// this cast. If the guide is already open, the request is dropped.
							Guide.ShowMarketplace((PlayerIndex)this.ControllingPlayer);
						}
						catch (GuideAlreadyVisibleException)
						{
							// no need to notify - no need to show up
						}
					}
				};
			}

			// subscribe to the right prompt
			rightPrompt.OnSelected += delegate(Object s, EventArgs e)
			{
				// hide pause menu
				pauseScreen.ExitScreen();
				// resume music
				Audio.ResumeMusic();
				// as well as the gameplay sounds
				Audio.ResumeGameplaySounds();
			};
			#endregion

			// add the pause screen while keeping the other screens
			this.ScreenManager.AddScreen(pauseScreen, this.ControllingPlayer);

			// pause music
			Audio.PauseMusic();
			// as well as the gameplay sounds
			Audio.PauseGameplaySounds();

			// trigger click sound
			Audio.PlaySoundEffect(BurgerJackSoundEffect.MenuClick);
		}
	}
}
