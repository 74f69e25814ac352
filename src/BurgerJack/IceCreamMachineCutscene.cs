/*
 * Defines a three-shot dialog cutscene. Sam speaks first in an owner shot, then Sam and Jack trade
 * lines over the ice cream background. The transition times are chosen so that the two ice cream
 * shots cut between each other directly. The pair only fades in on Sam's line and out on Jack's.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ScreenSystem;
#endregion

namespace BurgerJack
{
    public class IceCreamMachineCutscene : BaseCutscene
    {
        #region Strings

        private const string L1 = "Boy, they brought me a new ice cream \nmachine.  I need your help, it is heavy.";
        private const string L2 = "We will have best ice cream in town, \nI'll tell you!";
        private const string L3 = "Ummm... Yeah.";

        #endregion

        public IceCreamMachineCutscene(int scriptIndex, int previousAttempts, int initialScore, int allowedWaste, int allowedComplaints)
            : base(scriptIndex, previousAttempts, initialScore, allowedWaste, allowedComplaints)
        {
            AddShot(new OwnerDialogShot(OwnerDialogShot.OwnerMood.Neutral,
                true,
                Speakers.Sam,
                L1,
                1.0f,
                1.0f,
                5.0f,
                true, BurgerJackMusic.OwnerDialog, false,
                this));

            // This shot has transition-on 1.0 and transition-off 0.0, so it hands over to the next
            // shot without fading out.
            AddShot(new IceCreamMachineDialogShot(Speakers.Sam,
                L2,
                1.0f,
                0.0f,
                3.0f,
                true,
                this));

            // This shot has transition-on 0.0, which continues the cut, and fades out over 1.0
            // second at the end of the cutscene.
            AddShot(new IceCreamMachineDialogShot(Speakers.Jack,
                L3,
                0.0f,
                1.0f,
                1.0f,
                true,
                this));
        }
    }
}
