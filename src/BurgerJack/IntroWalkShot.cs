/*
 * Animates Jack walking along the street. The camera pans sideways while the hero moves right with
 * a bob, then pauses, then his eyes grow as he stares. Update sets the camera, hero position and
 * eye scale from elapsed time, and DrawScene places the face parts relative to wherever Update
 * left the hero.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using ScreenSystem;

namespace BurgerJack
{
	public class IntroWalkShot : BaseCutsceneShot
	{
		private const float PAN = 4f;
		private const float WALK_DELAY = 0.5f;
		private const float WALK = 12f;
		private const float STARE_DELAY = 1.5f;
		private const float STARE = 3f;

		private Sprite streetBackground;
		private Sprite heroBase;
		private Sprite eye;
		private Sprite heroMouthWhistle;

		/// <summary>
		/// The length is 0.5 + 12 + 1.5 + 1.5 = 15.5 s, so only half of STARE plays.
		/// </summary>
		public IntroWalkShot( BaseCutscene parent )
			: base( 0, 0, WALK_DELAY + WALK + STARE_DELAY + STARE / 2f, false, null, false, parent )
		{
		}

		public override void LoadContent( Microsoft.Xna.Framework.Content.ContentManager content )
		{
			base.LoadContent( content );

			streetBackground = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Background/Background" ) );
			streetBackground.Position = Vector2.Zero;

			heroBase = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Hero/Hero_base" ) );
			heroBase.OriginPreset = OriginPreset.LowerRight;

			eye = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Hero/Hero_eyes_01" ) );
			eye.OriginPreset = OriginPreset.Center;

			heroMouthWhistle = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Hero/Hero_mouth_whistle" ) );
		}

		public override void Update( GameTime gameTime )
		{
			base.Update( gameTime );

			if ( Accumulator.TotalSeconds < PAN )
			{
				int t = (int)MathHelper.Lerp( 0f, -2 * 460, (float)( Accumulator.TotalSeconds / PAN ) );

				// Y stays at -2760, the value IntroPanShot ends on, while X runs from 0 to -920
				// over four seconds.
				CameraOffset = new Vector2( t, -2 * 1380 );
			}
			else
				CameraOffset = new Vector2( -2 * 460, -2 * 1380 );

			if ( Accumulator.TotalSeconds < WALK_DELAY )
				heroBase.Position = new Vector2( 0, 3600 + 240 );
			else
				if ( Accumulator.TotalSeconds < WALK_DELAY + WALK )
				{
					// The bob moves 18 units up and down, one cycle per second; x advances
					// linearly, reaching 1100 at 6.5 s and 2200 at 12.5 s.
					float bob = 9 * 2 * (float)Math.Sin( MathHelper.TwoPi * Accumulator.TotalSeconds );
					float x = MathHelper.Lerp( 0, 1100 * 2, (float)( ( Accumulator.TotalSeconds - WALK_DELAY ) / ( WALK ) ) );
					float y = 3600 + 260 + bob;

					heroBase.Position = new Vector2( x, y );
				}
				else
					if ( Accumulator.TotalSeconds < WALK_DELAY + WALK + STARE_DELAY )
						return;
					else
					{
						// During STARE_DELAY the early return leaves the hero where the last walk
						// frame put him. After that, scale rises from 1 toward 2 over STARE but is
						// capped at 1.5, which it reaches at 15.5 s, the end of the shot.
						float scale = MathHelper.Lerp( 1, 2, ( (float)Accumulator.TotalSeconds - ( WALK_DELAY + WALK + STARE_DELAY ) ) / ( STARE ) );
						eye.Scale = new Vector2( (float)Math.Min( scale, 1.5f ) );
						heroBase.Position = new Vector2( 1100 * 2, 3600 + 260 );
					}
		}

		public override void DrawScene( SpriteBatch spriteBatch )
		{
			streetBackground.Draw( spriteBatch );
			// Because heroBase has a lower-right origin, Position minus Size is its top-left
			// corner, so the face offsets below are measured from there. The eyes and mouth switch
			// to a second set of offsets once walking ends at 12.5 s.
			heroBase.Draw( spriteBatch );
			// If he's walking then his eyes are closed (which moves them in different places)
			if ( Accumulator.TotalSeconds < WALK_DELAY + WALK )
			{
				// Eyes
				eye.Position = heroBase.Position - heroBase.Size + new Vector2( 293, 206 );
				eye.Draw( spriteBatch );
				eye.Position = heroBase.Position - heroBase.Size + new Vector2( 428, 182 );
				eye.Draw( spriteBatch );

				// Mouth
				heroMouthWhistle.Position = heroBase.Position - heroBase.Size + new Vector2( 421, 338 );
				heroMouthWhistle.Draw( spriteBatch );
			}
			else
			{
				// Eyes
				eye.Position = heroBase.Position - heroBase.Size + new Vector2( 300, 240 );
				eye.Draw( spriteBatch );
				eye.Position = heroBase.Position - heroBase.Size + new Vector2( 440, 214 );
				eye.Draw( spriteBatch );

				// Mouth
				heroMouthWhistle.Position = heroBase.Position - heroBase.Size + new Vector2( 352, 379 );
				heroMouthWhistle.Draw( spriteBatch );
			}

			base.DrawScene( spriteBatch );
		}
	}
}
