/*
 * Holds the player's position, motion, stats, inventory and animation flags. Each frame, update
 * forwards left clicks to the selected item, builds acceleration from gravity, drag, movement keys
 * and jump, then moves the player axis by axis with tile collision tests and wraps the position
 * around the map. draw picks one animation from the flags that update set, and several draw
 * helpers advance the shared DuckTime timer and clear those flags themselves, so posture changes
 * finish only while draw keeps running. load and save keep the inventory in a name.tale file.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using TileEngine.items;
using TileEngine.tiles;
using TileEngine.inventory;

namespace TileEngine
{
    internal class Player
    {
        /// <summary>
        /// Source of gravity and collision tiles; the map size used for wrapping comes from
        /// Global.currentWorld instead.
        /// </summary>
        public World parentWorld;

        public Inventory inventory;
        public Point SpawnTile;
        public Status status;

        //location|speed|acc
        public Vector2 Location;
        public Vector2 Speed;
        public Vector2 acc;

        //max stat
        public int getManaMax()
        {
            return 100;
        }

        public int getHealthMax()
        {
            return 100;
        }

        //basic stat
        public int stat = 0; //free stat
        public double health = 80;
        public double healthMax = 100;
        public double mana = 80;
        public double manaMax = 100;
        public double xp = 0;
        public double totalXp = 0;
        /// <summary>
        /// XP needed for the next level; addXp multiplies it by 1.1 per level, giving 10, 11, 12.1
        /// and so on.
        /// </summary>
        public double nextXP = 10;
        public double level = 1;
        public String name = "Player";
        public double healthRegen = 1;
        public double manaRegen = 1;
        public float movementSpeed = 1;
        public double attackSpeed = 1;
        public double strenght = 5; //+health
        public double intelligence = 5; //+mana
        public double agility = 5; //+atack speed
        public double meleeDamage = 1f; //+ base damage for every items
        public double rangeDamage = 1;
        public double magicDamege = 1;
        public double meleeArmor = 0;
        public double rangeArmor = 0;
        public double magicArmor = 0;
        public double avasion = 0.1; //some %
        //bytton flags
        private bool jumpKeyReleased = false;

        //help vars
        private Vector2 jumpAcc = new Vector2(0, 0);
        /// <summary>
        /// isDuck is set by a landing faster than 0.03 and cleared by drawDuck after 300 ms;
        /// isLieDown is set by X and cleared by Space, which starts isStandingup until
        /// drawStandingUp has run 400 ms. While any of the three is set, walking, jumping and item
        /// use are blocked.
        /// </summary>
        private bool isJump = false;
        private bool isDuck = false;
        private bool isFiring = false;
        private bool isLieDown = false;
        private bool isStandingup = false;
        public bool isLookRight = true;

        /// <summary>
        /// Scales vertical movement per millisecond, as movementSpeed does for horizontal movement.
        /// </summary>
        public float jumpPower = 1;
        /// <summary>
        /// Milliseconds into the current duck, lie-down or stand-up animation; all three share it,
        /// and it resets when standing up begins or ducking ends.
        /// </summary>
        private int DuckTime = 0;

        #region Constructor
        public Player(World parent)
        {
            parentWorld = parent;
            // Spawns at fixed pixel coordinates; SpawnTile is not used here.
            Location = new Vector2(2000, 1000);
            Speed = new Vector2(0, 0);
            acc = new Vector2(0, 0);
            inventory = new Inventory(this);
            status = new Status(this);
        }
        #endregion 

        public void update(GameTime gameTime, KeyboardState ks)
        {
            MouseState mouseState = Mouse.GetState();
            if (mouseState.LeftButton == ButtonState.Pressed)
            {
                // Only the first item of the selected holder gets the click, once per frame while
                // the button is held, so items such as the pickaxe time their own repeats.
                if (!isDuck && !isStandingup && !isLieDown)
                {
                    if (!inventory.isShown)
                    {
                        if (inventory.holders[inventory.selected].items.Count != 0)
                        {
                            inventory.holders[inventory.selected].items[0].mouseLeftClick(gameTime);
                            isFiring = true;
                        }
                    }
                }
            }
            mouseState = Mouse.GetState();
            // isFiring stays set until the button is released, and draw uses it to pick the firing
            // sprites.
            if (mouseState.LeftButton == ButtonState.Released) isFiring = false;
            // Each frame with Q held adds 5 XP.
            if (ks.IsKeyDown(Keys.Q))
            {
                addXp(5);
            }

            // Acceleration is rebuilt every frame from gravity, minus drag proportional to Speed
            // (0.004 horizontally, 0.001 vertically), plus input and jump lift.
            acc.X = 0;
            acc.Y = 0;
            acc += parentWorld.Gravity;
            acc -= Speed * new Vector2(0.004f, 0.001f);
            if (ks.IsKeyDown(Keys.X))
            {
                isLieDown = true;
            }
            if (isLieDown && ks.IsKeyDown(Keys.Space))
            {
                isLieDown = false;
                isStandingup = true;
                DuckTime = 0;
            }
            if ((ks.IsKeyDown(Keys.A) || ks.IsKeyDown(Keys.Left)) && !isDuck && !isLieDown && !isStandingup)
            {
                // The push scales with frame time and is multiplied by frame time again when added
                // to Speed.
                acc += new Vector2(-0.000005f*gameTime.ElapsedGameTime.Milliseconds, 0);
                isLookRight = false;
            }
            if ((ks.IsKeyDown(Keys.D) || ks.IsKeyDown(Keys.Right)) && !isDuck && !isLieDown && !isStandingup)
            {
                isLookRight = true;
                acc += new Vector2(0.000005f*gameTime.ElapsedGameTime.Milliseconds, 0);
            }
            // The first Space frame gives lift -0.00055, and each held frame after that adds
            // 0.00004, so after 14 frames the lift reaches +0.00001 and jumpKeyReleased stops
            // further change. Releasing Space zeroes the lift, so a longer hold gives a higher
            // jump; jumpKeyReleased clears again only on landing.
            if (ks.IsKeyDown(Keys.Space) && !isDuck && !isLieDown && !isStandingup)
            {
                if (!isJump)
                {
                    isJump = true;
                    jumpAcc.Y = -0.00055f;
                }
                else if (!jumpKeyReleased)
                {
                    jumpAcc.Y += 0.00004f;
                    if (jumpAcc.Y >= 0) jumpKeyReleased = true;
                }
            }
            if (isJump && ks.IsKeyUp(Keys.Space))
            {
                jumpAcc.Y = 0;
                jumpKeyReleased = true;
            }
            acc += jumpAcc;

            // Speed is in tiles per millisecond: the pixel step is Speed × elapsed ms × tile size
            // × movementSpeed or jumpPower.
            Speed.X += acc.X*gameTime.ElapsedGameTime.Milliseconds;
            Speed.Y += acc.Y*gameTime.ElapsedGameTime.Milliseconds;
            if (isCollide(new Vector2(Location.X + Speed.X*gameTime.ElapsedGameTime.Milliseconds*Global.tileSize.X*movementSpeed, Location.Y)))
            {
                Speed.X = 0;
            }
            if (isCollide(new Vector2(Location.X, Location.Y + Speed.Y*gameTime.ElapsedGameTime.Milliseconds*Global.tileSize.Y*jumpPower)))
            {
                // Only a downward hit while jumping ends the jump, and a Speed.Y above 0.03 at
                // impact starts the duck animation.
                if (isJump && Speed.Y > 0)
                {
                    isJump = false;
                    jumpKeyReleased = false;
                }
                if (Speed.Y > 0.03) isDuck = true;
                Speed.Y = 0;
            }
            // Checks the diagonal step, which can be blocked at a corner even when each axis alone
            // is free.
            if (isCollide(new Vector2(Location.X + Speed.X*gameTime.ElapsedGameTime.Milliseconds*Global.tileSize.X*movementSpeed, Location.Y + Speed.Y*gameTime.ElapsedGameTime.Milliseconds*Global.tileSize.Y*jumpPower)))
            {
                if (isJump && Speed.Y > 0)
                {
                    isJump = false;
                    jumpKeyReleased = false;
                }
                if (Speed.Y > 0.03) isDuck = true;
                Speed.X = 0;
                Speed.Y = 0;
            }
            // Adding the map size before the modulo wraps negative positions to the far edge: with
            // a map 2000 pixels wide, X = -5 becomes 1995.
            Location.X = (Location.X + Speed.X*gameTime.ElapsedGameTime.Milliseconds*Global.tileSize.X*movementSpeed + Global.currentWorld.tiles.MapWidth*Global.tileSize.X)%(Global.currentWorld.tiles.MapWidth*Global.tileSize.X);
            Location.Y = (Location.Y + Speed.Y*gameTime.ElapsedGameTime.Milliseconds*Global.tileSize.Y*jumpPower + Global.currentWorld.tiles.MapHeight*Global.tileSize.Y)%(Global.currentWorld.tiles.MapHeight*Global.tileSize.Y);

            // Tiny speeds snap to zero so drag leaves no endless drift and draw can show the
            // standing pose.
            if (Math.Abs(Speed.X) < 0.0001) Speed.X = 0;
            if (Math.Abs(Speed.Y) < 0.0001) Speed.Y = 0;
        }

        /// <summary>
        /// Tests a 30×40 pixel box centred on the given point: columns from floor((X-15)/w) up to
        /// but not including ceil((X+15)/w), and rows the same way with ±20. With 20-pixel tiles
        /// and X = 50, that covers columns 1 to 3. Returns true at the first non-Empty tile whose
        /// isObstacle is true.
        /// </summary>
        private bool isCollide(Vector2 Location)
        {
            Rectangle tmpRect = new Rectangle((int) Location.X + 15, (int) Location.Y + 20, 30, 40);
            for (
                int i = (int) Math.Floor((Location.X - 15)/Global.tileSize.X);
                i < (int) Math.Ceiling((Location.X + 15)/Global.tileSize.X);
                i++
               )
            {
                for (
                    int j = (int) Math.Floor((Location.Y - 20)/Global.tileSize.Y);
                    j < (int) Math.Ceiling((Location.Y + 20)/Global.tileSize.Y);
                    j++
                   )
                {
                    if (parentWorld.tiles[i, j].tile.GetType() != typeof (Empty))
                        if (parentWorld.tiles[i, j].tile.isObstacle())
                            return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gains at most one level per call: xp must exceed nextXP, then xp restarts at zero, the
        /// level rises, the threshold grows by 10% and 5 free stat points are added. Starting from
        /// zero, three 5-XP calls reach 15 &gt; 10 and give level 2 with nextXP 11.
        /// </summary>
        public void addXp(int x)
        {
            xp += x;
            totalXp += x;
            if (xp > nextXP)
            {
                xp = 0;
                level++;
                nextXP *= 1.1;
                stat += 5;
            }
        }

        /// <summary>
        /// Animation priority: jump (rising or falling), falling faster than 0.01, duck, lie down,
        /// stand up, stand when |Speed.X| &lt; 0.003, otherwise run.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, GameTime gameTime, Color tint)
        {
            if (isJump)
            {
                if (Speed.Y < 0)
                    drawJump(spriteBatch, gameTime, tint);
                else
                    drawFall(spriteBatch, gameTime, tint);
            }
            else
            {
                if (Speed.Y > 0.01)
                    drawFall(spriteBatch, gameTime, tint);
                else
                {
                    if (isDuck)
                        drawDuck(spriteBatch, gameTime, tint);
                    else
                    {
                        if (isLieDown)
                            drawLieDown(spriteBatch, gameTime, tint);
                        else
                        {
                            if (isStandingup)
                                drawStandingUp(spriteBatch, gameTime, tint);
                            else
                            {
                                if (Math.Abs(Speed.X) < 0.003)
                                    drawStand(spriteBatch, gameTime, tint);
                                else
                                {
                                    drawRun(spriteBatch, gameTime, tint);
                                }
                            }
                        }
                    }
                }
            }
            // The item overlay is drawn after the body so it appears on top, and only in poses
            // where update allows item use.
            if (isFiring && !isDuck && !isLieDown && !isStandingup)
            {
                if (inventory.holders[inventory.selected].items.Count != 0)
                    inventory.holders[inventory.selected].items[0].useDraw(spriteBatch, tint);
            }
            if (!inventory.isShown)
                status.draw(spriteBatch);
        }

        private void drawLieDown(SpriteBatch spriteBatch, GameTime gameTime, Color tint)
        {
            // DuckTime climbs to 150 ms and stays there, so frames 0 to 3 of row 200 play once and
            // the last frame holds until Space is pressed.
            if (DuckTime < 150)
                DuckTime += gameTime.ElapsedGameTime.Milliseconds;
            else
            {
                DuckTime = 150;
            }
            spriteBatch.Draw(Textures.player, Location - Camera.Location,
                             new Rectangle((DuckTime/50)*50, 200, 50, 50), tint, 0, new Vector2(25, 25), 1,
                             isLookRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
        }

        private void drawDuck(SpriteBatch spriteBatch, GameTime gameTime, Color tint)
        {
            DuckTime += gameTime.ElapsedGameTime.Milliseconds;
            // Uses frame DuckTime/50 of row 150; past 300 ms the timer and isDuck reset, and that
            // call draws frame 0.
            if (DuckTime > 300)
            {
                DuckTime = 0;
                isDuck = false;
            }
            spriteBatch.Draw(Textures.player, Location - Camera.Location,
                             new Rectangle((DuckTime/50)*50, 150, 50, 50), tint, 0, new Vector2(25, 25), 1,
                             isLookRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
        }

        private void drawStandingUp(SpriteBatch spriteBatch, GameTime gameTime, Color tint)
        {
            DuckTime += gameTime.ElapsedGameTime.Milliseconds;
            // Plays frames 0 to 7 of row 250 over 400 ms; the call that ends the animation draws
            // nothing.
            if (DuckTime >= 400)
            {
                DuckTime = 0;
                isStandingup = false;
            }
            else
                spriteBatch.Draw(Textures.player, Location - Camera.Location,
                                 new Rectangle((DuckTime/50)*50, 250, 50, 50), tint, 0, new Vector2(25, 25), 1,
                                 isLookRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
        }

        private void drawJump(SpriteBatch spriteBatch, GameTime gameTime, Color tint)
        {
            spriteBatch.Draw(Textures.player, Location - Camera.Location,
                             new Rectangle(isFiring ? 50 : 0, 50, 50, 50), tint, 0, new Vector2(25, 25), 1,
                             isLookRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
        }

        private void drawFall(SpriteBatch spriteBatch, GameTime gameTime, Color tint)
        {
            // The fall frame comes from height within a four-tile band: with 20-pixel tiles, Y =
            // 130 gives 130 mod 80 = 50, and 50×3/80 → frame 1. Firing moves to the next three
            // frames.
            int n = (int) (Location.Y%(Global.tileSize.Y*4)*3/(Global.tileSize.Y*4));
            spriteBatch.Draw(Textures.player, Location - Camera.Location,
                             new Rectangle(n*50 + (isFiring ? 150 : 0), 100, 50, 50), tint, 0, new Vector2(25, 25), 1,
                             isLookRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
        }

        private void drawRun(SpriteBatch spriteBatch, GameTime gameTime, Color tint)
        {
            // Six run frames span four tiles of horizontal travel, so the cycle follows distance
            // rather than time; firing uses row 350.
            int n = (int) (Location.X%(Global.tileSize.X*4)*6/(Global.tileSize.X*4));
            spriteBatch.Draw(Textures.player, Location - Camera.Location,
                             new Rectangle(n*50, 300 + (isFiring ? 50 : 0), 50, 50), tint, 0, new Vector2(25, 25), 1,
                             isLookRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
        }
        private void drawStand(SpriteBatch spriteBatch, GameTime gameTime, Color tint)
        {
            spriteBatch.Draw(Textures.player, Location - Camera.Location,
                             new Rectangle(isFiring?50:0, 0, 50, 50), tint, 0, new Vector2(25, 25), 1,
                             isLookRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);
        }

        public bool load()
        {
            // Returns false when no saved file exists, leaving the inventory unchanged.
            string path = System.IO.Path.Combine(Global.playersPath, name + ".tale");
            if (!System.IO.File.Exists(path))
                return false;

            string[] args = System.IO.File.ReadAllLines(path);
            // The file has two lines per holder, in holder order: the ItemIndexer index (or -1 for
            // empty), then the count. Each item is built from its type with a Vector2 argument, so
            // item types need a constructor that takes a location.
            for (int i = 0; i < inventory.holders.Count; i++)
            {
                inventory.holders[i].items.Clear();
                int id = int.Parse(args[2 * i]);
                if (id == -1)
                    continue;
                int count = int.Parse(args[2 * i + 1]);
                for (int c = 0; c < count; c++)
                    inventory.holders[i].items.Add(Activator.CreateInstance(ItemIndexer.getItem(id), new Vector2(0, 0)) as Iitem);
            }
            return true;
        }

        public bool save()
        {
            List<string> args = new List<string>();
            for (int i = 0; i < inventory.holders.Count; i++)
            {
                // Only the first item's type is written, together with the holder's full count, so
                // each holder is stored as a single type.
                if (inventory.holders[i].items.Count != 0)
                    args.Add(ItemIndexer.items.IndexOf(inventory.holders[i].items[0].GetType()).ToString());
                else
                    args.Add("-1");
                args.Add(inventory.holders[i].items.Count.ToString());
            }
            System.IO.File.WriteAllLines(System.IO.Path.Combine(Global.playersPath, name + ".tale"), args);
            return true;
        }
    }
}
