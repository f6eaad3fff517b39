// Stand-in for Microsoft.Xna.Framework.GamerServices, the console's sign-in and trial service,
// which MonoGame does not serve. It holds only the members the game calls. Sign-in makes a local
// profile; the trial check always answers trial, and only a test's own call may set it otherwise.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("GameTests")]

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The game adds this so the service is pumped each frame; here there is nothing to pump.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    public static class Guide
    {
        /// <summary>
        /// No system overlay is ever drawn over the game.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// There is no store to buy the full version from, so the game is always a trial.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>
        /// Signs a local profile in for paneCount players, starting from PlayerIndex.One; players
        /// already signed in keep their profile.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (int i = 0; i < paneCount; i++)
            {
                if (Gamer.SignedInGamers[(PlayerIndex)i] == null)
                {
                    Gamer.SignedInGamers[(PlayerIndex)i] = new SignedInGamer();
                }
            }
        }
    }

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
    }

    /// <summary>
    /// One slot per controller; an empty slot reads as null.
    /// </summary>
    public class SignedInGamerCollection
    {
        private SignedInGamer[] m_gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index]
        {
            get { return m_gamers[(int)index]; }
            internal set { m_gamers[(int)index] = value; }
        }
    }
}
