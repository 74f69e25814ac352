/*
 * Moves the camera's vertical offset over the street background from 0 to -2760 across the
 * seven-second shot, and passes the hip-hop intro music value to its base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using ScreenSystem;

namespace BurgerJack
{
	public class IntroPanShot : BaseCutsceneShot
	{
		private const float PAN = 7f;

		private Sprite streetBackground;

		public IntroPanShot( BaseCutscene parent )
			: base( 1, 0, PAN, false, BurgerJackMusic.IntroHipHop, false, parent )
		{
		}

		public override void LoadContent( Microsoft.Xna.Framework.Content.ContentManager content )
		{
			base.LoadContent( content );

			streetBackground = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Background/Background" ) );
			streetBackground.Position = Vector2.Zero;
		}

		public override void Update( GameTime gameTime )
		{
			base.Update( gameTime );

			// Lerp does not clamp, so once time reaches PAN the else branch pins the offset at
			// -2760 instead of letting it run past.
			if ( Accumulator.TotalSeconds < PAN )
			{
				// At 3.5 s the fraction is 0.5 and the offset is -1380; the int cast drops any
				// fraction.
				int t = (int)MathHelper.Lerp( 0f, -2 * 1380, (float)( Accumulator.TotalSeconds / PAN ) );

				CameraOffset = new Vector2( 0, t );
			}
			else
				CameraOffset = new Vector2( 0, -2 * 1380 );
		}

		public override void DrawScene( SpriteBatch spriteBatch )
		{
			streetBackground.Draw( spriteBatch );

			base.DrawScene( spriteBatch );
		}
	}
}
