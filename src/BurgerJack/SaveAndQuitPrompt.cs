#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace BurgerJack
{
    /// <summary>
    /// Triggered by a new press of X on the pad or the X key.
    /// </summary>
    public class SaveAndQuitPrompt : Prompt
    {
        public SaveAndQuitPrompt()
            : base(PromptButton.X, "Save & Quit")
        {

        }
    }
}
