/*
 * Tracks the item list and the selected slot, and credits ammunition picked up from attack objects
 * or dropped by defeated game objects. Both AddAmmo overloads map a type to a fixed slot: 1 for
 * 10mm, 2 for grenades, 3 for flame fuel and 4 for cartridges. Each then marks that slot found,
 * adds a random amount and returns a pickup message, so the list needs at least five entries.
 * SelectNextItem moves the selection through found items only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class Inventory
    {
        List<InventoryItem> items = new List<InventoryItem>();
        int currentItem;

        public int CurrentItem
        {
            get { return currentItem; }
            set { currentItem = value; }
        }
        public List<InventoryItem> Items
        {
            get { return items; }
            set { items = value; }
        }

        /// <summary>
        /// Scans forward from the slot after CurrentItem, wrapping to 0 at the end, and selects the
        /// first item whose Found is true. Once inside the loop, it leaves only by returning on
        /// such an item. Example: with five items and CurrentItem 4, start is 5, so the scan begins
        /// at 0.
        /// </summary>
        public void SelectNextItem()
        {
            int start = CurrentItem + 1;
            if (start == items.Count)
                start = 0;
            while (start < items.Count)
            {
                
                if (items[start].Found == false)
                    start++;
                else
                {
                    CurrentItem = start;
                    return;
                }
                
                // Wraps after the increment, so the while condition can never end a scan that has
                // begun.
                if (start == items.Count)
                    start = 0;
            }
        }
        /// <summary>
        /// Compares exact runtime types, so subclasses of these weapons fall through to the empty
        /// result. The weapon name leads the message only the first time its slot is found, such as
        /// "Shotgun +7 cartridges", and later just "+7 cartridges". The grenade branch never adds a
        /// name.
        /// </summary>
        public string AddAmmo(AttackObject attackObject)
        {
            
            string whatWasPickedUp = "";

            // Melee slashes carry no ammunition, so nothing is added and the message is empty.
            if (attackObject.GetType() == typeof(Slash))
            {
                return whatWasPickedUp;
                
            }
            else if (attackObject.GetType() == typeof(Bullet))
            {
                if (items[1].Found == false)
                {
                    whatWasPickedUp += "Bullet ";
                    items[1].Found = true;
                }
                int amount = RandomFunctions.RandomInt(5, 10);
                items[1].Number += amount;
                whatWasPickedUp += "+" + amount.ToString() + " 10mm";
                return whatWasPickedUp;
                
            }
            else if (attackObject.GetType() == typeof(Grenade))
            {
                if (items[2].Found == false)
                {
                    items[2].Found = true;
                }
                int amount = RandomFunctions.RandomInt(10, 10);
                items[2].Number += amount;
                whatWasPickedUp += "+" + amount.ToString() + " grenade";
                return whatWasPickedUp;
                

            }
            else if (attackObject.GetType() == typeof(FlameThrower))
            {
                if (items[3].Found == false)
                {
                    whatWasPickedUp += "FlameThrower ";
                    items[3].Found = true;
                }
                int amount = RandomFunctions.RandomInt(5, 10);
                items[3].Number += amount;
                whatWasPickedUp += "+" + amount.ToString() + " flame fuel";
                return whatWasPickedUp;
                
            }
            else if (attackObject.GetType() == typeof(Shotgun))
            {
                if (items[4].Found == false)
                {
                    whatWasPickedUp += "Shotgun ";
                    items[4].Found = true;
                }
                int amount = RandomFunctions.RandomInt(5, 10);
                items[4].Number += amount;
                whatWasPickedUp += "+" + amount.ToString() + " cartridges";
                return whatWasPickedUp;
            }
            else
                return whatWasPickedUp;

        }

        /// <summary>
        /// Credits ammo dropped by a defeated object, chosen by its exact type. Unlike the other
        /// overload, it sets Found on every call and never puts a weapon name in front.
        /// SoldierMelee and any type not listed return an empty string and change nothing.
        /// </summary>
        public string AddAmmo(GameObject gameObject)
        {
            if (gameObject.GetType() == typeof(SoldierMelee))
            {
                return "";
            }
            else if (gameObject.GetType() == typeof(CommonSoldier) || gameObject.GetType() == typeof(CommonZombie) || gameObject.GetType() == typeof(SoldierFatGuy) || gameObject.GetType() == typeof(ZombieDog) || gameObject.GetType() == typeof(SoldierDog))
            {
                items[1].Found = true;
                int amount = RandomFunctions.RandomInt(5,10);
                items[1].Number += amount;
                return "+" + amount.ToString() + " 10mm";
            }
            else if (gameObject.GetType() == typeof(SoldierGrenadier))
            {
                items[2].Found = true;
                int amount = RandomFunctions.RandomInt(1, 1);
                items[2].Number += amount;
                return "+" + amount.ToString() + " grenade";
            }
            else if (gameObject.GetType() == typeof(SoldierFlameThrower))
            {
                items[3].Found = true;
                int amount = RandomFunctions.RandomInt(5, 10);
                items[3].Number += amount;
                return "+" + amount.ToString() + " flame fuel";
            }
            else if (gameObject.GetType() == typeof(SoldierShotgun))
            {
                items[4].Found = true;
                int amount = RandomFunctions.RandomInt(5, 10);
                items[4].Number += amount;
                return "+" + amount.ToString() + " cartridges";
            }
            return "";
        }
    }
}
