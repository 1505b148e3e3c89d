/*
 * Stone tile. It drops a StoneItem when broken and keeps the default light absorption of 0.5. Its
 * draw repeats the default neighbour mask, but with Textures.stone and a fixed 20-pixel
 * destination size.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using System;
using TileEngine.items.tiles.material;
using TileEngine.tiles.material;

namespace TileEngine.tiles.material
{
    class Stone: DefaultTile 
    {

        public Stone()
        {

        }

        public Stone(int x, int y)
        {
            this.x = x;
           this.y = y;
        }


        /// <summary>
        /// getTexture is not overridden and so returns null from the base class, which makes this
        /// override the place where the texture is supplied. Bits and atlas layout match
        /// DefaultTile.draw.
        /// </summary>
        public override void draw(SpriteBatch spriteBatch, Point destinationPoint, Color tint)
        {
            int i = 0;
            if (Global.currentWorld.tiles[x, y - 1].tile.GetType() != typeof(Empty)) i += 8;
            if (Global.currentWorld.tiles[x+1, y ].tile.GetType() != typeof(Empty)) i += 4;
            if (Global.currentWorld.tiles[x, y+1].tile.GetType() != typeof(Empty)) i += 2;
            if (Global.currentWorld.tiles[x-1, y].tile.GetType() != typeof(Empty)) i += 1;
            spriteBatch.Draw(Textures.stone, new Rectangle(destinationPoint.X, destinationPoint.Y, 20, 20), new Rectangle((i%4)*20,(i/4)*20, 20, 20), tint);
        }

        



        /// <summary>
        /// The cell is replaced with Empty first; then a StoneItem is added at x and y multiplied
        /// by the tile size.
        /// </summary>
        public override bool breakTile()
        {

            Global.currentWorld.tiles[x, y].tile = new Empty(x,y);
            Global.currentWorld.items.Add(new StoneItem (new Vector2(x*Global.tileSize.X,y*Global.tileSize.Y)));
            return true;
        }


        public override Type getItemType()
        {
            return typeof(StoneItem);
        }

        public override double getLightAbsorption()
        {
            return 0.5;
        }
       


    }
}
