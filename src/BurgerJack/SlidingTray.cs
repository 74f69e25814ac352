/*
 * Animates a tray moving from an end position to a start position, drawing the tray, its item
 * icons and, if present, a customer. Initialize sets the path and tray and places the tray at the
 * end, where CounterProgress is 1. Update lowers CounterProgress at SPEED per second until it
 * reaches 0 at the start position, and Draw places everything from that value. CatchCustomer,
 * ReleaseCustomer and ReleaseTray hand the customer and tray in and out. After ReleaseTray, Tray
 * is null and Draw needs a new one from Initialize.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BurgerJack
{
    public class SlidingTray
    {
        /// <summary>
        /// Progress units per second, so a full slide from 1 to 0 takes about 3.3 seconds.
        /// </summary>
        public const float SPEED = 0.3f; // units: screens/second

        private Vector2 startPosition;
        private Vector2 endPosition;

        private Sprite traySprite;
        private FoodItemIconSpriteManager iconManager;

        public Tray Tray
        {
            get;
            private set;
        }

        public Customer Customer
        {
            get;
            private set;
        }

        /// <summary>
        /// 1 at endPosition and 0 at startPosition; Draw interpolates between the two with it.
        /// </summary>
        public float CounterProgress
        {
            get;
            private set;
        }

        public SlidingTray(FoodItemIconSpriteManager iconManager, ContentManager content)
        {
            this.iconManager = iconManager;

            // Initialize sprites
            this.traySprite = new Sprite(content.Load<Texture2D>("GFX/Ingame/Items/Others/Tray"));
            this.traySprite.OriginPreset = OriginPreset.UpperRight;
        }

        public void Initialize(Vector2 startPosition, Vector2 endPosition, Tray tray)
        {
            this.startPosition = startPosition;
            this.endPosition = endPosition;

            this.CounterProgress = 1.0f;

            this.Tray = tray;
            this.Customer = null;
        }

        public void CatchCustomer(Customer customer)
        {
            this.Customer = customer;
        }

        public Customer ReleaseCustomer()
        {
            Customer result = this.Customer;
            this.Customer = null;

            return result;
        }

        public Tray ReleaseTray()
        {
            Tray result = this.Tray;
            this.Tray = null;

            return result;
        }

        public void Update(GameTime gameTime)
        {
            float delta = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Clamped, so further updates keep it at 0 once the tray has arrived.
            this.CounterProgress = MathHelper.Clamp(this.CounterProgress - SlidingTray.SPEED * delta, 0f, 1f);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Draw tray blank sprite
            this.traySprite.Position = Vector2.Lerp(this.startPosition, this.endPosition, this.CounterProgress);
            // Truncated to whole units before drawing; the icons are placed from this snapped
            // position too.
            this.traySprite.Position = new Vector2((int)this.traySprite.Position.X, (int)this.traySprite.Position.Y);
            this.traySprite.Draw(spriteBatch);

            // Draw order
            Vector2 iconPosition = this.traySprite.Position - new Vector2(this.traySprite.Size.X, 0) + new Vector2(8, 12);
            // Empty slots are skipped without leaving a gap, so the icons pack to the left.
            for (int i = 0; i < Tray.MAX_ITEMS; i++)
            {
                FoodItem? item = this.Tray.GetItem(i);

                if (item != null)
                {
                    Vector2 iconSize = this.iconManager.GetSmallIconSize((FoodItem)item);
                    // Each icon is centered half its width right of the cursor, and the cursor
                    // then moves its full width. Icons 30 and 40 wide are centered at x+15 and
                    // x+50.
                    Vector2 toCenter = new Vector2(this.iconManager.GetSmallIconHalfSize((FoodItem)item).X, 0);

                    this.iconManager.DrawSmallIcon((FoodItem)item, iconPosition + toCenter, OriginPreset.Center, spriteBatch);

                    iconPosition += new Vector2(iconSize.X, 0);
                }
            }

            // Draw customer
            // don't draw the mood, because:
            // 1. the mood at the time the sliding tray is made and the mood when it comes in the window will not be the same
            // 2. we don't want to give customers waiting at the counter extra personality
            if (this.Customer != null)
                this.Customer.DrawBG(CustomerMood.Satisfied, false, this.CounterProgress, false, false, spriteBatch);
        }
    }
}
