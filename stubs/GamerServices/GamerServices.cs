// Stand-in for XNA 4's Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in, trial and
// marketplace), which MonoGame does not have. It is not a sign-in or store service: it signs a
// local profile in under the machine's user name, and the game stays a trial. The marketplace
// never unlocks it; only a test's own call to SimulateTrialMode may switch the trial off, and
// only a test's call to SimulateSignOut signs a player out.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        /// <summary>
        /// For tests only: no game code sets it.
        /// </summary>
        public static bool SimulateTrialMode { get; set; } = true;

        /// <summary>
        /// For tests only: signs the player out, as the console's guide would.
        /// </summary>
        public static void SimulateSignOut(PlayerIndex player)
        {
            SignedInGamer.SignOut(player);
        }

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        /// <summary>
        /// There is no store here: the purchase is never made.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        /// <summary>
        /// Signs the local profile in at PlayerIndex.One.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Gamer.SignedInGamers.SignIn(new SignedInGamer(Environment.UserName, PlayerIndex.One));
        }
    }

    public class GuideAlreadyVisibleException : Exception
    {
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public string Gamertag { get; private set; }

        protected Gamer(string gamertag)
        {
            Gamertag = gamertag;
        }
    }

    public class SignedInGamer : Gamer
    {
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        public PlayerIndex PlayerIndex { get; private set; }

        public GamerPrivileges Privileges { get; } = new GamerPrivileges();

        public SignedInGamer(string gamertag, PlayerIndex playerIndex)
            : base(gamertag)
        {
            PlayerIndex = playerIndex;
        }

        internal static void SignOut(PlayerIndex player)
        {
            SignedInGamer gamer = SignedInGamers[player];
            SignedInGamers.SignOut(player);
            if (SignedOut != null)
            {
                SignedOut(null, new SignedOutEventArgs(gamer));
            }
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return true; }
        }
    }

    /// <summary>
    /// The signed-in gamers by player; null for a player who is not signed in.
    /// </summary>
    public class SignedInGamerCollection
    {
        private readonly SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers[(int)index]; }
        }

        internal void SignIn(SignedInGamer gamer)
        {
            gamers[(int)gamer.PlayerIndex] = gamer;
        }

        internal void SignOut(PlayerIndex index)
        {
            gamers[(int)index] = null;
        }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; private set; }

        public SignedOutEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }
    }

    /// <summary>
    /// XNA's pump for the gamer services; the stand-in has nothing to pump.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}
