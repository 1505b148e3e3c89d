// Stand-in for XNA 4's Microsoft.Xna.Framework.GamerServices.Gamer, SignedInGamer,
// SignedInGamerCollection and GamerPrivileges: Xbox LIVE profiles are not rebuilt; a local
// profile named after this machine's user is signed in by Guide.ShowSignIn.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public abstract class Gamer
    {
        static readonly List<SignedInGamer> signedIn = new List<SignedInGamer>();
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection(signedIn);

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }

        internal static void SignIn(PlayerIndex playerIndex, string gamertag)
        {
            if (signedInGamers[playerIndex] == null)
                signedIn.Add(new SignedInGamer(playerIndex, gamertag));
        }

        public string Gamertag { get; private set; }

        internal Gamer(string gamertag)
        {
            Gamertag = gamertag;
        }
    }

    public sealed class SignedInGamer : Gamer
    {
        internal readonly PlayerIndex PlayerIndex;
        readonly GamerPrivileges privileges = new GamerPrivileges();

        internal SignedInGamer(PlayerIndex playerIndex, string gamertag)
            : base(gamertag)
        {
            PlayerIndex = playerIndex;
        }

        public GamerPrivileges Privileges
        {
            get { return privileges; }
        }
    }

    public sealed class GamerPrivileges
    {
        /// <summary>
        /// A local profile has no LIVE account, so it cannot buy content.
        /// </summary>
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }

    public sealed class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
    {
        internal SignedInGamerCollection(IList<SignedInGamer> list)
            : base(list)
        {
        }

        /// <summary>
        /// The gamer signed in on that controller, or null.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                foreach (SignedInGamer gamer in this)
                    if (gamer.PlayerIndex == index)
                        return gamer;
                return null;
            }
        }
    }
}
