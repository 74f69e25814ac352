/*
 * Plays a short office scene lasting 6.15 s. The eyes shift after 0.15 s, a thought bubble fades
 * in from 1.15 s to 2.65 s, and a smile appears once the bubble is fully shown. All timing is
 * worked out from elapsed time in DrawScene, since this class does not override Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ScreenSystem;

namespace BurgerJack
{
	public class ThinkShot : BaseCutsceneShot
	{
		private const float STARE = 0.15f;
		private const float LOOK = 1f;
		private const float THINK = 1.5f;
		private const float SMILE = 3.5f;

		private Sprite background;
		private Sprite eyes;
		private Sprite hands;
		private Sprite keyboard;
		private Sprite monitor;
		private Sprite clock;
		private Sprite thoughtBubble;
		private Sprite smile;

		public ThinkShot( BaseCutscene parent )
			: base( 0.0f, LOOK, STARE + LOOK + THINK + SMILE, false, null, false, parent )
		{
		}

		public override void LoadContent( Microsoft.Xna.Framework.Content.ContentManager content )
		{
			base.LoadContent( content );

			background = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Office/background" ) );
			background.Position = new Vector2( 0, 0 );

			eyes = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Office/eyes" ) );
			eyes.Position = new Vector2( 832, 484 );

			clock = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Office/clock_small_02" ) );
			clock.Position = new Vector2( 150, 150 );

			keyboard = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Office/keyboard" ) );
			keyboard.Position = new Vector2( 514, 808 );

			monitor = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Office/monitor" ) );
			monitor.Position = new Vector2( 114, 412 );

			hands = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Office/hands" ) );
			hands.Position = new Vector2( 630, 796 );

			thoughtBubble = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Office/thoughtbubble" ) );
			thoughtBubble.OriginPreset = OriginPreset.UpperRight;
			// With an upper-right origin, the bubble's top-right corner sits 250 units in from the
			// right edge of a 1920-wide layout and 250 units down.
			thoughtBubble.Position = new Vector2( 1920 - 250, 250 );

			smile = new Sprite( content.Load<Texture2D>( "GFX/Cutscenes/Office/smile" ) );
			smile.Position = new Vector2( 884, 586 );
		}

		public override void DrawScene( SpriteBatch spriteBatch )
		{
			background.Draw( spriteBatch );
			clock.Draw( spriteBatch );

			keyboard.Draw( spriteBatch );
			hands.Draw( spriteBatch );
			monitor.Draw( spriteBatch );

			// For the first 0.15 s the eyes sit 10 units right of and 32 units below their resting
			// position.
			if ( Accumulator.TotalSeconds >= STARE )
				eyes.Position = new Vector2( 832, 484 );
			else
				eyes.Position = new Vector2( 832 + 10, 484 + 32 );

			eyes.Draw( spriteBatch );

			// Resetting to transparent on every frame keeps the bubble hidden before 1.15 s, even
			// though it is always drawn.
			thoughtBubble.Color = Color.Transparent;

			if ( Accumulator.TotalSeconds >= STARE + LOOK )
			{
				// Alpha rises linearly over THINK; at 1.9 s it is (1.9 - 1.15) / 1.5 = 0.5.
				float alpha = MathHelper.Lerp( 0f, 1f, ( (float)Accumulator.TotalSeconds - STARE - LOOK ) / THINK );
				thoughtBubble.Color = Color.White * alpha;
			}

			// From 2.65 s the color is set to plain white, so alpha stays at 1 rather than
			// climbing past it as the unclamped Lerp would.
			if ( Accumulator.TotalSeconds >= STARE + LOOK + THINK )
				thoughtBubble.Color = Color.White;

			thoughtBubble.Draw( spriteBatch );

			// What about the smile!?
			if ( Accumulator.TotalSeconds >= STARE + LOOK + THINK )
				smile.Draw( spriteBatch );

			base.DrawScene( spriteBatch );
		}
	}
}
