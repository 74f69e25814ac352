/*
 * Abstract menu layout drawn in 1920x1080 coordinates. It shows a full background, a translucent
 * title band, a body panel and a bottom prompt strip, plus up to three optional prompts at the
 * left, middle and right. LoadContent must run before Draw: it creates every sprite and sizes the
 * title band and the prompt positions from the loaded fonts. Each frame, HandleInput passes input
 * to every non-null prompt. Draw renders everything in one SpriteBatch scaled by GameScale and
 * animates the title and prompts during transitions. It then ends that batch and calls DrawBody,
 * so subclasses add their content in their own batch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ScreenSystem;

namespace BurgerJack
{
    public abstract class BaseMenuPane : BaseBurgerJackScreen
    {
        /// <summary>
        /// Shared by all three panel sprites; white at quarter strength gives a faint light
        /// overlay.
        /// </summary>
        public static readonly Color BACKGROUND_COLOR = Color.White * 0.25f;

        private String title;

        /// <summary>
        /// Any of the three prompts may be null; every use below goes through a null-checked
        /// helper.
        /// </summary>
        private Prompt leftPrompt;
        private Prompt middlePrompt;
        private Prompt rightPrompt;

        private Sprite backgroundSprite;
        private TextSprite titleSprite;
        private Sprite titleBackgroundSprite;
        private Sprite bodyBackgroundSprite;
        private Sprite promptBackgroundSprite;

        /// <summary>
        /// The half-second transitions in both directions are the span over which Draw slides and
        /// fades the title and prompts.
        /// </summary>
        protected BaseMenuPane(String title, Prompt leftPrompt, Prompt middlePrompt, Prompt rightPrompt)
        {
            this.title = title;

            this.leftPrompt = leftPrompt;
            this.middlePrompt = middlePrompt;
            this.rightPrompt = rightPrompt;

            this.TransitionOnTime = TimeSpan.FromSeconds(0.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // Load background
            this.backgroundSprite = new Sprite(this.ScreenManager.Content.Load<Texture2D>("GFX/Menu/Menu_background"));

            // Load title
            this.titleSprite = new TextSprite(this.ScreenManager.Content.Load<SpriteFont>("GFX/Game_Font/Header_Font"));
            this.titleSprite.Text = this.title;
            this.titleSprite.OriginPreset = OriginPreset.TopCenter;
            // 960 is the horizontal middle of the 1920-wide layout, so with the TopCenter origin
            // the title is centered on screen.
            this.titleSprite.Position = new Vector2(960, 100);

            // Load title/body backgrounds
            this.titleBackgroundSprite = new Sprite(this.ScreenManager.Content.Load<Texture2D>("GFX/Cutscenes/Dialog_background"));
            this.titleBackgroundSprite.Color = BACKGROUND_COLOR;
            // The vertical scale is taken from the title text's height, so the band follows the
            // size of the header font.
            this.titleBackgroundSprite.Scale = new Vector2(1.0f, this.titleSprite.Size.Y);
            this.titleBackgroundSprite.OriginPreset = OriginPreset.UpperLeft;
            this.titleBackgroundSprite.Position = new Vector2(0, 100);

            this.bodyBackgroundSprite = new Sprite(this.ScreenManager.Content.Load<Texture2D>("GFX/Cutscenes/Dialog_background"));
            this.bodyBackgroundSprite.Color = BACKGROUND_COLOR;
            this.bodyBackgroundSprite.Scale = new Vector2(1.0f, 550f);
            this.bodyBackgroundSprite.OriginPreset = OriginPreset.UpperLeft;
            this.bodyBackgroundSprite.Position = new Vector2(0, 300);

            this.promptBackgroundSprite = new Sprite(this.ScreenManager.Content.Load<Texture2D>("GFX/Cutscenes/Dialog_background"));
            this.promptBackgroundSprite.Color = BACKGROUND_COLOR;
            this.promptBackgroundSprite.OriginPreset = OriginPreset.LowerLeft;
            // With a LowerLeft origin at y=980 the strip extends upward; its height is set on
            // every Draw from the tallest prompt.
            this.promptBackgroundSprite.Position = new Vector2(0, 980);

            // Load prompts   
            LoadPromptSafe(this.leftPrompt,   this.ScreenManager.Content);
            LoadPromptSafe(this.middlePrompt, this.ScreenManager.Content);
            LoadPromptSafe(this.rightPrompt,  this.ScreenManager.Content);

            // Set positions
            if (this.leftPrompt   != null) this.leftPrompt.Position   = new Vector2(200,  980) - new Vector2(0, this.leftPrompt.Size.Y);
            if (this.middlePrompt != null) this.middlePrompt.Position = new Vector2(960,  980) - new Vector2(0.5f * this.middlePrompt.Size.X, this.middlePrompt.Size.Y);
            if (this.rightPrompt  != null) this.rightPrompt.Position  = new Vector2(1720, 980) - this.rightPrompt.Size;
        }

        private static void LoadPromptSafe(Prompt prompt, ContentManager content )
        {
            if (prompt != null)
            {
                prompt.LoadContent(content);
            }
        }

        /// <summary>
        /// Every non-null prompt receives the same input, together with the controlling player and
        /// the audio service.
        /// </summary>
        public override void HandleInput(InputState input, GameTime gameTime)
        {
            base.HandleInput(input, gameTime);

            HandleInputForPromptSafe(this.leftPrompt, input, this.ControllingPlayer, this.Audio, gameTime);
            HandleInputForPromptSafe(this.middlePrompt, input, this.ControllingPlayer, this.Audio, gameTime);
            HandleInputForPromptSafe(this.rightPrompt, input, this.ControllingPlayer, this.Audio, gameTime);
        }

        private static void HandleInputForPromptSafe(Prompt prompt, InputState input, PlayerIndex? controllingPlayer, IBurgerJackAudioService audio, GameTime gameTime)
        {
            if (prompt != null)
            {
                prompt.HandleInput(input, controllingPlayer, audio, gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
            // GameScale is the batch transform, so all positions drawn here are in 1920x1080
            // layout units.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None,
                              RasterizerState.CullCounterClockwise, null, this.GameScale);

            // Draw background
            this.backgroundSprite.Draw(spriteBatch);

            this.titleBackgroundSprite.Draw(spriteBatch);
            this.bodyBackgroundSprite.Draw(spriteBatch);
            // Recomputed on every draw so the strip always matches the tallest current prompt, or
            // has zero height when there are none.
            this.promptBackgroundSprite.Scale = new Vector2(1f, FindPromptBackgroundHeight());
            this.promptBackgroundSprite.Draw(spriteBatch);

            // Elements move 256 units when arriving and 512 when leaving, scaled by
            // TransitionPosition squared. At position 0.5 the offset is 64 while transitioning on
            // and 128 while transitioning off.
            float distance = ScreenState == ScreenState.TransitionOn ? 256 : 512;
            float progress = distance * (float)Math.Pow(TransitionPosition, 2);

            // Draw title
            Vector2 normalPosition = this.titleSprite.Position;
            this.titleSprite.Position = normalPosition + new Vector2(0, -progress);
            // Opacity falls to zero as TransitionPosition reaches 1.
            this.titleSprite.Color = Color.White * (1.0f - TransitionPosition);
            this.titleSprite.Draw(spriteBatch);
            this.titleSprite.Position = normalPosition;

            // Draw prompts
            Vector2 offset = ((ScreenState == ScreenState.TransitionOn) ? -1.0f : 1.0f) * new Vector2(progress, 0);
            Color color = Color.White * (1.0f - TransitionPosition);

            DrawPromptSafe(this.leftPrompt,   offset, color, spriteBatch);
            DrawPromptSafe(this.middlePrompt, offset, color, spriteBatch);
            DrawPromptSafe(this.rightPrompt,  offset, color, spriteBatch);

            spriteBatch.End();

            // Called after End, so DrawBody must begin its own batch, and whatever it draws
            // appears above the panels and prompts.
            this.DrawBody(gameTime);

            base.Draw(gameTime);
        }

        /// <summary>
        /// Uses the same temporary offset as the title: position and color are set for this draw,
        /// and only the position is restored afterwards.
        /// </summary>
        private static void DrawPromptSafe(Prompt prompt, Vector2 offset, Color color, SpriteBatch spriteBatch)
        {
            if (prompt != null)
            {
                Vector2 normalPosition = prompt.Position;
                prompt.Position = prompt.Position + offset;
                prompt.Color = color;
                prompt.Draw(spriteBatch);
                prompt.Position = normalPosition;
            }
        }

        /// <summary>
        /// Height of the tallest prompt present, or 0 if there are none; heights 40, none and 60
        /// give 60.
        /// </summary>
        private float FindPromptBackgroundHeight()
        {
            float height = this.leftPrompt   != null ? this.leftPrompt.Size.Y   : 0f;
                  height = Math.Max(height, this.middlePrompt != null ? this.middlePrompt.Size.Y : 0f);
                  height = Math.Max(height, this.rightPrompt  != null ? this.rightPrompt.Size.Y  : 0f);

            return height;
        }

        /// <summary>
        /// Hook for the subclass's content; the default draws nothing.
        /// </summary>
        protected virtual void DrawBody(GameTime gameTime)
        {
        }
    }
}
