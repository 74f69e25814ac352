/*
 * Builds a one-shot cutscene in which Sam, in a neutral mood, speaks the fixed fryer line with the
 * owner-dialog music; the five constructor values pass to the base unchanged.
 */
namespace BurgerJack
{
	public class FryerCutscene : BaseCutscene
	{
		private const string FRYER_FIXED = @"Well, the deep fryer is in order again.  
You can start serving hashbrowns, boy.";

		public FryerCutscene( int scriptIndex, int previousAttempts, int initialScore, int allowedWaste, int allowedComplaints )
			: base( scriptIndex, previousAttempts, initialScore, allowedWaste, allowedComplaints )
		{
			AddShot( new OwnerDialogShot( OwnerDialogShot.OwnerMood.Neutral, true, Speakers.Sam, FRYER_FIXED, 1.0f, 1.0f, 5, true, BurgerJackMusic.OwnerDialog, false, this ) );
		}
	}
}
