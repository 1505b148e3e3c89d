/*
 * An Item subtype with no members of its own: the default constructor renames it "Weapon", and the
 * full constructor hands everything to Item.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TileEngine
{
    class Weapon : Item
    {
        public Weapon()
            : base()
        {
            Name = "Weapon";
        }

        public Weapon(String name, float damage, int capacity, int ammo)
            : base(name, damage, capacity, ammo)
        {

        }
    }
}
