/*
 * Holds a player's name, an item list and two weapon slots, with constructors that chain down to
 * the name-and-items one. Only the parameterless constructor creates a new empty list. The others
 * keep the caller's list reference, so items added through AddItem also appear in that caller's
 * list, and passing a null list makes AddItem throw.
 */
using System.Collections.Generic;

namespace TileEngine
{
	class PlayerCharacter : GameObject
	{
		private List<Item> items;
        private Weapon primaryWeapon;
        private Weapon secondaryWeapon;
        private Weapon pistol;
		
		public PlayerCharacter()
		{
			Name = "Player";
			items = new List<Item>();
		}
		
		public PlayerCharacter(List<Item> items)
		{
			Name = "PlayerWithItems";
			this.items = items;
		}
		
		public PlayerCharacter(string name, List<Item> items)
		{
			Name = name;
			this.items = items;
		}

        public PlayerCharacter(string name, List<Item> items, Weapon primaryWeapon, Weapon secondaryWeapon)
            : this(name, items)
        {
            this.primaryWeapon = primaryWeapon;
            this.secondaryWeapon = secondaryWeapon;
        }

        public PlayerCharacter(List<Item> items, Weapon primaryWeapon, Weapon secondaryWeapon)
            : this("PlayerWithItemsAndGuns", items, primaryWeapon, secondaryWeapon)
        {
        }
		
		public List<Item> Items { get { return items; } set { items = value; } }
		
		public void AddItem(Item item)
		{
			items.Add(item);
		}
	}
}
