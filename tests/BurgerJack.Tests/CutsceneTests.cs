/*
 * Runs the real game through GameDriver, reaches a chosen scene of the script by the debug scene
 * menu, and checks cutscenes: each plays through and hands over to its next screen, Backspace
 * skips ahead, a dialog draws the speaker's name left of the line in the speaker's colour, and the
 * owner's closed mouth is drawn while Jack answers. The pixel checks read the back buffer, which
 * holds the frame that GameDriver.Run draws after its last update step.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BurgerJack.Tests
{
    public class CutsceneTests
    {
        [Theory]
        [InlineData(0, typeof(IntroCutscene), typeof(DinerGameplay))]
        [InlineData(3, typeof(FryerCutscene), typeof(DinerGameplay))]
        [InlineData(6, typeof(WindowCutscene), typeof(DinerGameplay))]
        [InlineData(8, typeof(OfficeLunchCutscene), typeof(DinerGameplay))]
        [InlineData(10, typeof(IceCreamMachineCutscene), typeof(DinerGameplay))]
        [InlineData(13, typeof(BusArrivalCutscene), typeof(DinerGameplay))]
        [InlineData(15, typeof(ArenaFlyoverCutscene), typeof(DinerGameplay))]
        [InlineData(17, typeof(ArenaCutscene), typeof(DinerGameplay))]
        [InlineData(19, typeof(OutroCutscene), typeof(HighScoresScreen))]
        public void CutscenePlaysItsShotsThenLoadsTheNextScene(int scene, System.Type cutsceneType, System.Type nextType)
        {
            // False sets Guide's simulated trial mode off before the game is built, so this run
            // plays as the full game, while the other tests keep the default trial.
            GameDriver driver = new GameDriver(false);
            // StartScene opens Scene Select and presses Down once per scene number, so the scene
            // is a row of that menu; 3 means three Down presses.
            BaseCutscene cutscene = (BaseCutscene)driver.StartScene(scene);
            Assert.IsType(cutsceneType, cutscene);

            // Enter moves each waiting dialog on; the other shots play by themselves.
            for (int second = 0; second < 120 && driver.Screens.GetScreens().Contains(cutscene); second++)
            {
                // Each pass is an Enter press (two 0.05 s steps, key down then up) plus one second
                // of play; the loop ends when the cutscene leaves the screen list, or after 120
                // passes.
                driver.Press(Keys.Enter);
                driver.Run(1);
            }
            Assert.DoesNotContain(cutscene, driver.Screens.GetScreens());
            // Top is the last screen in the manager's list; after the outro it must be the high
            // scores.
            Assert.IsType(nextType, driver.Top);
        }

        [Fact]
        public void BackspaceSkipsToTheNextScene()
        {
            GameDriver driver = new GameDriver();
            Assert.IsType<IntroCutscene>(driver.StartScene(0));
            // Backspace, then 22 update steps in all.
            driver.Press(Keys.Back);
            driver.Run(1);
            // Single demands that only the gameplay screen is left.
            Assert.IsType<DinerGameplay>(Assert.Single(driver.Screens.GetScreens()));
        }

        [Fact]
        public void DialogShowsTheSpeakersNameBeforeTheLine()
        {
            GameDriver driver = new GameDriver();
            BaseCutscene intro = (BaseCutscene)driver.StartScene(0);
            // Polls a second at a time, up to 60, until the private CurrentShot, read by
            // reflection, is a dialog shot.
            for (int second = 0; second < 60 && !(GameDriver.Read<BaseCutsceneShot>(intro, "CurrentShot") is BaseDialogShot); second++)
            {
                driver.Run(1);
            }
            // Run ends with a draw, so after these two seconds the back buffer holds this dialog's
            // frame.
            driver.Run(2);
            BaseDialogShot shot = GameDriver.Read<BaseDialogShot>(intro, "CurrentShot");
            TextSprite name = GameDriver.Read<TextSprite>(shot, "speakerSprite");
            TextSprite line = GameDriver.Read<TextSprite>(shot, "lineSprite");
            Assert.True(name.Position.X < line.Position.X, "the name ends before the line begins");

            // The name's letters are on the screen, in the speaker's colour, left of the line.
            Rectangle area = new Rectangle((int)(name.Position.X - name.Size.X), (int)name.Position.Y, (int)name.Size.X, (int)name.Size.Y);
            // The box runs from Position.X − Size.X up to Position.X, so the name's Position is
            // taken as its right edge: a name at x 200 and 80 wide gives 120..200.
            Color[] pixels = new Color[area.Width * area.Height];
            driver.Game.GraphicsDevice.GetBackBufferData(area, pixels, 0, pixels.Length);
            // At least one pixel in that box must exactly equal the colour GetSpeakerColor gives
            // for the shot's speaker.
            Assert.Contains(BaseCutscene.GetSpeakerColor(GameDriver.Read<BaseCutscene.Speakers>(shot, "speaker")), pixels);
        }

        [Fact]
        public void OwnerKeepsHisMouthWhileJackAnswers()
        {
            GameDriver driver = new GameDriver();
            BaseCutscene intro = (BaseCutscene)driver.StartScene(0);
            OwnerDialogShot shot = null;
            for (int second = 0; second < 120 && (shot == null || GameDriver.Read<bool>(shot, "ownerSpeaking")); second++)
            {
                driver.Press(Keys.Enter);
                driver.Run(1);
                // The as cast gives null while another kind of shot plays, which keeps the loop
                // going until an owner shot reads ownerSpeaking false, or 120 passes run out.
                shot = GameDriver.Read<BaseCutsceneShot>(intro, "CurrentShot") as OwnerDialogShot;
            }

            // His closed mouth is on the screen, in its own colour.
            Sprite mouth = GameDriver.Read<Sprite>(shot, "ownerMouth");
            Color[] colour = new Color[1];
            // The mouth's colour is the top-left texel of its texture, read as a 1×1 rectangle.
            GameDriver.Read<Texture2D>(mouth, "texture").GetData(0, new Rectangle(0, 0, 1, 1), colour, 0, 1);
            // Here the box starts at the sprite's Position, unlike the name's box above.
            Rectangle area = new Rectangle((int)mouth.Position.X, (int)mouth.Position.Y, (int)mouth.Size.X, (int)mouth.Size.Y);
            Color[] pixels = new Color[area.Width * area.Height];
            driver.Game.GraphicsDevice.GetBackBufferData(area, pixels, 0, pixels.Length);
            Assert.Contains(colour[0], pixels);
        }
    }
}
