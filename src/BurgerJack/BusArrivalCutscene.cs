/*
 * Defines a cutscene with a single BusShot. All constructor arguments pass straight through to
 * BaseCutscene.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace BurgerJack
{
    public class BusArrivalCutscene : BaseCutscene
    {
        public BusArrivalCutscene(int scriptIndex, int previousAttempts, int initialScore, int allowedWaste, int allowedComplaints)
            : base(scriptIndex, previousAttempts, initialScore, allowedWaste, allowedComplaints)
        {
            AddShot(new BusShot(this));
        }
    }
}
