/*
 * Defines a held torch item. Left-clicking places a Torch tile on an empty cell that touches a
 * non-empty cell within 100 pixels of the player, using one torch from the inventory, with a 200
 * ms cooldown between placements. While held, it draws an animated torch and a rotated arm beside
 * the screen-centred player and reports white light.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using TileEngine.tiles;
using TileEngine.tiles.placable;

namespace TileEngine.items
{
    class TorchItem : Defaultitem
    {
        private int frame = 0;
        /// <summary>
        /// Counts elapsed milliseconds between placements and resets to zero only after a
        /// successful placement.
        /// </summary>
        private int coolDown = 0;

        public TorchItem(Vector2 location)
        {
            this.location = location;
            this.velocity = new Vector2();
        }

        public override void mouseLeftClick(GameTime gametime)
        {
            // Calls below the threshold only add frame time and return. At 16 ms frames, thirteen
            // calls reach 208 ms and the fourteenth places.
            if (coolDown < getCoolDown())
            {
                coolDown += gametime.ElapsedGameTime.Milliseconds;
                return;
            }
            
            // Mouse screen position plus the camera offset gives world pixels, and integer
            // division by tile size gives the cell.
            Point p = new Point((int)((Mouse.GetState().X + Camera.Location.X) / Global.tileSize.X), (int)((Mouse.GetState().Y + Camera.Location.Y) / Global.tileSize.Y));

            // Measures from the cell's top-left pixel corner to the player location.
            if((new Vector2(p.X * Global.tileSize.X, p.Y * Global.tileSize.Y) - Global.currentWorld.player.Location).Length() < 100)
            {
                if (canPlace(p))
                {
                    if (Global.currentWorld.player.inventory.getItems(GetType(), 1))
                    {
                        // getTile's type is created by reflection, so it needs a parameterless
                        // constructor and must implement Itile.
                        Itile t = Activator.CreateInstance(getTile()) as Itile;
                        t.setCoord(p.X, p.Y);
                        Global.currentWorld.tiles[p.X, p.Y].tile = t;
                        coolDown = 0;
                    }
                }
            } 
        }

        public override int getStackMax()
        {
            return 100;
        }

        private int getCoolDown()
        {
            return 200;
        }

        public override Type getTile()
        {
            return typeof(Torch);
        }

        /// <summary>
        /// Requires the target to be Empty and at least one of its four orthogonal neighbours to be
        /// non-Empty.
        /// </summary>
        private bool canPlace(Point p)
        {
            if (Global.currentWorld.tiles[p.X, p.Y].tile.GetType() != typeof(Empty))
                return false;
            if (Global.currentWorld.tiles[p.X + 1, p.Y].tile.GetType() != typeof(Empty))
                return true;
            if (Global.currentWorld.tiles[p.X - 1, p.Y].tile.GetType() != typeof(Empty))
                return true;
            if (Global.currentWorld.tiles[p.X, p.Y + 1].tile.GetType() != typeof(Empty))
                return true;
            if (Global.currentWorld.tiles[p.X, p.Y - 1].tile.GetType() != typeof(Empty))
                return true;
            return false;
        }

        public override Color getLight()
        {
            return new Color(255, 255, 255);
        }

        public override void useDraw(SpriteBatch spriteBatch, Color tint)
        {
            // frame runs 0–39, and frame/10 picks one of four 20-pixel source columns, ten draws
            // each.
            frame = (frame + 1) % 40;

            spriteBatch.Draw(Textures.torch, new Rectangle((int)Camera.screenDimension.X / 2 + (Global.currentWorld.player.isLookRight ? 1 : -1) * 4 * Global.tileSize.X / 5, (int)Camera.screenDimension.Y / 2, 20, 20), new Rectangle((frame / 10) * 20, 0, 20, 20), tint, 0, new Vector2(10, 20), Global.currentWorld.player.isLookRight ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 0);
            // The arm turns a quarter turn toward the facing side.
            spriteBatch.Draw(Textures.player, new Rectangle((int)Camera.screenDimension.X / 2, (int)Camera.screenDimension.Y / 2 - 3 * Global.tileSize.Y / 8, 7, 18), new Rectangle(393, 0, 7, 21), tint, (Global.currentWorld.player.isLookRight ? 1 : -1) * (float)Math.PI / 2.0f, new Vector2(3.5f, Global.tileSize.X), SpriteEffects.None, 0);
        }

        public override Texture2D getTexture()
        {
            return Textures.torchItem;
        }
    }
}
