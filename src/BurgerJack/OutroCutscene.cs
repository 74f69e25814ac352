/*
 * Builds the closing cutscene as five owner dialog shots followed by a pan shot, queued with
 * AddShot in playing order. The pan shot moves the camera offset from 0 to -2760 in y over seven
 * seconds of shot time, then holds it there, plays a bling sound and fades a bling sprite in over
 * one second. It lasts PAN plus CELEBRATE seconds and waits for a prompt, so the base update stops
 * its clock at the fade-out point until Prompt is called.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BurgerJack
{
    public class OutroCutscene : BaseCutscene
    {
        private const string L1A = "You made it!  You did well, boy.";
        private const string L1B = "Heck, more than well.  You are the best \nshort order cook I've ever seen.";
        private const string L1C = "And that DOES mean something. Here is \nyour money.  You deserve it.";
        private const string L1D = "Good luck and drop by any time you \nwant.";
        private const string L2 = "Yes!!!";

        public OutroCutscene(int scriptIndex, int previousAttempts, int initialScore, int allowedWaste, int allowedComplaints)
            : base(scriptIndex, previousAttempts, initialScore, allowedWaste, allowedComplaints)
        {
            AddShot(new OwnerDialogShot(OwnerDialogShot.OwnerMood.Happy, true, Speakers.Sam, L1A, 1f, 0f, DIALOG_DURATION_MED, true, BurgerJackMusic.OwnerDialog, false, this));
            AddShot(new OwnerDialogShot(OwnerDialogShot.OwnerMood.Happy, true, Speakers.Sam, L1B, 0f, 0f, DIALOG_DURATION_LONG, true, null, false, this));
            AddShot(new OwnerDialogShot(OwnerDialogShot.OwnerMood.Happy, true, Speakers.Sam, L1C, 0f, 0f, DIALOG_DURATION_LONG, true, null, false, this));
            AddShot(new OwnerDialogShot(OwnerDialogShot.OwnerMood.Happy, true, Speakers.Sam, L1D, 0f, 0f, DIALOG_DURATION_MED, true, null, false, this));
            AddShot(new OwnerDialogShot(OwnerDialogShot.OwnerMood.Happy, false, Speakers.Jack, L2, 0f, FADE_DURATION, DIALOG_DURATION_MED, true, null, false, this));
            AddShot(new OutroPanShot(this));
        }
    }

    public class OutroPanShot : BaseCutsceneShot
    {
        private const float PAN = 7f;
        private const float TWINKLE = 1f;
        private const float CELEBRATE = 4f;

        private bool playedWinningJingle;
        private bool playedBling;
        /// <summary>
        /// Separate timer for the bling fade, counted only after the pan ends; unlike the base
        /// Accumulator it keeps running while the shot waits for its prompt.
        /// </summary>
        private TimeSpan twinkleAccumulator;
        private Sprite streetBackground;
        private Sprite outroHero;
        private Sprite outroBling;

        /// <summary>
        /// Fades in and out over FADE_DURATION, runs for 7 + 4 = 11 seconds, waits for a prompt,
        /// and stops the current music without starting any new music.
        /// </summary>
        public OutroPanShot(BaseCutscene parent)
            : base(BaseCutscene.FADE_DURATION, BaseCutscene.FADE_DURATION, PAN + CELEBRATE, true, null, true, parent)
        {
            playedWinningJingle = false;
            twinkleAccumulator = TimeSpan.Zero;
        }

        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);

            streetBackground = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Intro/Background/Background")) { Position = new Vector2(0f, 0f) };
            outroHero = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Outro/Outro_bg/Hero_outro")) { OriginPreset = OriginPreset.LowerLeft, Position = new Vector2(500, 3840) };
            outroBling = new Sprite(content.Load<Texture2D>("GFX/Cutscenes/Outro/Outro_bg/Outro_bling")) { OriginPreset = OriginPreset.LowerLeft, Position = new Vector2(120, 3780) };
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Runs on the first update, after base.Update has already stopped the current music in
            // the same call.
            if (!playedWinningJingle)
            {
                Parent.Audio.PlaySoundEffect(BurgerJackSoundEffect.OutroJingle);
                playedWinningJingle = true;
            }

            // The pan phase is driven by the base Accumulator, so it pauses if that clock is held.
            if (Accumulator.TotalSeconds < PAN)
            {
                // Linear interpolation over the pan; for example, at 3.5 seconds the fraction is
                // 0.5 and the y offset is -1380.
                int yOffset = (int)MathHelper.Lerp(0.0f, -2760.0f, (float)(Accumulator.TotalSeconds / PAN));

                CameraOffset = new Vector2(0, yOffset);
                outroBling.Color = Color.Transparent;
            }
            else
            {
                // The bling sound plays once, on the first update where Accumulator reaches PAN.
                if (!playedBling)
                {
                    Parent.Audio.PlaySoundEffect(BurgerJackSoundEffect.CollectBling);
                    playedBling = true;
                }

                // Pins the offset to the pan's end value, since the last pan frame can stop short
                // of -2760.
                CameraOffset = new Vector2(0f, -2760f);

                // Alpha rises from 0 to 1 over TWINKLE seconds; for example, 0.25 seconds in, the
                // bling is drawn at 25% white.
                if (twinkleAccumulator.TotalSeconds < TWINKLE)
                {
                    twinkleAccumulator += gameTime.ElapsedGameTime;
                    outroBling.Color = Color.White * MathHelper.Lerp(0f, 1f, (float)(twinkleAccumulator.TotalSeconds / TWINKLE));
                }
                else
                {
                    outroBling.Color = Color.White;
                }
            }
        }

        public override void DrawScene(SpriteBatch spriteBatch)
        {
            // Drawn back to front, so the bling appears over the hero and the hero over the
            // background.
            streetBackground.Draw(spriteBatch);
            outroHero.Draw(spriteBatch);
            outroBling.Draw(spriteBatch);

            base.DrawScene(spriteBatch);
        }
    }
}
