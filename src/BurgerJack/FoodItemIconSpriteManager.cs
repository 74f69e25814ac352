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
	/// A class to manage loading and storing all small, medium and big icon sprites of
	/// food items.  A call to the constructor loads all sprites.
	/// </summary>
	public class FoodItemIconSpriteManager
	{
		// array over the item icons by size
		private Sprite[] smallIcons;
		private Sprite[] mediumIcons;
		private Sprite[] bigIcons;

		/// <summary>
		/// Constructor that uses a given content manager to load all stored icon sprites into memory.
		/// </summary>
		/// <param name="content">The content manager this manager uses to load all stored icon sprites into memory.</param>
		public FoodItemIconSpriteManager(ContentManager content)
		{
			// all food item types
			FoodItem[] foodItems = new FoodItem[]
				{
					FoodItem.Coffee,
					FoodItem.Coke,
					FoodItem.Fries,
					FoodItem.Hamburger,
					FoodItem.Hashbrown,
					FoodItem.IceCream,
					FoodItem.SausageWithEgg
				};
			// create icon arrays for all sizes
			this.smallIcons = new Sprite[foodItems.Length];
			// Slot i holds foodItems[i], but every lookup indexes by (int)foodItem. This list must
			// therefore stay in the FoodItem enum's numeric order starting at zero, or icons will
			// be swapped or out of range.
			this.mediumIcons = new Sprite[foodItems.Length];
			this.bigIcons = new Sprite[foodItems.Length];
			// go over all burger item types
			for (int i = 0; i < foodItems.Length; i++)
			{
				// load icon sprites for all sizes
				this.smallIcons[i] = 
					new Sprite(content.Load<Texture2D>(GetSmallIconPath(foodItems[i])));
				// The centre is truncated to whole pixels, so a 75x75 icon gets origin (37, 37).
				// Setting Origin clears the preset, and the first DrawIcon call with a real preset
				// replaces this centre.
				this.smallIcons[i].Origin = 
					new Vector2((int)(this.smallIcons[i].Size.X / 2.0f),
						(int)(this.smallIcons[i].Size.Y / 2.0f));
				this.mediumIcons[i] =
					new Sprite(content.Load<Texture2D>(GetMediumIconPath(foodItems[i])));
				this.mediumIcons[i].Origin =
					new Vector2((int)(this.mediumIcons[i].Size.X / 2.0f),
						(int)(this.mediumIcons[i].Size.Y / 2.0f));
				this.bigIcons[i] =
					new Sprite(content.Load<Texture2D>(GetBigIconPath(foodItems[i])));
				this.bigIcons[i].Origin =
					new Vector2((int)(this.bigIcons[i].Size.X / 2.0f),
						(int)(this.bigIcons[i].Size.Y / 2.0f));
			}
		}

		/// <summary>
		/// Querying the small icon size of a given food item type
		/// </summary>
		/// <param name="foodItem">Food item type to query the small icon size for</param>
		/// <returns>The sprite size of the given food item type</returns>
		public Vector2 GetSmallIconSize(FoodItem foodItem)
		{
			// A FoodItem value outside 0..6 throws IndexOutOfRangeException here and in the other
			// lookups.
			return this.smallIcons[(int)foodItem].Size;
		}

		/// <summary>
		/// Querying the medium icon size of a given food item type
		/// </summary>
		/// <param name="foodItem">Food item type to query the medium icon size for</param>
		/// <returns>The sprite size of the given food item type</returns>
		public Vector2 GetMediumIconSize(FoodItem foodItem)
		{
			return this.mediumIcons[(int)foodItem].Size;
		}

		/// <summary>
		/// Querying the big icon size of a given food item type
		/// </summary>
		/// <param name="foodItem">Food item type to query the big icon size for</param>
		/// <returns>The sprite size of the given food item type</returns>
		public Vector2 GetBigIconSize(FoodItem foodItem)
		{
			return this.bigIcons[(int)foodItem].Size;
		}

		/// <summary>
		/// Querying the small icon half size of a given food item type
		/// </summary>
		/// <param name="foodItem">Food item type to query half of the small icon size for</param>
		/// <returns>Half the sprite size of the given food item type</returns>
		public Vector2 GetSmallIconHalfSize(FoodItem foodItem)
		{
			return this.smallIcons[(int)foodItem].HalfSize;
		}

		/// <summary>
		/// Querying the medium icon half size of a given food item type
		/// </summary>
		/// <param name="foodItem">Food item type to query half of the medium icon size for</param>
		/// <returns>Half the sprite size of the given food item type</returns>
		public Vector2 GetMediumIconHalfSize(FoodItem foodItem)
		{
			return this.mediumIcons[(int)foodItem].HalfSize;
		}

		/// <summary>
		/// Querying the big icon half size of a given food item type
		/// </summary>
		/// <param name="foodItem">Food item type to query half of the big icon size for</param>
		/// <returns>Half the sprite size of the given food item type</returns>
		public Vector2 GetBigIconHalfSize(FoodItem foodItem)
		{
			return this.bigIcons[(int)foodItem].HalfSize;
		}

		/// <summary>
		/// Draws a given food item type icon in small size on a sprite batch at a position using an origin position preset.
		/// Assumes the sprite batch has already began.
		/// </summary>
		/// <param name="foodItem">The food item type to draw the icon for</param>
		/// <param name="position">The position to draw the icon at</param>
		/// <param name="originPreset">Origin position preset to use for drawing the icon</param>
		/// <param name="spriteBatch">The sprite batch to draw the icon on</param>
		public void DrawSmallIcon(FoodItem foodItem, Vector2 position, OriginPreset originPreset, SpriteBatch spriteBatch)
		{
			// The three arrays hold one shared sprite per item. Each draw overwrites its position
			// and preset, and these persist until the next draw.
			DrawIcon(this.smallIcons[(int)foodItem], position, originPreset, spriteBatch);
		}

		/// <summary>
		/// Draws a given food item type icon in medium size on a sprite batch at a position using an origin position preset.
		/// Assumes the sprite batch has already began.
		/// </summary>
		/// <param name="foodItem">The food item type to draw the icon for</param>
		/// <param name="position">The position to draw the icon at</param>
		/// <param name="originPreset">Origin position preset to use for drawing the icon</param>
		/// <param name="spriteBatch">The sprite batch to draw the icon on</param>
		public void DrawMediumIcon(FoodItem foodItem, Vector2 position, OriginPreset originPreset, SpriteBatch spriteBatch)
		{
			DrawIcon(this.mediumIcons[(int)foodItem], position, originPreset, spriteBatch);
		}

		/// <summary>
		/// Draws a given food item type icon in big size on a sprite batch at a position using an origin position preset.
		/// Assumes the sprite batch has already began.
		/// </summary>
		/// <param name="foodItem">The food item type to draw the icon for</param>
		/// <param name="position">The position to draw the icon at</param>
		/// <param name="originPreset">Origin position preset to use for drawing the icon</param>
		/// <param name="spriteBatch">The sprite batch to draw the icon on</param>
		public void DrawBigIcon(FoodItem foodItem, Vector2 position, OriginPreset originPreset, SpriteBatch spriteBatch)
		{
			DrawIcon(this.bigIcons[(int)foodItem], position, originPreset, spriteBatch);
		}

		/// <summary>
		/// Helper method that draws an icon sprite at a given position and origin position preset 
		/// on a sprite batch.
		/// </summary>
		/// <param name="icon">Sprite to draw</param>
		/// <param name="position">Position to draw the sprite at</param>
		/// <param name="originPreset">Origin position preset to use for drawing the sprite</param>
		/// <param name="spriteBatch">Sprite batch to draw the sprite on</param>
		private void DrawIcon(Sprite icon, Vector2 position, OriginPreset originPreset, SpriteBatch spriteBatch)
		{
			// substitute and prepare new sprite
			icon.Position = position;
			// Passing OriginPreset.None keeps whatever origin the sprite already has: the initial
			// truncated centre, or the last preset's origin.
			icon.OriginPreset = originPreset;
			// draw
			icon.Draw(spriteBatch);
		}

		/// <summary>
		/// Helper method that constructs the path of an icon sprite asset.
		/// </summary>
		/// <param name="foodItem">Food item the icon was made for</param>
		/// <param name="size">Size the icon was made for</param>
		/// <param name="postfix">Postfix in addition to food item name and size when referencing image asset path</param>
		/// <returns>Constructed path of the icon image asset</returns>
		private static string GetIconPath(FoodItem foodItem, string size, string postfix)
		{
			// start building asset path
			string path = "GFX/Ingame/Items/Food_Icons/" + size + "/Foodicon_";
			// for each food item type
			switch (foodItem)
			{
				// add appropriate name
				case FoodItem.Coffee:
					// These are asset file names, not enum names. Coffee, "Small", "_small" gives
					// "GFX/Ingame/Items/Food_Icons/Small/Foodicon_Coffee_small". Big uses an empty
					// postfix and gives ".../Big/Foodicon_Coffee".
					path += "Coffee";
					break;
				case FoodItem.Coke:
					path += "Coke";
					break;
				case FoodItem.Fries:
					path += "Fries";
					break;
				case FoodItem.Hamburger:
					path += "Hamburger";
					break;
				case FoodItem.Hashbrown:
					path += "Hashbrown";
					break;
				case FoodItem.IceCream:
					path += "Icecream";
					break;
				case FoodItem.SausageWithEgg:
					path += "Egg_Sausage";
					break;
				default:
					// An unlisted item throws while the constructor is loading, so no manager is
					// built.
					throw new Exception("food station icon not found");
			}
			// add postfix size specifier
			path += postfix;
			// return constructed path
			return path;
		}

		/// <summary>
		/// Helper method that provides the path of the small icon sprite of a certain 
		/// food item type
		/// </summary>
		/// <param name="foodItem">Food item type to get the small icon path for</param>
		/// <returns>Path to the small icon sprite of the given food item type</returns>
		private static string GetSmallIconPath(FoodItem foodItem)
		{
			// let universal method handle it
			return GetIconPath(foodItem, "Small", "_small");
		}

		/// <summary>
		/// Helper method that provides the path of the medium icon sprite of a certain 
		/// food item type
		/// </summary>
		/// <param name="foodItem">Food item type to get the medium icon path for</param>
		/// <returns>Path to the medium icon sprite of the given food item type</returns>
		private static string GetMediumIconPath(FoodItem foodItem)
		{
			// let universal method handle it
			return GetIconPath(foodItem, "Medium", "_Medium");
		}

		/// <summary>
		/// Helper method that provides the path of the big icon sprite of a certain 
		/// food item type
		/// </summary>
		/// <param name="foodItem">Food item type to get the big icon path for</param>
		/// <returns>Path to the big icon sprite of the given food item type</returns>
		private static string GetBigIconPath(FoodItem foodItem)
		{
			// let universal method handle it
			return GetIconPath(foodItem, "Big", "");
		}
	}
}
