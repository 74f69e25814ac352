/*
 * Defines a menu pane that shows high scores in three columns (rank, gamertag and score) and can
 * post a new score first. LoadContent builds the headers, an optional "Your Score" line and a
 * "Loading..." label. It then loads the scores at once if the shared save device is ready, or asks
 * for a device. While scores are not yet loaded, Update retries LoadScores each frame once the
 * device becomes ready. LoadScores posts the pending score, plays a sound on success, and builds
 * one text sprite per column for each stored score. The scoresLoaded flag decides whether DrawBody
 * shows the table or the loading text.
 */
using System.Collections.Generic;

#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ScreenSystem;
#endregion

namespace BurgerJack
{
    public class HighScoresScreen : BaseMenuPane
    {
        #region Const

        private const float RANK_X = 400.0f;
        private const float GAMERTAG_X = 650.0f;
        private const float SCORE_X = 1300.0f;

        #endregion

        #region Fields

        private TextSprite headerRank;
        private TextSprite headerGamertag;
        private TextSprite headerScore;

        private List<TextSprite> rankList;
        private List<TextSprite> gamertagList;
        private List<TextSprite> scoreList;
        private TextSprite newScore;

        private TextSprite loading;

        /// <summary>
        /// Null means there is nothing to post and no "Your Score" line. The same null check guards
        /// both creating and drawing newScore.
        /// </summary>
        private HighScore scoreToPost;
        /// <summary>
        /// Set only at the end of a LoadScores call that ran with the device ready. Until then the
        /// row lists are null and must not be drawn.
        /// </summary>
        private bool scoresLoaded;

        #endregion

        public HighScoresScreen(HighScore scoreToPost, Prompt leftPrompt, Prompt middlePrompt, Prompt rightPrompt)
            : base("High Scores", leftPrompt, middlePrompt, rightPrompt)
        {
            this.scoreToPost = scoreToPost;
            this.scoresLoaded = false;
        }

        public override void LoadContent()
        {
            base.LoadContent();

            headerRank = new TextSprite(ScreenManager.Content.Load<SpriteFont>(@"GFX/Game_Font/HighScore_Font"));
            headerRank.Text = "Rank";
            headerRank.Position = new Vector2(RANK_X, 300);

            headerGamertag = new TextSprite(ScreenManager.Content.Load<SpriteFont>(@"GFX/Game_Font/HighScore_Font"));
            headerGamertag.Text = "Gamertag";
            headerGamertag.Position = new Vector2(GAMERTAG_X, 300);

            headerScore = new TextSprite(ScreenManager.Content.Load<SpriteFont>(@"GFX/Game_Font/HighScore_Font"));
            headerScore.Text = "Score";
            headerScore.Position = new Vector2(SCORE_X, 300);

            headerRank.Color = headerGamertag.Color = headerScore.Color = Color.LightGray;

            // New Score:
            if (this.scoreToPost != null)
            {
                this.newScore = new TextSprite(ScreenManager.Content.Load<SpriteFont>(@"GFX/Game_Font/HighScore_Font"));
                newScore.Text = "Your Score: " + this.scoreToPost.Score;
                newScore.Color = Color.Wheat;
                newScore.OriginPreset = OriginPreset.BottomCenter;
                newScore.Position = new Vector2(960, 830);
            }

            // Loading:
            this.loading = new TextSprite(ScreenManager.Content.Load<SpriteFont>(@"GFX/Game_Font/HighScore_Font"));
            this.loading.Text = "Loading...";
            this.loading.Color = Color.White;
            this.loading.OriginPreset = OriginPreset.Center;
            this.loading.Position = new Vector2(960, 500);

            // LoadContent needs a ready device to read scores. Otherwise it only prompts for one,
            // and Update picks up the load later.
            if (Storage.SharedSaveDeviceReady)
            {
                LoadScores();
            }
            else
            {
                Storage.PromptForSharedDevice();
            }
        }

