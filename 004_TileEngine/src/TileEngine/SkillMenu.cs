/*
 * A two-column variant of Menu: items 0 to 4 form the left column and 5 to 9 the right, with left
 * and right input moving by five between them. The keyboard path blocks W at item 5 and S at item
 * 4 so vertical moves stay in a column. The pad path uses a slower 0.4 s repeat on the inherited
 * timer and tracks A presses with its own field rather than the base class's stored pad snapshots,
 * which it leaves untouched.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace TileEngine
{
    public class SkillMenu : Menu
    {
        private float timer = 0.0f;
        /// <summary>
        /// Starts as Pressed so an A held when the menu opens does not confirm until A has been
        /// seen released once.
        /// </summary>
        private ButtonState previousButtonState=ButtonState.Pressed;

        public override bool GetInput()
        {
            if (InputHelper.IsNewKeyPress(Keys.W) && SelectedItem != 5)
                SelectedItem -= 1;
            if (InputHelper.IsNewKeyPress(Keys.S) && SelectedItem != 4)
                SelectedItem += 1;
            // Example: item 2 plus D gives 7, the same row in the right column; the clamp below
            // pulls the result back if the list is shorter.
            if (InputHelper.IsNewKeyPress(Keys.D) && SelectedItem < 5)
            {
                SelectedItem += 5;
            }
            if ((InputHelper.IsNewKeyPress(Keys.A)) && SelectedItem > 4)
            {
                SelectedItem -= 5;
            }
    

            if (SelectedItem > ItemList.Count - 1) SelectedItem = ItemList.Count - 1;
            if (SelectedItem < 0) SelectedItem = 0;

            if (InputHelper.IsNewKeyPress(Keys.Enter)) return true;
            else return false;

        }

        public override bool GetInput(PlayerIndex playerIndex, GameTime gameTime)
        {
            // Get current states for selected controller index
            GamePadState padState = GamePad.GetState(playerIndex);

            // The stick alone drives this path, and vertical moves have no column guard, so down
            // from item 4 goes to item 5.
            if (padState.ThumbSticks.Left.Y < -0.5 && TimerToNextItem >= .4f)
            {
                TimerToNextItem = 0;
                SelectedItem += 1;
            }

            if (padState.ThumbSticks.Left.Y > 0.5 && TimerToNextItem >= .4f)
            {
                TimerToNextItem = 0;
                SelectedItem -= 1;
            }

            // The timer is zeroed only when a column change actually happens, so pushing right
            // while already in the right column leaves the repeat gate open.
            if (padState.ThumbSticks.Left.X > 0.5 && TimerToNextItem >= .4f)
            {
                if (SelectedItem < 5)
                {
                    TimerToNextItem = 0;
                    SelectedItem += 5;
                }
            }

            if (padState.ThumbSticks.Left.X < -0.5 && TimerToNextItem >= .4f)
            {
                if (SelectedItem > 4)
                {
                    TimerToNextItem = 0;
                    SelectedItem -= 5;
                }
            }

            if (SelectedItem > ItemList.Count - 1) SelectedItem = ItemList.Count - 1;
            if (SelectedItem < 0) SelectedItem = 0;

            TimerToNextItem += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (padState.Buttons.A == ButtonState.Pressed && previousButtonState == ButtonState.Released)
            {
                previousButtonState = ButtonState.Pressed;
                return true;
            }
            else
            {
                // Storing the raw A state here means A must be released before another
                // confirmation can be returned.
                previousButtonState = padState.Buttons.A;
                return false;
            }
        }
    }
}
