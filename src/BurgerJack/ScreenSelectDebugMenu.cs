/*
 * Lists each entry of the game script as a numbered text line. The controlling player moves a
 * highlight and can jump straight to any entry. LoadContent reads the script once and lays out one
 * TextSprite per entry in columns. HandleInput wraps the highlight index around the list and
 * builds the chosen screen with CreateScreenFromScript. Draw colors the highlighted line yellow
 * and the rest white on each frame.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ScreenSystem;

namespace BurgerJack
{
    public class ScreenSelectDebugMenu : BaseBurgerJackScreen
    {
        /// <summary>
        /// After 15 lines, a new column starts 600 units to the right.
        /// </summary>
        private const int ENTRIES_PER_COLUMN = 15;

        private Sprite background;
        private List<TextSprite> entries;
        private int highlightedEntry;

        public override void LoadContent()
        {
            base.LoadContent();

            this.background = new Sprite(ScreenManager.Content.Load<Texture2D>("GFX/Menu/Menu_background"));

            SpriteFont debugFont = ScreenManager.Content.Load<SpriteFont>("GFX/Game_Font/Debug_Font");

            GameScript gameScript = GameScript.LoadFromFile();

            this.entries = new List<TextSprite>();
            this.highlightedEntry = 0;

            int i = 0;
            foreach (BaseScreenDescription screenDescription in gameScript)
            {
                TextSprite sprite = new TextSprite(debugFont);
                // Entry i goes in column i / 15 and row i % 15. For example, the seventeenth entry
                // (i = 16) lands at (700, 150).
                sprite.Position = new Vector2(100 + 600 * (i / ENTRIES_PER_COLUMN), 100 + 50 * (i % ENTRIES_PER_COLUMN));

                // Shown numbers start at 1, while highlightedEntry and the script index start at
                // 0.
                int debugNumber = i + 1;
                // An entry that matches none of the three description types gets no text assigned
                // here.
                if (screenDescription is CutsceneScreenDescription)
                {
                    sprite.Text = debugNumber + " - Cutscene: " + (screenDescription as CutsceneScreenDescription).CutsceneName;
                }
                if (screenDescription is BonusGameplayScreenDescription)
                {
                    sprite.Text = debugNumber + " - Bonus Level";
                }
                if (screenDescription is StandardGameplayScreenDescription)
                {
                    sprite.Text = debugNumber + " - Standard Level: " + (screenDescription as StandardGameplayScreenDescription).LevelName;
                }

                this.entries.Add(sprite);

                i++;
            }
        }

        public override void HandleInput(InputState input, GameTime gameTime)
        {
            base.HandleInput(input, gameTime);

            if (input.IsMenuCancel(ControllingPlayer))
            {
                ExitScreen();
            }

            if (input.IsMenuSelect(ControllingPlayer))
            {
                // The list index matches the script index because entries were added in script
                // order. The remaining arguments start the screen with 0 previous attempts, a
                // score of 0, 1 allowed waste and 0 allowed complaints.
                LoadingScreen.Load(ScreenManager, false, ControllingPlayer, CreateScreenFromScript(highlightedEntry, 0, 0, 1, 0));
            }

            if (input.IsMenuUp(ControllingPlayer))
            {
                // Adding Count - 1 instead of subtracting 1 keeps the result from going negative.
                // For example, with 10 entries, moving up from 0 gives (0 + 9) % 10 = 9, the last
                // entry.
                highlightedEntry = (highlightedEntry + entries.Count - 1) % entries.Count;
            }

            if (input.IsMenuDown(ControllingPlayer))
            {
                // Moving down from the last entry wraps to 0.
                highlightedEntry = (highlightedEntry + 1) % entries.Count;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            SpriteBatch batch = ScreenManager.SpriteBatch;

            batch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, GameScale);
                background.Draw(batch);

                int i = 0;
                foreach (TextSprite text in entries)
                {
                    if (i == highlightedEntry)
                    {
                        text.Color = Color.Yellow;
                    }
                    else
                    {
                        text.Color = Color.White;
                    }

                    text.Draw(batch);

                    i++;
                }
            batch.End();
        }
    }
}
