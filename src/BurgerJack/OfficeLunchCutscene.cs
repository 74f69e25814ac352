using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ScreenSystem;

namespace BurgerJack
{
    /// <summary>
    /// Passes every level parameter to BaseCutscene unchanged; its only addition is the set of
    /// shots it registers.
    /// </summary>
    public class OfficeLunchCutscene : BaseCutscene
    {
        #region Initialization

        /// <summary>
        /// Construct an office lunch cutscene.
        /// </summary>
        /// <param name="scriptIndex">The index in the cutscene script.</param>
        /// <param name="previousAttempts">The number of previous attempts on the same level.</param>
        /// <param name="initialScore">The total score upon entering the level.</param>
        /// <param name="allowedWaste">The amount of wasted items allowed on the level.</param>
        /// <param name="allowedComplaints">The amount of complaints allowed on the level.</param>
        public OfficeLunchCutscene(int scriptIndex, int previousAttempts, int initialScore, int allowedWaste,
            int allowedComplaints) : base(scriptIndex, previousAttempts, initialScore, allowedWaste, allowedComplaints)
        {
            // Each shot is handed this cutscene, and the three are added in this fixed order.
            AddShot(new TypingShot(this));
            AddShot(new ClockShot(this));
            AddShot(new ThinkShot(this));

        }

        #endregion

    }
}
