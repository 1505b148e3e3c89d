/*
 * Wraps an Attack as an inventory entry with a name, a count, a found flag, a sound, and whether
 * its quantity is limited. The constructor takes the attack and leaves limitedQuantity true for
 * every attack type except Slash.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace TileEngine
{
    public class InventoryItem
    {
        Attack attackObj;
        string name = "";
        int number = 0;
        bool found = false; //looking for in file
        bool limitedQuantity = true;
        SoundEffect sound;


        #region Properties
        public Attack AttackObj
        {
            get { return this.attackObj; }
            set { this.attackObj = value; }
        }
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        public int Number
        {
            get { return this.number; }
            set { this.number = value; }
        }

        public bool Found
        {
            get { return this.found; }
            set { this.found = value; }
        }

        public bool LimitedQuantity
        {
            get { return this.limitedQuantity; }
            set { this.limitedQuantity = value; }
        }

        public SoundEffect Sound { get { return sound; } set { sound = value; } }





        #endregion
        #region  Constructors and Initializers
        public InventoryItem(Attack ao)
        {
            this.attackObj = ao;
            
            // ao must not be null, since its attackObject is read at once. Only a Slash attack
            // object makes the item unlimited.
            if(ao.attackObject.GetType() == typeof(Slash))
                limitedQuantity = false;
        }
        #endregion
    }
}
