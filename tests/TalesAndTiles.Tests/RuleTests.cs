/*
 * Checks rules of the inventory, items, saving, the day clock and the map on fresh Worlds from
 * Play. Recipes must need their ingredients, and the craft holder narrows which recipes are
 * offered. A full stack of 50 sends the next item to another holder. Dropped items must land on
 * the ground, a missing save must leave the default inventory, the day clock must wrap, and map
 * coordinates must wrap at the edges.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using TileEngine;
using TileEngine.inventory;
using TileEngine.items;
using TileEngine.items.tiles.material;
using TileEngine.tiles;
using Xunit;

namespace TalesAndTiles.Tests
{
    public class RuleTests
    {
        [Fact]
        public void WithoutItsIngredientsARecipeIsNotOfferedAndCraftsNothing()
        {
            Inventory inventory = Play.NewWorld().player.inventory;
            // Removing all but 3 dirt leaves fewer than the 4 that Mithril needs, while Boron must
            // still be offered.
            inventory.getItems(typeof(DirtItem), Play.Count(inventory, typeof(DirtItem)) - 3);
            int gold = Play.Count(inventory, typeof(GoldItem));

            inventory.findAvailableRecipes();
            // craft is called even though Mithril is not offered, and it must take nothing: the
            // gold is unchanged and exactly 3 dirt are left.
            inventory.craft(typeof(MithrilItem));

            Assert.DoesNotContain(inventory.availableRecipes, r => r.output.item == typeof(MithrilItem));
            Assert.Contains(inventory.availableRecipes, r => r.output.item == typeof(BoronItem));
            Assert.Equal(gold, Play.Count(inventory, typeof(GoldItem)));
            Assert.Equal(3, Play.Count(inventory, typeof(DirtItem)));
        }

        [Fact]
        public void AnItemInTheCraftHolderOffersOnlyTheRecipesThatUseIt()
        {
            Inventory inventory = Play.NewWorld().player.inventory;
            // A stone in the craft holder must narrow the offered recipes to Adamentine, and there
            // must be at least one.
            inventory.craftHolder.addItem(new StoneItem());

            inventory.findAvailableRecipes();

            Assert.NotEmpty(inventory.availableRecipes);
            Assert.All(inventory.availableRecipes, r => Assert.Equal(typeof(AdamentineItem), r.output.item));
        }

        [Fact]
        public void AFullStackSendsTheNextItemToAnotherHolder()
        {
            Inventory inventory = Play.NewWorld().player.inventory;
            // A holder with exactly 50 gold counts as full.
            Holder gold = inventory.holders.Find(h => h.items.Count == 50 && h.items[0] is GoldItem);

            // A full holder refuses both another gold and an item of a different type.
            Assert.False(gold.addItem(new GoldItem()));
            Assert.False(gold.addItem(new DirtItem()));
            int before = Play.Count(inventory, typeof(GoldItem));
            // The inventory as a whole must place the extra gold in another holder, leaving the
            // full holder at 50.
            Assert.True(inventory.addItem(new GoldItem()));
            Assert.Equal(50, gold.items.Count);
            Assert.Equal(before + 1, Play.Count(inventory, typeof(GoldItem)));
        }

        [Fact]
        public void ADroppedItemFallsAndComesToRestOnTheGround()
        {
            World world = Play.NewWorld();
            Point grass = Play.Surface(world);
            // The dirt starts three tiles above the top of the grass with no velocity, so it falls
            // only under the update's own motion.
            DirtItem item = new DirtItem(new Vector2(grass.X * 20, grass.Y * 20 - 60));
            item.velocity = Vector2.Zero;
            world.items.Add(item);
            // The player is kept 400 pixels away so the falling item is not picked up.
            world.player.Location = new Vector2(grass.X * 20 + 400, 0);

            for (int i = 0; i < 400; i++)
                world.updateItems(Play.Frame);

            // The item must come to rest less than two tiles above the grass top, from 40 pixels
            // above it up to 1 pixel above it.
            Assert.InRange(item.location.Y, grass.Y * 20 - 40, grass.Y * 20 - 1);
        }

        [Fact]
        public void APlayerWithNoSavedFileKeepsTheDefaultInventory()
        {
            World world = Play.NewWorld();
            world.player.name = "Nobody";

            // load returns false when no file exists for the name, and the holders must be exactly
            // those of a new World.
            Assert.False(world.player.load());
            Assert.Equal(Play.Holders(Play.NewWorld().player.inventory), Play.Holders(world.player.inventory));
        }

        [Fact]
        public void NightTurnsBackToDay()
        {
            World world = Play.NewWorld();
            world.gameTime = Global.gameTime - 5;
            // The clock starts 5 short of Global.gameTime, in its second half.
            Assert.False(world.gameTime < Global.gameTime / 2);

            world.update(Play.Frame, new KeyboardState());

            // After one update the clock must read 5. It has run past the end and counted on from
            // the start, instead of stopping at the end.
            Assert.Equal(5, world.gameTime);
        }

        [Fact]
        public void TheMapWrapsAroundItsEdges()
        {
            Map map = Play.NewWorld().tiles;
            // The indexer wraps on both axes and returns the very same tile object. x = -1 gives
            // the last column, and x = MapWidth wraps to 0 while y = -1 gives the last row.
            Assert.Same(map[map.MapWidth - 1, 5], map[-1, 5]);
            Assert.Same(map[0, map.MapHeight - 1], map[map.MapWidth, -1]);
        }
    }
}
