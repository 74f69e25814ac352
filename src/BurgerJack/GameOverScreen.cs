using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace BurgerJack
{
    /// <summary>
    /// A text menu pane with a fixed title and message; the \n splits the message into two lines,
    /// and the caller supplies all three prompts.
    /// </summary>
    public class GameOverScreen : TextMenuPane
    {
        #region Constructors

        /// <summary>
        ///  Creates a new "game over" screen, which lets the player try again 
        ///  or exit to the main menu.
        /// </summary>
        public GameOverScreen(Prompt leftPrompt, Prompt middlePrompt, Prompt rightPrompt) :
            base("You're Fired!", "Sam has fired you!  Would you like to \ncontinue playing now?", leftPrompt, middlePrompt, rightPrompt) { }

        #endregion
    }
}
