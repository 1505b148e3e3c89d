/*
 * Sets up a character class with four attacks and two skill trees of five names each. Its starting
 * levels unlock only the first attack. Maximum energy and hit points are derived from Level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace TileEngine
{
    public class WarriorClass : CharacterClass
    {
        public WarriorClass(GameObject go)
        {
            ListOfAttacks.Add(new Attack(new LongSlash(), 300, 0.25f, go, false, "gunattack", 0, 0.25f, 8, 0, 0.8f));
            ListOfAttacks.Add(new Attack(new Bubble(), 300, 0f, go, false, "powerattack1", 0, 0, 0, 0, 3f));
            ListOfAttacks.Add(new Attack(new Charge(), 300, 0, go, false, "powerattack2", 5, 0, 8, 0, 0.1f));
            ListOfAttacks.Add(new Attack(new Stomp(), 300, 0.25f, go, false, "powerattack3", 0, 0.25f, 5, 0, 1f));

            NamesOfTrees.Add("Attack Tree");
            NamesOfTrees.Add("Defense Tree");

            Tree1.Add("Charge");
            Tree1.Add("StrongerAttack");
            Tree1.Add("LongSlash");
            Tree1.Add("FasterAttack");
            Tree1.Add("Stomp");

            Tree2.Add("ReflectDamage");
            Tree2.Add("ReduceDamage");
            Tree2.Add("Taunt");
            Tree2.Add("InvulnerabilityAttack");
            Tree2.Add("LifeLeech");


            // Keyed by the Attack instances just added, so the first attack starts at level 1 and
            // the other three at 0.
            AttackLevelDictionary[ListOfAttacks[0]] = 1;
            AttackLevelDictionary[ListOfAttacks[1]] = 0;
            AttackLevelDictionary[ListOfAttacks[2]] = 0;
            AttackLevelDictionary[ListOfAttacks[3]] = 0;
            Name = "Dwarven Viking";

        }
        public override int GetMaxEnergy()
        {
            // Example: level 1 gives 10 energy and level 3 gives 20.
            return 10 + 5 * (Level - 1);
        }
        public override int GetMaxHitPoints()
        {
            // Example: level 1 gives 40 hit points and level 3 gives 60.
            return 40 + 10 * (Level - 1);
        }
    }
}
