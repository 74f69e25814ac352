using System;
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
	/// A class representing a simple animation between two states by using a random duration between
	/// a minimum and a maximum duration.
	/// </summary>
	public class BlinkAnimation
	{
		// the minimum possible duration of a state
		private float minDuration;
		// the maximum possible duration of a state
		private float maxDuration;

		/// <summary>
		/// Time that has passed since the last switch.
		/// </summary>
		public TimeSpan Accumulator
		{
			get;
			private set;
		}

		/// <summary>
		/// The duration of the current state (determines additional added duration of the accumulator).
		/// </summary>
		public float StateDuration
		{
			get;
			private set;
		}

		/// <summary>
		/// Whether the animation is currently on or off.
		/// </summary>
		public bool On
		{
			get;
			private set;
		}

		/// <summary>
		/// Constructor taking a minimum and a maximum duration of each state which will blink randomly 
		/// between those bounds over and over.
		/// </summary>
		/// <param name="minDuration">Minimum duration</param>
		/// <param name="maxDuration">Maximum duration</param>
		public BlinkAnimation(float minDuration, float maxDuration)
		{
			// Durations are in seconds. The Random instance is static and shared by all
			// animations.
			this.minDuration = minDuration;
			this.maxDuration = maxDuration;

			// on first state, make the state duration random
			this.StateDuration = NextDuration();
			// clean the accumulator
			this.Accumulator = TimeSpan.Zero;
			// on first state, start with on state
			this.On = true;
		}

		/// <summary>
		/// Method handling updating of the animation. If the required duration has been reached,
		/// it will switch the state automatically.
		/// </summary>
		/// <param name="gameTime">Snapshot of game execution time</param>
		public void Update(GameTime gameTime)
		{
			this.Accumulator += gameTime.ElapsedGameTime;

			// when state duration has passed
			if (this.Accumulator.TotalSeconds >= this.StateDuration)
			{
				// switch state
				this.On = !this.On;
				// reset accumulator
				this.Accumulator = TimeSpan.Zero;
				// determine new random duration for new state
				this.StateDuration = NextDuration();
			}
		}

		/// <summary>
		/// A random number generator instance.
		/// </summary>
		private static readonly Random rng = new Random();

		/// <summary>
		/// Helper method to obtain a random duration - min + rand(1) * (max - min), "rand(1)" =
		/// a random number between [0,1].
		/// </summary>
		/// <returns>A random state duration</returns>
		private float NextDuration()
		{
			// NextDouble is in [0, 1), so the result lies in [min, max) and never equals max. With
			// min 0.5 and max 2, a draw of 0.4 gives 0.5 + 0.4 * 1.5 = 1.1 s.
			return this.minDuration + ((float)rng.NextDouble() * (this.maxDuration - this.minDuration));
		}
	}
}
