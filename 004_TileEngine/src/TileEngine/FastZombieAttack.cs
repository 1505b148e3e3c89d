namespace TileEngine
{
	/// <summary>
	/// The attack used by the fast zombie
	/// </summary>
	public class FastZombieAttack : AttackObject
	{
		/// <summary>
		/// Sets stats only, with 1 damage per hit.
		/// </summary>
		public FastZombieAttack()
		{
			DEFAULT_FILE = "Sprites/bullet";
			Damage = 1;
			Name = "Fast Zombie";
			DEFAULT_SOUND = "Sounds/gunfire";
		}
	}
}
