/*
 * Tests for GameLib's Map, run against one shared Game that has a graphics device. The first test
 * loads "Maps/walls" through the content pipeline and checks each field against the XML file it
 * was built from. The other two hand the loaded map to Map.Load with a new PhysicsSimulator. One
 * checks the physics bodies that come out, and the other checks the error thrown for an unknown
 * tile type.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using GameLib;
using Microsoft.Xna.Framework;
using Xunit;

namespace GameLib.Tests
{
    // One game with a graphics device for the whole run: Map.Load loads its tile textures through game.Content.
    public class GameFixture : IDisposable
    {
        /// <summary>
        /// xUnit creates this fixture once for MapTests and passes the same instance to every test
        /// in the class, so all tests share one Game and its ContentManager.
        /// </summary>
        public readonly Game Game = new Game();

        public GameFixture()
        {
            GraphicsDeviceManager graphics = new GraphicsDeviceManager(Game);
            ((IGraphicsDeviceManager)graphics).CreateDevice();
            Game.Content.RootDirectory = "Content";
        }

        public void Dispose() => Game.Dispose();
    }

    public class MapTests : IClassFixture<GameFixture>
    {
        readonly Game game;

        public MapTests(GameFixture fixture) => game = fixture.Game;

        [Fact]
        public void MapReaderReadsBackWhatMapWriterWrote()
        {
            // The relative path is resolved against the test run's working directory. It reaches
            // the XML source that the compiled "Maps/walls" asset was built from.
            XElement source = XDocument.Load("../../../Content/Maps/walls.xml").Root.Element("Asset");
            // Each layer's text must be integers separated by single spaces. Any other separator
            // leaves an empty piece, and int.Parse throws on it.
            Func<string, int[]> layer = name => source.Element(name).Value.Split(' ').Select(int.Parse).ToArray();

            Map map = game.Content.Load<Map>("Maps/walls");

            Assert.Equal("Walls", map.Name);
            Assert.Equal(new Vector2(4, 3), map.Size);
            Assert.Equal(new Vector2(16, 16), map.TileSize);
            Assert.Equal("sand", map.TextureType);
            Assert.Equal(layer("BackgroundLayer"), map.BackgroundLayer);
            Assert.Equal(layer("BaseLayer"), map.BaseLayer);
            Assert.Equal(layer("ForegroundLayer"), map.ForegroundLayer);
        }

        [Fact]
        public void LoadGivesStaticBodiesToImpassableTilesOnly()
        {
            Map map = game.Content.Load<Map>("Maps/walls");
            PhysicsSimulator physicsSimulator = new PhysicsSimulator(Vector2.Zero);
            // Map.Load takes its arguments by ref, and a readonly field cannot be passed by ref,
            // so the game is copied into a local first.
            Game g = game;

            map.Load(ref g, ref physicsSimulator);

            // Each nonzero BaseLayer cell should have a body at its tile's top-left pixel. The map
            // is 4 tiles wide with 16-pixel tiles, so index i=6 gives (6%4*16, 6/4*16) = (32, 16).
            Vector2[] expected = Enumerable.Range(0, map.BaseLayer.Length).Where(i => map.BaseLayer[i] != 0)
                .Select(i => new Vector2(i % 4 * 16, i / 4 * 16)).ToArray();
            Assert.Equal(expected, physicsSimulator.BodyList.Select(b => b.Position));
            Assert.All(physicsSimulator.BodyList, b => Assert.True(b.IsStatic));
            // Comparing the sequences in order means there is exactly one geometry per body, and
            // they come in the same order.
            Assert.Equal(physicsSimulator.BodyList, physicsSimulator.GeomList.Select(g => g.Body));
        }

        [Fact]
        public void LoadRefusesATileTypeWithNoTexture()
        {
            Map map = game.Content.Load<Map>("Maps/unknown");
            PhysicsSimulator physicsSimulator = new PhysicsSimulator(Vector2.Zero);
            Game g = game;

            // Assert.Throws passes only for exactly NotSupportedException, not for a type derived
            // from it.
            NotSupportedException error = Assert.Throws<NotSupportedException>(() => map.Load(ref g, ref physicsSimulator));
            Assert.Equal("Tile type not found!", error.Message);
        }
    }
}
