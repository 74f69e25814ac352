using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ScreenSystem;

namespace BurgerJack
{
	public class ClockShot : BaseCutsceneShot
	{
		/// <summary>
		/// The length of time that the first time graphic should be displayed for. (in seconds)
		/// </summary>
		private const float DURATION_A = 0.5f;

		/// <summary>
		/// The time that the second clock graphic should be displayed for. (in seconds)
		/// </summary>
		private const float DURATION_B = 1.0f;

		/// <summary>
		/// THe first of two graphics.
		/// </summary>
		private Sprite clockA;

		/// <summary>
		/// The second of two graphics.
		/// </summary>
		private Sprite clockB;

		/// <summary>
		/// Indicates whether the clock ticking sound effect has been played.
		/// </summary>
		private bool tickSoundPlayed;

		/// <summary>
		/// The base receives the sum of both durations, 0.5 + 1.0 = 1.5 s. DrawScene splits that
		/// time between the two clock graphics.
		/// </summary>
		public ClockShot( BaseCutscene parent )
			: base( 0.0f, 0.0f, DURATION_A + DURATION_B, false, null, false, parent )
		{
		}

		public override void LoadContent( Microsoft.Xna.Framework.Content.ContentManager content )
		{
			base.LoadContent( content );

			clockA = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Office/clock_01" ) );
			clockB = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Office/clock_02" ) );
		}

		public override void Update( GameTime gameTime )
		{
			base.Update( gameTime );

			// The flag makes the tick play only once, on the first update, rather than every
			// frame.
			if ( tickSoundPlayed == false )
			{
				Parent.Audio.PlaySoundEffect( BurgerJackSoundEffect.ClockTick );
				tickSoundPlayed = true;
			}
		}


		public override void DrawScene( SpriteBatch spriteBatch )
		{
			// Clock A shows for the first 0.5 s. From then until the shot ends, clock B shows
			// instead.
			if ( Accumulator.TotalSeconds < DURATION_A )
				clockA.Draw( spriteBatch );
			else
				clockB.Draw( spriteBatch );

			base.DrawScene( spriteBatch );
		}
	}
}