        private void LoadScores()
        {
            // This check repeats the callers' check, so no partial table is built while the device
            // is unavailable.
            if (Storage.SharedSaveDeviceReady)
            {
                bool recentlyPosted = false;
                // postedRank is filled by PostHighScore. It is only used when recentlyPosted is
                // true.
                int postedRank = 0;
                if (this.scoreToPost != null)
                {
                    // POST HIGH SCORE
                    recentlyPosted = Storage.PostHighScore(this.scoreToPost, out postedRank);
                    if (recentlyPosted)
                    {
                        Audio.PlaySoundEffect(BurgerJackSoundEffect.HighScore);
                    }
                }

                this.rankList = new List<TextSprite>();
                this.gamertagList = new List<TextSprite>();
                this.scoreList = new List<TextSprite>();

                // GET HIGH SCORES
                List<HighScore> scores = Storage.GetHighScores();

                // Rows start just below the header line. Each row then moves down by the height of
                // its own score sprite.
                float yPos = 300 + headerGamertag.Size.Y;
                for (int i = 0; i < scores.Count; i++)
                {
                    // ContentManager caches loaded assets by name, so these repeated loads return
                    // the same font instance.
                    TextSprite rank = new TextSprite(ScreenManager.Content.Load<SpriteFont>(@"GFX/Game_Font/HighScore_Font"));
                    TextSprite gamertag = new TextSprite(ScreenManager.Content.Load<SpriteFont>(@"GFX/Game_Font/HighScore_Font"));
                    TextSprite score = new TextSprite(ScreenManager.Content.Load<SpriteFont>(@"GFX/Game_Font/HighScore_Font"));

                    rank.Text = (i + 1).ToString();
                    gamertag.Text = scores[i].Gamertag;
                    score.Text = scores[i].Score.ToString();

                    // postedRank is 1-based and i is 0-based. For example, postedRank 3 highlights
                    // index 2, which is displayed as rank "3". Rows are only highlighted if the
                    // post succeeded.
                    rank.Color = gamertag.Color = score.Color = (recentlyPosted && postedRank - 1 == i ? Color.Yellow : Color.White);

                    rank.Position = new Vector2(RANK_X, yPos);
                    gamertag.Position = new Vector2(GAMERTAG_X, yPos);
                    score.Position = new Vector2(SCORE_X, yPos);

                    this.rankList.Add(rank);
                    this.gamertagList.Add(gamertag);
                    this.scoreList.Add(score);

                    yPos += score.Size.Y;
                }

                this.scoresLoaded = true;
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Retries the load on a later frame once the device reports ready, and only while this
            // screen has focus.
            if (!otherScreenHasFocus && !this.scoresLoaded && Storage.SharedSaveDeviceReady)
            {
                // Occasionally this screen will be loaded when the storage device is flagged as not ready
                LoadScores();
            }
        }

        protected override void DrawBody(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp,
                DepthStencilState.None, RasterizerState.CullCounterClockwise, null, GameScale);

            this.headerRank.Draw(spriteBatch);
            this.headerGamertag.Draw(spriteBatch);
            this.headerScore.Draw(spriteBatch);

            // Before the scores are loaded, only the headers and the loading label are shown.
            if (this.scoresLoaded)
            {
                foreach (var score in this.rankList)
                {
                    score.Draw(spriteBatch);
                }

                foreach (var score in this.gamertagList)
                {
                    score.Draw(spriteBatch);
                }

                foreach (var score in this.scoreList)
                {
                    score.Draw(spriteBatch);
                }
            }
            else
            {
                this.loading.Draw(spriteBatch);
            }

            // Uses the same condition that created newScore in LoadContent, so the sprite exists
            // whenever it is drawn.
            if (this.scoreToPost != null)
            {
                this.newScore.Draw(spriteBatch);
            }

            spriteBatch.End();
        }
    }
}
