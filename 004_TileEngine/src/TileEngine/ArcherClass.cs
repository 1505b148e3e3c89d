namespace TileEngine
{
	//Sets up the attacks and skill trees for the Archer class
	public class ArcherClass: CharacterClass
	{
		public ArcherClass( GameObject go)
		{
			ListOfAttacks.Add(new Attack(new Shotgun(), 32, 0.2f, go, false, "gunattack", 0f, 0.2f, 5, 0, 0.8f));
			ListOfAttacks.Add(new Attack(new SpeedBurst(), 200, 0f, go, false, "powerattack1", 0f, 0f, 0, 0, 10));
			ListOfAttacks.Add(new Attack(new ExplodingBullet(), 200, .2f, go, false, "powerattack2", 0f, 0.2f, 12, 3, 0.5f));
			ListOfAttacks.Add(new Attack(new PushEnemiesBack(), 100, .2f, go, false, "powerattack3", 0f, 0f, 0, 0, 1f));

			NamesOfTrees.Add("Power Tree");
			Tree1.Add("StrongBullet");
			Tree1.Add("ExplodingBullet");
			Tree1.Add("StrongerAttack");
			Tree1.Add("SonicShot");
			Tree1.Add("SteadyRampage");

			NamesOfTrees.Add("Speed Tree");
			Tree2.Add("RapidShot");
			Tree2.Add("PiercingBullet");
			Tree2.Add("FasterAttack");
			Tree2.Add("Shotgun");
			Tree2.Add("RunningAttack");

			// Indexes follow the order of the Adds above, so only the Shotgun attack starts
			// unlocked at level 1. Reordering the Adds changes which attack is unlocked.
			AttackLevelDictionary[ListOfAttacks[0]] = 1;
			AttackLevelDictionary[ListOfAttacks[1]] = 0;
			AttackLevelDictionary[ListOfAttacks[2]] = 0;
			AttackLevelDictionary[ListOfAttacks[3]] = 0;

			Name = "Elven Hunter";
		}

		//Gets the maximum energy for the current level
		public override int GetMaxEnergy()
		{
			// Starts at 30 and adds 8 per level, so level 1 gives 30 and level 5 gives 62.
			return 30 + 8 * (int)(Level - 1);
		}

		//Gets the maximum health for the current level
		public override int GetMaxHitPoints()
		{
			// Starts at 30 and adds 7 per level, so level 1 gives 30 and level 5 gives 58.
			return 30 + 7 * (int)(Level - 1);
		}
	}
}
