/*
 * Checks that a level built through the content pipeline matches what the engine's own readers
 * make of the raw source files. One game, started for one frame by the fixture, is shared through
 * an xUnit collection so every test can use its graphics device and content manager. The test
 * reads the expected start point, level type and attributes straight from the source tilemap,
 * loads the built map through Content, then compares layers and events one by one, flattened by
 * Cells and Fields into values xUnit compares by equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using TileEngine;
using TileGame;
using Xunit;

namespace MapPipeline.Tests
{
    // The zombie game, started as far as its start screen, for the whole run: its graphics device and
    // content (which holds the campaign levels and this project's test level) serve every test.
    public class ZombieGameFixture : IDisposable
    {
        public readonly ZombieGame Game = new ZombieGame();

        /// <summary>
        /// One frame brings up the graphics device and Content before any test loads a map.
        /// </summary>
        public ZombieGameFixture() => Game.RunOneFrame();

        public void Dispose() => Game.Dispose();
    }

    /// <summary>
    /// Test classes tagged with this collection name get this one fixture instance and are not run
    /// in parallel with each other.
    /// </summary>
    [CollectionDefinition("ZombieGame")]
    public class ZombieGameCollection : ICollectionFixture<ZombieGameFixture>
    {
    }

    [Collection("ZombieGame")]
    public class TileMapTests
    {
        /// <summary>
        /// Relative to the test run's directory, three levels up to the project's own Content/Maps.
        /// </summary>
        const string Source = "../../../Content/Maps/";
        readonly Game game;

        public TileMapTests(ZombieGameFixture fixture) => game = fixture.Game;

        /// <summary>
        /// Fills a [height, width] array as cells[y, x] = cell(x, y); a 3 by 2 layer makes six
        /// calls. xUnit compares two such arrays in row order.
        /// </summary>
        static int[,] Cells(int width, int height, Func<int, int, int> cell)
        {
            int[,] cells = new int[height, width];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    cells[y, x] = cell(x, y);
            return cells;
        }

        // every value EventLayerReader reads back
        static string Fields(KeyValuePair<int, Event> pair)
        {
            Event e = pair.Value;
            // One string per event, so a failing assert shows which field differs; a null Name
            // becomes "" and each spawn reads as type, x, count.
            return string.Join("|", pair.Key, e.GetType(), e.Name ?? "", e.TriggerByTime, e.TimeToEvent, e.RepeatTrigger, e.TimeToRepeat,
                e.SpawnAtSideOfScreen, e.NameOfSpawnSide, e.NextLevel, e.FreezeCamera, e.FreezeCameraUntilDead, e.TimeForFreezingCamera,
                e.NextEvent, e.TimeToNextEvent, e.EventTimeLength, e.AllowMultipleTriggers, e.RepeatNextEvent, e.TriggerAtTheEndOfEvent,
                e.TriggerByZombieNumber, e.NumberofZombiesToTrigger, e.EndEventTrigger, e.EndEventRepeating, e.MusicFile, e.Position,
                string.Join(",", e.gameObjectsToSpawn.Select(s => s.Key.GetType() + "x" + s.Value)),
                string.Join(",", e.Talks.Select(t => t.Name + ":" + t.Text)));
        }

        [Fact]
        public void ALevelBuiltThroughThePipelineReadsBackAsItsSourceFilesParse()
        {
            string file = Source + "test.tilemap";
            TileMap source = new TileMap();
            // These readers parse the source file directly and give the expected values for the
            // built map.
            source.GetStartingPointFromFile(file);
            source.GetTypeOfLevelFromFile(file);
            source.GetSpecialMapAttributesFromFile(file);

            // Loads the pipeline's built output, not the source text.
            TileMap map = game.Content.Load<TileMap>("Maps/test");

            Assert.Equal(new Vector2(64, 64), map.startingPoint);
            Assert.Equal(source.startingPoint, map.startingPoint);
            Assert.Equal(source.TypeOfLevel, map.TypeOfLevel);
            Assert.Equal("TimeLimit", map.SpecialMapAttributes);
            Assert.Equal(new Point(256, 64), new Point(map.tileset.Texture.Width, map.tileset.Texture.Height));

            Assert.Equal(2, map.Layers.Count);
            for (int i = 0; i < 2; i++)
            {
                Rectangle[] textures;
                // Each layer's file name comes from the source tilemap by index, and FromFile also
                // hands back that layer's texture rectangles.
                TileLayer layer = TileLayer.FromFile(Source + source.GetTileLayerName(file, i), out textures);
                Assert.Equal(Cells(layer.Width, layer.Height, layer.GetCellIndex), Cells(map.Layers[i].Width, map.Layers[i].Height, map.Layers[i].GetCellIndex));
                Assert.Equal(textures, map.Layers[i].tileTextures);
                Assert.Equal(layer.Alpha, map.Layers[i].Alpha);
            }
            Assert.Equal(0.5f, map.Layers[1].Alpha);

            CollisionLayer collision = CollisionLayer.FromFile(Source + source.GetCollisionLayerName(file));
            Assert.Equal(Cells(collision.Width, collision.Height, collision.GetCellIndex), Cells(map.CollisionLayer.Width, map.CollisionLayer.Height, map.CollisionLayer.GetCellIndex));

            GameObjectLayer objects = GameObjectLayer.FromFile(Source + source.GetGameObjectLayerName(file));
            Assert.Equal(Cells(objects.Width, objects.Height, objects.GetCellIndex), Cells(map.GameObjectLayer.Width, map.GameObjectLayer.Height, map.GameObjectLayer.GetCellIndex));
            // The object layer lists its object types' default files in this order.
            Assert.Equal(new[] { CommonZombie.DEFAULT_FILE, ZombieDog.DEFAULT_FILE }, map.GameObjectLayer.GetGameObjectFilesNames());

            EventLayer events = EventLayer.ProcessFile(Source + source.GetEventsLayerName(file));
            // the opening talk waits for the monsters to fall to two, not for a time
            Assert.Equal((false, true, 2), (events.eventsDict[0].TriggerByTime, events.eventsDict[0].TriggerByZombieNumber, events.eventsDict[0].NumberofZombiesToTrigger));
            Assert.Equal(Cells(events.Width, events.Height, events.GetCellIndex), Cells(map.eventLayer.Width, map.eventLayer.Height, map.eventLayer.GetCellIndex));
            // Events are compared in dictionary order, key included, so both order and every read
            // field must agree.
            Assert.Equal(events.eventsDict.Select(Fields), map.eventLayer.eventsDict.Select(Fields));
            Assert.Equal(new[] { typeof(StartDialogue), typeof(SpawnZombies), typeof(BossFight), typeof(ChangeLevel) },
                map.eventLayer.eventsDict.Values.Select(e => e.GetType()));
        }
    }
}
