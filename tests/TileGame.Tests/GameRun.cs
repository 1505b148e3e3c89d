using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TileGame.Tests
{
    /// <summary>
    /// Runs a ZombieGame through its own loop (Run, Update, Draw) while a script, one step a frame,
    /// presses the buttons of virtual pads (SDL's virtual game controllers, which MonoGame reads as
    /// GamePad one and two) and keys (SDL key events), waits and looks at the game's fields.
    /// MonoGame runs one game per process, so each test runs in a process of its own: this
    /// assembly started again with the test's name.
    /// </summary>
    public class GameRun : DrawableGameComponent
    {
        /// <summary>
        /// These are the virtual pad's button indices; the highest, 14, is why each pad is attached
        /// with 15 buttons.
        /// </summary>
        public enum Pad { A = 0, B = 1, X = 2, Y = 3, Start = 6, LeftShoulder = 9, RightShoulder = 10, Up = 11, Down = 12, Left = 13, Right = 14 }

        const string Sdl = "libSDL2-2.0.so.0";
        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)] static extern int SDL_PushEvent(byte[] sdlEvent);
        [DllImport(Sdl)] static extern int SDL_SetWindowInputFocus(IntPtr window);

        // a test's processes share its storage root, so that a game started again finds what the one before saved
        public static readonly string StorageRoot = Environment.GetEnvironmentVariable("TILEGAME_TEST") != null
            ? Environment.GetEnvironmentVariable("TILEGAME_STORAGE_ROOT") : Path.Combine(Path.GetTempPath(), "TileGameTests-" + Environment.ProcessId);

        static string playedTest;
        static int plays;

        static GameRun()
        {
            // Child processes inherit this, so every game of a test finds the same storage root.
            Environment.SetEnvironmentVariable("TILEGAME_STORAGE_ROOT", StorageRoot);
            // This deletes the storage when the process ends; DeleteStorage does nothing inside a
            // test's own process.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => DeleteStorage();
        }

        public readonly ZombieGame ZombieGame;
        readonly IntPtr[] pads;
        readonly Stack<IEnumerator> steps = new Stack<IEnumerator>();
        ExceptionDispatchInfo failure;
        /// <summary>
        /// drawn starts true so that the first update already takes a step.
        /// </summary>
        bool finished, drawn = true;
        double seconds;

        GameRun(ZombieGame game, int padCount)
            : base(game)
        {
            ZombieGame = game;
            pads = new IntPtr[padCount];
            for (int i = 0; i < padCount; i++)
            {
                // A pad has 6 axes and 15 buttons. Axes 0 to 3 are the sticks Stick moves, and
                // they rest at 0.
                pads[i] = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
                // Axes 4 and 5 start at their lowest value rather than at 0.
                SDL_JoystickSetVirtualAxis(pads[i], 4, short.MinValue);
                SDL_JoystickSetVirtualAxis(pads[i], 5, short.MinValue);
            }
        }

        /// <summary>
        /// Plays the script in a new game, in a process of its own; with gameExits, the game is to
        /// exit by itself before the script's end. A test may play more than one game (the game started
        /// again): each plays in a process of its own, on the test's storage.
        /// </summary>
        public static void Play(Func<GameRun, IEnumerable> script, int padCount = 1, bool gameExits = false, [CallerMemberName] string test = null)
        {
            bool inOwnProcess = Environment.GetEnvironmentVariable("TILEGAME_TEST") != null;
            // The first play of a test resets the count and, in the parent process, clears the
            // test's storage.
            if (test != playedTest)
            {
                playedTest = test;
                plays = 0;
                if (!inOwnProcess)
                    DeleteStorage();
            }
            // The child process runs the whole test method again. Every Play except the one whose
            // number matches TILEGAME_PLAY returns at once, so each process plays exactly one
            // game.
            int play = plays++;
            if (!inOwnProcess)
            {
                InOwnProcess(test, play);
                return;
            }
            if (Environment.GetEnvironmentVariable("TILEGAME_PLAY") != play.ToString())
                return;
            using (ZombieGame game = new ZombieGame())
            {
                GameRun run = new GameRun(game, padCount);
                // The script's own enumerator lies at the bottom of the stack; nested steps are
                // pushed above it.
                run.steps.Push(script(run).GetEnumerator());
                game.Components.Add(run);
                game.Run();
                // Throwing through the captured info keeps the failure's original stack trace.
                if (run.failure != null)
                    run.failure.Throw();
                // The run passes only if the script finished exactly when the game was not
                // expected to exit by itself.
                Assert.True(run.finished != gameExits, gameExits ? "The game did not exit." : "The game exited before the script's end.");
            }
        }

        static void DeleteStorage()
        {
            if (Environment.GetEnvironmentVariable("TILEGAME_TEST") == null && Directory.Exists(StorageRoot))
                Directory.Delete(StorageRoot, true);
        }

        static void InOwnProcess(string test, int play)
        {
            ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet");
            start.ArgumentList.Add(typeof(GameRun).Assembly.Location);
            start.ArgumentList.Add(test);
            start.Environment["TILEGAME_TEST"] = test;
            start.Environment["TILEGAME_PLAY"] = play.ToString();
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process process = Process.Start(start))
            {
                // Both streams are read while the child runs, before any wait, so a full output
                // pipe cannot stall it.
                System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
                System.Threading.Tasks.Task<string> errors = process.StandardError.ReadToEndAsync();
                // The child gets 180 s and is then killed. The second wait makes sure it has
                // exited before ExitCode is read.
                if (!process.WaitForExit(180000))
                    process.Kill();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, test + " failed in its process:\n" + errors.Result + output.Result);
            }
        }

        /// <summary>
        /// The start of a test's own process: runs the test named by the argument.
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                // This takes the first type with a public method named like the test; a name found
                // in no type fails here.
                Type tests = Array.Find(typeof(GameRun).Assembly.GetTypes(), type => type.GetMethod(args[0]) != null);
                tests.GetMethod(args[0]).Invoke(Activator.CreateInstance(tests), null);
                return 0;
            }
            catch (TargetInvocationException e)
            {
                // The test's own exception goes to standard error, which the parent puts into its
                // failure message.
                Console.Error.WriteLine(e.InnerException);
                return 1;
            }
        }

        /// <summary>
        /// The game draws while its update fails before updating its components: stop it then.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            drawn = true;
            // seconds advances only in Update. When draw time runs more than 10 s past it, the
            // game has stopped updating its components.
            if (gameTime.TotalGameTime.TotalSeconds > seconds + 10 && failure == null)
            {
                failure = ExceptionDispatchInfo.Capture(new TimeoutException("The game stopped updating its components; the menu is " + Menu + "."));
                Game.Exit();
            }
        }

        public override void Update(GameTime gameTime)
        {
            seconds += gameTime.ElapsedGameTime.TotalSeconds;
            // the game reads its menus only while its window is active (Xvfb has no window manager to give it the focus)
            if (!Game.IsActive)
                SDL_SetWindowInputFocus(Game.Window.Handle);
            // one step a frame drawn: a slow machine runs several updates a frame, all with the pads as SDL last read them
            if (!drawn)
                return;
            drawn = false;
            try
            {
                // The 90 s budget counts game time from updates, not wall time.
                if (seconds > 90)
                    throw new TimeoutException("The script took longer than 90 seconds.");
                // Each frame this unwinds to the innermost running step: a finished enumerator is
                // popped and its parent resumes, and a yielded IEnumerable is entered. Any other
                // value, such as null, ends the frame's step.
                while (steps.Count > 0)
                {
                    if (!steps.Peek().MoveNext())
                    {
                        steps.Pop();
                        continue;
                    }
                    if (steps.Peek().Current is IEnumerable inner)
                    {
                        steps.Push(inner.GetEnumerator());
                        continue;
                    }
                    return;
                }
                // This is reached only once every enumerator, the script's included, has run out.
                finished = true;
            }
            catch (Exception e)
            {
                failure = ExceptionDispatchInfo.Capture(e);
            }
            // The game exits after the script ends or fails; a step that is still pending returns
            // above before this line.
            Game.Exit();
        }

        public T Get<T>(string field)
        {
            // The field is a private instance field of ZombieGame. A name that does not exist
            // makes GetField return null, and the call then fails.
            return (T)typeof(ZombieGame).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ZombieGame);
        }

        public void Set(string field, object value)
        {
            typeof(ZombieGame).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ZombieGame, value);
        }

        public ZombieGame.Menus Menu
        {
            get { return Get<ZombieGame.Menus>("menuState"); }
        }

        public List<TileEngine.MainCharacter> Players
        {
            get { return Get<List<TileEngine.MainCharacter>>("players"); }
        }

        public IEnumerable Frames(int count)
        {
            for (int i = 0; i < count; i++)
                yield return null;
        }

        public IEnumerable Wait(double duration)
        {
            // Waits count game time from updates, so a slow machine takes longer but sees the same
            // number of game seconds.
            double end = seconds + duration;
            while (seconds < end)
                yield return null;
        }

        public IEnumerable Until(Func<bool> condition, double timeout = 10)
        {
            double end = seconds + timeout;
            // A condition that already holds ends at once, without yielding a frame.
            while (!condition())
            {
                if (seconds > end)
                    throw new TimeoutException("Still waiting after " + timeout + " s; the menu is " + Menu + ".");
                yield return null;
            }
        }

        public void Hold(Pad button, bool pressed = true, int pad = 0)
        {
            SDL_JoystickSetVirtualButton(pads[pad], (int)button, (byte)(pressed ? 1 : 0));
        }

        public IEnumerable Press(Pad button, int pad = 0)
        {
            Hold(button, true, pad);
            // The button is held for 3 frames and then released, followed by 0.25 s before the
            // next step.
            yield return Frames(3);
            Hold(button, false, pad);
            yield return Wait(0.25);
        }

        /// <summary>
        /// Holds the left stick (or the right one) toward x, y (-1 to 1, y down) for a while.
        /// </summary>
        public IEnumerable Stick(float x, float y, double duration, bool right = false, int pad = 0)
        {
            int axis = right ? 2 : 0;
            // -1 to 1 scales to the axis range: 0.5 gives 16383, and -1 gives -32767.
            SDL_JoystickSetVirtualAxis(pads[pad], axis, (short)(x * short.MaxValue));
            SDL_JoystickSetVirtualAxis(pads[pad], axis + 1, (short)(y * short.MaxValue));
            yield return Wait(duration);
            // Both axes return to the centre, and 2 frames let the game read the release.
            SDL_JoystickSetVirtualAxis(pads[pad], axis, 0);
            SDL_JoystickSetVirtualAxis(pads[pad], axis + 1, 0);
            yield return Frames(2);
        }

        /// <summary>
        /// Moves a menu down to the item and takes it with A.
        /// </summary>
        public IEnumerable Choose(int item, int pad = 0)
        {
            // Items count from 0 at the top: Choose(2) presses Down twice and then A.
            for (int i = 0; i < item; i++)
                yield return Press(Pad.Down, pad);
            yield return Press(Pad.A, pad);
        }

        /// <summary>
        /// Presses and lets go of a key of the keyboard, as SDL reports it (sym: the SDL key code).
        /// </summary>
        public IEnumerable Key(int sym)
        {
            SDL_PushEvent(KeyEvent(0x300, sym));
            yield return Frames(3);
            SDL_PushEvent(KeyEvent(0x301, sym));
            yield return Frames(3);
        }

        static byte[] KeyEvent(int type, int sym)
        {
            // Only the type, the pressed flag and the key code are filled in; every other byte
            // stays zero.
            byte[] e = new byte[56];
            BitConverter.GetBytes(type).CopyTo(e, 0);
            // The flag is set only for the first of the two types Key pushes, the press.
            e[12] = (byte)(type == 0x300 ? 1 : 0);
            BitConverter.GetBytes(sym).CopyTo(e, 20);
            return e;
        }

        /// <summary>
        /// From the splash to the start menu: Start on pad one, and the storage device chosen.
        /// </summary>
        public IEnumerable ToStartMenu()
        {
            yield return Until(() => Menu == ZombieGame.Menus.StartMenu);
            yield return Press(Pad.Start);
            // The device field is set once a storage device has been chosen.
            yield return Until(() => Get<object>("device") != null);
            yield return Wait(0.3);
        }

        /// <summary>
        /// Takes the start menu's item, then the menus' items after it, and waits until a level plays.
        /// </summary>
        public IEnumerable StartLevel(params int[] items)
        {
            foreach (int item in items)
                yield return Choose(item);
            // Loading a level is given 20 s, twice the usual wait.
            yield return Until(() => Menu == ZombieGame.Menus.NoMenu && !Get<bool>("loading") && Players.Count > 0, 20);
        }
    }
}
