using System;
using System.Linq;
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
	/// A class deriving from EventArgs to use for customer's events, storing a simple customer instance
	/// in order to provide the required customer for nay event handlers.
	/// </summary>
	public class CustomerEventArgs : EventArgs
	{
		/// <summary>
		/// The customer stored for event argument usage.
		/// </summary>
		public Customer Customer
		{
			get;
			private set;
		}

		/// <summary>
		/// Constructor that takes a customer and stores it.
		/// </summary>
		/// <param name="customer">Customer to store</param>
		public CustomerEventArgs(Customer customer)
		{
			// Stored as given, with no null check. It cannot be replaced after construction.
			this.Customer = customer;
		}
	}
}
