// Stand-in for the Xbox 360 gamepads (devices absent here): attaches two virtual game controllers
// through SDL2's virtual joystick API, in the libSDL2 that MonoGame already loaded, so that
// GamePad.GetState(PlayerIndex.One) and (PlayerIndex.Two) read them as player one's and player two's
// pads, and each frame mirrors the keyboard onto them:
//   pad one: left stick W A S D, right stick I J K L, D-pad arrow keys, A Space, B Escape or Backspace,
//     X X, Y Y, Start Enter, shoulders Q (left) E (right), triggers Z (left) C (right),
//     stick clicks F (left) R (right);
//   pad two (numeric keypad): left stick NumPad 8 4 5 6, right stick Home Delete End PageDown, no D-pad,
//     A NumPad 0, B NumPad ., X NumPad /, Y NumPad *, Start NumPad +, shoulders NumPad 7 (left) 9 (right),
//     triggers NumPad 1 (left) 3 (right), stick clicks NumPad 2 (left) PageUp (right).
// Start it after the Game is created (MonoGame starts SDL there) and before Game.Run().
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GamePadStandIn
{
    public static class VirtualGamePad
    {
        const string Sdl = "libSDL2-2.0.so.0";
        const int SDL_JOYSTICK_TYPE_GAMECONTROLLER = 1;

        [DllImport(Sdl)]
        static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)]
        static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)]
        static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        // One key map a pad. Keys for SDL's game controller buttons, in SDL's order: A, B, X, Y, Back, Guide, Start,
        // LeftStick, RightStick, LeftShoulder, RightShoulder, DPadUp, DPadDown, DPadLeft, DPadRight; then for the axes,
        // in SDL's order: left X (left, right), left Y (up, down), right X, right Y, left trigger, right trigger.
        static readonly Keys[][][] keyMaps =
        {
            new[]
            {
                new[] { Keys.Space }, new[] { Keys.Escape, Keys.Back }, new[] { Keys.X }, new[] { Keys.Y },
                new Keys[0], new Keys[0], new[] { Keys.Enter },
                new[] { Keys.F }, new[] { Keys.R }, new[] { Keys.Q }, new[] { Keys.E },
                new[] { Keys.Up }, new[] { Keys.Down }, new[] { Keys.Left }, new[] { Keys.Right },
                new[] { Keys.A, Keys.D, Keys.W, Keys.S, Keys.J, Keys.L, Keys.I, Keys.K, Keys.Z, Keys.C }
            },
            new[]
            {
                new[] { Keys.NumPad0 }, new[] { Keys.Decimal }, new[] { Keys.Divide }, new[] { Keys.Multiply },
                new Keys[0], new Keys[0], new[] { Keys.Add },
                new[] { Keys.NumPad2 }, new[] { Keys.PageUp }, new[] { Keys.NumPad7 }, new[] { Keys.NumPad9 },
                new Keys[0], new Keys[0], new Keys[0], new Keys[0],
                new[] { Keys.NumPad4, Keys.NumPad6, Keys.NumPad8, Keys.NumPad5, Keys.Delete, Keys.PageDown, Keys.Home, Keys.End, Keys.NumPad1, Keys.NumPad3 }
            }
        };
        const int buttonCount = 15;

        /// <summary>
        /// Attaches the virtual pads, in player order, and adds the components that feed them from the keyboard.
        /// </summary>
        public static void Start(Game game)
        {
            foreach (Keys[][] keyMap in keyMaps)
            {
                int index = SDL_JoystickAttachVirtual(SDL_JOYSTICK_TYPE_GAMECONTROLLER, 6, buttonCount, 0);
                game.Components.Add(new KeyboardMirror(game, SDL_JoystickOpen(index), keyMap));
            }
        }

        class KeyboardMirror : GameComponent
        {
            readonly IntPtr joystick;
            readonly Keys[][] keyMap;

            public KeyboardMirror(Game game, IntPtr joystick, Keys[][] keyMap)
                : base(game)
            {
                this.joystick = joystick;
                this.keyMap = keyMap;
            }

            public override void Update(GameTime gameTime)
            {
                KeyboardState keys = Keyboard.GetState();
                for (int button = 0; button < buttonCount; button++)
                {
                    byte pressed = 0;
                    foreach (Keys key in keyMap[button])
                        if (keys.IsKeyDown(key))
                            pressed = 1;
                    SDL_JoystickSetVirtualButton(joystick, button, pressed);
                }
                Keys[] axes = keyMap[buttonCount];
                for (int axis = 0; axis < 4; axis++)
                    SDL_JoystickSetVirtualAxis(joystick, axis, Stick(keys, axes[2 * axis], axes[2 * axis + 1]));
                SDL_JoystickSetVirtualAxis(joystick, 4, keys.IsKeyDown(axes[8]) ? short.MaxValue : short.MinValue);
                SDL_JoystickSetVirtualAxis(joystick, 5, keys.IsKeyDown(axes[9]) ? short.MaxValue : short.MinValue);
            }

            static short Stick(KeyboardState keys, Keys negative, Keys positive)
            {
                short value = 0;
                if (keys.IsKeyDown(negative))
                    value -= short.MaxValue;
                if (keys.IsKeyDown(positive))
                    value += short.MaxValue;
                return value;
            }
        }
    }
}
