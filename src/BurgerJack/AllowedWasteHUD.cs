/*
 * Shows the player's remaining waste allowance as a trash-can icon with one hamburger icon stacked
 * beneath it per allowed waste. Every write to the tally starts a blink of roughly two seconds:
 * Update advances and ends it, and Draw turns its elapsed time into a pulsing opacity applied to
 * all icons.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace BurgerJack
{
    public class AllowedWasteHUD
    {
        private const float BLINK_SECS = 2.0f;

        private int allowedWasteTally;
        private bool blinkWaste;
        private TimeSpan blinkWasteAccumulator;

        private Sprite wasteTrashCanIcon;
        private Sprite wasteHamburgerIcon;

        /// <summary>
        /// Any assignment restarts the blink, even one that leaves the value unchanged.
        /// </summary>
        public int AllowedWasteTally
        {
            get { return allowedWasteTally; }
            set 
            { 
                allowedWasteTally = value;
                blinkWaste = true;
                blinkWasteAccumulator = TimeSpan.Zero;
            }
        }

        public AllowedWasteHUD(int initialAllowedWaste, ContentManager content)
        {
            // Assigning through the property starts a blink, so the next two lines clear it to
            // keep the initial value from pulsing.
            AllowedWasteTally = initialAllowedWaste;
            blinkWaste = false;
            blinkWasteAccumulator = TimeSpan.Zero;

            // allowedWasteHUD elements
            wasteTrashCanIcon = new Sprite(content.Load<Texture2D>("GFX/Ingame/Items/GUI/Waste_Trashcan_Symbol"));
            wasteTrashCanIcon.OriginPreset = OriginPreset.TopCenter;
            wasteTrashCanIcon.Position = new Vector2(1740, 80);

            wasteHamburgerIcon = new Sprite(content.Load<Texture2D>("GFX/Ingame/Items/GUI/Waste_Hamburger_Symbol"));
            wasteHamburgerIcon.OriginPreset = OriginPreset.TopCenter;
        }

        public void Update(GameTime gameTime)
        {
            if (blinkWaste)
            {
                blinkWasteAccumulator += gameTime.ElapsedGameTime;

                // The blink ends on the first update after more than 2 seconds, then opacity
                // returns to full.
                if (blinkWasteAccumulator.TotalSeconds > BLINK_SECS)
                {
                    blinkWaste = false;
                    blinkWasteAccumulator = TimeSpan.Zero;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            float opacityScale = 1.0f;

            if (blinkWaste)
            {
                // Sine of 8 rad/s pulses about every 0.79 s; opacity swings between 0.25 and 0.75
                // around 0.5, never reaching full or zero while blinking.
                opacityScale = 0.25f * (float)Math.Sin(blinkWasteAccumulator.TotalSeconds * 8) + 0.5f;
            }

            wasteTrashCanIcon.Color = Color.White * opacityScale;
            wasteTrashCanIcon.Draw(spriteBatch);
            // One hamburger per remaining waste, so a tally of zero or below draws none; the
            // single shared sprite is moved down by its own height plus 10 for each step, starting
            // 10 below the trash can.
            for (int i = 0; i < AllowedWasteTally; ++i)
            {
                wasteHamburgerIcon.Position = new Vector2(wasteTrashCanIcon.Position.X,
                    wasteTrashCanIcon.Position.Y + wasteTrashCanIcon.Size.Y + 10 + i * (wasteHamburgerIcon.Size.Y + 10));
                wasteHamburgerIcon.Color = Color.White * opacityScale;
                wasteHamburgerIcon.Draw(spriteBatch);
            }
        }
    }
}
