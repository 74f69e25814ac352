using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BurgerJack
{
    /// <summary>
    /// A small object that displays a string.
    /// </summary>
    public class TextSprite
    {
        #region Fields

        SpriteFont font;
        string text;
        OriginPreset originPreset;
        Vector2 origin;

        #endregion
        #region Properties

        /// <summary>
        /// The text that will be displayed by the text sprite.
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                // Size must be recalculated before the origin, because UpdateOrigin reads Size and
                // HalfSize.
                text = value;
                UpdateSize();
                UpdateOrigin();
            }
        }

        /// <summary>
        /// The position of the text sprite.
        /// </summary>
        public Vector2 Position { get; set; }

        /// <summary>
        /// The color of the text sprite.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// The preset origin for the text sprite.
        /// </summary>
        public OriginPreset OriginPreset
        {
            get { return originPreset; }
            set
            {
                originPreset = value;
                UpdateOrigin();
            }
        }

        /// <summary>
        /// The origin of the sprite.  This point is used as the
        /// center for transformations, including rotation and scaling.
        /// </summary>
        public Vector2 Origin
        {
            get { return origin; }
            set
            {
                origin = value;
                // Setting the origin by hand switches the preset to None, so later text changes
                // leave it alone.
                originPreset = OriginPreset.None;
            }
        }

        /// <summary>
        /// The multiplier to distort the horizontal and vertical size of the text sprite.
        /// </summary>
        public Vector2 Scale { get; set; }

        /// <summary>
        /// Gets the size of the text sprite.
        /// </summary>
        public Vector2 Size { get; private set; }

        /// <summary>
        /// Gets half the size of the text sprite.
        /// </summary>
        public Vector2 HalfSize { get; private set; }
        #endregion

        #region Initialization


        /// <summary>
        /// Sets up the parameters of the text sprite with the specified font.
        /// </summary>
        /// <param name="font">The font used to display the text.</param>
        public TextSprite(SpriteFont font)
        {
            // The font is set first because assigning Text measures the string with it. An empty
            // string gives a zero size, and assigning Origin below leaves the preset at None.
            this.font = font;
            this.Text = "";
            this.Position = Vector2.Zero;
            this.Color = Color.White;
            this.Origin = Vector2.Zero;
            this.Scale = Vector2.One;
        }
        #endregion

        #region Drawing


        /// <summary>
        /// Draws the text sprite.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            // Rotation and layer depth are fixed at 0. Origin is in unscaled text pixels, and
            // Scale is applied around it.
            spriteBatch.DrawString(font, Text, Position, Color, 0,
                Origin, Scale, SpriteEffects.None, 0);
        }
        #endregion


        #region Size and Origin Updating

        /// <summary>
        /// Updates the Size variable.
        /// </summary>
        private void UpdateSize()
        {
            // A null text, or a character the font cannot draw and has no default character for,
            // makes MeasureString throw, so the Text setter fails too.
            Vector2 size = font.MeasureString(text);
            // Measured sizes are truncated to whole pixels. For example, 45.6 by 21 gives a Size
            // of 45 by 21 and a HalfSize of 22 by 10, so every preset origin falls on a whole
            // pixel.
            this.Size = new Vector2((int)size.X, (int)size.Y);
            this.HalfSize = new Vector2((int)(size.X / 2f), (int)(size.Y / 2f));
        }

        /// <summary>
        /// Updates the origin location.
        /// </summary>
        private void UpdateOrigin()
        {
            float halfWidth = HalfSize.X;
            float halfHeight = HalfSize.Y;
            float width = Size.X;
            float height = Size.Y;

            // None keeps whatever origin was last set, whether by hand or by an earlier preset.
            switch (originPreset)
            {
                case OriginPreset.UpperLeft:
                    origin = new Vector2(0, 0);
                    break;
                case OriginPreset.UpperRight:
                    origin = new Vector2(width, 0);
                    break;
                case OriginPreset.LowerLeft:
                    origin = new Vector2(0, height);
                    break;
                case OriginPreset.LowerRight:
                    origin = new Vector2(width, height);
                    break;
                case OriginPreset.Center:
                    origin = new Vector2(halfWidth, halfHeight);
                    break;
                case OriginPreset.TopCenter:
                    origin = new Vector2(halfWidth, 0);
                    break;
                case OriginPreset.BottomCenter:
                    origin = new Vector2(halfWidth, height);
                    break;
                case OriginPreset.LeftCenter:
                    origin = new Vector2(0, halfHeight);
                    break;
                case OriginPreset.RightCenter:
                    origin = new Vector2(width, halfHeight);
                    break;
                case OriginPreset.None:
                    break;
            }
        }

        #endregion
    }
}
