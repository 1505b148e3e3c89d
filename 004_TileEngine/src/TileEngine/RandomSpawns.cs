/*
 * Static helpers that decide which enemy to create for a level number by rolling
 * RandomFunctions.RandomInt, returning a new GameObject subtype or null when nothing spawns.
 * SpawnRandomGameObject first rolls whether to spawn at all, with better odds for more players, a
 * frozen camera or few enemies, then rolls the enemy type. SpawnRandomMiniBoss rolls only the
 * type. SpawnBattleGameObject picks from a pair or trio of units chosen by level and side. The
 * last three methods return fixed counts keyed on a name containing "Darkness".
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
#endregion

namespace TileEngine
{
    public class RandomSpawns
    {
        /// <summary>
        /// The upper bound of the spawn roll is a base number divided by divider, and a roll of
        /// exactly 1 spawns, so a smaller bound gives higher odds. numPlayers must be non-zero,
        /// since a zero divider makes the integer division throw DivideByZeroException.
        /// </summary>
        public static GameObject SpawnRandomGameObject(int levelNumber, int numPlayers, bool cameraFrozen, bool alwaysSpawn, int numberEnemies)
        {
            int getBackup = 1;
            // Fewer than four enemies boosts the odds: 0 enemies gives 4, 3 gives 1, and four or
            // more keeps 1.
            if (numberEnemies < 4) getBackup = 4 - numberEnemies;
            int frozenBoost = 1;
            if (cameraFrozen) frozenBoost = 3;
            // Example: 2 players, camera frozen, 1 enemy gives 2 * 3 * 3 = 18, so the level 0 roll
            // bound is 600 / 18 = 33 after integer division, against 600 / 2 = 300 for 2 players
            // with the camera moving and four enemies.
            int divider = numPlayers * frozenBoost * getBackup;

            if (levelNumber == 0)// Medieval Level
            {
                int spawnChance = RandomFunctions.RandomInt(1, 600 / divider);
                // alwaysSpawn skips the chance gate but not the type roll, so here and in the 7/8
                // and 10/11 branches a type roll that no check matches still returns null.
                if (spawnChance == 1 || alwaysSpawn)
                {
                    int res = RandomFunctions.RandomInt(1, 2);
                    if (res == 1)
                        return new SoldierMelee();
                }
                return null;
            }
            else if (levelNumber == 1)//Trench level
            {
                // Base 300 against 600 for level 0, so at the same divider this level spawns
                // roughly twice as often.
                int spawnChance = RandomFunctions.RandomInt(1, 300 / divider);

                if (spawnChance == 1 || alwaysSpawn)
                {
                    // Results below 3 give SoldierMelee and every other result gives
                    // CommonSoldier, so once the gate passes this branch always returns an enemy.
                    int res = RandomFunctions.RandomInt(1, 4);
                    if (res < 3)
                        return new SoldierMelee();

                    else
                        return new CommonSoldier();
                }
                else
                    return null;
            }
            else if (levelNumber == 3 || levelNumber == 4)
            {
                int spawnChance = RandomFunctions.RandomInt(1, 250 / divider);
                if (spawnChance == 1 || alwaysSpawn)
                {
                    // Results below 4 give SoldierMelee, 4 gives CommonSoldier and anything else
                    // gives SoldierDog, so this branch never returns null after the gate.
                    int res = RandomFunctions.RandomInt(1, 6);
                    if (res < 4)
                        return new SoldierMelee();
                    else if (res == 4)
                        return new CommonSoldier();
                    else
                        return new SoldierDog();
                }
                else
                    return null;
            }
            else if (levelNumber == 7 || levelNumber == 8)
            {
                int spawnChance = RandomFunctions.RandomInt(1, 250 / divider);
                if (spawnChance == 1 || alwaysSpawn)
                {
                    int res = RandomFunctions.RandomInt(1, 3);
                    if (res == 1)
                        return new CommonVampire();
                    if (res == 2)
                        return new SoldierGrenadier();
                }
                return null;
             }
           else if (levelNumber == 10 || levelNumber == 11)
           {
                int spawnChance = RandomFunctions.RandomInt(1, 250 / divider);
                if (spawnChance == 1 || alwaysSpawn)
                {
                    int spawnSelect = RandomFunctions.RandomInt(1, 4);
                    if (spawnSelect == 1)
                        return new SoldierFlameThrower();
                    if (spawnSelect == 2)
                        return new ZombieBat();
                    if (spawnSelect == 3)
                        return new MortarVampire();
                }
                return null;
           }
            else
            {
                int spawnChance = RandomFunctions.RandomInt(1, 200 / divider);
                if (spawnChance == 1 || alwaysSpawn)
                {
                    int spawnSelect = RandomFunctions.RandomInt(1, 9);
                    if (spawnSelect == 1)
                        return new SoldierMelee();
                    if (spawnSelect == 2)
                        return new CommonSoldier();
                    if (spawnSelect == 3)
                        return new SoldierDog();
                    if (spawnSelect == 4)
                        return new ZombieBat();
                    if (spawnSelect == 5)
                        return new SoldierFlameThrower();
                    if (spawnSelect == 6)
                        return new SoldierGrenadier();
                    if (spawnSelect == 7)
                        return new CommonVampire();
                    if (spawnSelect == 8)
                        return new MortarVampire();
                }
                return null;
            }
           
        }

        /// <summary>
        /// Reads only levelNumber; the other parameters are accepted but do not affect the result.
        /// There is no chance gate here, and any level outside the five handled groups returns
        /// null.
        /// </summary>
        public static GameObject SpawnRandomMiniBoss(int levelNumber, int numPlayers, bool cameraFrozen, bool alwaysSpawn, int numberEnemies)
        {
            int spawnChance;
            if (levelNumber == 0)// Medieval Level
            {
                spawnChance = RandomFunctions.RandomInt(1, 2);
                if (spawnChance == 1)
                    return new SoldierMeleeMiniBoss();
                return null;
            }
            else if (levelNumber == 1)//Trench level
            {
                // Two outcomes are mapped, and any other roll result falls through to null.
                spawnChance = RandomFunctions.RandomInt(1, 3);
                
                    if (spawnChance == 1)
                        return new SoldierMeleeMiniBoss();
                    else if (spawnChance == 2)
                        return new CommonSoldierMiniBoss();

                return null;
            }
            else if (levelNumber == 3 || levelNumber == 4)
            {
                spawnChance = RandomFunctions.RandomInt(1, 4);
                if (spawnChance == 1)
                    return new SoldierMeleeMiniBoss();
                else if (spawnChance == 2)
                    return new CommonSoldierMiniBoss();
                else if (spawnChance == 3)
                    return new SoldierDogMiniBoss();
                return null;
            }
            else if (levelNumber == 7 || levelNumber == 8)
            {
                spawnChance = RandomFunctions.RandomInt(1, 3);
                if (spawnChance == 1)
                    return new CommonVampireMiniBoss();
                else if (spawnChance == 2)
                    return new SoldierGrenadierMiniBoss();
                return null;
            }
            else if (levelNumber == 10 || levelNumber == 11)
            {
                spawnChance = RandomFunctions.RandomInt(1, 4);
                if (spawnChance == 1)
                    return new SoldierFlameThrowerMiniBoss();
                else if (spawnChance == 2)
                    return new ZombieBatMiniBoss();
                else if (spawnChance == 3)
                    return new MortarVampireMiniBoss();
                return null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads only levelNumber and allegience. The side test is an exact, case-sensitive
        /// comparison with "zombies", so a null or differently cased value takes the other side's
        /// branch.
        /// </summary>
        public static GameObject SpawnBattleGameObject(int levelNumber, int numPlayers, bool cameraFrozen, bool alwaysSpawn, int numberEnemies, string allegience)
        {
           
            int chance;
            if (levelNumber == 2)
            {
                if (allegience == "zombies")
                {
                    chance = RandomFunctions.RandomInt(1, 75);
                    // A roll of 50 matches this first check, so the later >= 50 test only takes 51
                    // and up.
                    if (chance >= 1 && chance <= 50)
                        return new SoldierMelee();
                    if (chance >= 50)
                        return new CommonSoldier();
                }
                else
                {
                    chance = RandomFunctions.RandomInt(1, 75);
                    if (chance >= 1 && chance <= 50)
                        return new Knight();
                    if (chance >= 50)
                        return new Longbowman();
                }
            }
            else if (levelNumber == 5)
            {
                if (allegience == "zombies")
                {
                    chance = RandomFunctions.RandomInt(1, 75);
                    if (chance >= 1 && chance <= 50)
                        return new SoldierMelee();
                    if (chance >= 50)
                        return new CommonSoldier();
                }
                else
                {
                    chance = RandomFunctions.RandomInt(1, 75);
                    if (chance >= 1 && chance <= 50)
                        return new Knight();
                    if (chance >= 50)
                        return new Longbowman();
                }
            }
            else if (levelNumber == 6)
            {
                if (allegience == "zombies")
                {
                    chance = RandomFunctions.RandomInt(1, 75);
                    if (chance >= 1 && chance <= 50)
                        return new SoldierMelee();
                    if (chance >= 50)
                        return new CommonSoldier();
                }
                else
                {
                    chance = RandomFunctions.RandomInt(1, 75);
                    if (chance >= 1 && chance <= 50)
                        return new Knight();
                    if (chance >= 50)
                        return new Longbowman();
                }
            }
            else if (levelNumber == 9)
            {
                // Level 9 uses a 1 to 100 roll and ends both sides with an else, so it never
                // reaches the final null.
                if (allegience == "zombies")
                {
                    chance = RandomFunctions.RandomInt(1, 100);
                    if (chance >= 1 && chance <= 66)
                        return new CommonVampire();
                    else
                        return new SoldierGrenadier();
                }
                else
                {
                    chance = RandomFunctions.RandomInt(1, 100);
                    // 33 is caught by the first check, so CommonSoldier covers 34 to 67 and
                    // SoldierDog takes everything else.
                    if (chance >= 1 && chance <= 33)
                        return new SoldierMelee();
                    if (chance >= 33 && chance <= 67)
                        return new CommonSoldier();
                    else
                        return new SoldierDog();
                    
                }
            }
            else if (levelNumber == 12)
            {
                // On this level the "zombies" side gets Knight and Longbowman, the pair the other
                // levels give to the opposite side.
                if (allegience == "zombies")
                {
                    chance = RandomFunctions.RandomInt(1, 75);
                    if (chance >= 1 && chance <= 50)
                        return new Knight();
                    if (chance >= 50 && chance <= 75)
                        return new Longbowman();
                }
                else
                {
                    chance = RandomFunctions.RandomInt(1, 100);
                    // SoldierMelee covers 1 to 50 and CommonSoldier 51 to 75, and the else turns
                    // every other roll, such as 76 to 100, into SoldierDog.
                    if (chance >= 1 && chance <= 50)
                        return new SoldierMelee();
                    if (chance >= 50 && chance <= 75)
                        return new CommonSoldier();
                    else
                        return new SoldierDog();

                }
            }
            else
            {
                if (allegience == "zombies")
                {
                    chance = RandomFunctions.RandomInt(1, 75);
                    if (chance >= 1 && chance <= 50)
                        return new SoldierMelee();
                    if (chance >= 50)
                        return new CommonSoldier();
                }
                else
                {
                    chance = RandomFunctions.RandomInt(1, 75);
                    if (chance >= 1 && chance <= 50)
                        return new Knight();
                    if (chance >= 50)
                        return new Longbowman();
                }
            }

            // Reached only when a roll falls outside every range checked in a branch without an
            // else, for example a result below 1.
            return null;
        }

        /// <summary>
        /// Contains is an ordinal, case-sensitive match anywhere in the name, so "Darkness" must
        /// keep that exact casing and name must not be null.
        /// </summary>
        public static int TotalSpawnsForAllies(string name)
        {
            if (name.Contains("Darkness"))
                return 100;

            return 0;
        }

        public static int TotalSpawnsForEnemies(string name)
        {
            if (name.Contains("Darkness"))
                return 200;

            return 0;
        }

        /// <summary>
        /// Uses the same "Darkness" test as the two totals above, so a name that qualifies for one
        /// qualifies for all three.
        /// </summary>
        public static int SpawnsAtOnce(string name)
        {
            if (name.Contains("Darkness"))
                return 25;

            return 0;
        }
    }
}
