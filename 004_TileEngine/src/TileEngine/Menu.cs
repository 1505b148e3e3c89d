/*
 * Holds a list of text items and a selected index for an on-screen menu, and moves the selection
 * with the keyboard or a gamepad. The gamepad overload of GetInput saves the last and current pad
 * state. BButtonWasPressed and CheckAssignSkillToButton read those saved states, so they give
 * fresh results only when called after GetInput in the same frame. Holding a stick repeats a move
 * at most every 0.2 seconds. Item changes and value changes each keep their own timer.
 */
#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
#endregion

namespace TileEngine
{
    public class Menu
    {
        List<string> itemList;
        int selectedItem;
        bool enabled;
        private PlayerIndex playersIndex;
        private GamePadState gamePadState;
        private GamePadState previousGamePadState;
        /// <summary>
        /// Starting both timers at 0.2 lets the first stick push act at once.
        /// </summary>
        bool controllerOneCheck = true;
        bool controllerTwoCheck = false;
        float timerToNextItem = .2f;
        float timerToNextIncrease = .2f;

        /// <summary>
        /// The top and bottom indexes are only stored here. Callers read and set them to show a
        /// window of the list.
        /// </summary>
        int indexTopOfList = 0;
        int indexBottomOfList = 4;
        bool assign = false;



        public Menu()
        {
            itemList = new List<string>();
            selectedItem = 0;
            enabled = false;
                       
            

        }

        public List<string> ItemList
        {
            get { return itemList; }
            set { itemList = value; }
        }

