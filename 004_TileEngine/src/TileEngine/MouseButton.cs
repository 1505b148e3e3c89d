/*
 * This class wraps the mouse button state for easy checking.
 */

using Microsoft.Xna.Framework.Input;

namespace TileEngine
{
	public class MouseButton
	{
		private string name = "";
		
		/// <summary>
		/// Constructs a new MouseButton
		/// </summary>
		/// <param name="name">The name of the button</param>
		public MouseButton(string name)
		{
			this.name = name;
		}
		
		/// <summary>
		/// Determines if the mouse button is being pressed
		/// </summary>
		/// <param name="mouseState">The current state of the mouse</param>
		/// <returns>True if the button is down, false if not</returns>
		public bool IsMouseButtonDown(MouseState mouseState)
		{
			// The match is exact and case-sensitive. Any other name, such as "Right" or
			// "xbutton2", is never reported as pressed.
			if(name == "right")
			{
				return mouseState.RightButton == ButtonState.Pressed;
			}
			else if(name == "left")
			{
				return mouseState.LeftButton == ButtonState.Pressed;
			}
			else if(name == "middle")
			{
				return mouseState.MiddleButton == ButtonState.Pressed;
			}
			else if(name == "xbutton1")
			{
				return mouseState.XButton1 == ButtonState.Pressed;
			}
			return false;
		}
	}
}
