/*
 * Holds a character's class: its attacks, a learned level for each attack (0 means not learned),
 * experience and level, the attacks chosen for the left and right slots, and two skill-tree lists.
 * The constructor fills the experience table that CheckLevelUp reads. AttackLevelUp raises one
 * attack and applies that attack type's bonus to other attacks or to DamageModifier.
 * SelectNextSkill and ListCharacterSkillsAsStrings read the same levels. GetCharacterClassType
 * picks a subclass from a display name.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace TileEngine
{
        #region Fields
        public class CharacterClass
        {
            List<Attack> listOfAttacks = new List<Attack>();
            /// <summary>
            /// Learned level of each attack. Every attack in listOfAttacks needs an entry here,
            /// since lookups use the indexer and throw KeyNotFoundException for a missing key.
            /// </summary>
            Dictionary<Attack, int> attackLevelDictionary = new Dictionary<Attack, int>();
            string name = "";
            string fileName = "";

            int experience = 0;
            int level = 1;
            /// <summary>
            /// Experience threshold for each level from 2 to 10, keyed by the level being reached.
            /// CheckLevelUp compares its argument directly against it.
            /// </summary>
            Dictionary<int, int> levelXPNeeded = new Dictionary<int, int>();

            int selectedLeftAttackIndex = 0;
            int selectedRightAttackIndex = 0;


            
            //skill trees
            List<string> tree1 = new List<string>();
            /// <summary>
            /// Entries are attack class names without the TileEngine namespace;
            /// ListCharacterSkillsAsStrings resolves them to types.
            /// </summary>
            List<string> tree2 = new List<string>();
            List<string> namesOfTrees = new List<string>();

        /// <summary>
        /// Starts at 1.0; each ReduceDamage raise takes 0.25 off it.
        /// </summary>
        float damageModifier = 1.0f;

        public CharacterClass()
        {
            SetUpLevelXPNeeded();
        }


        /// <summary>
        /// Uses Dictionary.Add, so a second call on the same instance throws ArgumentException on
        /// the repeated keys. The constructor already makes one call.
        /// </summary>
        public void SetUpLevelXPNeeded()
        {

            levelXPNeeded.Add(2, 100);
            levelXPNeeded.Add(3, 300);
            levelXPNeeded.Add(4, 600);
            levelXPNeeded.Add(5, 1000);
            levelXPNeeded.Add(6, 1500);
            levelXPNeeded.Add(7, 2100);
            levelXPNeeded.Add(8, 2800);
            levelXPNeeded.Add(9, 3800);
            levelXPNeeded.Add(10, 5000);
            
        }

            #endregion
      #region Properties

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public List<Attack> ListOfAttacks
        {
            get { return this.listOfAttacks; }
            set { this.listOfAttacks = value; }
        }
        public Dictionary<Attack, int> AttackLevelDictionary
        {
            get { return this.attackLevelDictionary; }
            set { this.attackLevelDictionary = value; }
        }

        public List<string> Tree1
        {
            get { return this.tree1; }
            set { this.tree1 = value; }
        }

        public List<string> Tree2
        {
            get { return this.tree2; }
            set { this.tree2 = value; }
        }

        public List<string> NamesOfTrees
        {
            get { return this.namesOfTrees; }
            set { this.namesOfTrees = value; }
        }
        public Dictionary<int, int> LevelXPNeeded
        {
            get { return this.levelXPNeeded; }
            set { this.levelXPNeeded = value; }
        }

        public string FileName
        {
            get { return this.fileName; }
            set { this.fileName = value; }
        }

        public int Experience { get { return experience; } set { experience = value; } }
        public int Level { get { return level; } set { level = value; } }
        public int SelectedLeftAttackIndex { get { return selectedLeftAttackIndex; } set { selectedLeftAttackIndex = value; } }
        public int SelectedRightAttackIndex { get { return selectedRightAttackIndex; } set { selectedRightAttackIndex = value; } }
        public float DamageModifier { get { return this.damageModifier; } set { this.damageModifier = value; } }

        #endregion


            /// <summary>
            /// The base class has no value here: on a plain CharacterClass this throws
            /// NotSupportedException. Only an override can supply the number.
            /// </summary>
            public virtual int GetMaxHitPoints()
            {
                throw new NotSupportedException();
                
            }

            public virtual int GetMaxEnergy()
            {

                throw new NotSupportedException();
            }

        #region Other Methods
        /// <summary>
        /// Moves the chosen slot to the next attack that is learned and not passive, wrapping past
        /// the end and checking at most Count slots. After wrapping, the last slot checked is the
        /// current one, so it can stay selected if it is the only usable attack. If none is usable,
        /// the selection is unchanged. With 3 attacks and the slot at 0, slots 1, 2 and then 0 are
        /// tried.
        /// </summary>
        public void SelectNextSkill(bool left)
        {
            int selIndex;
            int checkedCount = 0;

            if (left)
                selIndex = SelectedLeftAttackIndex + 1;
            else
                selIndex = SelectedRightAttackIndex + 1;

            // From the last attack the search starts at slot 0. With an empty list the start is 1,
            // the loop test fails and nothing changes.
            if (selIndex == ListOfAttacks.Count)
                selIndex = 0;

            while (selIndex < ListOfAttacks.Count && checkedCount++ < ListOfAttacks.Count)
            {
                if (attackLevelDictionary[listOfAttacks[selIndex]] == 0)
                {
                    selIndex++;
                    if (selIndex == ListOfAttacks.Count)
                        selIndex = 0;
                    continue;
                }
                if (listOfAttacks[selIndex].Passive)
                {
                    selIndex++;
                    if (selIndex == ListOfAttacks.Count)
                        selIndex = 0;
                    continue;
                }

                if (left)
                    selectedLeftAttackIndex = selIndex;
                else
                    selectedRightAttackIndex = selIndex;
            
                
                return;
            }
        }
        #endregion

        /// <summary>
        /// Any other name, including null, yields a plain CharacterClass, whose GetMaxHitPoints and
        /// GetMaxEnergy throw.
        /// </summary>
        public static CharacterClass GetCharacterClassType(string typeName, GameObject mainChar)
        {
            if (typeName == "Elven Hunter")
                return new ArcherClass(mainChar);
            else if (typeName == "Dwarven Viking")
                return new WarriorClass(mainChar);
            else if (typeName == "Battle Fairy")
                return new MageClass(mainChar);
           


            return new CharacterClass();
                
        }

        /// <summary>
        /// Builds "Name:level" strings for attacks whose attack object's exact runtime type matches
        /// an entry in tree1, then tree2, so output follows tree order. A tree entry such as
        /// StrongerAttack is looked up as TileEngine.StrongerAttack. If Type.GetType finds no such
        /// type it returns null, and that entry adds nothing. Unlearned attacks are listed too,
        /// with level 0.
        /// </summary>
        public List<string> ListCharacterSkillsAsStrings()
        {
            List<string> ret = new List<string>();

       

            foreach (string tree in tree1)
            {
                string treeName = tree;

                string className = "TileEngine." + treeName;

                foreach (KeyValuePair<Attack, int> item in attackLevelDictionary)
                {
                    if (Type.GetType(className) == item.Key.attackObject.GetType())
                    {
                        ret.Add(item.Key.attackObject.Name + ":" + item.Value.ToString());
                    }
                }
            }

            foreach (string tree in tree2)
            {
                string treeName = tree;

                string className = "TileEngine." + treeName;

                foreach (KeyValuePair<Attack, int> item in attackLevelDictionary)
                {
                    if (Type.GetType(className) == item.Key.attackObject.GetType())
                    {
                        ret.Add(item.Key.attackObject.Name + ":" + item.Value.ToString());
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Sums every attack's level: levels 1, 2 and 0 give 3 points.
        /// </summary>
        public int NumberOfSkillPointAllocated()
        {
            int skillPoints = 0;

            foreach (KeyValuePair<Attack, int> item in attackLevelDictionary)
            {
                skillPoints += item.Value;
                
            }

            return skillPoints;
        }

        /// <summary>
        /// True once exp reaches the threshold for Level + 1. With Level 2 and exp 300, level 3
        /// needs 300, so it returns true. The table stops at 10, so Level must stay below 10 or the
        /// lookup throws.
        /// </summary>
        public bool CheckLevelUp(int exp)
        {
            if (levelXPNeeded[Level + 1] <= exp)
                return true;


            return false;
        }

        //Character class has been set, assign values for the character class and based on attack level also
        public void AttackLevelUp(int selectedItem)
        {
            // An attack rises only while below level 2, and only if it is slot 1, slot 6, or the
            // slot just before it is already at level 2. Each chain is therefore filled in order.
            // Any other call changes nothing.
            if (AttackLevelDictionary[ListOfAttacks[selectedItem]] < 2)
                if (selectedItem == 1 || selectedItem == 6 || AttackLevelDictionary[ListOfAttacks[selectedItem - 1]] == 2)
                {
                    AttackLevelDictionary[ListOfAttacks[selectedItem]]++;
                    // The second level adds 75% of current damage, truncated: 10 becomes 10 + 7 =
                    // 17.
                    if (AttackLevelDictionary[ListOfAttacks[selectedItem]] > 1)
                    {
                        ListOfAttacks[selectedItem].Damage += (int)(ListOfAttacks[selectedItem].Damage * .75f);
                    }

                    // These bonuses apply on every successful raise, level 1 and level 2 alike.
                    // StrongerAttack and FasterAttack change slot 0's attack, not their own.
                    if (ListOfAttacks[selectedItem].attackObject.GetType() == typeof(StrongerAttack))
                    {
                        ListOfAttacks[0].Damage += 2;
                    }
                    else if (ListOfAttacks[selectedItem].attackObject.GetType() == typeof(FasterAttack))
                    {
                        ListOfAttacks[0].MaxCooldown -= .1f;
                        ListOfAttacks[0].TimeBetweenAttacks -= .1f;
                    }
                    else if (ListOfAttacks[selectedItem].attackObject.GetType() == typeof(RunningAttack))
                    {
                        // Clears the time between attacks for every attack in the list, not only
                        // the selected one.
                        foreach (Attack attack in listOfAttacks)
                            attack.TimeBetweenAttacks = 0.0f;
                    }
                    else if (ListOfAttacks[selectedItem].attackObject.GetType() == typeof(ReduceDamage))
                    {
                        // Goes from 1.0 to 0.75 at level 1, then 0.5 at level 2.
                        DamageModifier -= 0.25f;
                    }
                    else if (ListOfAttacks[selectedItem].attackObject.GetType() == typeof(Taunt) || ListOfAttacks[selectedItem].attackObject.GetType() == typeof(InvulnerabilityAttack) || ListOfAttacks[selectedItem].attackObject.GetType() == typeof(ReflectDamage))
                    {
                        // Only the level-2 raise shortens these cooldowns, halving MaxCooldown
                        // once: 10 becomes 5.
                        if (AttackLevelDictionary[ListOfAttacks[selectedItem]] > 1)
                            ListOfAttacks[selectedItem].MaxCooldown = ListOfAttacks[selectedItem].MaxCooldown / 2.0f;
                    }
                    else if (ListOfAttacks[selectedItem].attackObject.GetType() == typeof(TeleportFire) ||
                                ListOfAttacks[selectedItem].attackObject.GetType() == typeof(TeleportLightning))
                    {
                        if (AttackLevelDictionary[ListOfAttacks[selectedItem]] > 1)
                            ListOfAttacks[selectedItem].MaxCooldown = ListOfAttacks[selectedItem].MaxCooldown / 2.0f;
                    }
                }

        }

        /// <summary>
        /// Counts each positive cooldown down by the frame's elapsed seconds. An overshoot below
        /// zero is reset to 0 only on the next call: 0.01 minus a 0.0167 frame leaves -0.0067 for
        /// one frame.
        /// </summary>
        public void UpdateCooldowns(GameTime gameTime)
        {

            foreach (Attack a in listOfAttacks)
            {
                if (a.CoolDown > 0)
                {
                    a.CoolDown -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
                else if (a.CoolDown < 0)
                {
                    a.CoolDown = 0;
                }
            }
        }
    }
}
