/*
 * Draws the window background under a bottom-placed dialog line and, when asked to, plays two
 * timed intro sounds from Update, each at most once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ScreenSystem;

namespace BurgerJack
{
	public class IDreamWindowDialogShot : BaseDialogShot
	{
		private const float WOW_DELAY = 0.2f;
		private const float GLIMMER_DELAY = 1.0f;

		private Sprite window;

		private bool wowPlayed;
		private bool glimmerPlayed;

		public IDreamWindowDialogShot( bool playSounds, BaseCutscene.Speakers speaker, string line, float transitionOnTime,
			float transitionOffTime, float duration, bool waitForPrompt, BaseCutscene parent )
			: base( speaker, DialogLocation.Bottom, line, transitionOnTime, transitionOffTime, duration, waitForPrompt, null, false, parent )
		{
			// When playSounds is false both flags start true, so neither sound plays; the intro
			// uses this so that only the first of its two window lines makes sound.
			wowPlayed = glimmerPlayed = !playSounds;
		}

		public override void LoadContent( Microsoft.Xna.Framework.Content.ContentManager content )
		{
			base.LoadContent( content );

			window = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Background/Window" ) );

			window.Position = new Vector2( 0, 0 );
		}

		public override void Update( GameTime gameTime )
		{
			base.Update( gameTime );

			if ( wowPlayed == false )
			{
				// Each check fires on the first Update whose elapsed time has reached its delay,
				// 0.2 s and 1.0 s, so one long frame can trigger both sounds at once.
				if ( Accumulator.TotalSeconds >= WOW_DELAY )
				{
					Parent.Audio.PlaySoundEffect( BurgerJackSoundEffect.IntroWow );
					wowPlayed = true;
				}
			}

			if ( glimmerPlayed == false )
			{
				if ( Accumulator.TotalSeconds >= GLIMMER_DELAY )
				{
					Parent.Audio.PlaySoundEffect( BurgerJackSoundEffect.IntroIDreamGlimmer );
					glimmerPlayed = true;
				}
			}
		}

		public override void DrawScene( SpriteBatch spriteBatch )
		{
			window.Draw( spriteBatch );

			base.DrawScene( spriteBatch );
		}
	}
}
