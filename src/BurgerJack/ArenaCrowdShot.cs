/*
 * Plays the arena crowd scene: small people stream out from one point on the arena background
 * while, after a pause, the boy and girl figures walk across the foreground with a bob. Update
 * spawns people at randomized times taken from the shot's Accumulator, moves each Person, and
 * positions the two figures once WALK_DELAY has passed. DrawScene reuses one sprite per facing for
 * every person, fades the crowd, and places each mouth relative to its figure. LoadContent must
 * run first, since both use the sprites it creates.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BurgerJack
{
    public class ArenaCrowdShot : BaseCutsceneShot
    {
        private const float WALK_DELAY = 5;
        private const float WALK_DURATION = 6;

        private const float FADE_DURATION = 1;
        private const float FADE_DELAY = 10;


        /// <summary>
        /// Moves one crowd member in a straight line from Start to End over Duration seconds, timed
        /// from its own creation.
        /// </summary>
        private class Person
        {
            public bool FacingLeft;
            public Vector2 Start;
            public Vector2 End;
            public float Duration;
            public bool Finished;
            public Vector2 Position;

            private TimeSpan accumulator;
            public Person(bool facingLeft, Vector2 start, Vector2 end, float duration)
            {
                this.accumulator = TimeSpan.Zero;
                this.FacingLeft = facingLeft;
                this.Start = start;
                this.End = end;
                this.Duration = duration;
                this.Finished = false;
                this.Position = start;
            }

            /// <summary>
            /// Finished turns true at Duration, but the fraction is not clamped, so Position keeps
            /// following the same line past End.
            /// </summary>
            public void Update(GameTime gameTime)
            {
                this.accumulator += gameTime.ElapsedGameTime;
                if (this.accumulator.TotalSeconds >= Duration)
                {
                    this.Finished = true;
                }
                this.Position =
                    Vector2.Lerp(Start, End, (float)this.accumulator.TotalSeconds / Duration);
            }
        }

        private List<Person> people;
        /// <summary>
        /// Shot time, in seconds, of the next spawn; each spawn pushes it 0.12 to 0.22 s later.
        /// </summary>
        private float nextSpawn;
        private static readonly Random RNG = new Random();

        private Sprite arena;
        private Sprite personLeft;
        private Sprite personRight;
        private Sprite boy;
        private Sprite girl;
        private Sprite boyMouth;
        private Sprite girlMouth;
        

        public ArenaCrowdShot(BaseCutscene parent)
            : base(0, 
            0, 
            WALK_DELAY + WALK_DURATION, 
            false, null, false, parent)
        {
            this.people = new List<Person>();
            this.nextSpawn = 0;
        }


        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);

            arena = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/Arena_background"));
            arena.Position = new Vector2(0, 0);

            personLeft = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/People_tiny_left"));
            personLeft.OriginPreset = OriginPreset.BottomCenter;
            personLeft.Position = new Vector2(0, 0);

            personRight = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/People_tiny_right"));
            personRight.OriginPreset = OriginPreset.BottomCenter;
            personRight.Position = new Vector2(0, 0);

            boy = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/Boy"));
            boy.OriginPreset = OriginPreset.LowerRight;
            boy.Position = new Vector2(-700, 1080);

            girl = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/Girl"));
            girl.OriginPreset = OriginPreset.LowerRight;
            girl.Position = new Vector2(0, 0);
            girl.SpriteEffects = SpriteEffects.FlipHorizontally;

            boyMouth = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/Boy_mouth"));

            girlMouth = new Sprite(content.Load<Texture2D>(@"GFX/Cutscenes/MegArena/Girl_mouth"));
            girlMouth.SpriteEffects = SpriteEffects.FlipHorizontally;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // At most one person is added per call, so a long frame delays spawns rather than
            // adding several at once.
            if (this.Accumulator.TotalSeconds > this.nextSpawn)
            {
                AddRandomPerson();
                this.nextSpawn += 0.12F + (float)RNG.NextDouble() * 0.1F;
            }

            for (int i = 0, count = this.people.Count; i < count; ++i)
            {
                this.people[i].Update(gameTime);
            }

            if (this.Accumulator.TotalSeconds >= WALK_DELAY)
            {
                // x runs from 0 to 1400 over WALK_DURATION: at 8 s it is 1400 × 3/6 = 700.
                float x = MathHelper.Lerp(0, 1400, 
                    (float)((this.Accumulator.TotalSeconds - WALK_DELAY) / WALK_DURATION));
                // sin(2πt − π/2) equals −cos(2πt), a one-second bob that starts at its low point:
                // at t = 5 y is −18, so the girl's baseline starts at 1080 and reaches 1116 half a
                // second later.
                float y = 18 * (float)Math.Sin((2 * Math.PI * this.Accumulator.TotalSeconds) - (Math.PI / 2));
                this.girl.Position = new Vector2(0, 1080 + 18) +
                    new Vector2(x, y);
                // The boy shares x, trailing the girl by 700 pixels, and bobs at half the
                // amplitude around 1089.
                this.boy.Position = new Vector2(-700, 1080 + 9) +
                    new Vector2(x, 0.5F * y);
            }
        }

        public override void DrawScene(SpriteBatch spriteBatch)
        {
            this.arena.Draw(spriteBatch);

            float alpha = 1;
            // Only the crowd fades, with alpha falling from 1 at 10 s to 0 at 11 s (0.5 at 10.5
            // s); the background and figures stay opaque.
            if (this.Accumulator.TotalSeconds > FADE_DELAY)
            {
                alpha = MathHelper.Lerp(1, 0, 
                    ((float)this.Accumulator.TotalSeconds - FADE_DELAY) / FADE_DURATION);
            }
            this.personLeft.Color = this.personRight.Color = Color.White * alpha;
            // Each shared sprite is moved and drawn once per person, so later spawns are drawn
            // over earlier ones.
            for (int i = 0; i < this.people.Count; ++i)
            {
                Person person = this.people[i];
                if (person.FacingLeft)
                {
                    this.personLeft.Position = person.Position;
                    this.personLeft.Draw(spriteBatch);
                }
                else
                {
                    this.personRight.Position = person.Position;
                    this.personRight.Draw(spriteBatch);
                }
            }

            this.boy.Draw(spriteBatch);
            // Subtracting Size steps back from the lower-right origin point, and the constant
            // offset then places the mouth on the figure.
            this.boyMouth.Position = this.boy.Position - this.boy.Size + new Vector2(294, 486);
            this.boyMouth.Draw(spriteBatch);

            this.girl.Draw(spriteBatch);
            // The girl and her mouth are drawn mirrored, so the x offset also adds the mouth's own
            // width.
            this.girlMouth.Position = this.girl.Position - this.girl.Size + 
                new Vector2(230 + this.girlMouth.Size.X, 570);
            this.girlMouth.Draw(spriteBatch);

            base.DrawScene(spriteBatch);
        }

        private void AddRandomPerson()
        {
            bool facingLeft = RNG.Next(2) % 2 == 0;
            // Each person starts at (960, 820) and, with the 50/50 pick from Next(2), heads to x
            // −40 or 1960, with end y from 840 to 1299 and a walk of 6 to 10 s.
            this.people.Add(new Person(facingLeft,
                new Vector2(960, 820),
                new Vector2((facingLeft ? -1 : 1) * 1000 + 960, RNG.Next(840, 1300)),
                6 + (float)RNG.NextDouble() * 4));
        }


    }
}
