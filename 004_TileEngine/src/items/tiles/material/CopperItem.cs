/*
 * Copper ore as an item: it stacks to 50, shows "Copper Ore" as info, and through getTile names
 * the Copper tile that DefaultOre places. The location constructor gives a dropped copy a random
 * velocity. The parameterless one lets Activator.CreateInstance build it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.items.tiles.ores;
using TileEngine.tiles.material;


namespace TileEngine.items.tiles.material
{
    class CopperItem : DefaultOre
    {

        public CopperItem()
        {
        }

        public CopperItem(Vector2 location)
        {
            this.location = location;
            velocity = Defaultitem.getRandomVelocity();
        }
        

        public override Texture2D getTexture()
        {
            return Textures.copperItem;
        }


        public override int getStackMax()
        {
            return 50;
        }

        public override  String[] getInfo()
        {
            String[] r = new String[1];
            r[0] = "Copper Ore";
            return r;
        }

        public override Type getTile()
        {
            return typeof(Copper);
        }
    }
}
