/*
 * Turns each frame's gamepad and mouse input into the list of attack moves a player is pressing.
 * Two tables drive it: moves pairs each attack name with the pad button that starts it, and
 * NonDirectionButtons pairs each of those buttons with a mouse button that can press it instead.
 * The constructor fills both tables, ChangeControllers can replace them with one of two layouts,
 * and Update, called each frame, refills PlayerMoves. Both layouts give every attack name two
 * buttons, so one name can appear twice in PlayerMoves.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// Very skimpy class for storing move stuff in
    /// </summary>
    public class InputAttacks
    {
        #region Variables
        private Move[] moves;
        private List<Move> playerMoves;
        private MoveList moveList;
        /// <summary>
        /// A key yields a move only if it matches the first button of a Move in moves. Several pad
        /// buttons share one mouse button, so a single click presses all of them.
        /// </summary>
        internal Dictionary<Buttons, MouseButton> NonDirectionButtons;

        private PlayerIndex playerIndex;
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
            private set { playerIndex = value; }
        }

        private GamePadState gamePadState;
        public GamePadState GamePadState
        {
            get { return gamePadState; }
            private set { gamePadState = value; }
        }

        private KeyboardState keyboardState;
        public KeyboardState KeyboardState
        {
            get { return keyboardState; }
            private set { keyboardState = value; }
        }

        private MouseState mouseStates;
        public MouseState MouseStates
        {
            get { return mouseStates; }
            private set { mouseStates = value; }
        }

        public Move[] Moves
        {
            get { return moves; }
            set { moves = value; }
        }
        public List<Move> PlayerMoves
        {
            get { return playerMoves; }
            set { playerMoves = value; }
        }
        public MoveList MoveList
        {
            get { return moveList; }
            set { moveList = value; }
        }
        #endregion
        #region Initialization
        /// <summary>
        /// No input state is read until Update first runs, and PlayerMoves starts empty.
        /// </summary>
        public InputAttacks(PlayerIndex playerInd)
        {
            playerMoves = new List<Move>();

            NonDirectionButtons = new Dictionary<Buttons, MouseButton>()
            {
                {Buttons.LeftTrigger, new MouseButton("left")},
                {Buttons.RightTrigger, new MouseButton("right")},
                {Buttons.RightShoulder, new MouseButton("middle")},
                {Buttons.LeftShoulder, new MouseButton("xbutton1")},

                {Buttons.A, new MouseButton("left")},
                {Buttons.B, new MouseButton("right")},
                {Buttons.X, new MouseButton("middle")},
                {Buttons.Y, new MouseButton("xbutton1")}
            };

            // Eight entries: the shoulders and triggers, then A, B, X and Y, with each group
            // covering the same four attack names.
            moves = new Move[8];
            moves[0] = new Move("gunattack", Buttons.RightShoulder) { IsSubMove = true };
            moves[1] = new Move("powerattack1", Buttons.LeftShoulder) { IsSubMove = true };
            moves[2] = new Move("powerattack2", Buttons.RightTrigger) { IsSubMove = true };
            moves[3] = new Move("powerattack3", Buttons.LeftTrigger) { IsSubMove = true };

            moves[4] = new Move("gunattack", Buttons.A) { IsSubMove = true };
            moves[5] = new Move("powerattack1", Buttons.B) { IsSubMove = true };
            moves[6] = new Move("powerattack2", Buttons.X) { IsSubMove = true };
            moves[7] = new Move("powerattack3", Buttons.Y) { IsSubMove = true };



            moveList = new MoveList(moves);

            playerMoves = new List<Move>();

            PlayerIndex = playerInd;
        }

        /// <summary>
        /// Changes the button layout for the player if desired
        /// </summary>
        /// <param name="newController">True if a new controller is wanted, false otherwise</param>
        public void ChangeControllers(bool newController)
        {
            // true restores the constructor's layout. false moves gunattack and powerattack1 to
            // the stick clicks and powerattack2 and powerattack3 to the shoulders, dropping the
            // triggers. The face buttons keep the same attacks in both layouts.
            if (newController)
            {
                this.moves = new Move[]
                {
                    new Move("gunattack", Buttons.RightShoulder){ IsSubMove = true},
                    new Move("powerattack1", Buttons.LeftShoulder){ IsSubMove = true},
                    new Move("powerattack2", Buttons.RightTrigger){ IsSubMove = true},
                    new Move("powerattack3", Buttons.LeftTrigger){ IsSubMove = true},

                    new Move("gunattack", Buttons.A){ IsSubMove = true},
                    new Move("powerattack1", Buttons.B){ IsSubMove = true},
                    new Move("powerattack2", Buttons.X){ IsSubMove = true},
                    new Move("powerattack3", Buttons.Y){ IsSubMove = true}
                };

                moveList = new MoveList(moves);

                NonDirectionButtons = new Dictionary<Buttons, MouseButton>()
                {
                    {Buttons.LeftTrigger, new MouseButton("left")},
                    {Buttons.RightTrigger, new MouseButton("right")},
                    {Buttons.RightShoulder, new MouseButton("middle")},
                    {Buttons.LeftShoulder, new MouseButton("xbutton1")},

                    {Buttons.A, new MouseButton("left")},
                    {Buttons.B, new MouseButton("right")},
                    {Buttons.X, new MouseButton("middle")},
                    {Buttons.Y, new MouseButton("xbutton1")}
                };
            }
            else
            {
                this.moves = new Move[]
                {
                    new Move("gunattack", Buttons.RightStick){ IsSubMove = true},
                    new Move("powerattack1", Buttons.LeftStick){ IsSubMove = true},
                    new Move("powerattack2", Buttons.RightShoulder){ IsSubMove = true},
                    new Move("powerattack3", Buttons.LeftShoulder){ IsSubMove = true},

                    new Move("gunattack", Buttons.A){ IsSubMove = true},
                    new Move("powerattack1", Buttons.B){ IsSubMove = true},
                    new Move("powerattack2", Buttons.X){ IsSubMove = true},
                    new Move("powerattack3", Buttons.Y){ IsSubMove = true}
                };

                moveList = new MoveList(moves);

                // In this layout RightShoulder and LeftShoulder still map to the middle and
                // xbutton1 mouse buttons, while their moves are now powerattack2 and powerattack3,
                // so those clicks fire those attacks.
                NonDirectionButtons = new Dictionary<Buttons, MouseButton>()
                {
                    {Buttons.RightStick, new MouseButton("left")},
                    {Buttons.LeftStick, new MouseButton("right")},
                    {Buttons.RightShoulder, new MouseButton("middle")},
                    {Buttons.LeftShoulder, new MouseButton("xbutton1")},

                    {Buttons.A, new MouseButton("left")},
                    {Buttons.B, new MouseButton("right")},
                    {Buttons.X, new MouseButton("middle")},
                    {Buttons.Y, new MouseButton("xbutton1")}
                };
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Updates the move buttons for each player
        /// </summary>
        /// <param name="gameTime">The current GameTime, used for XNA Framework</param>
        public void Update(GameTime gameTime)
        {
            bool gamepadConnected = false;

            GamePadState gamepadState = GamePadState;
            KeyboardState keyState = KeyboardState;
            MouseState mState = MouseStates;

            // Only the pad and the mouse are re-read here; the properties hold these states until
            // the next call.
            GamePadState = GamePad.GetState(PlayerIndex);
            MouseStates = Mouse.GetState();

            // Cleared on each call, so PlayerMoves holds only the moves pressed in the latest
            // Update.
            playerMoves.Clear();

            List<Buttons> desiredButtons = new List<Buttons>();
            foreach (KeyValuePair<Buttons, MouseButton> b in NonDirectionButtons)
            {
                Buttons button = b.Key;
                MouseButton mButton = b.Value;
                // Triggers are analog, so they also count as pressed past half travel (0.5),
                // besides IsButtonDown. A held mapped mouse button counts as well, so holding the
                // left mouse button adds both LeftTrigger and A.
                if (GamePadState.IsButtonDown(button) || Buttons.LeftTrigger == button && gamePadState.Triggers.Left > 0.5f
                    || Buttons.RightTrigger == button && gamePadState.Triggers.Right > 0.5f || mButton.IsMouseButtonDown(MouseStates) && !gamepadConnected)
                {
                    desiredButtons.Add(button);
                }
            }

            // Each pressed button adds every move whose sequence starts with it. With the
            // constructor layout, the left-click example above yields powerattack3 and gunattack;
            // a button with no matching move adds nothing.
            foreach (Buttons buttonDesired in desiredButtons)
            {
                foreach (Move m in this.moves)
                {

                    if (buttonDesired == m.Sequence[0])
                        playerMoves.Add(m);
                }
            }
        }


        #endregion
    }
}
