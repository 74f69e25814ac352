using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BurgerJack
{
	/// <summary>
	/// A concrete BaseMenuPane subclass that can show trial messages.
	/// </summary>
	public class TrialProgressScreen : BaseMenuPane
	{
		/// <summary>
		/// A sprite for showing the features available in the full
		/// game.
		/// </summary>
		private Sprite features;

		/// <summary>
		/// Constructor that uses essential properties that are used to create a mini dialog box with a right title and all prompts.
		/// </summary>
		/// <param name="endOfTrial">Whether message is about a level or the end of trial</param>
		/// <param name="leftPrompt">The left-most prompt of the pane</param>
		/// <param name="middlePrompt">The middle prompt of the pane</param>
		/// <param name="rightPrompt">The right-most prompt of the pane</param>
		public TrialProgressScreen(bool endOfTrial, Prompt leftPrompt, Prompt middlePrompt, Prompt rightPrompt)
			: base(endOfTrial ? "Trial Game Ended" : "Trial Game", leftPrompt, middlePrompt, rightPrompt)
		{
		}

		/// <summary>
		/// Uses and extends from the inherited LoadContent() - loads the feature sprite.
		/// </summary>
		public override void LoadContent()
		{
			base.LoadContent();
			features = new Sprite(
				ScreenManager.Content.Load<Texture2D>("GFX/Menu/Sell"));
			// The preset is applied after loading so the real size is used. With x = 960, the
			// image is horizontally centred in the 1920-wide space, with its top edge at y = 300.
			features.OriginPreset = OriginPreset.TopCenter;
			features.Position = new Vector2(960, 300); 
		}

		/// <summary>
		/// Uses and extends the inherited DrawBody() - draws the feature list.
		/// </summary>
		/// <param name="gameTime">Snapshot of game execution timing</param>
		protected override void DrawBody(GameTime gameTime)
		{
			SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;

			// This uses the same state as the gameplay fade. Drawing before LoadContent has run
			// leaves features null.
			spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp,
				DepthStencilState.None, RasterizerState.CullCounterClockwise, null, GameScale);

			// draw feature list
			this.features.Draw(spriteBatch);

			spriteBatch.End();
		}
	}
}
