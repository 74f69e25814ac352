using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BurgerJack
{
	/// <summary>
	/// The tray holds at most MAX_ITEMS distinct food items. Duplicates and overflow are ignored
	/// silently.
	/// </summary>
	public class Tray
	{
		public const int MAX_ITEMS = 3;

		private List<FoodItem> foodItems;

		public Tray()
		{
			foodItems = new List<FoodItem>();
		}

		/// <summary>
		/// Any index outside 0..Count-1, including a negative one, returns null instead of
		/// throwing.
		/// </summary>
		public FoodItem? GetItem( int index )
		{
			if ( index >= 0 && index < foodItems.Count )
				return foodItems[index];
			else
				return null;
		}

		/// <summary>
		/// Adds a new FoodItem to the Tray.
		/// </summary>
		/// <param name="foodItem">The foodItem to add to the Tray.</param>
		public void AddItem( FoodItem foodItem )
		{
			// We do not allow two of the same foodItems on one plate.
			if ( foodItems.Contains( foodItem ) )
				return;

			// Don't add any additional items to the Tray if we've maxed out.
			if ( foodItems.Count == MAX_ITEMS )
				return;

			foodItems.Add( foodItem );
		}

		/// <summary>
		/// Removes the provided FoodItem from the Tray.
		/// </summary>
		/// <param name="foodItem">The foodItem to remove.</param>
		public void RemoveItem( FoodItem foodItem )
		{
			// Removing an item that is not on the tray does nothing.
			if ( foodItems.Contains( foodItem ) )
				foodItems.Remove( foodItem );
		}


		/// <summary>
		/// Removes all foodItems from the Tray.
		/// </summary>
		public void ClearFoodItems()
		{
			foodItems.Clear();
		}


		/// <summary>
		/// Determines if the Tray contains the provided FoodItem.
		/// </summary>
		/// <param name="foodItem">The foodItem to search for.</param>
		/// <returns>True if the Tray contains the FoodItem, false otherwise.</returns>
		public bool ContainsItem( FoodItem foodItem )
		{
			return foodItems.Contains( foodItem );
		}

		/// <summary>
		/// Checks to see if the Tray is a match for the provided list of FoodItem (serving size).
		/// </summary>
		/// <param name="foodItemsToCompare">The foodItems to check against the Tray.</param>
		/// <returns>True if the Tray is a match for the foodItems, false otherwise.</returns>
		public bool IsMatch( IList<FoodItem> foodItemsToCompare )
		{
			// Order is ignored: counts must match and every compared item must be on the tray. An
			// empty list matches only an empty tray.
			if ( foodItemsToCompare.Count != foodItems.Count )
				return false;

			foreach ( FoodItem food in foodItemsToCompare )
			{
				if ( !foodItems.Contains( food ) )
					return false;
			}

			return true;
		}
	}
}
