/*
 * Plays a short firing scene after the player fails a level, either by wasting too much or by
 * drawing too many complaints, then offers a retry or a quit. The constructor picks the owner's
 * line from the fail type and queues one owner dialog shot. When the base cutscene calls
 * LoadNextScene, it builds the retry screen from the same script position and starting values. It
 * then puts a game-over pane with those choices on top.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using ScreenSystem;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace BurgerJack
{
    public class FailCutscene : BaseCutscene
    {
        private const String WASTE_FAIL = "You waste more money than you help me \nmake, boy.  You are fired!";
        private const String COMPLAINT_FAIL = "Too many unhappy customers is bad for \nbusiness, boy.  You are fired!";

        public enum FailType
        {
            Waste,
            Complaint
        }

        public FailCutscene(FailType failType, int currentScene, int previousAttempts, int initialScore, int allowedWaste, int allowedComplaints) :
            base(currentScene, previousAttempts, initialScore, allowedWaste, allowedComplaints)
        {
            // Stays empty only if failType holds a value outside the two enum members.
            String failMessage = "";
            switch (failType)
            {
                case FailType.Waste:
                    failMessage = WASTE_FAIL;
                    break;
                case FailType.Complaint:
                    failMessage = COMPLAINT_FAIL;
                    break;
            }

            AddShot(new OwnerDialogShot(OwnerDialogShot.OwnerMood.Angry, true, Speakers.Sam, failMessage, 1, 1, 5, true, BurgerJackMusic.OwnerFiring,
                false, this));
        }

        protected override void LoadNextScene()
        {
            Audio.StopCutsceneSounds();
            // Built before any choice is made, so the retry handler loads this screen with the
            // level's original score and allowances.
            BaseBurgerJackScreen nextScreen = CreateScreenFromScript(CurrentScene, PreviousAttempts, InitialScore, InitialAllowedWaste, InitialAllowedComplaints);

            Prompt saveAndQuitPrompt = null;

            // A save option is offered only when FindSceneForSaving returns a positive value for
            // this scene and the game is not in trial mode. Otherwise the left prompt just returns
            // to the main menu.
            bool shouldSaveGame = FindSceneForSaving(CurrentScene) > 0 && !Guide.IsTrialMode;
            if (shouldSaveGame)
            {
                saveAndQuitPrompt = new SaveAndQuitPrompt();
                saveAndQuitPrompt.OnSelected += (s, e) =>
                {
                    SaveGame();
                    LoadingScreen.Load(ScreenManager, false, ControllingPlayer, new MainMenu());
                };
            }
            else
            {
                saveAndQuitPrompt = new QuitPrompt();
                saveAndQuitPrompt.OnSelected += (s, e) =>
                {
                    LoadingScreen.Load(ScreenManager, false, ControllingPlayer, new MainMenu());
                };
            }

            Prompt retryPrompt = new ContinuePrompt();
            retryPrompt.OnSelected += (s, e) =>
            {
                LoadingScreen.Load(ScreenManager, false, ControllingPlayer, nextScreen);
            };

            // The middle prompt slot is left empty, so only quit or save-and-quit and retry are
            // offered.
            GameOverScreen gameOverScreen = new GameOverScreen(saveAndQuitPrompt, null, retryPrompt);
            ScreenManager.AddScreen(gameOverScreen, ControllingPlayer);
        }
    }
}
