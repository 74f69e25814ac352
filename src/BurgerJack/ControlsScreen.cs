/*
 * Shows the controls image as the body of a menu pane titled "Controls", passing the three prompts
 * to the base pane unchanged. LoadContent must run before DrawBody, which draws the sprite inside
 * its own Begin/End pair scaled by GameScale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ScreenSystem;

namespace BurgerJack
{
	public class ControlsScreen : BaseMenuPane
	{
		private Sprite controls;

		public ControlsScreen( Prompt leftPrompt, Prompt middlePrompt, Prompt rightPrompt )
			: base( "Controls", leftPrompt, middlePrompt, rightPrompt )
		{
		}

		public override void LoadContent()
		{
			base.LoadContent();

			controls = new Sprite( ScreenManager.Content.Load<Texture2D>( "GFX/Menu/Controls" ) );
			// With a top-center origin, (960, 300) centers the image horizontally on a 1920-wide
			// layout, with its top edge 300 units down.
			controls.OriginPreset = OriginPreset.TopCenter;
			controls.Position = new Vector2( 1920 / 2, 300 );
		}

		protected override void DrawBody( GameTime gameTime )
		{
			SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
			spriteBatch.Begin( SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None,
				RasterizerState.CullCounterClockwise, null, GameScale );

			controls.Draw( spriteBatch );
			spriteBatch.End();
		}
	}
}
