/*
 * Assembles the intro as a fixed list of shots, added in the constructor in the order the calls
 * appear: a street pan, Jack walking, two window dialog lines, the unemployed and help-wanted
 * shots, then alternating dialog between Sam and Jack. The five constructor values go to the base
 * unchanged.
 */
namespace BurgerJack
{
	public class IntroCutscene : BaseCutscene
	{
		/// <summary>
		/// These are verbatim strings, so each line break and any trailing spaces inside the quotes
		/// are part of the shown text.
		/// </summary>
		private const string L1 = @"Oh my... The iDream-- limited edition, 
electric blue.";

		private const string L2 = @"It must be mine!";

		private const string L3A = @"...Yeah, I need a pair of hands.";
		private const string L3B = @"My short order cook went for bag of 
fries yesterday and I haven't seen 
him since.";
		private const string L3C = @"And today is gonna be busy, I tell you.  
There is a big show in the arena, and 
it will be packed.";
		private const string L3D = @"Do you think you can handle it?";

		private const string L4 = @"Yes sir!";

		private const string L5A = @"Great.  You can earn good money here, 
son.";
		private const string L5B = @"But keep the customers waiting or waste 
more food than my poor heart can take, 
and you will be fired in no time.";
		private const string L5C = @"Do you understand?!";

		private const string L6 = @"Perfectly!";

		private const string L7A = @"Okay, the clock is ticking.  It's about 
time to open for breakfast.";
		private const string L7B = @"For now you will only serve coffee and 
sausages with egg.";
		private const string L7C = @"I need to fix the deep fryer, and when 
I'm done, we will serve hashbrowns too.";

		public IntroCutscene( int scriptIndex, int previousAttempts, int initialScore, int allowedWaste, int allowedComplaints )
			: base( scriptIndex, previousAttempts, initialScore, allowedWaste, allowedComplaints )
		{
			// Opening pan to the left
			AddShot( new IntroPanShot( this ) );

			// Walking back in plus para about speed dreams
			AddShot( new IntroWalkShot( this ) );

			// By the parameter names, L1 passes 1.0 as the transition-on time and 0 as
			// transition-off, and L2 does the reverse, so the pair has transitions only at its
			// outer ends; only L1 passes true for playSounds.
			AddShot( new IDreamWindowDialogShot( true, Speakers.Jack, L1, 1.0f, 0, 3, true, this ) );
			AddShot( new IDreamWindowDialogShot( false, Speakers.Jack, L2, 0, 1, 3, true, this ) );

			// Jack looking at the sign
			AddShot( new UnemployedShot( this ) );

			AddShot( new HelpWantedShot( this ) );

			// Switch to Sam
			AddShot( new OwnerDialogShot( OwnerDialogShot.OwnerMood.Neutral, true, Speakers.Sam, L3A, 1.0f, 0.0f, 3, true, BurgerJackMusic.OwnerDialog, false, this ) );
			// Only the first owner shot passes BurgerJackMusic.OwnerDialog; this shot and the ones
			// after it pass null in that position.
			AddShot( new OwnerDialogShot( OwnerDialogShot.OwnerMood.Neutral, true, Speakers.Sam, L3B, 0.0f, 0.0f, 5, true, null, false, this ) );
			AddShot( new OwnerDialogShot( OwnerDialogShot.OwnerMood.Neutral, true, Speakers.Sam, L3C, 0.0f, 0.0f, 5, true, null, false, this ) );
			// The seventh argument is 5 for the multi-line speeches, 3 for the shorter lines and 1
			// for Jack's two replies.
			AddShot( new OwnerDialogShot( OwnerDialogShot.OwnerMood.Neutral, true, Speakers.Sam, L3D, 0.0f, 0.0f, 3, true, null, false, this ) );

			// Back to Jack
			AddShot( new OwnerDialogShot( OwnerDialogShot.OwnerMood.Neutral, false, Speakers.Jack, L4, 0.0f, 0.0f, 1, true, null, false, this ) );

			// Switch to Sam
			AddShot( new OwnerDialogShot( OwnerDialogShot.OwnerMood.Neutral, true, Speakers.Sam, L5A, 0.0f, 0.0f, 5, true, null, false, this ) );
			AddShot( new OwnerDialogShot( OwnerDialogShot.OwnerMood.Neutral, true, Speakers.Sam, L5B, 0.0f, 0.0f, 5, true, null, false, this ) );
			AddShot( new OwnerDialogShot( OwnerDialogShot.OwnerMood.Neutral, true, Speakers.Sam, L5C, 0.0f, 0.0f, 3, true, null, false, this ) );

			// Back to Jack
			AddShot( new OwnerDialogShot( OwnerDialogShot.OwnerMood.Neutral, false, Speakers.Jack, L6, 0.0f, 0.0f, 1, true, null, false, this ) );

			// Back to Sam
			AddShot( new OwnerDialogShot( OwnerDialogShot.OwnerMood.Neutral, true, Speakers.Sam, L7A, 0.0f, 0.0f, 5, true, null, false, this ) );
			AddShot( new OwnerDialogShot( OwnerDialogShot.OwnerMood.Neutral, true, Speakers.Sam, L7B, 0.0f, 0.0f, 5, true, null, false, this ) );
			// The last shot passes 1 in the sixth position, where the others pass 0, just as the
			// first owner shot alone passes 1.0 in the fifth, so only the two ends of the exchange
			// differ.
			AddShot( new OwnerDialogShot( OwnerDialogShot.OwnerMood.Neutral, true, Speakers.Sam, L7C, 0.0f, 1, 5, true, null, false, this ) );
		}
	}
}
