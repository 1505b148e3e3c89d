/*
 * Plays TalesAndTiles through the helpers in Play. Play builds one ListingGame for the run under a
 * temporary config home, and each test makes its own World. Tests drive the game in three ways:
 * through whole frames, through the player's or world's update with a 10 ms Play.Frame, or through
 * item clicks. Keys are faked by editing Keyboard's private key list, and these tests run one at a
 * time.
 */
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using TileEngine;
using TileEngine.inventory;
using TileEngine.items;
using TileEngine.items.tiles.material;
using TileEngine.liquids;
using TileEngine.tiles;
using TileEngine.tiles.material;
using TileEngine.tiles.placable;
using Xunit;

namespace TalesAndTiles.Tests
{
    public class JobTests
    {
        [Fact]
        public void IntroGoesToSelectCharacterAndEnterIntoTheWorld()
        {
            // The first use of Play runs its static constructor, which sets up the temporary
            // Players folder, the camera size, recipes and items before any frame runs.
            ListingGame game = Play.Game;
            game.RunOneFrame();
            Assert.Equal(Game1.GameState.Intro, game.gameState);
            // The intro ends on its own, and the loop gives it up to 300 frames.
            for (int i = 0; i < 300 && game.gameState == Game1.GameState.Intro; i++)
                game.RunOneFrame();
            Assert.Equal(Game1.GameState.SelectChar, game.gameState);

            // Enter is in Keyboard's private key list for exactly one frame. Removing it right
            // after keeps the key from looking held down in later frames or later tests.
            Play.PressedKeys().Add(Keys.Enter);
            game.RunOneFrame();
            Play.PressedKeys().Remove(Keys.Enter);
            Assert.Equal(Game1.GameState.Running, game.gameState);
            // These three frames of the running world have no assertions, so they only have to
            // finish without throwing.
            for (int i = 0; i < 3; i++)
                game.RunOneFrame();

            // Enter on the intro leads to Select Character, and held there it does not go on into the world
            game.gameState = Game1.GameState.Intro;
            Play.PressedKeys().Add(Keys.Enter);
            game.RunOneFrame();
            // The second frame, with Enter still held, must not go on from Select Character into
            // the world.
            game.RunOneFrame();
            Play.PressedKeys().Remove(Keys.Enter);
            Assert.Equal(Game1.GameState.SelectChar, game.gameState);
        }

        [Fact]
        public void SavedPlayerIsListedOnSelectCharacter()
        {
            World world = Play.NewWorld();
            world.player.name = "Tester";
            // A file that is not a .tale save sits in the Players folder, and the listing must
            // leave it out.
            File.WriteAllText(Path.Combine(Global.playersPath, "notes.txt"), "");

            world.player.save();

            string[] record = File.ReadAllLines(Path.Combine(Global.playersPath, "Tester.tale"));
            // A save starts with the lines "0" and "1" and holds two lines for each inventory
            // holder.
            Assert.Equal(new[] { "0", "1" }, record.Take(2));
            Assert.Equal(2 * world.player.inventory.holders.Count, record.Length);
            // List rescans the Players folder through getPlayerFiles and returns Game1's private
            // name list.
            Assert.Contains("Tester", Play.Game.List());
            Assert.DoesNotContain("notes", Play.Game.List());
        }

        [Fact]
        public void APlayerChosenOnSelectCharacterComesBackWithItsSavedInventory()
        {
            World saved = Play.NewWorld();
            saved.player.name = "Chosen";
            Inventory inventory = saved.player.inventory;
            // getItems removes that many items (RuleTests relies on this), so what is left here is
            // the torch count that must come back after loading.
            inventory.getItems(typeof(TorchItem), 30);
            inventory.craft(typeof(MithrilItem));
            // Emptying the first gold holder checks that an empty holder is also saved and
            // restored in its place.
            inventory.holders.Find(h => h.items.Count != 0 && h.items[0] is GoldItem).items.Clear();
            saved.player.save();

            // Choose lists the players again, installs a new World, and presses and releases the
            // left button on the name's row, which is 30 pixels per row from y=125. Only then does
            // it return that World.
            World chosen = Play.Game.Choose("Chosen");
            Game1.GameState state = Play.Game.gameState;
            // The shared game is put back in Intro, so later tests do not find it left in Running.
            Play.Game.gameState = Game1.GameState.Intro;

            Assert.Equal(Game1.GameState.Running, state);
            Assert.Equal("Chosen", chosen.player.name);
            Assert.Equal(50, Play.Count(chosen.player.inventory, typeof(TorchItem)));
            // The holders must match one by one, each as "TypeName count" or "" when empty.
            Assert.Equal(Play.Holders(inventory), Play.Holders(chosen.player.inventory));
        }

