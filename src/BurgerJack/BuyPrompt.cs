#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace BurgerJack
{
    /// <summary>
    /// Triggered by a new press of Y on the pad or the Y key.
    /// </summary>
    public class BuyPrompt : Prompt
    {
        public BuyPrompt()
            : base(PromptButton.Y, "Unlock Game")
        {

        }
    }
}
