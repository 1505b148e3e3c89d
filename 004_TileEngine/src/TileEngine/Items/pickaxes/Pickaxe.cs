/*
 * The basic pickaxe: mining and swing drawing come from DefaultPickaxe, this class adds the
 * texture and tooltip text, and a pickaxe created at a location starts at rest.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine.items.pickaxes
{
    internal class Pickaxe : DefaultPickaxe
    {
        public Pickaxe() { }

        public Pickaxe(Vector2 location)
        {
            this.location = location;
            velocity = new Vector2(0, 0);
        }

        public override Texture2D getTexture()
        {
            return Textures.pickaxe;
        }

        public override string[] getInfo()
        {
            return new[] {"Simple PickAxe", "its on the house"};
        }
    }
}
