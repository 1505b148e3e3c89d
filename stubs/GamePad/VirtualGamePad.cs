// Stand-in for the Xbox 360 gamepad (a device absent here): attaches a virtual game controller
// through SDL2's virtual joystick API, in the libSDL2 that MonoGame already loaded, so that
// GamePad.GetState(PlayerIndex.One) reads it as player one's pad, and each frame mirrors the
// keyboard onto it:
//   left stick W A S D, right stick I J K L, D-pad arrow keys, A Space, B Escape or Backspace,
//   X X, Y Y, Start Enter, shoulders Q (left) E (right), triggers Z (left) C (right),
//   stick clicks F (left) R (right).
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

        // Keys for SDL's game controller buttons, in SDL's order: A, B, X, Y, Back, Guide, Start,
        // LeftStick, RightStick, LeftShoulder, RightShoulder, DPadUp, DPadDown, DPadLeft, DPadRight.
        static readonly Keys[][] buttonKeys =
        {
            new[] { Keys.Space }, new[] { Keys.Escape, Keys.Back }, new[] { Keys.X }, new[] { Keys.Y },
            new Keys[0], new Keys[0], new[] { Keys.Enter },
            new[] { Keys.F }, new[] { Keys.R }, new[] { Keys.Q }, new[] { Keys.E },
            new[] { Keys.Up }, new[] { Keys.Down }, new[] { Keys.Left }, new[] { Keys.Right }
        };

        /// <summary>
        /// Attaches the virtual pad and adds the component that feeds it from the keyboard.
        /// </summary>
        public static void Start(Game game)
        {
            int index = SDL_JoystickAttachVirtual(SDL_JOYSTICK_TYPE_GAMECONTROLLER, 6, buttonKeys.Length, 0);
            game.Components.Add(new KeyboardMirror(game, SDL_JoystickOpen(index)));
        }

        class KeyboardMirror : GameComponent
        {
            readonly IntPtr joystick;

            public KeyboardMirror(Game game, IntPtr joystick)
                : base(game)
            {
                this.joystick = joystick;
            }

            public override void Update(GameTime gameTime)
            {
                KeyboardState keys = Keyboard.GetState();
                for (int button = 0; button < buttonKeys.Length; button++)
                {
                    byte pressed = 0;
                    foreach (Keys key in buttonKeys[button])
                        if (keys.IsKeyDown(key))
                            pressed = 1;
                    SDL_JoystickSetVirtualButton(joystick, button, pressed);
                }
                // Axes in SDL's order: left X, left Y, right X, right Y (down is positive), left and right trigger.
                SDL_JoystickSetVirtualAxis(joystick, 0, Stick(keys, Keys.A, Keys.D));
                SDL_JoystickSetVirtualAxis(joystick, 1, Stick(keys, Keys.W, Keys.S));
                SDL_JoystickSetVirtualAxis(joystick, 2, Stick(keys, Keys.J, Keys.L));
                SDL_JoystickSetVirtualAxis(joystick, 3, Stick(keys, Keys.I, Keys.K));
                SDL_JoystickSetVirtualAxis(joystick, 4, keys.IsKeyDown(Keys.Z) ? short.MaxValue : short.MinValue);
                SDL_JoystickSetVirtualAxis(joystick, 5, keys.IsKeyDown(Keys.C) ? short.MaxValue : short.MinValue);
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
