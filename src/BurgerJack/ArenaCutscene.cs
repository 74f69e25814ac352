/*
 * Builds the arena cutscene as an ordered list of shots: the rotating light beams, the crowd shot,
 * then four dialog shots alternating between boy and girl with lines L1 to L4. Only the first
 * dialog shot passes a music track, ConcertDialog; the others pass null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BurgerJack
{
    public class ArenaCutscene : BaseCutscene
    {
        /// <summary>
        /// The embedded \n characters break each line across several text rows.
        /// </summary>
        private const string L1 = "Wow, that was a great show.  \nI totally dig Icona!";
        private const string L2 = "Yeah!";
        private const string L3 = "Umm... I'm hungry, how does a \nlate burger with a milkshake \nat Sam's Diner sound to you?";
        private const string L4 = "It sounds just great!  Let's go.";

        public ArenaCutscene(int scriptIndex, int previousAttempts, int initialScore, int allowedWaste, int allowedComplaints)
            : base(scriptIndex, previousAttempts, initialScore, allowedWaste, allowedComplaints)
        {
            AddShot(new ArenaLightsShot(this));
            AddShot(new ArenaCrowdShot(this));
            AddShot(new ArenaFiguresDialogShot(true, Speakers.Boy, L1, 0, 0, 3, true, BurgerJackMusic.ConcertDialog, false, this));
            AddShot(new ArenaFiguresDialogShot(false, Speakers.Girl, L2, 0, 0, 1, true, null, false, this));
            AddShot(new ArenaFiguresDialogShot(true, Speakers.Boy, L3, 0, 0, 5, true, null, false, this));
            AddShot(new ArenaFiguresDialogShot(false, Speakers.Girl, L4, 0, 1, 3, true, null, false, this));
        }
    }
}
