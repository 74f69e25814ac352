using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BurgerJack
{
    /// <summary>
    /// A panel that displays how much points the player got on the previous level.
    /// </summary>
    public class ScoreTallyPanel
    {
        /// <summary>
        /// Gap in pixels between the right edge of the background and the right end of every
        /// number.
        /// </summary>
        private const int MARGIN = 60;


        #region Fields

        /// <summary>
        /// These values are kept only for the getters. What is drawn is the text each setter
        /// writes, and TotalScore is never derived from the others.
        /// </summary>
        int initialScore;
        int customersServed;
        int levelScore;
        int attemptsBonus;
        int totalScore;

        Sprite backgroundSprite;

        TextSprite initialScoreTextSprite;
        TextSprite customersServedTextSprite;
        TextSprite levelScoreTextSprite;
        TextSprite attemptBonusTextSprite;
        TextSprite totalScoreTextSprite;

        #endregion
        #region Properties
        #endregion

        /// <summary>
        /// Gets or sets the initial score upon entering the level.
        /// </summary>
        public int InitialScore
        {
            get { return initialScore; }
            set
            {
                initialScore = value;
                initialScoreTextSprite.Text = "" + initialScore;
            }
        }

        /// <summary>
        /// Gets or sets the amount of customers served on the level.
        /// </summary>
        public int CustomersServed
        {
            get { return customersServed; }
            set
            {
                customersServed = value;
                customersServedTextSprite.Text = "" + customersServed;
            }
        }

        /// <summary>
        /// Gets or sets the score for the level.
        /// </summary>
        public int LevelScore 
        {
            get { return levelScore; }
            set
            {
                levelScore = value;
                // Level score and attempts bonus get a leading plus, so 250 shows as +250; the
                // other values show plain digits.
                levelScoreTextSprite.Text = "+" + levelScore;
            }
        }

        /// <summary>
        /// Gets or sets the attempts bonus on the level.
        /// </summary>
        public int AttemptsBonus
        {
            get { return attemptsBonus; }
            set
            {
                attemptsBonus = value;
                attemptBonusTextSprite.Text = "+" + attemptsBonus;
            }
        }

        /// <summary>
        /// Gets or sets the total score.
        /// </summary>
        public int TotalScore 
        {
            get { return totalScore; }
            set
            {
                totalScore = value;
                totalScoreTextSprite.Text = "" + totalScore;
            }
        }


        #region Initialization


        /// <summary>
        /// Constructs a scrore tally panel.
        /// </summary>
        /// <param name="position">The location of the panel.</param>
        /// <param name="content">Gets the xnb files.</param>
        public ScoreTallyPanel(Vector2 position, ContentManager content)
        {
            backgroundSprite = new Sprite(content.Load<Texture2D>("GFX/Ingame/score_tally"));
            backgroundSprite.Position = position;

            SpriteFont font = content.Load<SpriteFont>("GFX/Game_Font/score_tally_font");

            // A lower-right origin makes Position the bottom-right corner of the text, so numbers
            // of any length stay right-aligned. Until a setter runs, the sprites show empty text.
            initialScoreTextSprite = new TextSprite(font);
            initialScoreTextSprite.OriginPreset = OriginPreset.LowerRight;
            // Positions are copied once from the background, so moving the background later leaves
            // the numbers behind. With a 500-pixel-wide background, each number ends 440 pixels
            // right of its left edge.
            initialScoreTextSprite.Position = backgroundSprite.Position
                + new Vector2(backgroundSprite.Size.X - MARGIN, 266);

            customersServedTextSprite = new TextSprite(font);
            customersServedTextSprite.OriginPreset = OriginPreset.LowerRight;
            customersServedTextSprite.Position = backgroundSprite.Position
                + new Vector2(backgroundSprite.Size.X - MARGIN, 366);

            levelScoreTextSprite = new TextSprite(font);
            levelScoreTextSprite.OriginPreset = OriginPreset.LowerRight;
            levelScoreTextSprite.Position = backgroundSprite.Position
                + new Vector2(backgroundSprite.Size.X - MARGIN, 414);

            attemptBonusTextSprite = new TextSprite(font);
            attemptBonusTextSprite.OriginPreset = OriginPreset.LowerRight;
            attemptBonusTextSprite.Position = backgroundSprite.Position
                + new Vector2(backgroundSprite.Size.X - MARGIN, 518);

            totalScoreTextSprite = new TextSprite(font);
            totalScoreTextSprite.OriginPreset = OriginPreset.LowerRight;
            totalScoreTextSprite.Position = backgroundSprite.Position
                + new Vector2(backgroundSprite.Size.X - MARGIN, 614);
        }
        #endregion

        /// <summary>
        /// Draws the score tally panel.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(SpriteBatch spriteBatch)
        {
            // With sorting by call order, the background goes first so the numbers are drawn over
            // it.
            backgroundSprite.Draw(spriteBatch);

            initialScoreTextSprite.Draw(spriteBatch);
            customersServedTextSprite.Draw(spriteBatch);
            levelScoreTextSprite.Draw(spriteBatch);
            attemptBonusTextSprite.Draw(spriteBatch);
            totalScoreTextSprite.Draw(spriteBatch);
        }
    }
}