        public int SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; }
        }

        public int IndexTopOfList
        {
            get { return indexTopOfList; }
            set { indexTopOfList = value; }
        }

        public int IndexBottomOfList
        {
            get { return indexBottomOfList; }
            set { indexBottomOfList = value; }
        }

        public bool Enabled { get { return enabled; } set { enabled = value; } }

        public float TimerToNextItem { get { return timerToNextItem; } set { timerToNextItem = value; } }

        public bool ControllerOneCheck { get { return controllerOneCheck; } set {controllerOneCheck = value; } }

        public bool ControllerTwoCheck { get { return controllerTwoCheck; } set { controllerTwoCheck = value; } }

        public PlayerIndex PlayersIndex { get { return playersIndex; } set { playersIndex = value; } }

        public bool Assign { get { return assign; } set { assign = value; } }

        public virtual bool GetInput()
        {
           
                // W and S move on new key presses only. The selection is then held within range.
                // On an empty list it becomes -1 and is then raised to 0.
                if (InputHelper.IsNewKeyPress(Keys.W))
                    SelectedItem -= 1;
                if (InputHelper.IsNewKeyPress(Keys.S))
                    SelectedItem += 1;

                if (SelectedItem > itemList.Count - 1) SelectedItem = itemList.Count - 1;
                if (SelectedItem < 0) SelectedItem = 0;

                if(InputHelper.IsNewKeyPress(Keys.Enter)) return true;
                else return false;

                

        }

        public virtual bool GetInput(PlayerIndex playerIndex, GameTime gameTime)
        {
            // The current state moves to previous before a new read, so button edges can be
            // detected between frames.
            previousGamePadState = gamePadState;
            // Get current states for selected controller index
            gamePadState = GamePad.GetState(playerIndex);

            // Down is tested before up. If both are held, down moves the selection and resets the
            // timer, so up is blocked in that frame.
            if((gamePadState.ThumbSticks.Left.Y < -0.5||gamePadState.DPad.Down == ButtonState.Pressed) && timerToNextItem >= .2f)
            {
                timerToNextItem=0;
                SelectedItem += 1;
            }
            if((gamePadState.ThumbSticks.Left.Y > 0.5||gamePadState.DPad.Up == ButtonState.Pressed) && timerToNextItem >= .2f)
            {
                timerToNextItem = 0;
                SelectedItem -= 1;
            }
            if (SelectedItem > itemList.Count - 1) SelectedItem = itemList.Count - 1;
            if (SelectedItem < 0) SelectedItem = 0;

            // The timer grows every call, so a held stick moves one item every 0.2 seconds.
            timerToNextItem += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // No selection is reported until a connected state has been saved the frame before.
            // The first call after construction or a disconnect always returns false.
            if (!previousGamePadState.IsConnected) return false;
            else 
            {
                // A press counts only on A's rising edge, and only while B is up in both frames,
                // so pressing A and B together selects nothing.
                if (gamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released
                && gamePadState.Buttons.B == ButtonState.Released && previousGamePadState.Buttons.B == ButtonState.Released) return true;
                else return false;
            }
        }
        /// <summary>
        /// Compares the states saved by the last GetInput call, so a press is reported in only one
        /// frame.
        /// </summary>
        public bool BButtonWasPressed()
        {
            if (gamePadState.Buttons.B == ButtonState.Pressed && previousGamePadState.Buttons.B == ButtonState.Released)
                return true;
            else
                return false;
        }



        /// <summary>
        /// Pads are checked in order One to Four. The first one holding Start becomes PlayersIndex.
        /// </summary>
        public bool CheckControllerInput()
        {
            for (PlayerIndex i = PlayerIndex.One;
                i <= PlayerIndex.Four; i++)
            {
                // Get controller input for this index
                if (GamePad.GetState(i).Buttons.Start == ButtonState.Pressed)
                {
                    PlayersIndex = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only one button is handled per call, in the order A, B, X, Y. Every move whose sequence
        /// starts with that button is renamed to the selected item. Assign is cleared only when
        /// such a move exists.
        /// </summary>
        public void CheckAssignSkillToButton(MainCharacter mainChar)
        {
            if(!previousGamePadState.IsConnected || !gamePadState.IsConnected) return;

            if (gamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released)
            {
                foreach (Move move in mainChar.InputAttack.Moves)
                {
                    if (move.Sequence[0] == Buttons.A)
                    {
                        move.Name = itemList[selectedItem];
                        assign = false;
                    }
                }
            }
            else if (gamePadState.Buttons.B == ButtonState.Pressed && previousGamePadState.Buttons.B == ButtonState.Released)
            {
                foreach (Move move in mainChar.InputAttack.Moves)
                {
                    if (move.Sequence[0] == Buttons.B)
                    {
                        move.Name = itemList[selectedItem];
                        assign = false;
                    }
                }
            }
            else if (gamePadState.Buttons.X == ButtonState.Pressed && previousGamePadState.Buttons.X == ButtonState.Released)
            {
                foreach (Move move in mainChar.InputAttack.Moves)
                {
                    if (move.Sequence[0] == Buttons.X)
                    {
                        move.Name = itemList[selectedItem];
                        assign = false;
                    }
                }
            }

            else if (gamePadState.Buttons.Y == ButtonState.Pressed && previousGamePadState.Buttons.Y == ButtonState.Released)
            {
                foreach (Move move in mainChar.InputAttack.Moves)
                {
                    if (move.Sequence[0] == Buttons.Y)
                    {
                        move.Name = itemList[selectedItem];
                        assign = false;
                    }
                }
            }
          

           
        }
        /// <summary>
        /// Gives -1 for left and 1 for right, at most once every 0.2 seconds, or 0 otherwise. Left
        /// wins when both are held. This overwrites gamePadState without moving it to
        /// previousGamePadState, so a later GetInput compares against this reading.
        /// </summary>
        public int GetIncrease(PlayerIndex playerIndex, GameTime gameTime)
        {
            gamePadState = GamePad.GetState(playerIndex);
            if ((gamePadState.ThumbSticks.Left.X < -0.5 || gamePadState.DPad.Left == ButtonState.Pressed) && timerToNextIncrease >= .2f)
            {
                timerToNextIncrease = 0;
                
                return -1;
            }
            else if ((gamePadState.ThumbSticks.Left.X > 0.5 || gamePadState.DPad.Right == ButtonState.Pressed) && timerToNextIncrease >= .2f)
            {
                timerToNextIncrease = 0;
                
                return 1;
            }
            else
            {
                timerToNextIncrease += (float)gameTime.ElapsedGameTime.TotalSeconds;
                return 0;
            }
        }

        /// <summary>
        /// Both states are set to the same reading, so a button already held at reset is not taken
        /// as a new press.
        /// </summary>
        public void ResetGamePad(PlayerIndex playerIndex)
        {
            gamePadState = GamePad.GetState(playerIndex);
            previousGamePadState = GamePad.GetState(playerIndex);
        }






    }
}
