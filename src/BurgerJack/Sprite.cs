using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BurgerJack
{
	/// <summary>
	/// A class that stores and draws a simple sprite - a rectangular 2D image with an
	/// origin, size, color, transformations, rectangle, etc...
	/// </summary>
	public class Sprite
	{
		// simple fields
		private Texture2D texture;
		/// <summary>
		/// Null means the whole texture is used.
		/// </summary>
		private Rectangle? sourceRectangle;
		private OriginPreset originPreset;
		private Vector2 origin;
		
		/// <summary>
		/// The position to draw the sprite at.
		/// </summary>
		public Vector2 Position
		{
			get;
			set;
		}

		/// <summary>
		/// The source rectangle of the texture that defines the sprite.
		/// </summary>
		public Rectangle? SourceRectangle
		{
			get
			{
				return sourceRectangle;
			}
			// Size must be updated before the origin, because UpdateOrigin reads Size and
			// HalfSize.
			set
			{
				// update rectangle
				this.sourceRectangle = value;
				// update size
				UpdateSize();
				// update origin to maintain it at same corner origin presets
				UpdateOrigin();
			}
		}

		/// <summary>
		/// The origin preset corner to orient the sprite on its position.
		/// Shortcut for origins at the corners and sides of a rectangular sprite.
		/// </summary>
		public OriginPreset OriginPreset
		{
			get
			{
				return originPreset;
			}
			// Setting None leaves the current origin unchanged.
			set
			{
				// update preset
				this.originPreset = value;
				// update origin
				UpdateOrigin();
			}
		}

		// the origin of the sprite
		public Vector2 Origin
		{
			get
			{
				return origin;
			}
			// Clearing the preset keeps a manually set origin fixed when the source rectangle
			// changes later.
			set
			{
				// update origin
				this.origin = value;
				// no preset anymore
				this.originPreset = OriginPreset.None;
			}
		}

		/// <summary>
		/// The rotation to draw the sprite rotated around its origin.
		/// </summary>
		public float Rotation
		{
			get;
			set;
		}

		/// <summary>
		/// The scaling to draw the sprite with its origin at the sprite position.
		/// </summary>
		public Vector2 Scale
		{
			get;
			set;
		}

		/// <summary>
		/// The size of the sprite (full, not halved).
		/// </summary>
		public Vector2 Size
		{
			get;
			private set;
		}

		/// <summary>
		/// Half the size of the sprite.
		/// </summary>
		public Vector2 HalfSize
		{
			get;
			private set;
		}

		/// <summary>
		/// The color to draw the sprite in.
		/// </summary>
		public Color Color
		{
			get;
			set;
		}

		/// <summary>
		/// The sprite effect to affect drawing mode of the sprite with - 
		/// like horizontal or vertical flipping.
		/// </summary>
		public SpriteEffects SpriteEffects
		{
			get;
			set;
		}

		/// <summary>
		/// Constructor that takes only a texture with default values.
		/// </summary>
		/// <param name="texture">The texture of the sprite</param>
		public Sprite(Texture2D texture)
		{
			// set texture
			this.texture = texture;
			
			// default values
			this.SourceRectangle = null;
			// Assigning null through the property runs UpdateSize, which computes Size from the
			// texture. It must come after the texture is set.
			this.Position = Vector2.Zero;
			// This leaves the preset at None, so later size changes do not move the origin.
			this.Origin = Vector2.Zero;
			this.Rotation = 0;
			this.Scale = Vector2.One;
			this.Color = Color.White;
			this.SpriteEffects = SpriteEffects.None;
		}

		/// <summary>
		/// Draws the sprite on a sprite batch - assumes the sprite batch has already began.
		/// </summary>
		/// <param name="spriteBatch">The sprite batch to draw the sprite on</param>
		public void Draw(SpriteBatch spriteBatch)
		{
			// just set a depth layer and use default parameters
			spriteBatch.Draw(this.texture, Position, SourceRectangle, Color, Rotation, Origin, Scale,
				SpriteEffects, 0);
		}

		/// <summary>
		/// Helper method updating the size of the sprite (and the halved
		/// size) based on the source rectangle.
		/// If there is no source rectangle set, the size will be the entire
		/// texture size.
		/// </summary>
		private void UpdateSize()
		{
			// if source rectangle isn't set,
			if (!this.SourceRectangle.HasValue)
			{
				// update size to texture size
				this.Size = new Vector2(texture.Width, texture.Height);
				// update half size accordingly
				this.HalfSize = new Vector2(texture.Width / 2, texture.Height / 2);
			}
			// else
			else
			{
				// update size to source rectangle size
				this.Size = new Vector2(SourceRectangle.Value.Width, SourceRectangle.Value.Height);
				// update half size accordingly
				this.HalfSize = new Vector2(SourceRectangle.Value.Width / 2, SourceRectangle.Value.Height / 2);
			}
		}

		/// <summary>
		/// Helper method updating the sprite's origin based on its origin 
		/// preset.
		/// </summary>
		private void UpdateOrigin()
		{
			// HalfSize comes from integer division, so a 75-pixel side gives 37. Center on a 75x75
			// sprite is therefore (37, 37), while LowerRight is (75, 75).
			Vector2 halfSize = this.HalfSize; // half of texture/source size
			Vector2 size = this.Size; // full texture/source size

			// switch depending on preset
			switch (this.originPreset)
			{
				case OriginPreset.UpperLeft:
					this.origin = new Vector2(0, 0);
					break;
				case OriginPreset.UpperRight:
					this.origin = new Vector2(size.X, 0);
					break;
				case OriginPreset.LowerLeft:
					this.origin = new Vector2(0, size.Y);
					break;
				case OriginPreset.LowerRight:
					this.origin = new Vector2(size.X, size.Y);
					break;
				case OriginPreset.Center:
					this.origin = new Vector2(halfSize.X, halfSize.Y);
					break;
				case OriginPreset.TopCenter:
					this.origin = new Vector2(halfSize.X, 0);
					break;
				case OriginPreset.BottomCenter:
					this.origin = new Vector2(halfSize.X, size.Y);
					break;
				case OriginPreset.LeftCenter:
					this.origin = new Vector2(0, halfSize.Y);
					break;
				case OriginPreset.RightCenter:
					this.origin = new Vector2(size.X, halfSize.Y);
					break;
				// None and any unlisted preset leave the origin as it was.
				default:
					// no preset (redundant check)
					break;
			}
		}
	}
}
