/*
 * Default behaviour for an item lying loose in the world. Each update, the item does one of three
 * things: it joins the player's inventory when close, is pulled toward the player when nearby, or
 * otherwise falls under gravity with tile collision. Subclasses override the virtual hooks for
 * texture, info text, light, tile type and clicks. Drawing places getTexture() at one tile's size,
 * offset by the camera.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using TileEngine.tiles.material;


namespace TileEngine.items
{
    class Defaultitem:Iitem
    {
        public int height=20;
        public int width = 20;


        public Vector2 location;
        public Vector2 velocity;

        public virtual void useDraw(SpriteBatch spriteBatch, Color tint)
        {

        }
        public virtual int getStackMax()
        {
            return 1;
        }

        public virtual void mouseLeftClick(GameTime gametime)
        {

        }

        public virtual void mouseRightClick(GameTime gametime)
        {

        }
        public virtual void update(GameTime gameTime)
        {
            Vector2 dif = Global.currentWorld.player.Location - location;
            // Within 10 units the item is added to the inventory and taken out of the world's item
            // list.
            if (dif.Length() < 10)
            {
                Global.currentWorld.player.inventory.addItem(this);
                Global.currentWorld.items.Remove(this);

            }
            else
            {
                dif = Global.currentWorld.player.Location - location;
                // Between 10 and 60 units the item moves 5 units straight toward the player per
                // update, independent of elapsed time. Velocity is then zeroed, so falling
                // restarts from rest once out of range.
                if (dif.Length() < 60)
                {
                    Vector2 np = Global.currentWorld.player.Location - location;
                    np.Normalize();
                    velocity = np * 5;
                    location = location + velocity;
                    velocity = Vector2.Zero;
                  
                }
                else
                {
                    // The step is velocity times tile size times elapsed milliseconds. X is tested
                    // alone first and dropped if blocked, so a blocked item can still fall.
                    float stepX = velocity.X * Global.tileSize.X * gameTime.ElapsedGameTime.Milliseconds;
                    if (!World.isMovePossible(new Rectangle((int)(location.X + stepX), (int)(location.Y), width, height))) { velocity.X = 0; stepX = 0; }
                    float stepY = velocity.Y * Global.tileSize.Y * gameTime.ElapsedGameTime.Milliseconds;
                    // This test uses the already accepted X step; if it is blocked too, all
                    // velocity is cleared.
                    if (World.isMovePossible(new Rectangle((int)(location.X + stepX), (int)(location.Y + stepY), width, height)))
                    {
                        location.X += stepX;
                        location.Y += stepY;

                        // Gravity is added, then drag subtracts 0.4% of X and 0.1% of Y, e.g. X
                        // 0.008 becomes 0.007968 before gravity.
                        velocity = velocity + Global.currentWorld.Gravity - velocity * new Vector2(0.004f, 0.001f);
                    }
                    else
                    {
                        velocity = new Vector2(0, 0);
                    }
                    
                }

            }
        }
        public virtual String[] getInfo()
        {
            String[] r = new String[3];
            r[0] = "No Information";
            r[1] = "This item has";
            r[2] = "no Information";
            return r;
        }


        public virtual Color getLight()
        {
            return Color.Black;
        }
        
        public virtual void draw(SpriteBatch spriteBatch, Color tint)
        {
            spriteBatch.Draw(getTexture(), new Rectangle((int)location.X - (int)Camera.Location.X, (int)location.Y - (int)Camera.Location.Y, Global.tileSize.X, Global.tileSize.Y), tint);
        }

        public virtual Texture2D getTexture()
        {
            return null;
        }
        public Vector2 getLocation()
        {
            return location;
        }

        public virtual Type getTile()
        {
            return typeof(TileEngine.tiles.Empty);
        }

        public static Vector2 getRandomVelocity()
        {
            // NextDouble in [0,1) times 0.016 minus 0.008 gives each component in [-0.008, 0.008).
            return new Vector2((float)Global.myRandom.NextDouble() * 0.016f - 0.008f, (float)Global.myRandom.NextDouble() * 0.016f - 0.008f);
        }
        
    }
}
