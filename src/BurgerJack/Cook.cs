/*
 * Controls the player cook: its row, a tray of food items, and sprite-sheet animations run as a
 * small state machine. Each public action checks that no animation is running, changes state, and
 * stores an animation method in currentAnimation; Update adds elapsed time and calls it, and the
 * method picks a frame from that time and, on its last step, returns to rest frame 4, clears the
 * delegate and zeroes the timer. IsIdle is true exactly when no animation is stored. Draw places
 * the cook from the interpolated rowPosition and, with an icon manager and not facing away, the
 * tray items.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BurgerJack
{
    public class Cook
    {
        // Static properties.

        private const int FRAME_WIDTH = 266;
        private const int FRAME_HEIGHT = 336;
        private const int FPS = 6;
        private const int WALK_FPS = 8;

        /// <summary>
        /// Indexed by trayOffsetIndex: 0 at rest, 1 and 2 during the two forward-walk frames.
        /// </summary>
        private static readonly Vector2[] TRAY_OFFSETS = new Vector2[]
        {
            new Vector2(104, 150),
            new Vector2(106, 150),
            new Vector2(126, 150)
        };

        // Instance properties.
        public int RowIndex { get; private set; }
        /// <summary>
        /// Highest row MoveDown may reach; rows run from 0 to this value.
        /// </summary>
        private int maxRowIndex;

        private Tray tray;

        public bool IsIdle 
        {
            get { return currentAnimation == null; }
        }

        private delegate void CurrentAnimation();
        private CurrentAnimation currentAnimation;
        private TimeSpan animationAccumulator;
        /// <summary>
        /// Drawing row: equals RowIndex at rest and lies between the old and new row during a walk.
        /// </summary>
        private float rowPosition;
        private bool facingAway;
        private int trayOffsetIndex;
        /// <summary>
        /// Set by TakeItem before TakeAnimation adds it to the tray.
        /// </summary>
        private FoodItem itemToTake;

        private FoodItemIconSpriteManager iconManager;

        // Graphics.
        private SpriteSheet cookSprite;
        private Sprite[] trayContentsCircleSprites;

        public Cook(int maxRowIndex, FoodItemIconSpriteManager iconManager, ContentManager content)
        {
            this.maxRowIndex = maxRowIndex;
            this.RowIndex = 0;
            this.tray = new Tray();
            this.currentAnimation = null;
            this.animationAccumulator = TimeSpan.Zero;
            this.rowPosition = RowIndex;
            this.facingAway = false;
            this.trayOffsetIndex = 0;
            this.itemToTake = FoodItem.Coffee;
            this.iconManager = iconManager;

            cookSprite = new SpriteSheet(content.Load<Texture2D>(@"GFX/Ingame/Character_Sprites/Hero/Hero"));
            for (int i = 0; i < 3; ++i)
            {
                for (int j = 0; j < 4; ++j)
                {
                    // Frames are numbered row-major over 3 rows of 4, so frame 6 is row 1, column
                    // 2 at (532, 336).
                    cookSprite.AddFrame((i * 4) + j, new Rectangle(j * FRAME_WIDTH, i * FRAME_HEIGHT, FRAME_WIDTH, FRAME_HEIGHT));
                }
            }
            // Frame 4 is the rest pose every finishing animation returns to.
            cookSprite.Frame = 4;


            string[] blue_yellow_blue = new string[]
            { "Circle_Blue", "Circle_Yellow", "Circle_Blue" };
            trayContentsCircleSprites = new Sprite[3];
            // need to create circle items and space them out evenly on that 
            // dish looking thing.
            Vector2 position = new Vector2(1200, 150);
            for (int i = 0; i < 3; i++)
            {
                trayContentsCircleSprites[i] = new Sprite(
                    content.Load<Texture2D>(
                        "GFX/Ingame/Items/Icon_Circles/" + blue_yellow_blue[i]));
                trayContentsCircleSprites[i].OriginPreset = OriginPreset.Center;
                trayContentsCircleSprites[i].Position = position;
                // Circles are centered and spaced by their own width plus 4 pixels from x 1200;
                // only three exist, so Tray.MAX_ITEMS must not exceed 3 for DrawTrayContentsIcons.
                position += new Vector2(
                    trayContentsCircleSprites[i].Size.X + 4, 0);
            }
        }

        // This function is to move the char up rows.
        public bool MoveUp()
        {
            if (currentAnimation == null && RowIndex > 0)
            {
                // RowIndex changes at once to the destination; WalkBackwardAnimation then moves
                // rowPosition from RowIndex + 1 down to it.
                --RowIndex;
                currentAnimation = WalkBackwardAnimation;
                return true;
            }
            return false;
        }

        // This function is to move the char down rows.
        public bool MoveDown()
        {
            if (currentAnimation == null && RowIndex < maxRowIndex)
            {
                ++RowIndex;
                currentAnimation = WalkForwardAnimation;
                return true;
            }
            return false;
        }

        // This function is to take item from tray.
        public bool TakeItem(FoodItem foodItem)
        {
            // Refuses an item already on the tray; the item is added only when the take animation
            // ends, about a third of a second later.
            if (currentAnimation == null && !tray.ContainsItem(foodItem))
            {
                this.itemToTake = foodItem;
                currentAnimation = TakeAnimation;
                return true;
            }
            return false;
        }

        // This function is to drop item from tray.
        public bool DropItem(FoodItem foodItem)
        {
            if (this.currentAnimation == null && tray.ContainsItem(foodItem))
            {
                // Unlike TakeItem, removal happens at once, before the drop animation plays.
                this.tray.RemoveItem(foodItem);
                this.currentAnimation = DropAnimation;
                return true;
            }
            return false;
        }

        public Tray SendTray()
        {
            if (this.currentAnimation == null)
            {
                // The caller gets the old tray and the cook starts with an empty one; null means
                // an animation was running and nothing changed.
                Tray returnedTray = this.tray;
                this.tray = new Tray();
                this.currentAnimation = this.SendAnimation;
                return returnedTray;
            }
            return null;
        }

        // This function is to tap the counter.
        public bool TapCounter()
        {
            if (currentAnimation == null)
            {
                // Tapping reuses the send animation, one frame at 6 fps.
                currentAnimation = SendAnimation;
                return true;
            }
            return false;
        }

        // These are to play alternative animations.
        public void Victory()
        {
            // Neither Victory nor Fail checks IsIdle or resets animationAccumulator, and their
            // animations never clear currentAnimation, so afterwards the cook stays non-idle.
            currentAnimation = VictoryAnimation;
        }

        public void Fail()
        {
            currentAnimation = FailAnimation;
        }

        private int GetFrame(int fps)
        {
            // Elapsed seconds times fps, truncated: 0.2 s at 6 fps gives frame 1.
            return (int)(fps * this.animationAccumulator.TotalSeconds);
        }

        private void WalkForwardAnimation()
        {
            switch (GetFrame(WALK_FPS))
            {
                case 0:
                    cookSprite.Frame = 0;
                    // The fraction WALK_FPS × t / 2 reaches 1 at 0.25 s, when frame 2 ends the
                    // walk; at 0.125 s the cook is halfway between rows on frame 1.
                    rowPosition = MathHelper.Lerp(RowIndex - 1, RowIndex,
                        (float)(WALK_FPS * animationAccumulator.TotalSeconds / 2.0));
                    trayOffsetIndex = 1;
                    break;
                case 1:
                    cookSprite.Frame = 1;
                    rowPosition = MathHelper.Lerp(RowIndex - 1, RowIndex,
                        (float)(WALK_FPS * animationAccumulator.TotalSeconds / 2.0));
                    trayOffsetIndex = 2;
                    break;
                case 2:
                default:
                    // The default branch also catches a long frame that jumps past 2, snapping
                    // rowPosition onto the row.
                    cookSprite.Frame = 4;
                    currentAnimation = null;
                    animationAccumulator = TimeSpan.Zero;
                    rowPosition = RowIndex;
                    trayOffsetIndex = 0;
                    break;
            }
        }

        private void WalkBackwardAnimation()
        {
            switch (GetFrame(WALK_FPS))
            {
                case 0:
                    cookSprite.Frame = 2;
                    rowPosition = MathHelper.Lerp(RowIndex + 1, RowIndex,
                        (float)(WALK_FPS * animationAccumulator.TotalSeconds / 2.0));
                    // Walking away hides the tray in Draw.
                    facingAway = true;
                    break;
                case 1:
                    cookSprite.Frame = 3;
                    rowPosition = MathHelper.Lerp(RowIndex + 1, RowIndex,
                        (float)(WALK_FPS * animationAccumulator.TotalSeconds / 2.0));
                    facingAway = true;
                    break;
                case 2:
                default:
                    cookSprite.Frame = 4;
                    currentAnimation = null;
                    animationAccumulator = TimeSpan.Zero;
                    rowPosition = RowIndex;
                    facingAway = false;
                    break;
            }
        }

        private void TakeAnimation()
        {
            switch (GetFrame(FPS))
            {
                case 0:
                    cookSprite.Frame = 5;
                    break;
                case 1:
                    cookSprite.Frame = 6;
                    break;
                case 2:
                default:
                    cookSprite.Frame = 4;
                    currentAnimation = null;
                    animationAccumulator = TimeSpan.Zero;
                    // The tray changes here, after 2/6 s, not in TakeItem.
                    tray.AddItem(itemToTake);
                    break;
            }
        }

        private void DropAnimation()
        {
            switch (GetFrame(FPS))
            {
                case 0:
                    cookSprite.Frame = 6;
                    break;
                case 1:
                    cookSprite.Frame = 5;
                    break;
                case 2:
                default:
                    cookSprite.Frame = 4;
                    currentAnimation = null;
                    animationAccumulator = TimeSpan.Zero;
                    break;
            }
        }

        private void SendAnimation()
        {
            switch (GetFrame(FPS))
            {
                case 0:
                    cookSprite.Frame = 7;
                    break;
                case 1:
                default:
                    cookSprite.Frame = 4;
                    currentAnimation = null;
                    animationAccumulator = TimeSpan.Zero;
                    break;
            }
        }

        private void VictoryAnimation()
        {
            switch (GetFrame(FPS))
            {
                case 0:
                    cookSprite.Frame = 8;
                    break;
                case 1:
                default:
                    cookSprite.Frame = 9;
                    break;
            }
            // Frame 9 is held from 1/6 s on, and facingAway hides the tray.
            this.facingAway = true;
        }

        private void FailAnimation()
        {
            cookSprite.Frame = 10;
            this.facingAway = true;
        }

        public void Update(GameTime gameTime)
        {
            if (currentAnimation != null)
            {
                // The timer runs only while an animation is active and grows before the call, so
                // the first call already sees this frame's time.
                this.animationAccumulator += gameTime.ElapsedGameTime;
                currentAnimation();
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Each row is 48 px right and 180 px down: row 2 draws at (1320, 580), and mid-walk
            // row 1.5 at (1296, 490).
            cookSprite.Position = new Vector2(1224 + rowPosition * 48, 220 + rowPosition * 180);
            cookSprite.Draw(spriteBatch);

            //DrawTtray if we're playing levels
            if (this.iconManager != null && !this.facingAway)
            {
                Vector2 trayPosition = cookSprite.Position + TRAY_OFFSETS[trayOffsetIndex];
                for (int index = 0; index < Tray.MAX_ITEMS; index++)
                {
                    FoodItem? item = tray.GetItem(index);
                    if (item != null)
                    {
                        // Each icon is centered half its width from the current x, which then
                        // moves by its full width, so icons sit edge to edge and empty slots leave
                        // no gap.
                        Vector2 vectorSize = new Vector2(iconManager.GetSmallIconSize(item.Value).X, 0);
                        Vector2 halfSize = new Vector2(iconManager.GetSmallIconHalfSize(item.Value).X, 0);
                        iconManager.DrawSmallIcon(item.Value,
                            trayPosition + halfSize, OriginPreset.Center, spriteBatch);
                        trayPosition += vectorSize;
                    }
                }
            }
        }

        // This function draws the burger tray items on top of the UI.
        public void DrawTrayContentsIcons(SpriteBatch spriteBatch)
        {
            // All circles are drawn, but items are packed by traySpot, so an item in slot 2 with
            // slot 1 empty lands in the second circle; iconManager is used unchecked here, so it
            // must be non-null.
            for (int i = 0, traySpot = 0; i < Tray.MAX_ITEMS; i++)
            {
                trayContentsCircleSprites[i].Draw(spriteBatch);
                FoodItem? item = tray.GetItem(i);
                if (item != null)
                {
                    iconManager.DrawBigIcon(item.Value, 
                        this.trayContentsCircleSprites[traySpot].Position,
                        OriginPreset.Center, spriteBatch);
                    traySpot++;
                }
            }
        }
    }
}
