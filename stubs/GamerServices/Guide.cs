// Stand-in for XNA 4's Microsoft.Xna.Framework.GamerServices.Guide: the Xbox LIVE guide
// (sign-in, on-screen keyboard, marketplace) is not rebuilt. The guide is never shown,
// the game stays in trial mode, sign-in signs a local profile in on each connected
// controller and the keyboard dialog completes at once with its default text.
using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        static bool simulateTrialMode = true;

        /// <summary>
        /// The game is not bought here: true unless a test's own call sets SimulateTrialMode to false.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return simulateTrialMode; }
        }

        public static bool SimulateTrialMode
        {
            get { return simulateTrialMode; }
            set { simulateTrialMode = value; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Signs the local profile (this machine's user) in as player one, and a local profile
        /// of its own (the user name and the player's number) on each other connected controller
        /// of the first paneCount.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Gamer.SignIn(PlayerIndex.One, Environment.UserName);
            for (PlayerIndex index = PlayerIndex.Two; (int)index < paneCount; index++)
                if (GamePad.GetState(index).IsConnected)
                    Gamer.SignIn(index, Environment.UserName + " " + ((int)index + 1));
        }

        /// <summary>
        /// There is no marketplace: nothing is bought.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description,
            string defaultText, AsyncCallback callback, object state)
        {
            KeyboardInputResult result = new KeyboardInputResult(defaultText, state);
            if (callback != null)
                callback(result);
            return result;
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return ((KeyboardInputResult)result).Text;
        }

        class KeyboardInputResult : IAsyncResult
        {
            public readonly string Text;
            readonly object state;
            readonly ManualResetEvent waitHandle = new ManualResetEvent(true);

            public KeyboardInputResult(string text, object state)
            {
                Text = text;
                this.state = state;
            }

            public object AsyncState { get { return state; } }
            public WaitHandle AsyncWaitHandle { get { return waitHandle; } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }
}
