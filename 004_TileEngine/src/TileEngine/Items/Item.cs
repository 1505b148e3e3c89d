/*
 * Holds the data for a game item: a name, a damage value, a capacity and an ammo count, each
 * exposed through a plain get/set property. The default constructor zeroes all three numbers. The
 * other constructor takes them as given, and Weapon builds on it.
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
    class Item : GameObject
    {
        private float damage;
        private int capacity;
        private int ammo;

        public Item()
            : base()
        {
            damage = 0;
            capacity = 0;
            ammo = 0;
            Name = "Item";
        }

        /// <summary>
        /// No range checks are made, so negative or zero damage, capacity and ammo are stored
        /// unchanged.
        /// </summary>
        public Item(String name, float damage, int capacity, int ammo)
            : base()
        {
            this.Name = name;
            this.damage = damage;
            this.capacity = capacity;
            this.ammo = ammo;
        }
        public float Damage
        {
            get { return damage; }
            set { damage = value; }
        }

        public int Capacity
        {
            get { return capacity; }
            set { capacity = value; }
        }

        public int Ammo
        {
            get { return ammo; }
            set { ammo = value; }
        }
    }
}
