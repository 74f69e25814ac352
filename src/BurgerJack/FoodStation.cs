using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BurgerJack
{
    /// <summary>
    /// Represents a station in the kitchen for cooking a type of food.
    /// </summary>
    public class FoodStation
    {
        #region Fields

        FoodItemIconSpriteManager iconManager;
        Vector2 iconBottomCenterPosition;

        #endregion

        #region Properties

        /// <summary>
        /// Gets whether this kitchen station is in service.
        /// </summary>
        public bool InService { get; private set; }

        /// <summary>
        /// Gets the food associated with this food station.
        /// </summary>
        public FoodItem FoodItem { get; private set; }
        #endregion

        /// <summary>
        /// Creates a new kitchen station.
        /// </summary>
        public FoodStation(FoodItem foodItem, bool inService, Vector2 iconBottomCenterPosition, FoodItemIconSpriteManager iconManager)
        {
            this.InService = inService;
            this.FoodItem = foodItem;
            this.iconManager = iconManager;
            this.iconBottomCenterPosition = iconBottomCenterPosition;
        }

        /// <summary>
        /// Draws the food station.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            // A station that is out of service draws nothing at all, so its icon simply vanishes
            // from the kitchen rather than being shown greyed out.
            if (InService)
            {
                // The stored position is the icon's bottom center, so the BottomCenter origin must
                // stay paired with it; another preset would shift the icon.
                iconManager.DrawBigIcon(this.FoodItem, this.iconBottomCenterPosition, OriginPreset.BottomCenter, spriteBatch);
            }
        }
    }
}
