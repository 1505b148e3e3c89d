/*
 * Base behaviour for items that place a block when used. Holding the left button charges a
 * per-instance cooldown by elapsed milliseconds. Once it reaches 200 ms, each frame tries to place
 * a tile under the mouse. The target must be within 100 pixels of the player and pass canPlace,
 * and the inventory must yield one item of this type. The new tile's type comes from getTile() and
 * it gets its coordinates before it enters the map. useDraw swings the item and the player's arm
 * in proportion to the cooldown's progress.
 */
using Microsoft.Xna.Framework;
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TileEngine.items.tiles.ores
{
   class DefaultOre:Defaultitem
    {
        /// <summary>
        /// Not reset when placement fails, so after one charge, each later frame with the button
        /// held retries at once.
        /// </summary>
        int coolDown = 0;
       

        public override void mouseLeftClick(GameTime gameTime)
        {
            if (coolDown < getCoolDown())
            {

                coolDown += gameTime.ElapsedGameTime.Milliseconds;
            }
            else
            {

                Point p = new Point( (int)((Mouse.GetState().X + Camera.Location.X) / Global.tileSize.X), (int)((Mouse.GetState().Y + Camera.Location.Y) / Global.tileSize.Y));
                // Distance runs from the target tile's top-left pixel to the player's Location.
                if ((new Vector2(p.X * Global.tileSize.X, p.Y * Global.tileSize.Y) - Global.currentWorld.player.Location).Length() < 100)
                {

                    if (canPlace(p))
                    {

                        // The tile is created only when this inventory request succeeds.
                        if (Global.currentWorld.player.inventory.getItems(this.GetType(), 1))
                        {

                            // getTile must name a type with a public parameterless constructor
                            // that implements Itile. setCoord is needed because tiles look up
                            // their neighbours by their own x and y.
                            TileEngine.tiles.Itile t = Activator.CreateInstance(getTile()) as TileEngine.tiles.Itile;
                            t.setCoord(p.X, p.Y);
                            Global.currentWorld.tiles[p.X, p.Y].tile = t;
                            coolDown = 0;
                        }
                    }
                }
            }

        }



        public override void useDraw(SpriteBatch spriteBatch, Color tint)
        {

            // Rotation is ±(coolDown / 200) − π/4, with the sign set by the facing direction.
            // Halfway through while facing right this gives 0.5 − 0.785 ≈ −0.285 rad.
            spriteBatch.Draw(getTexture(), new Rectangle((int)(Camera.screenDimension.X / 2),(int)(Camera.screenDimension.Y / 2), 20, 20), null, tint, (Global.currentWorld.player.isLookRight ?1:-1)*(float)coolDown/ getCoolDown() - 0.7853982f, new Vector2(0, Global.tileSize.X), SpriteEffects.None, 0);
        
            // The arm turns twice as fast as the item.
            spriteBatch.Draw(Textures.player, new Rectangle((int)(Camera.screenDimension.X / 2), (int)(Camera.screenDimension.Y / 2 - 3 * Global.tileSize.Y / 8), 7, 18), new Rectangle(393, 0, 7, 21), tint, (Global.currentWorld.player.isLookRight ? 1 : -1)*2*(float)coolDown / getCoolDown(),new Vector2(3.5f, Global.tileSize.X), SpriteEffects.None, 0);

        }



       private int getCoolDown()
        {
            return 200;
        }

        /// <summary>
        /// The target cell must be Empty, and at least one of its four neighbours must not be
        /// Empty.
        /// </summary>
        private bool canPlace(Point p)
        {

            if (Global.currentWorld.tiles[p.X, p.Y].tile.GetType() != typeof(TileEngine.tiles.Empty)) return false;


            if (Global.currentWorld.tiles[p.X + 1, p.Y].tile.GetType() != typeof(TileEngine.tiles.Empty)) return true;

            if (Global.currentWorld.tiles[p.X - 1, p.Y].tile.GetType() != typeof(TileEngine.tiles.Empty)) return true;

            if (Global.currentWorld.tiles[p.X, p.Y + 1].tile.GetType() != typeof(TileEngine.tiles.Empty)) return true;

            if (Global.currentWorld.tiles[p.X, p.Y - 1].tile.GetType() != typeof(TileEngine.tiles.Empty)) return true;

            return false;
        }


        

    }
}
