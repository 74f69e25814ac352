/*
 * Animates a bus driving along the street background while the camera pans to follow it. The
 * camera Y is fixed at -2760. For the first BUS_DRIVE seconds the camera X goes linearly from 0 to
 * -1920 and the bus X from 0 to 3400. For the next BUS_STOP second the bus eases from 3400 to 3600
 * and slows to a halt, and after that both stay still. The bus sound starts once, on the first
 * Update.
 */
using System;

#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace BurgerJack
{
    public class BusShot : BaseCutsceneShot
    {
        #region Const

        private const float BUS_DRIVE = 4.0f;
        private const float BUS_STOP = 1.0f;
        private const float PAN = 4.0f;
        private const float WAIT = 4.0f;

        private const float BUS_Y = 3950;

        #endregion

        #region Data

        private Sprite streetBackground;
        private Sprite bus;

        private bool playedSoundEffect;

        #endregion

        public BusShot(BaseCutscene parent) :
            base(1.0f, 1.0f, 9.0f, false, null, true, parent)
        {

        }

        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);

            // Update writes this same Y on every frame. Setting it here gives the offset a
            // starting value before any Update has run.
            CameraOffset = new Vector2(0, -2760);

            this.streetBackground = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/Intro/Background/Background"));
            this.streetBackground.Position = new Vector2(0, 0);

            this.bus = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/bus_vehicle"));
            // Because the origin is the lower-right corner, the bus at X=0 lies entirely to the
            // left of that point.
            this.bus.OriginPreset = OriginPreset.LowerRight;
            this.bus.Position = new Vector2(0, BUS_Y);

        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (!playedSoundEffect)
            {
                // Start the bus sound effect so it 'drives off screen'
                Parent.Audio.PlaySoundEffect(BurgerJackSoundEffect.BusDriving);
                playedSoundEffect = true;
            }


            // Drive / Stop
            if (Accumulator.TotalSeconds < BUS_DRIVE)
            {
                // drive
                int newX = (int)MathHelper.Lerp(0, -1920, (float)(Accumulator.TotalSeconds / BUS_DRIVE));
                // Example: at 2 seconds the camera is at X -960 and the bus at 1700, so the bus
                // moves further than the camera does.
                CameraOffset = new Vector2(newX, -2760);
            }
            else
            {
                // stop
                CameraOffset = new Vector2(-1920, -2760);
            }

            // Bus
            if (Accumulator.TotalSeconds < BUS_DRIVE)
            {
                int newX = (int)MathHelper.Lerp(0.0f, 3400.0f, (float)(Accumulator.TotalSeconds / BUS_DRIVE));

                bus.Position = new Vector2(newX, BUS_Y);
            }
            else if (Accumulator.TotalSeconds < BUS_DRIVE + BUS_STOP)
            {
                // This is a quadratic ease-out, 1-(1-t)². At 0.5 seconds into the stop, t=0.5
                // gives 0.75, so the bus is at 3400 + 0.75 × 200 = 3550. The bus moves fastest at
                // the start and arrives at 3600 with zero speed.
                int newBusX = (int)MathHelper.Lerp(3400, 3600, 1.0f - (float)Math.Pow(1.0 - (Accumulator.TotalSeconds - BUS_DRIVE) / BUS_STOP, 2.0f));

                bus.Position = new Vector2(newBusX, BUS_Y);
            }
            else
            {
                bus.Position = new Vector2(3600, BUS_Y);
            }
        }

        public override void DrawScene(SpriteBatch spriteBatch)
        {
            this.streetBackground.Draw(spriteBatch);
            this.bus.Draw(spriteBatch);

            base.DrawScene(spriteBatch);
        }
    }

}
