using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BurgerJack
{
    /// <summary>
    /// Represents a customer.
    /// </summary>
    public class Customer
    {
        #region Constants

        /// <summary>
        /// Extra padding between food items in an order, in pixels.
        /// </summary>
        private const int ORDER_PADDING = 3;
        
        /// <summary>
        /// The number of pixels the customer should bob when walking.
        /// </summary>
        private const int BOB_EXTENT = 2;

        /// <summary>
        /// The number of bobbing cycles per second while walking.
        /// </summary>
        private const float ANIMATION_RATE = 1f;
        
        /// <summary>
        /// List of customer frame widths, not counting horizontal spacing.
        /// </summary>
        private static readonly int[] FRAME_WIDTHS =
        {
            99, 152, 159, 109, 114, 141, 97, 138
        };

        /// <summary>
        /// List of horizontal spacings between customer frames.
        /// </summary>
        private static readonly int[] FRAME_X_SPACING =
        {
            5, 8, 9, 11, 14, 11, 15, 0
        };

        /// <summary>
        /// List of the Y values of the bottom of each customer frame.
        /// </summary>
        private static readonly int[] FRAME_BOTTOMS =
        {
            141, 277, 413, 533, 645, 765, 885, 1004
        };

        #endregion

        #region Fields

        /// <summary>
        /// RNG instance for selecting a random customer. 
        /// </summary>
        private static Random rng = new Random();

        /// <summary>
        /// Backing field for Order.
        /// </summary>
        private List<FoodItem> order;

        /// <summary>
        /// Read-only wrapper for order list.
        /// </summary>
        private ReadOnlyCollection<FoodItem> readOnlyOrder;

        /// <summary>
        /// The customer's start position, which defines which position corresponds to a 0 counter progress,
        /// in screen pixels.
        /// </summary>
        private Vector2 startPosition;

        /// <summary>
        /// The customer's end position, which defines which position corresponds to a 1.0 counter progress,
        /// in screen pixels.
        /// </summary>
        private Vector2 endPosition;

        /// <summary>
        /// True if the customer needs to navigate around a wet floor sign.
        /// </summary>
        private bool wetFloor;

        /// <summary>
        /// The index of the customer's appearance, which defines which set of sprites to use.
        /// </summary>
        private int customerIndex;

        /// <summary>
        /// Records how long the customer has been walking.
        /// </summary>
        private TimeSpan walkAccumulator;

        /// <summary>
        /// Records the current height of the head bobbing animation.
        /// </summary>
        private float bob;

        /// <summary>
        /// The customer's base speed, not counting modifiers for moods and hazards.
        /// </summary>
        private float baseSpeed;

        private FoodItemIconSpriteManager iconManager;

        /// <summary>
        /// The sprite for the customer's body, used in every frame.
        /// </summary>
        private Sprite customerSprite;

        /// <summary>
        /// The sprite for the icon to show when the customer is furious.
        /// </summary>
        private Sprite furiousIcon;

        /// <summary>
        /// The sprite for the plus icon to display between food items in an order.
        /// </summary>
        private Sprite plusIcon;

        /// <summary>
        /// The sprite for the thought bubble to display with an order.
        /// </summary>
        private Sprite thoughtBubble;

        #endregion

        #region Properties

        /// <summary>
        /// Event that fires when the customer has decided and placed an order.
        /// </summary>
        public event EventHandler OrderPlaced;

        /// <summary>
        /// Gets the customer's effective speed.
        /// </summary>
        public float Speed
        {
            // A wet floor in the first half of the counter gives 8x and takes precedence over the
            // grumpy 2x; they never stack. With baseSpeed 0.05 that is 0.4 per second on the wet
            // stretch.
            get
            {
                float rate = 1f;

                if (wetFloor && this.CounterProgress < .5)
                {
                    rate *= 8f;
                }
                else if (IsGrumpy)
                {
                    rate *= 2f;
                }

                return rate * baseSpeed;
            }
        }
        
        /// <summary>
        /// Progress toward the cash register, from 0.0 at the entrance to 1.0 at the register.
        /// </summary>
        public float CounterProgress { get; private set; }


        /// <summary>
        /// The food items that the customer has ordered.
        /// </summary>
        public IList<FoodItem> Order
        {
            get { return readOnlyOrder; }
        }

        /// <summary>
        /// The customer's counter lane index.
        /// </summary>
        public int CounterIndex { get; private set; }
        
        /// <summary>
        /// Gets whether the customer is the grumpy hipster.
        /// </summary>
        public bool IsGrumpy
        {
            // The last of the 8 customer sprite rows.
            get { return customerIndex == 7; }
        }

        /// <summary>
        /// Gets the customer's current mood.
        /// </summary>
        public CustomerMood Mood
        {
            // Thresholds are exclusive, so progress of exactly 0.5 is still Satisfied.
            get
            {
                // Check thresholds
                if (CounterProgress > 0.9f)
                {
                    return CustomerMood.Furious;
                }
                else if (CounterProgress > 0.75f)
                {
                    return CustomerMood.Angry;
                }
                else if (CounterProgress > 0.5f)
                {
                    return CustomerMood.Annoyed;
                }
                else if (CounterProgress > 0.25f)
                {
                    return CustomerMood.Satisfied;
                }
                else
                {
                    return CustomerMood.Deciding;
                }
            }
        }

        #endregion

        /// <summary>
        /// Creates a new customer.
        /// </summary>
        public Customer(float baseSpeed, FoodItemIconSpriteManager iconManager, ContentManager content)
        {
            this.order = new List<FoodItem>();
            // The wrapper views the same list, so Order reflects later AddToOrder and Clear calls.
            this.readOnlyOrder = new ReadOnlyCollection<FoodItem>(this.order);
            this.baseSpeed = baseSpeed;
            this.iconManager = iconManager;

            this.customerSprite = new Sprite(content.Load<Texture2D>("GFX/Ingame/Character_Sprites/Customers/Customers"));

            this.furiousIcon = new Sprite(content.Load<Texture2D>("GFX/Ingame/Exclamation"));
            this.furiousIcon.OriginPreset = OriginPreset.LowerLeft;

            this.plusIcon = new Sprite(content.Load<Texture2D>("GFX/Ingame/Items/Food_Icons/Plus_sign"));
            this.plusIcon.OriginPreset = OriginPreset.Center;

            this.thoughtBubble = new Sprite(content.Load<Texture2D>("GFX/Ingame/Items/Others/Thought_bubble"));
            this.thoughtBubble.OriginPreset = OriginPreset.LowerLeft;
        }

        /// <summary>
        /// Initializes a customer.
        /// </summary>
        public void Initialize(Vector2 startPosition, Vector2 endPosition, int counterIndex, bool wetFloor, bool angry)
        {
            this.startPosition = startPosition;
            this.endPosition = endPosition;

            this.CounterProgress = 0f;
            this.walkAccumulator = TimeSpan.Zero;
            this.bob = 0;

            this.CounterIndex = counterIndex;
            this.wetFloor = wetFloor;

            if (!angry)
            {
                // Select a random customer (except the grumpy hipster!)
                customerIndex = rng.Next(FRAME_BOTTOMS.Length - 1);
            }
            else
            {
                // The LAST customer sprite is for the grumpy hipster.
                customerIndex = FRAME_BOTTOMS.Length - 1;
            }
            
            // Initialize resets a reused customer. It empties the order and drops every
            // OrderPlaced handler, so handlers must be attached after this call.
            this.order.Clear();

            this.OrderPlaced = null;
        }

        /// <summary>
        /// Adds a food item to the customer's order.
        /// </summary>
        public void AddToOrder(FoodItem foodItem)
        {
            this.order.Add(foodItem);
        }

        /// <summary>
        /// Updates the customer.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            float elapsedTime = (float) gameTime.ElapsedGameTime.TotalSeconds;
            // Mood is captured before moving, so the Deciding to Satisfied crossing at 0.25 can be
            // detected below.
            CustomerMood oldMood = this.Mood;

            // Update animation accumulator
            this.walkAccumulator += gameTime.ElapsedGameTime;

            // Update customer bobbing
            this.bob = BOB_EXTENT * (float) Math.Sin(walkAccumulator.TotalSeconds * ANIMATION_RATE * MathHelper.TwoPi);

            // Update the position counter, but don't let the customer walk away.
            this.CounterProgress = MathHelper.Clamp(this.CounterProgress + (this.Speed * elapsedTime), 0f, 1f);

            // If the customer just got settled, signal it.
            if (oldMood == CustomerMood.Deciding
                && this.Mood == CustomerMood.Satisfied
                && OrderPlaced != null)
            {
                // Fires only if a single step lands in Satisfied. A step jumping straight past 0.5
                // never raises it.
                OrderPlaced(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Draws the background part of the customer using the specified mood.
        /// </summary>
        public void DrawBG(CustomerMood mood, bool showOrder, float counterProgress, bool showBob, bool wetFloor, SpriteBatch spriteBatch)            
        {
            Rectangle sourceRect = GetSourceRectangle(mood);

            this.customerSprite.SourceRectangle = sourceRect;
            this.customerSprite.OriginPreset = OriginPreset.LowerRight;
            this.customerSprite.Position = Vector2.Lerp(this.startPosition, this.endPosition, counterProgress);
            // The fixed BOB_EXTENT shift plus bob in [-2, 2] keeps the offset between 0 and 4 px.
            // Bobbing stops on the wet-floor half, judged by the live progress rather than the
            // counterProgress argument.
            this.customerSprite.Position += new Vector2(
                0, 
                BOB_EXTENT + ((showBob && !(wetFloor && this.CounterProgress < .5)) ? this.bob : 0f)
            );

            this.customerSprite.Draw(spriteBatch);
        }

        public void DrawFG(CustomerMood mood, bool showOrder, float counterProgress, bool showBob, bool wetFloor, SpriteBatch spriteBatch)
        {
            Rectangle sourceRect = GetSourceRectangle(mood);

            this.customerSprite.SourceRectangle = sourceRect;
            this.customerSprite.OriginPreset = OriginPreset.LowerRight;
            this.customerSprite.Position = Vector2.Lerp(this.startPosition, this.endPosition, counterProgress);
            this.customerSprite.Position += new Vector2(
                0,
                BOB_EXTENT + ((showBob && !(wetFloor && this.CounterProgress < .5)) ? this.bob : 0f)
            );

            if (showOrder && mood != CustomerMood.Deciding)
            {
                // Place the thought bubble above the customer's head
                this.thoughtBubble.Position = this.customerSprite.Position + new Vector2(10, -40);
                this.thoughtBubble.Draw(spriteBatch);
                
                // Compute total order width
                float desiredOrderWidth = 0;
                for (int i = 0; i < order.Count; i++)
                {
                    desiredOrderWidth += iconManager.GetSmallIconSize(order[i]).X;
                }
                // Icon widths plus, per gap, two paddings and one plus sign. Two 40 px icons with
                // a 20 px plus give 80 + 26 = 106.
                desiredOrderWidth += (order.Count - 1) * (2 * ORDER_PADDING + 2 * plusIcon.HalfSize.X);

                // Draw order
                Vector2 iconTopLeft = thoughtBubble.Position + new Vector2(thoughtBubble.HalfSize.X - 0.5f * desiredOrderWidth, -80);
                for (int i = 0; i < order.Count; i++)
                {
                    iconManager.DrawSmallIcon(this.order[i], iconTopLeft, OriginPreset.Center, spriteBatch);

                    if (i < order.Count - 1)
                    {
                        // Steps from the icon centre to the plus centre: half the icon, then
                        // padding, then half the plus.
                        iconTopLeft += new Vector2(
                            iconManager.GetSmallIconHalfSize(order[i]).X + plusIcon.HalfSize.X + ORDER_PADDING,
                            0
                        );
                        plusIcon.Position = iconTopLeft;
                        plusIcon.Draw(spriteBatch);

                        // Steps on from the plus centre to the next icon's centre, using that
                        // icon's half width.
                        iconTopLeft += new Vector2(
                             iconManager.GetSmallIconHalfSize(order[i + 1]).X + plusIcon.HalfSize.X + ORDER_PADDING,
                            0
                        );
                    }
                }
            }

            // Draw fury, if necessary
            if (mood == CustomerMood.Furious)
            {
                // Placed 20 px above the top of the body sprite, whose origin is its lower-right
                // corner.
                furiousIcon.Position = customerSprite.Position + new Vector2(10, -20 - customerSprite.HalfSize.Y);
                furiousIcon.Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Compares a Customer's Counter Progress to another's.
        /// </summary>
        /// <param name="a">Customer A</param>
        /// <param name="b">Customer B</param>
        public static int CompareProgress(Customer a, Customer b)
        {
            if (a.CounterProgress == b.CounterProgress)
            {
                return 0;
            }
            else if (a.CounterProgress < b.CounterProgress)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Compares the counter and grumpy properties of a customer to another's.
        /// </summary>
        public static int CompareProgressAndRudeness(Customer a, Customer b)
        {
            // Grumpy customers sort after all others regardless of progress. Progress only breaks
            // ties within each group.
            if (a.IsGrumpy && !b.IsGrumpy)
            {
                return 1;
            }
            else if (!a.IsGrumpy && b.IsGrumpy)
            {
                return -1;
            }
            else
            {
                return CompareProgress(a, b);
            }
        }

        /// <summary>
        /// Gets the source rectangle for the customer in the specified mood
        /// </summary>
        private Rectangle GetSourceRectangle(CustomerMood mood)
        {
            // Compute the x-left of the source rect
            int x = Math.Min((int)mood, 3) * (FRAME_WIDTHS[customerIndex] + FRAME_X_SPACING[customerIndex]);
            if (IsGrumpy)
            {
                x = 0;
            }

            // Compute the y-top of the source rect
            int y = 0;
            if (customerIndex > 0)
            {
                // Rows are packed one pixel below the previous row's bottom. Customer 1 starts at
                // y 142 and is 277 - 142 = 135 tall; customer 0 starts at 0 and is 141 tall.
                y = FRAME_BOTTOMS[customerIndex - 1] + 1;
            }

            // Compute the height of the source rect
            int height = FRAME_BOTTOMS[customerIndex];
            if (customerIndex > 0)
            {
                height -= FRAME_BOTTOMS[customerIndex - 1] + 1;
            }

            return new Rectangle(x, y, FRAME_WIDTHS[customerIndex], height);
        }
    }
}
