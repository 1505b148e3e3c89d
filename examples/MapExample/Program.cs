// The library's example: a map XML built by MGCB through MapPipeline's MapWriter,
// read back with Content.Load<GameLib.Map> (MapReader), loaded on the physics simulator and drawn.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using GameLib;

namespace MapExample
{
    /// <summary>
    /// Loads the map and its physics bodies once in LoadContent, then draws it each frame until
    /// Update exits after three seconds.
    /// </summary>
    public class ExampleGame : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        Map map;

        public ExampleGame()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            map = Content.Load<Map>("Maps/example");
            // Map.Load takes its arguments by ref, and this cannot be passed by ref, so it is
            // copied into a local first.
            Game game = this;
            PhysicsSimulator physicsSimulator = new PhysicsSimulator(new Vector2(0, 9.8f));
            map.Load(ref game, ref physicsSimulator);
            // The body count is read after Load on a fresh simulator, so it shows how many bodies
            // Load added.
            Console.WriteLine("{0}: {1}x{2} tiles, {3} static bodies", map.Name, map.Size.X, map.Size.Y, physicsSimulator.BodyList.Count);
        }

        protected override void Update(GameTime gameTime)
        {
            if (gameTime.TotalGameTime.TotalSeconds > 3)
                Exit();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            // The nulls keep SpriteBatch's default states; the translation shifts every map sprite
            // 64 pixels right and 64 down.
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Matrix.CreateTranslation(64, 64, 0));
            map.Draw(ref spriteBatch);
            spriteBatch.End();
            base.Draw(gameTime);
        }

        static void Main()
        {
            using (ExampleGame game = new ExampleGame())
                game.Run();
        }
    }
}
