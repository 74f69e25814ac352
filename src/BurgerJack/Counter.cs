using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BurgerJack
{
    /// <summary>
    /// Counter is a fake scroller, so it isn't a whole scene.  It's
    /// basically just a big wall with stuff on it.
    /// </summary>
    public class Counter
    {
        private List<Customer> customers;
        private List<SlidingTray> slidingTrays;
        Sprite noServiceSign;
        public event EventHandler<CustomerEventArgs> OrderFilled;
        public event EventHandler<SlidingTrayEventArgs> TrayFinished;
        public event EventHandler<CustomerEventArgs> CustomerComplained;
        public bool InService { get; private set; }
        bool wetFloor;
        Sprite wetFloorSign;
        public bool CustomerCausedFiring { get; set; }

        public Counter(bool inService, Vector2 signPosition,
                       bool wetFloor, Vector2 startPosition,
                       ContentManager content)
        {
            customers = new List<Customer>();
            slidingTrays = new List<SlidingTray>();
            InService = inService;
            noServiceSign = new Sprite(content.Load<Texture2D>("GFX/Ingame/Items/Others/No_Service_Sign"));
            noServiceSign.OriginPreset = OriginPreset.BottomCenter;
            noServiceSign.Position = signPosition;
            this.wetFloor = wetFloor;
            this.wetFloorSign = new Sprite(content.Load<Texture2D>("GFX/Ingame/Items/Others/Wet_Floor_Sign"));
            this.wetFloorSign.OriginPreset = OriginPreset.LowerLeft;
            this.wetFloorSign.Position = startPosition;
            this.CustomerCausedFiring = false;
        }

        public void AddCustomer(Customer customer)
        {
            customers.Add(customer);
        }

        public void AddSlidingTray(SlidingTray slidingTray)
        {
            slidingTrays.Add(slidingTray);
        }

        /// <summary>
        /// Customers still waiting plus customers already carried off on a tray.
        /// </summary>
        public int FindCustomersInPlayCount()
        {
            int count = this.customers.Count;
            foreach (SlidingTray tray in this.slidingTrays)
            {
                if (tray.Customer != null)
                {
                    count++;
                }
            }
            return count;
        }

        public void Update(GameTime gameTime)
        {
            float elapsedSeconds = (float)gameTime.ElapsedGameTime.TotalSeconds;

            //comparing sliding tray to customers to see if they match
            //if they match then the customer is gone from the counter
            //and the tray becomes the matched tray
            //OrderFilled event is sent 
            foreach (SlidingTray tray in slidingTrays)
            {
                for (int i = 0; i < customers.Count; i++)
                {
                    Customer customer = customers[i];

                    // The tray moves toward 0 and the customer toward 1. They match when the tray
                    // is still ahead but the gap closes within one frame. For example, tray 0.52
                    // and customer 0.50 with steps of 0.01 each gives 0.51 <= 0.51.
                    bool matchesNow =
                        ((tray.CounterProgress > customer.CounterProgress) &&
                         (tray.CounterProgress - SlidingTray.SPEED * elapsedSeconds
                            <= customer.CounterProgress + customer.Speed * elapsedSeconds));

                    // Complaining customers, trays already carrying someone, and wrong orders let
                    // the pair pass. A tray catches at most one customer.
                    if (matchesNow &&
                        (customer.Mood != CustomerMood.Complaining) &&
                        (tray.Customer == null) &&
                        (tray.Tray.IsMatch(customer.Order)))
                    {
                        customers.RemoveAt(i);
                        // Step back so the customer that moved into slot i is not skipped.
                        i--;
                        tray.CatchCustomer(customer);
                        if (OrderFilled != null)
                        {
                            OrderFilled(this, new CustomerEventArgs(customer));
                        }
                    }
                }
            }

            for (int i = 0; i < customers.Count; i++)
            {
                Customer customer = customers[i];
                customer.Update(gameTime);
                // An exact comparison works because Customer clamps progress to 1.
                if (customers[i].CounterProgress == 1)
                {
                    if (CustomerComplained != null)
                    {
                        CustomerComplained(this, new CustomerEventArgs(customer));
                    }

                    //Checking if a customer got to the counter's end
                    //making it false so the scene will end
                    if (!(CustomerCausedFiring))
                    {
                        // While CustomerCausedFiring is set, the customer stays at the end and
                        // CustomerComplained fires again every frame.
                        customers.RemoveAt(i);
                        i--;
                    }
                }
            }

            // Sorted after removals: grumpy customers last, everyone else by ascending progress.
            customers.Sort(Customer.CompareProgressAndRudeness);

            //updating tray and sending out event that will minus from the total points
            for (int i = 0; i < slidingTrays.Count; i++)
            {
                SlidingTray tray = slidingTrays[i];
                tray.Update(gameTime);
                // Trays leave the list on reaching 0. Only trays that caught no customer raise
                // TrayFinished.
                if (slidingTrays[i].CounterProgress == 0)
                {
                    slidingTrays.RemoveAt(i);
                    i--;

                    if ((tray.Customer == null) && (TrayFinished != null))
                    {
                        TrayFinished(this, new SlidingTrayEventArgs(tray));
                    }
                }
            }
        }

        public void DrawBG(SpriteBatch spriteBatch)
        {
            //
            //NOTE: This method delegates drawing of customers and
            //items to children.  To implement this we have to
            //explicitly say we want the absolute positions on
            //these various children.
            //
            
            if (InService && wetFloor)
            {
                wetFloorSign.Draw(spriteBatch);
            }
            foreach (Customer customer in customers)
            {
                customer.DrawBG(customer.Mood, true,
                    customer.CounterProgress, true, wetFloor, spriteBatch);
            }
        }

        public void DrawFG(SpriteBatch spriteBatch)
        {
            //
            //NOTE: This method delegates drawing of customers and
            //items to children.  To implement this we have to
            //explicitly say we want the absolute positions on
            //these various children.
            //
            if (!InService)
            {
                noServiceSign.Draw(spriteBatch);
            }
            foreach (Customer customer in customers)
            {
                customer.DrawFG(customer.Mood, true,
                    customer.CounterProgress, true, wetFloor, spriteBatch);
            }

            foreach (SlidingTray tray in slidingTrays)
            {
                tray.Draw(spriteBatch);
            }
        }
    }
}
