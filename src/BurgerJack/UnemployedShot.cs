/*
 * Shows Jack, out of money, in the street for twelve seconds. For the first four seconds the
 * camera holds where IntroWalkShot ends while a money thought bubble is crossed out. Then the
 * music switches, the camera moves to a second position over five seconds and holds there for
 * three, and Jack's thinking face is drawn. Each one-time action in Update has its own flag.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using ScreenSystem;

namespace BurgerJack
{
	public class UnemployedShot : BaseCutsceneShot
	{
		private const float CASH = 1f;
		private const float NO_CASH = 3f;
		private const float LOOK = 5f;
		private const float HOLD = 3f;

		private const float DISAPPOINTMENT_DELAY = 1f;
		private const float SIGN_GLIMMER_DELAY = 4f;

		private Sprite streetBackground;
		private Sprite heroBase;
		private Sprite eye;
		private Sprite heroMouthThinking;
		private Sprite heroSadFace;
		private Sprite thoughtBubble;
		private Sprite money;
		private Sprite cross;

		private bool switchedMusic;

		private bool disappointedPlayed;
		private bool glimmerPlayed;

		/// <summary>
		/// The total length is 1 + 3 + 5 + 3 = 12 s, and CASH is also passed as the first base
		/// value.
		/// </summary>
		public UnemployedShot( BaseCutscene parent )
			: base( CASH, 0, CASH + NO_CASH + LOOK + HOLD, false, null, false, parent )
		{
			switchedMusic = false;

			disappointedPlayed = false;
			glimmerPlayed = false;
		}

		public override void LoadContent( Microsoft.Xna.Framework.Content.ContentManager content )
		{
			base.LoadContent( content );

			streetBackground = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Background/Background" ) );
			streetBackground.Position = Vector2.Zero;

			heroBase = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Hero/Hero_base" ) );
			heroBase.OriginPreset = OriginPreset.LowerRight;
			// The hero never moves in this shot and stands where IntroWalkShot leaves him, so the
			// face, bubble, money and cross positions below are computed once from this position.
			heroBase.Position = new Vector2( 2 * 1100, 3600 + 260 );

			eye = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Hero/Hero_eyes_01" ) );
			eye.OriginPreset = OriginPreset.Center;

			heroMouthThinking = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Hero/Hero_mouth_thinking" ) );
			heroMouthThinking.Position = heroBase.Position - heroBase.Size + new Vector2( 331, 365 );

			heroSadFace = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Hero/Hero_sad_face" ) );
			heroSadFace.Position = heroBase.Position - heroBase.Size + new Vector2( 150, 143 );

			thoughtBubble = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Money/Items/items_thoughts_bubble" ) );
			thoughtBubble.OriginPreset = OriginPreset.BottomCenter;
			// The bubble's bottom-center lands 100 units left of and 100 units below the hero's
			// top-left corner; the money and cross sit 210 and 250 units above that point,
			// centered on it.
			thoughtBubble.Position = heroBase.Position + new Vector2( -heroBase.Size.X - 100, -heroBase.Size.Y + 100 );

			money = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Money/Items/items_dollars" ) );
			money.OriginPreset = OriginPreset.BottomCenter;
			money.Position = thoughtBubble.Position + new Vector2( 0, -210 );

			cross = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Intro/Money/Items/items_cross" ) );
			cross.OriginPreset = OriginPreset.BottomCenter;
			cross.Position = thoughtBubble.Position + new Vector2( 0, -250 );
		}

		public override void Update( GameTime gameTime )
		{
			base.Update( gameTime );

			#region Camera Offset

			if ( Accumulator.TotalSeconds < CASH + NO_CASH )
				CameraOffset = new Vector2( -2 * 460, -2 * 1380 );
			else
				if ( Accumulator.TotalSeconds < CASH + NO_CASH + LOOK )
				{
					if ( switchedMusic == false )
					{
						Parent.Audio.PlayMusic( BurgerJackMusic.IntroDoTheCobra );
						switchedMusic = true;
					}

					// At 6.5 s the fraction is 0.5, which gives (-1420, -2610), halfway between
					// the two camera positions.
					CameraOffset = Vector2.Lerp( new Vector2( -2 * 460, -2 * 1380 ), new Vector2( -1920, -2460 ), (float)( Accumulator.TotalSeconds - ( CASH + NO_CASH ) ) / LOOK );

					//just in case it calculates a billion years from now when bill gates is pulling shy time warp tricks
					CameraOffset = new Vector2( CameraOffset.X, Math.Min( CameraOffset.Y, -2460 ) );
				}
				else
					CameraOffset = new Vector2( -1920, -2460 );

			#endregion

			// The disappointment sound plays once from 1 s, when the cross starts to appear.
			if ( disappointedPlayed == false )
			{
				if ( Accumulator.TotalSeconds >= DISAPPOINTMENT_DELAY )
				{
					Parent.Audio.PlaySoundEffect( BurgerJackSoundEffect.IntroDisappointment );
					disappointedPlayed = true;
				}
			}

			// The glimmer fires on the first Update at or after 4 s, the same moment the camera
			// starts moving.
			if ( glimmerPlayed == false )
			{
				if ( Accumulator.TotalSeconds >= CASH + NO_CASH )
				{
					Parent.Audio.PlaySoundEffect( BurgerJackSoundEffect.IntroSignGlimmer );
					glimmerPlayed = true;
				}
			}
		}

		public override void DrawScene( SpriteBatch spriteBatch )
		{
			streetBackground.Draw( spriteBatch );

			heroBase.Draw( spriteBatch );

			if ( Accumulator.TotalSeconds < CASH + NO_CASH )
			{
				heroSadFace.Draw( spriteBatch );

				thoughtBubble.Draw( spriteBatch );

				money.Draw( spriteBatch );

				if ( Accumulator.TotalSeconds > DISAPPOINTMENT_DELAY )
				{
					// Alpha runs from 0 at 1 s to 2 at 4 s, so it reaches 1 at 2.5 s, halfway
					// through NO_CASH.
					float alpha = MathHelper.Lerp( 0f, 2f, ( (float)Accumulator.TotalSeconds - DISAPPOINTMENT_DELAY ) / NO_CASH );
					cross.Color = Color.White * alpha;
					cross.Draw( spriteBatch );
				}
			}
			else
			{
				// The eyes are measured from heroBase's top-left corner like the other face parts,
				// but are set here because one eye sprite is drawn twice at two positions.
				eye.Position = heroBase.Position - heroBase.Size + new Vector2( 350, 222 );
				eye.Draw( spriteBatch );
				eye.Position = heroBase.Position - heroBase.Size + new Vector2( 488, 200 );
				eye.Draw( spriteBatch );

				heroMouthThinking.Draw( spriteBatch );
			}

			base.DrawScene( spriteBatch );
		}
	}
}
