/*
 * Carries the sliding tray an event is about. The tray is set once in the constructor, and
 * handlers can only read it.
 */
using System;
using Microsoft.Xna.Framework;

namespace BurgerJack
{
    #region SlidingTrayEventArgs

    public class SlidingTrayEventArgs : EventArgs
    {
        public SlidingTray SlidingTray
        {
            get;
            private set;
        }

        public SlidingTrayEventArgs(SlidingTray slidingTray)
        {
            SlidingTray = slidingTray;
        }
    }
    #endregion
}