        [Fact]
        public void KeysWalkAndJumpThePlayerAndLyingDownStopsIt()
        {
            World world = Play.NewWorld();
            // At 20 pixels per tile, as these tests assume, this row of stone spans x 2000 to 3199
            // at y 800. The player starts at x 2210, above it.
            for (int x = 100; x < 160; x++)
                world.tiles[x, 40].tile = new Stone(x, 40);
            Player player = world.player;
            player.Location = new Vector2(2210, 770);
            Play.Run(player, 50);
            float floor = player.Location.Y;
            // Ten more frames without any change in Y mean the player has landed. The range below
            // checks that the stop is close above the stone.
            Play.Run(player, 10);
            Assert.Equal(floor, player.Location.Y);
            Assert.InRange(floor, 770.1f, 780f);

            Play.Run(player, 50, Keys.D);
            Assert.True(player.Location.X > 2230);
            // Holding Space for 20 frames must lift the player more than 10 pixels above where it
            // stood.
            Play.Run(player, 20, Keys.Space);
            Assert.True(player.Location.Y < floor - 10);

            // A second Player in the same world is made to lie down with X. After that, 50 frames
            // of D must leave its X exactly where it was.
            Player lying = new Player(world);
            lying.Location = new Vector2(2610, 780);
            Play.Run(lying, 1, Keys.X);
            Play.Run(lying, 50, Keys.D);
            Assert.Equal(2610, lying.Location.X);
        }

        [Fact]
        public void MiningAGeneratedTileDropsItsItemIntoTheInventory()
        {
            World world = Play.NewWorld();
            Point grass = Play.Surface(world);
            Inventory inventory = world.player.inventory;
            int dirt = Play.Count(inventory, typeof(DirtItem));
            // The player is put half a tile right of the grass tile's left edge, one tile above
            // its top, so the grass is within reach.
            world.player.Location = new Vector2(grass.X * 20 + 10, grass.Y * 20 - 20);
            Play.PointMouseAt(grass);

            // Twenty-one clicks with the item in the first holder break the grass tile the mouse
            // points at.
            Play.Click(inventory.holders[0].items[0]);

            Assert.IsType<Empty>(world.tiles[grass.X, grass.Y].tile);
            // The broken tile drops one DirtItem into the world, and ten item updates with the
            // player next to it move it into the inventory.
            Assert.IsType<DirtItem>(Assert.Single(world.items));
            for (int i = 0; i < 10; i++)
                world.updateItems(Play.Frame);
            Assert.Empty(world.items);
            Assert.Equal(dirt + 1, Play.Count(inventory, typeof(DirtItem)));
        }

        [Fact]
        public void PlacingATileAndATorchTakesThemFromTheInventory()
        {
            World world = Play.NewWorld();
            Point grass = Play.Surface(world);
            Inventory inventory = world.player.inventory;
            int dirt = Play.Count(inventory, typeof(DirtItem));
            int torches = Play.Count(inventory, typeof(TorchItem));
            // The player stands three tiles above the grass. Dirt is placed in the tile just above
            // the grass and the torch in the tile above that, so each use costs one item.
            world.player.Location = new Vector2(grass.X * 20 + 10, grass.Y * 20 - 60);

            Play.PointMouseAt(new Point(grass.X, grass.Y - 1));
            Play.Click(Play.First(inventory, typeof(DirtItem)));
            Play.PointMouseAt(new Point(grass.X, grass.Y - 2));
            Play.Click(Play.First(inventory, typeof(TorchItem)));

            Assert.IsType<Dirt>(world.tiles[grass.X, grass.Y - 1].tile);
            Assert.IsType<Torch>(world.tiles[grass.X, grass.Y - 2].tile);
            Assert.Equal(dirt - 1, Play.Count(inventory, typeof(DirtItem)));
            Assert.Equal(torches - 1, Play.Count(inventory, typeof(TorchItem)));
        }

