using System.Collections.Generic;
using System.Linq;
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
	/// A subclass of the simple Sprite class that allows storing and drawing a particular
	/// frame of a sprite sheet by using simple frame IDs when a frame rectangle is added.
	/// </summary>
	public class SpriteSheet : Sprite
	{
		// frame map
		private Dictionary<int, Rectangle> frameRectangles;

		/// <summary>
		/// Sets the current frame of the spriteSheet by its id.
		/// </summary>
		public int Frame
		{
			// Write-only. An id never passed to AddFrame makes the dictionary lookup throw
			// KeyNotFoundException.
			set
			{
				// set into source rectangle
				SourceRectangle = frameRectangles[value];
			}
		}

		/// <summary>
		/// Constructor to create a SpriteSheet manually from a sprite
		/// sheet texture.
		/// </summary>
		/// <param name="texture">Texture of the sprite sheet</param>
		public SpriteSheet(Texture2D texture) : base(texture)
		{
			// create mapping dictionary
			this.frameRectangles = new Dictionary<int, Rectangle>();
		}

		/// <summary>
		/// Method to add a rectangle of a frame of the sprite sheet with a certain
		/// id.
		/// </summary>
		/// <param name="frameID">ID of the frame</param>
		/// <param name="sourceRectangle">Rectangle to store for id</param>
		public void AddFrame(int frameID, Rectangle sourceRectangle)
		{
			// Dictionary.Add throws ArgumentException on a duplicate id, so a frame rectangle
			// can't be replaced once added.
			frameRectangles.Add(frameID, sourceRectangle);
		}
	}
}
