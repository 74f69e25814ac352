#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ScreenSystem;
#endregion

namespace BurgerJack
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    public class MainMenuEntry
    {
        /// <summary>
        /// With pulsate in [0, 2], a fully selected entry's scale swings between 1.0 and 1.1.
        /// </summary>
        private const float PULSATION_FACTOR = 0.05f;
        // Whether or not this menu option is available
        private bool isAvailable;

        // We use this to interpolate the selection fading and pulsating.
        float selectionFade;

        // The text of a menu entry
        private TextSprite normal;
        private TextSprite highlighted;

        /// <summary>
        /// The height comes from the normal font only. A highlighted font of a different size will
        /// not change layout.
        /// </summary>
        public float Height { get { return normal.Size.Y; } }

        // Event raised when the menu entry is selected.
        public event EventHandler<PlayerIndexEventArgs> Selected;

        // Method raises the selected event
        public virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            // Selection is raised only when there are subscribers and the entry is available.
            // Unavailable entries ignore it silently.
            if (Selected != null)
            {
                if (isAvailable == true)
                    Selected(this, new PlayerIndexEventArgs(playerIndex));
            }
        }

        public MainMenuEntry(string text, bool isAvailable, Microsoft.Xna.Framework.Content.ContentManager content)
        {
            this.isAvailable = isAvailable;
            selectionFade = 0;
            if (isAvailable)
            {
                normal = new TextSprite(content.Load<SpriteFont>("GFX/Game_Font/Menu_normal"));
                highlighted = new TextSprite(content.Load<SpriteFont>("GFX/Game_Font/Menu_selected"));
            }
            else
            {
                // Unavailable entries use the gray font in both states, so highlighting does not
                // change their look.
                normal = new TextSprite(content.Load<SpriteFont>("GFX/Game_Font/Menu_gray"));
                highlighted = new TextSprite(content.Load<SpriteFont>("GFX/Game_Font/Menu_gray"));
            }
            // Both sprites get the same text and origin, so switching between them keeps the text
            // centred on one point.
            normal.Text = highlighted.Text = text;
            normal.OriginPreset = highlighted.OriginPreset = OriginPreset.Center;
        }

        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public void Update(bool isSelected, GameTime gameTime)
        {
            // When the menu selection changes, entries gradually fade between
            // their selected and deselected appearance, rather than instantly
            // popping to the new state.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            // At 4 per second, a full fade takes 0.25 s. The value is clamped to [0, 1].
            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }

        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 position, bool isSelected, float transitionAlpha, GameTime gameTime)
        {
            // Pulsate the size of the selected menu entry.
            float time = (float)gameTime.TotalGameTime.TotalSeconds;

            // The font switches at once on selection, but the pulse grows with selectionFade. For
            // example, fade 0.5 at a sine peak gives a scale of 1 + 2 * 0.05 * 0.5 = 1.05.
            TextSprite textToDraw = isSelected ? highlighted : normal;
            float pulsate = (float)Math.Sin(time * 6) + 1;
            textToDraw.Scale = new Vector2(1 + pulsate * PULSATION_FACTOR * selectionFade);

            // Multiplying White by alpha scales every channel, so the text fades toward
            // transparent.
            textToDraw.Color = Color.White * transitionAlpha;
            textToDraw.Position = position;

            textToDraw.Draw(spriteBatch);
        }
    }
}