        [Fact]
        public void TabShowsAndHidesTheInventory()
        {
            World world = Play.NewWorld();
            Assert.True(world.player.inventory.isShown);

            world.update(Play.Frame, new KeyboardState(Keys.Tab));
            // Tab held over two updates toggles only once. The inventory therefore reacts to the
            // key being pressed, not to the key being held.
            world.update(Play.Frame, new KeyboardState(Keys.Tab));
            Assert.False(world.player.inventory.isShown);

            world.update(Play.Frame, new KeyboardState());
            // After one update with no keys down, a new Tab press shows the inventory again.
            world.update(Play.Frame, new KeyboardState(Keys.Tab));
            Assert.True(world.player.inventory.isShown);
        }

        [Fact]
        public void CraftingTakesTheRecipesIngredientsAndGivesItsResult()
        {
            Inventory inventory = Play.NewWorld().player.inventory;
            // findAvailableRecipes fills availableRecipes from what the inventory holds, and
            // Mithril must be offered before crafting it is checked.
            inventory.findAvailableRecipes();
            Assert.Contains(inventory.availableRecipes, r => r.output.item == typeof(MithrilItem));
            int dirt = Play.Count(inventory, typeof(DirtItem));
            int gold = Play.Count(inventory, typeof(GoldItem));
            int mithril = Play.Count(inventory, typeof(MithrilItem));

            inventory.craft(typeof(MithrilItem));

            // One Mithril costs 4 dirt and 1 gold.
            Assert.Equal(dirt - 4, Play.Count(inventory, typeof(DirtItem)));
            Assert.Equal(gold - 1, Play.Count(inventory, typeof(GoldItem)));
            Assert.Equal(mithril + 1, Play.Count(inventory, typeof(MithrilItem)));
        }

        [Fact]
        public void PouredWaterFallsAndSpreadsOverTheGround()
        {
            World world = Play.NewWorld();
            Point grass = Play.Surface(world);
            world.liquidEngine.dynamicLiquids.Add(new Vector2(grass.X, grass.Y - 3));
            // The water has to be both listed in dynamicLiquids and set on the tile, because the
            // engine's updates only reach the listed cells.
            world.tiles[grass.X, grass.Y - 3].liquid = new Water();

            for (int i = 0; i < 30; i++)
                world.liquidEngine.update();

            Assert.Null(world.tiles[grass.X, grass.Y - 3].liquid);
            Assert.Null(world.tiles[grass.X, grass.Y].liquid);
            Assert.NotNull(world.tiles[grass.X, grass.Y - 1].liquid);
            // The water has left the cell it was poured into, fallen onto the grass without
            // entering it, and spread over more than two columns.
            Assert.True(world.liquidEngine.dynamicLiquids.Select(p => p.X).Distinct().Count() > 2);
            float water = world.liquidEngine.dynamicLiquids.Sum(p => world.tiles[(int)p.X, (int)p.Y].liquid.getParticle());
            // The sum of liquid over every moving cell must stay between 9.9 and 10.01, so
            // spreading keeps the amount of water apart from float rounding.
            Assert.InRange(water, 9.9f, 10.01f);
        }

        [Fact]
        public void ATorchLightsTheDarkAroundIt()
        {
            World world = Play.NewWorld();
            Point start = new Point(500 - LightEngine.margin, 600 - LightEngine.margin);
            // The lit area runs from tile (500, 600) out by LightEngine.margin on every side, and
            // the far edge is one screen of tiles further.
            Point end = new Point(500 + LightEngine.margin + (int)Camera.tilesOnScreen.X, 600 + LightEngine.margin + (int)Camera.tilesOnScreen.Y);
            LightEngine.calculateLights(start, end);
            Assert.Equal(Color.Black, LightEngine.getColor(10, 10));

            world.tiles[510, 610].tile = new Torch(510, 610);
            LightEngine.calculateLights(start, end);

            // The torch at tile (510, 610) is read back at getColor(10, 10), so getColor counts
            // from tile (500, 600). There it gives red 200, the next tile is dimmer but not dark,
            // and 30 tiles away it is black.
            Assert.Equal(200, LightEngine.getColor(10, 10).R);
            Assert.InRange(LightEngine.getColor(11, 10).R, (byte)1, (byte)199);
            Assert.Equal(Color.Black, LightEngine.getColor(40, 10));
        }
    }
}
