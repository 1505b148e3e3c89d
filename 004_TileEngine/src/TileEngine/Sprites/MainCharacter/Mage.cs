/*
 * Fills a character class with four attacks, two named trees of five skill names each, starting
 * attack levels and the display name, and derives maximum energy and hit points from Level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace TileEngine
{
    public class MageClass : CharacterClass
    {
        public MageClass(GameObject go)
        {
            ListOfAttacks.Add(new Attack(new LongFlameThrower(), 32, 0.3f, go, false, "gunattack", 0f, 0.3f, 8, 0, .5f));
            ListOfAttacks.Add(new Attack(new InvisibilityAttack(), 300, 0f, go, false, "powerattack1", 0f, 0f, 0, 0, 4.5f));
            ListOfAttacks.Add(new Attack(new StaticCharge(), 200, 0f, go, false, "powerattack2", 0f, 0f, 4, 0, 10f));
            ListOfAttacks.Add(new Attack(new ChainLightning(), 200, 0.3f, go, false, "powerattack3", 0f, 0f, 7, 0, 2f));
            NamesOfTrees.Add("Lightning Tree");
            Tree1.Add("SmallShock");
            Tree1.Add("StaticCharge");
            Tree1.Add("TeleportLightning");
            Tree1.Add("Lightning");
            Tree1.Add("ChainLightning");

            NamesOfTrees.Add("Fire Tree");
            Tree2.Add("SmallFlame");
            Tree2.Add("LongFlameThrower");
            Tree2.Add("TeleportFire");
            Tree2.Add("Grenade");
            Tree2.Add("ShockWaves");

            // Levels are keyed by the Attack instances just added, so the first attack starts at
            // level 1 and the other three at 0.
            AttackLevelDictionary[ListOfAttacks[0]] = 1;
            AttackLevelDictionary[ListOfAttacks[1]] = 0;
            AttackLevelDictionary[ListOfAttacks[2]] = 0;
            AttackLevelDictionary[ListOfAttacks[3]] = 0;

            Name = "Battle Fairy";
        }

        public override int GetMaxEnergy()
        {
            // Grows by 10 per level from 20: level 1 gives 20, level 3 gives 40.
            return 20 + 10 * (Level - 1);
        }
        public override int GetMaxHitPoints()
        {
            // Grows by 5 per level from 35: level 1 gives 35, level 4 gives 50.
            return 35 + 5 * (Level - 1);
        }
    }
}
