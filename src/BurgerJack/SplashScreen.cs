/*
 * Title screen that waits for a start press, makes sure the pressing player is signed in, binds
 * that player's storage, and then opens the main menu. For a signed-out player, HandleInput shows
 * the sign-in guide. For a signed-in player, it records the player index and gives Launch and
 * StorageDisconnectedAction to the storage service as callbacks. Draw fades both sprites with the
 * transition and pulses the prompt, growing it instead while the screen exits.
 */
using System;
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
    public class SplashScreen : BaseBurgerJackScreen
    {
        private const float PULSATION_FACTOR        = 0.05f;
        
        private Sprite background;
        private TextSprite prompt;

        /// <summary>
        /// Static, so the value outlives this screen. Launch passes it as the main menu's
        /// controlling player, and each new splash screen resets it to null.
        /// </summary>
        public static PlayerIndex? LaunchingPlayerIndex { get; set; }

        public SplashScreen()
            : base()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            LaunchingPlayerIndex = null;
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // Entering the title screen unbinds any earlier player's storage device and clears its
            // ready flag.
            Storage.ClearPlayer();

            // Load Content
            background = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Menu/Splash_background"));
            
            // Init Assets
            prompt = new TextSprite(ScreenManager.Content.Load<SpriteFont>("GFX/Game_Font/Scene_Font"));
            prompt.Text = "Press Start";
            prompt.OriginPreset = OriginPreset.Center;
            prompt.Position = new Vector2(960, 600);
        }

        public override void HandleInput(ScreenSystem.InputState input, GameTime gameTime)
        {
            base.HandleInput(input, gameTime);
            
            // Looking for a "start" button press.
            PlayerIndex playerIndex;
            // playerIndex is set to the player whose select press was detected, and that player is
            // checked and bound below.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[playerIndex] == null)
                {
                    try 
                    {  
                        // Asks for a one-pane sign-in. If the guide is already open, the exception
                        // is swallowed and the press has no further effect.
                        Guide.ShowSignIn(1, false);
                    }
                    catch (GuideAlreadyVisibleException) 
                    {
                    }
                }
                else
                {
                    SplashScreen.LaunchingPlayerIndex = playerIndex;
                    // Storage runs Launch only on the first device selection for this player. The
                    // disconnect callback runs every time that player's device is disconnected.
                    Storage.SetNewPlayer(playerIndex, () => Launch(), () => StorageDisconnectedAction());
                }
            }
        }

        private void Launch()
        {
            Audio.PlaySoundEffect(BurgerJackSoundEffect.MenuClick);
            // The main menu gets the recorded index as its controlling player.
            LoadingScreen.Load(ScreenManager, false, LaunchingPlayerIndex, new MainMenu());
        }

        private void StorageDisconnectedAction()
        {
            Prompt continuePrompt = new ContinuePrompt();
            continuePrompt.OnSelected += (s, e) =>
            {
                LoadingScreen.Load(ScreenManager, false, null, new SplashScreen());
            };
            // The message pane's only prompt, on the right, reloads a fresh splash screen, which
            // resets the launching player.
            TextMenuPane menu = new TextMenuPane("Storage Disconnected", "Your storage device was disconnected.  \nReturning to title screen.", null, null, continuePrompt);

            ScreenManager.AddScreen(menu, null);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch batch = ScreenManager.SpriteBatch;

            batch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, GameScale);
                // Scaling White by 1 - TransitionPosition fades the sprite out as the transition
                // position moves toward 1.
                background.Color = Color.White * (1 - TransitionPosition);
                background.Draw(batch);

                prompt.Color = Color.White * (1 - TransitionPosition);
                // Pulse, or grow, depending on whether we're exiting or not.
                if (ScreenState == ScreenState.TransitionOff)
                {
                    float time = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    // While exiting, the scale grows by 2 per second of frame time. For example,
                    // 0.5 seconds of fade-out adds 1.0 to whatever scale the pulse had reached.
                    prompt.Scale += new Vector2(time * 2);
                }
                else
                {
                    float time = (float)gameTime.TotalGameTime.TotalSeconds;
                    // sin(6t) + 1 ranges from 0 to 2, so the scale swings between 1.0 and 1.1
                    // about once a second (a period of 2π/6 ≈ 1.05 s).
                    float pulse = (float)Math.Sin(time * 6) + 1;
                    prompt.Scale = new Vector2(1 + pulse * PULSATION_FACTOR);
                }
                prompt.Draw(batch);
            batch.End();

            base.Draw(gameTime);
        }
    }
}
