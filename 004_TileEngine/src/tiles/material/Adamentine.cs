/*
 * Adamentine ore tile. It uses the default neighbour-masked drawing with its own texture, and
 * reports hardness 10, light absorption 0.7, and zero width and height. Breaking it turns its cell
 * into Empty and adds an AdamentineItem to the world's dropped items, at the tile's pixel
 * position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using TileEngine.items.tiles.material;
using TileEngine.tiles.material;

namespace TileEngine.tiles.material
{
    class Adamentine : DefaultTile
    {

        public Adamentine(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public Adamentine()
        {

        }

        public override Texture2D getTexture()
        {
            return Textures.adamentine;
        }

        /// <summary>
        /// The cell is cleared through the stored x and y, so they decide which map cell is
        /// emptied. The drop's pixel position is x and y multiplied by the tile size.
        /// </summary>
        public override bool breakTile()
        {

            Global.currentWorld.tiles[x, y].tile = new Empty(x,y);
            Global.currentWorld.items.Add(new AdamentineItem (new Vector2(x*Global.tileSize.X,y*Global.tileSize.Y)));
            return true;
        }

        public override Type getItemType()
        {
            return typeof(AdamentineItem);
        }

        public override Color getLight()
        {
            return Color.Black;
        }

        public override int getWidht()
        {
            return 0;
        }

        public override int getHeight()
        {
            return 0;
        }

        public override int getHardness()
        {
            return 10;
        }

        public override double getLightAbsorption()
        {
            return 0.7;
        }





    }
}
