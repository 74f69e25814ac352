/*
 * Shows the help-wanted sign background for four seconds and plays the sign chime once, on the
 * first Update after construction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ScreenSystem;

namespace BurgerJack
{
	public class HelpWantedShot : BaseCutsceneShot
	{
		private const float DURATION = 4;

		private Sprite helpWanted;

		private bool chimePlayed;

		public HelpWantedShot( BaseCutscene parent )
			: base( 0, DURATION / 2, DURATION, false, null, false, parent )
		{
			chimePlayed = false;
		}

		public override void LoadContent( Microsoft.Xna.Framework.Content.ContentManager content )
		{
			base.LoadContent( content );

			helpWanted = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Background/Help_wanted" ) );
			helpWanted.Position = Vector2.Zero;
		}

		public override void Update( GameTime gameTime )
		{
			base.Update( gameTime );

			// The flag makes the chime fire once per instance and is never reset, so updating the
			// same shot object again would not replay it.
			if ( chimePlayed == false )
			{
				Parent.Audio.PlaySoundEffect( BurgerJackSoundEffect.IntroSignChime );
				chimePlayed = true;
			}
		}

		public override void DrawScene( SpriteBatch spriteBatch )
		{
			helpWanted.Draw( spriteBatch );

			// The base draw runs after the sign, so anything it draws lands over the background.
			base.DrawScene( spriteBatch );
		}
	}
}
