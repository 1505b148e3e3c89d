/*
 * Runs the game's screen flow as a state machine: Update reads the keyboard and mouse and moves
 * gameState from the intro to character selection and then to the running world, and Draw picks a
 * renderer for the same state. Initialize loads shared textures, recipes and items and builds a
 * random grid of background tiles. Leaving the intro scans the save folder for player names, and
 * the character screen draws and hit-tests those names on the same 30-pixel rows. Once running,
 * each Update advances myWorld and centres Camera on the player, and Draw renders the world with
 * an FPS and speed overlay.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using TileEngine.recipes;
using TileEngine.items;

namespace TileEngine
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        World myWorld;

        int FPS;
        public enum GameState
        {
            Intro, Menu,Settings , CreateChar, CreateWorld, SelectChar, SelectWorld,About ,Loading, Running , IngameMenu 
        }
        
        /// <summary>
        /// Only Intro, Menu and SelectChar have their own branches in Update and Draw; every other
        /// value takes the final else branch, which updates and draws the world.
        /// </summary>
        public GameState gameState = GameState.Intro;
        /// <summary>
        /// Seconds and Draw calls counted since the last FPS sample; Draw resets both after each
        /// second.
        /// </summary>
        private float elapseTime = 0f;
        private int frameCounter = 0;
        /// <summary>
        /// Incremented by DrawIntro, not Update, so the intro's length is counted in drawn frames.
        /// </summary>
        private int introFrame = 0;
        /// <summary>
        /// Keyboard state from the previous Update, kept so a key press is acted on only on the
        /// frame it goes down.
        /// </summary>
        private KeyboardState previousState;

        private List<string> playerNames = new List<string>();

        /// <summary>
        /// Columns of background textures, indexed [column][row], shown behind the character
        /// selection screen.
        /// </summary>
        private List<List<Texture2D>> bgTiles = new List<List<Texture2D>>();

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            // Shares this ContentManager through Global so code outside Game1 can load assets.
            Global.content = Content;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // base.Initialize runs LoadContent, so spriteBatch exists before any Update or Draw.
            base.Initialize();
            Camera.setScreenParameters(GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width, GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height);
            
            graphics.PreferredBackBufferHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
            graphics.PreferredBackBufferWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
            if (!graphics.IsFullScreen)
                graphics.ToggleFullScreen();
            graphics.ApplyChanges();

            // With the default fixed time step, Update is targeted at 100 calls per second; with
            // vsync off, drawing is not held to the monitor refresh.
            this.TargetElapsedTime = TimeSpan.FromSeconds(1.0 / 100);
            this.graphics.SynchronizeWithVerticalRetrace = false;

            this.IsMouseVisible = true;
            myWorld = new World();

            // Textures must be loaded before the background grid below reads its Textures fields.
            Global.loadTextures();

            Recipes.addRecipes();
            ItemIndexer.addItems();

            for (int i = 0; i < Camera.screenDimension.X / Global.tileSize.X; i++)
            {
                bgTiles.Add(new List<Texture2D>());
                for (int j = 0; j < Camera.screenDimension.Y/ Global.tileSize.Y; j++)
                {
                    // Each test draws a new random number, so the chances compound: copper 0.1,
                    // stone 0.09, silver 0.081, gold 0.0729, boron about 0.066 and dirt about
                    // 0.59.
                    if (Global.myRandom.NextDouble() < 0.1)
                        bgTiles[i].Add(Textures.copper);
                    else if (Global.myRandom.NextDouble() < 0.1)
                        bgTiles[i].Add(Textures.stone);
                    else if (Global.myRandom.NextDouble() < 0.1)
                        bgTiles[i].Add(Textures.silver);
                    else if (Global.myRandom.NextDouble() < 0.1)
                        bgTiles[i].Add(Textures.gold);
                    else if (Global.myRandom.NextDouble() < 0.1)
                        bgTiles[i].Add(Textures.boron);
                    else
                        bgTiles[i].Add(Textures.dirt);
                }
            }

            // Overwrites columns 2 to 15, rows 2 to 4, with silver; this needs at least 16 columns
            // and 5 rows, otherwise RemoveAt throws ArgumentOutOfRangeException.
            for (int i = 2; i < 16; i++)
            {
                for (int j = 2; j < 5; j++)
                {
                    bgTiles[i].RemoveAt(j);
                    bgTiles[i].Insert(j,Textures.silver);
                }
            }

        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            KeyboardState state = Keyboard.GetState();
            // Stored before previousState is overwritten so the edge check in SelectChar compares
            // against the last frame.
            KeyboardState lastState = previousState;
            previousState = state;

            if (gameState == GameState.Intro)
            {
                // Enter or more than 250 drawn intro frames ends the intro; the return skips world
                // updates for that frame.
                if (state.IsKeyDown(Keys.Enter) || introFrame > 250)
                {
                    gameState = GameState.SelectChar;
                    getPlayerFiles();
                    return;
                }
            }

            // While the intro continues, control falls through this chain to the final else, so
            // the world is updated and Escape exits even behind the intro.
            if (gameState == GameState.Menu)
            {
                if (state.IsKeyDown(Keys.Escape))
                    Exit();
            }
            else if (gameState == GameState.SelectChar)
            {
                updateSelectChar(gameTime);

                // Edge-triggered: previousState was also set on the intro frame that left with
                // Enter, so holding Enter from the intro does not also skip selection.
                if (state.IsKeyDown(Keys.Enter) && !lastState.IsKeyDown(Keys.Enter))
                    gameState = GameState.Running;
            }
            else
            {
                if (state.IsKeyDown(Keys.Escape))
                    Exit();
                myWorld.update(gameTime, state);
                Camera.setCenter(myWorld.player.Location);
                base.Update(gameTime);
            }
        }


        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            
            if (gameState == GameState.Intro)
            {
                DrawIntro(gameTime);
            }
            else if (gameState == GameState.Menu)
            {
                DrawMenu(gameTime);
            }
            else if (gameState == GameState.SelectChar)
            {
                GraphicsDevice.Clear(new Color(0, 0, 0, 255));

                spriteBatch.Begin();

                for (int i = 0; i < bgTiles.Count; i++)
                {
                    for (int j = 0; j < bgTiles[i].Count; j++)
                    {
                        // Brightness falls with distance from the mouse: w is 200 at the cursor
                        // and 0 at half the screen diagonal; on a 1920x1080 screen, diagonal about
                        // 2203, a tile 551 pixels away gets 200*(1-0.5)=100.
                        int w = (int)(200f*(1f - 2f * (new Vector2(Mouse.GetState().X, Mouse.GetState().Y) - new Vector2(i * Global.tileSize.X, j * Global.tileSize.Y)).Length() / new Vector2(Camera.screenDimension.X, Camera.screenDimension.Y).Length()));
                        // Each tile draws only the 20x20 area at (60,60) of its texture.
                        spriteBatch.Draw(bgTiles[i][j], new Vector2(i * Global.tileSize.X, j * Global.tileSize.Y), new Rectangle(60, 60, 20, 20), new Color(w,w,w,255));
                    }
                }
                spriteBatch.End();  
                
                DrawSelectChar(gameTime);
            }
            else
            {

                // Counts Draw calls over just over one second and shows that count as FPS.
                elapseTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                frameCounter++;

                if (elapseTime > 1)
                {
                    FPS = frameCounter;
                    frameCounter = 0;
                    elapseTime = 0;
                }


                // Clears to a blue colour while the world's gameTime is below half of
                // Global.gameTime, otherwise to a dark grey.
                if (myWorld.gameTime < Global.gameTime / 2)
                    GraphicsDevice.Clear(new Color(60, 130, 165));
                else
                    GraphicsDevice.Clear(new Color(30, 30, 30, 30));

                spriteBatch.Begin();

                myWorld.draw(spriteBatch, gameTime);

                string s = "speedx:" + myWorld.player.Speed.X.ToString() + " tpmsspeedy:" + myWorld.player.Speed.Y.ToString() + " tpms";

                // The black copy one pixel down and right is a drop shadow for the white text
                // drawn next; ContentManager caches the font after the first Load.
                spriteBatch.DrawString(Content.Load<SpriteFont>("SpriteFont1"), "FPS:" + FPS.ToString()+" "+s, new Vector2(321, 21), Color.Black);
                spriteBatch.DrawString(Content.Load<SpriteFont>("SpriteFont1"), "FPS:" + FPS.ToString()+" "+s, new Vector2(320, 20), Color.White);
                spriteBatch.End();
                
                base.Draw(gameTime);
            }


        }

        protected void DrawIntro(GameTime gameTime)
        {
            introFrame++;
            spriteBatch.Begin();
            GraphicsDevice.Clear(Color.Black);

            // For the first 48 frames the source row steps down 50 pixels every 5 frames, reaching
            // y=450 at frame 47; later frames hold the row at y=550. Origin (75,25) is the centre
            // of the 150x50 frame, so the image stays centred while the scale grows from 2 by 1
            // every 500 frames.
            if(introFrame<48)
                spriteBatch.Draw(Textures.intro, new Vector2((int)Camera.screenDimension.X / 2, (int)Camera.screenDimension.Y / 2), new Rectangle(0, 50*(introFrame/5), 150, 50), Color.White,0, new Vector2(75,25),2+1*(introFrame/500.0f),new SpriteEffects(),1);
            else
                spriteBatch.Draw(Textures.intro, new Vector2((int)Camera.screenDimension.X/2, (int)Camera.screenDimension.Y/2), new Rectangle(0, 550, 150, 50), Color.White, 0, new Vector2(75, 25), 2 + 1 * (introFrame / 500.0f), new SpriteEffects(), 1);
            spriteBatch.End();
        }

        protected void DrawMenu(GameTime gameTime)
        {
            spriteBatch.Begin();
            // Labels only; no code shown here hit-tests these entries.
            string[] texts = {"Play","Settings","Achievements","About","Exit"};
            Vector2 pos = new Vector2(50, 50);

            foreach (string s in texts)
            {
                spriteBatch.DrawString(Textures.font10Bold, s, new Vector2(pos.X + 1, pos.Y + 1), Color.Black);
                spriteBatch.DrawString(Textures.font10Bold, s, pos, Color.White);

                pos.Y += 30;
            }
            spriteBatch.End();
        }

        protected void DrawSelectChar(GameTime gameTime)
        {
            spriteBatch.Begin();

            spriteBatch.DrawString(Textures.font20,"Select Character", new Vector2(51, 51), Color.Black);
            spriteBatch.DrawString(Textures.font20, "Select Character", new Vector2(50, 50), Color.White);

            // Rows start at y=110 and are 30 pixels apart, the same grid updateSelectChar uses for
            // clicks, followed by Create Character and Exit rows.
            for (int i = 0; i < playerNames.Count; i++)
            {
                spriteBatch.DrawString(Textures.font10Bold, playerNames[i], new Vector2(61, 111 + 30 * i), Color.Black);
                spriteBatch.DrawString(Textures.font10Bold, playerNames[i], new Vector2(60, 110 + 30 * i), Color.White);
            }

            spriteBatch.DrawString(Textures.font14, "Create Character", new Vector2(51, 111 + 30 * playerNames.Count), Color.Black);
            spriteBatch.DrawString(Textures.font14, "Create Character", new Vector2(50, 110 + 30 * playerNames.Count), Color.White);


            spriteBatch.DrawString(Textures.font14, "Exit", new Vector2(51, 141 + 30 * playerNames.Count), Color.Black);
            spriteBatch.DrawString(Textures.font14, "Exit", new Vector2(50, 140 + 30 * playerNames.Count), Color.White);

            spriteBatch.End();
        }

        /// <summary>
        /// Hit-tests a held left button against the rows DrawSelectChar draws; any x from 50
        /// rightward counts, and clicks above y=110 are ignored.
        /// </summary>
        protected void updateSelectChar(GameTime gameTime)
        {
            KeyboardState state = Keyboard.GetState();
            MouseState mouseState = Mouse.GetState();
            if (mouseState.LeftButton != ButtonState.Pressed || mouseState.X < 50 || mouseState.Y < 110)
                return;

            // Example with two names: y=175 gives row 2, the Create Character row, which starts
            // the game without loading a player; y=205 gives row 3, Exit. Higher rows do nothing.
            int row = (mouseState.Y - 110) / 30;
            if (row < playerNames.Count)
            {
                myWorld.player.name = playerNames[row];
                // The player's name must be set before load runs.
                myWorld.player.load();
                gameState = GameState.Running;
            }
            else if (row == playerNames.Count)
                gameState = GameState.Running;
            else if (row == playerNames.Count + 1)
                Exit();
        }

        /// <summary>
        /// Fills playerNames from save files and stores the Players folder path in
        /// Global.playersPath; it is called once, when the intro ends.
        /// </summary>
        protected void getPlayerFiles()
        {
            // The parent of the roaming application data folder; on Windows NT 6 and later that is
            // the AppData folder, so one more parent reaches the user profile.
            string path = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify)).FullName;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
            {
                path = Directory.GetParent(path).ToString();
            }

            path = Path.Combine(path, "Documents", "TalesAndTiles");
            // Creates the folders on first run, so GetFiles below always has a directory to read.
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            path = Path.Combine(path, "Players");
            Global.playersPath = path;
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            string[] maps = Directory.GetFiles(path);

            for(int i = 0; i < maps.Length; i++)
            {
                // Keeps files whose text after the last dot is "tale", and uses the file name up
                // to its first dot, so "hero.tale" gives "hero" and "a.b.tale" gives "a".
                if (maps[i].Contains('.') && maps[i].Split('.').Last() == "tale")
                    playerNames.Add(Path.GetFileName(maps[i]).Split('.').First());
            }
        }
    }

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // The using block disposes the game after Run returns, when the game loop ends.
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
