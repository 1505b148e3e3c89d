using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using TileEngine;
using TileEngine.inventory;
using TileEngine.items;
using TileEngine.recipes;
using TileEngine.tiles;
using TileEngine.tiles.material;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalesAndTiles.Tests
{
    // Game1 with its Select Character listing reachable from the tests.
    public class ListingGame : Game1
    {
        /// <summary>
        /// Calls getPlayerFiles and returns Game1's private playerNames list. It is read by
        /// reflection, so renaming that field fails only when the tests run, not at compile time.
        /// </summary>
        public List<string> List()
        {
            getPlayerFiles();
            return (List<string>)typeof(Game1).GetField("playerNames", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        }

        // Select Character listed afresh, with a new World as Initialize makes it, and the left button pressed on the row of name.
        internal World Choose(string name)
        {
            // Empties the list that getPlayerFiles filled, so the next List() call fills it again
            // from the Players folder alone.
            List().Clear();
            // This is -1 when the name has no file. The click then lands at y 95, above the first
            // row.
            int row = List().IndexOf(name);
            World world = new World();
            // Swaps in the World the caller holds, so the click acts on a World the test can
            // inspect.
            typeof(Game1).GetField("myWorld", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, world);
            gameState = GameState.SelectChar;
            // Rows are 30 pixels apart, starting at y 125. Row 2 is clicked at x 60, y 185.
            Click(true, 60, 125 + 30 * row);
            // The press has to be seen by one Update before the release. The release leaves the
            // button up for the next test, since Game is shared by the whole run.
            Update(Play.Frame);
            Click(false, 60, 125 + 30 * row);
            return world;
        }

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")] static extern int XSync(IntPtr display, bool discard);
        [DllImport("libXtst.so.6")] static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool isPress, ulong delay);
        /// <summary>
        /// A null name opens the display named by the DISPLAY variable, so the tests need an X
        /// server.
        /// </summary>
        static readonly IntPtr display = XOpenDisplay(null);

        // The X server's left button (XTest), then the pointer put at x, y, which also has SDL read the button again.
        static void Click(bool press, int x, int y)
        {
            // In X, button 1 is the left button.
            XTestFakeButtonEvent(display, 1, press, 0);
            // Flushes and waits, so the server has the button event before the pointer moves.
            XSync(display, false);
            Mouse.SetPosition(x, y);
        }
    }

    // One Game1 for the whole run (its window is what Mouse.GetState reads), the Players folder in a temp home,
    // and each test builds its own World the way Game1.Initialize does.
    static class Play
    {
        public static readonly ListingGame Game;
        /// <summary>
        /// Every frame reports 10 ms elapsed and a total time of zero.
        /// </summary>
        public static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(10));

        static Play()
        {
            // This must be set before the Game is made. A fresh Guid folder each run means no
            // player file from an earlier run gets listed.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "tt-" + Guid.NewGuid().ToString("N"), ".config"));
            Game = new ListingGame();
            Game.List();
            // PointMouseAt relies on the Camera having these screen parameters.
            Camera.setScreenParameters(1280, 720);
            Recipes.addRecipes();
            ItemIndexer.addItems();
        }

        public static World NewWorld()
        {
            return new World();
        }

        // A generated grass tile with open air above it and beside that air.
        public static Point Surface(World world)
        {
            // There is no end bound: the loop runs until some column qualifies. The search starts
            // at column 20, so x - 1 stays inside the map.
            for (int x = 20; ; x++)
            {
                // Scans down to the first tile that is not Empty. The map wraps, so y - j above
                // row 0 reads the bottom rows.
                int y = 0;
                while (world.tiles[x, y].tile is Empty) y++;
                bool open = true;
                for (int i = -1; i <= 1; i++)
                    for (int j = 1; j <= 3; j++)
                        open &= world.tiles[x + i, y - j].tile is Empty;
                // The first solid tile has to be Grass; any other column is skipped.
                if (open && world.tiles[x, y].tile is Grass)
                    return new Point(x, y);
            }
        }

        // Moves the camera so the mouse, wherever it is, points at the middle of tile t.
        public static void PointMouseAt(Point t)
        {
            MouseState m = Mouse.GetState();
            // 10 is half of a 20 pixel tile. For tile (30, 40) with the mouse at (100, 50), the
            // camera goes to (510, 760).
            Camera.Location = new Vector2(t.X * Global.tileSize.X + 10 - m.X, t.Y * Global.tileSize.Y + 10 - m.Y);
        }

        public static int Count(Inventory inventory, Type item)
        {
            // Holders are matched on the exact type of their first item, so subclasses are not
            // counted.
            return inventory.holders.Where(h => h.items.Count != 0 && h.items[0].GetType() == item).Sum(h => h.items.Count);
        }

        public static List<string> Holders(Inventory inventory)
        {
            // An empty holder gives "". That way two inventories compare slot by slot, order
            // included.
            return inventory.holders.Select(h => h.items.Count == 0 ? "" : h.items[0].GetType().Name + " " + h.items.Count).ToList();
        }

        public static Iitem First(Inventory inventory, Type item)
        {
            // Throws InvalidOperationException when no holder has the type.
            return inventory.holders.First(h => h.items.Count != 0 && h.items[0].GetType() == item).items[0];
        }

        public static void Click(Iitem item)
        {
            for (int i = 0; i < 21; i++)
                item.mouseLeftClick(Frame);
        }

        public static void Run(Player player, int frames, params Keys[] keys)
        {
            // The same keys are held down on every frame.
            for (int i = 0; i < frames; i++)
                player.update(Frame, new KeyboardState(keys));
        }

        public static List<Keys> PressedKeys()
        {
            // Reads MonoGame Keyboard's private static _keys, which breaks without notice if that
            // field is renamed.
            return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }
    }
}
