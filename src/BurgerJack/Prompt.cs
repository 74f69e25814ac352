/*
 * Defines the abstract base for on-screen button prompts, each pairing a controller button icon
 * cut from a shared sheet with a text label. Position and Color are pushed into both sprites, so
 * they require LoadContent to have created them. LoadContent also works out Size from the icon and
 * text. HandleInput maps each button to a gamepad button plus a keyboard key: B/Escape, X/X, Y/Y
 * and A/Enter. On a new press it plays a click and raises OnSelected, but only if a handler is
 * attached.
 */
using System;
using System.Linq;

#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ScreenSystem;
#endregion

namespace BurgerJack
{
    public abstract class Prompt
    {
        #region Const

        private const float INNER_PADDING = 20.0f;

        #endregion

        #region Enum

        protected enum PromptButton
        {
            A,
            B,
            X,
            Y
        }

        #endregion

        #region Fields

        private PromptButton button;
        private string text;
        private Vector2 position;
        private Color color;
        /// <summary>
        /// Stays zero until LoadContent measures the sprites.
        /// </summary>
        private Vector2 size;

        private Sprite buttonIconSprite;
        private TextSprite promptTextSprite;

        /// <summary>
        /// With no subscribers, a press is ignored entirely, with no sound and no event.
        /// </summary>
        public event EventHandler OnSelected;

        #endregion

        #region Properties

        public Vector2 Position
        {
            get { return this.position; }
            set
            {
                this.position = value;

                // Centers the icon vertically against the text. With 40-pixel text and a 64-pixel
                // icon, delta is -12, so the icon sits 12 pixels higher.
                Vector2 delta = new Vector2(0, 0.5f * (this.promptTextSprite.Size.Y - this.buttonIconSprite.Size.Y));

                this.buttonIconSprite.Position = this.position + delta;
                // The text starts after the icon width plus padding. With a 64-pixel icon it
                // starts 84 pixels right of Position.
                this.promptTextSprite.Position = this.position + new Vector2(buttonIconSprite.Size.X + Prompt.INNER_PADDING, 0);
            }
        }

        public Color Color
        {
            get { return this.color; }
            set
            {
                this.color = value;

                this.buttonIconSprite.Color = this.color;
                this.promptTextSprite.Color = this.color;
            }
        }

        public Vector2 Size
        {
            get { return this.size; }
        }

        #endregion

        protected Prompt(PromptButton button, string text)
        {
            this.button = button;
            this.text = text;

            this.position = Vector2.Zero;
            this.color = Color.White;
            this.size = Vector2.Zero;
        }

        public void LoadContent(ContentManager content)
        {
            Rectangle sourceRect;

            // Each button picks its own 64×64 cell of the button sheet. A and any other value
            // share the A cell.
            switch (button)
            {
                case PromptButton.B:
                    sourceRect = new Rectangle(140, 8, 64, 64);
                    break;
                case PromptButton.X:
                    sourceRect = new Rectangle(74, 8, 64, 64);
                    break;
                case PromptButton.Y:
                    sourceRect = new Rectangle(10, 8, 64, 64);
                    break;
                case PromptButton.A:
                default:
                    sourceRect = new Rectangle(208, 8, 64, 64);
                    break;
            }

            this.buttonIconSprite = new Sprite(content.Load<Texture2D>(@"GFX/Menu/Xbox_buttons"));
            this.buttonIconSprite.SourceRectangle = sourceRect;

            this.promptTextSprite = new TextSprite(content.Load<SpriteFont>(@"GFX/Game_Font/Scene_Font"));
            this.promptTextSprite.Text = this.text;

            // Running these through the property setters places and tints the newly created
            // sprites.
            this.Position = Vector2.Zero;
            this.Color = Color.White;

            // Width is icon width plus padding plus text width. Height is the taller of the two
            // sprites.
            this.size = new Vector2(this.buttonIconSprite.Size.X + INNER_PADDING + this.promptTextSprite.Size.X,
                Math.Max(this.buttonIconSprite.Size.Y, this.promptTextSprite.Size.Y));
        }

        public void HandleInput(InputState input, PlayerIndex? controllingPlayer, IBurgerJackAudioService audio, GameTime gameTime)
        {
            bool isSelected = false;

            switch (this.button)
            {
                case PromptButton.B:
                    // Only a new press counts, so a held button does not fire OnSelected again on
                    // later frames.
                    isSelected = input.IsNewButtonPress(Buttons.B, controllingPlayer) || input.IsNewKeyPress(Keys.Escape, controllingPlayer);
                    break;
                case PromptButton.X:
                    isSelected = input.IsNewButtonPress(Buttons.X, controllingPlayer) || input.IsNewKeyPress(Keys.X, controllingPlayer);
                    break;
                case PromptButton.Y:
                    isSelected = input.IsNewButtonPress(Buttons.Y, controllingPlayer) || input.IsNewKeyPress(Keys.Y, controllingPlayer);
                    break;
                case PromptButton.A:
                default:
                    isSelected = input.IsNewButtonPress(Buttons.A, controllingPlayer) || input.IsNewKeyPress(Keys.Enter, controllingPlayer);
                    break;
            }


            if (isSelected && this.OnSelected != null)
            {
                audio.PlaySoundEffect(BurgerJackSoundEffect.MenuClick);
                this.OnSelected(this, EventArgs.Empty);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            this.buttonIconSprite.Draw(spriteBatch);
            this.promptTextSprite.Draw(spriteBatch);
        }
    }
}
