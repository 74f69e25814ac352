using System;
using Microsoft.Xna.Framework;

namespace ScreenSystem
{
    /// <summary>
    /// Event arguments that name the player who triggered the event.
    /// </summary>
    public class PlayerIndexEventArgs : EventArgs
    {
        public PlayerIndex PlayerIndex { get; private set; }

        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            PlayerIndex = playerIndex;
        }
    }
}
