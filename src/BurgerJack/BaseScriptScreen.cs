using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ScreenSystem;

namespace BurgerJack
{
    public abstract class BaseScriptScreen : BaseBurgerJackScreen
    {
        protected int CurrentScene { get; private set; }
        protected int PreviousAttempts { get; private set; }
        protected int InitialScore { get; private set; }
        protected int InitialAllowedWaste { get; private set; }
        protected int InitialAllowedComplaints { get; private set; }

        protected BaseScriptScreen(int currentScene, int previousAttempts, int initialScore, int initialAllowedWaste, int initialAllowedComplaints)
            : base()
        {
            CurrentScene = currentScene;
            PreviousAttempts = previousAttempts;
            InitialScore = initialScore;
            InitialAllowedWaste = initialAllowedWaste;
            InitialAllowedComplaints = initialAllowedComplaints;
        }

        /// <summary>
        /// Finds a scene that is good to save, in that it's not in the middle
        /// of game play, but is right before such a scene.
        /// </summary>
        protected int FindSceneForSaving(int currentScene)
        {
            // scan backwards until the scene before is not a cutscene, or until we
            // have hit the beginning
            int scene = currentScene;
            // Steps back over a run of cutscenes. For example, if scenes 3 and 4 are cutscenes and
            // the current scene is 5, the result is 3. The result never drops below 0.
            while ((scene > 0) && (Script[scene - 1] is CutsceneScreenDescription))
            {
                scene--;
            }
            return scene;
        }

        /// <summary>
        /// Save game at the point of the current save point.
        /// </summary>
        protected void SaveGame()
        {

            // Resuming from the returned index replays the cutscenes that lead into the current
            // scene.
            int nextSceneIndex = FindSceneForSaving(CurrentScene);

            // In case of first scene don't save at all
            if (nextSceneIndex > 0)
            {
                // get the current scene and save it for next time (the if statement in the case of not wanting to save imediatly)
                var savegame = new Savegame() { NextScene = nextSceneIndex, PreviousAttempts = PreviousAttempts, Score = InitialScore, AllowedWaste = InitialAllowedWaste };
                Storage.SaveGame(savegame);
            }
        }

        protected void IncrementPreviousAttempts()
        {
            // The new count is only persisted by a later call to SaveGame.
            PreviousAttempts += 1;
        }
    } /* END OF CLASS */
} /* END OF NAMESPACE */
