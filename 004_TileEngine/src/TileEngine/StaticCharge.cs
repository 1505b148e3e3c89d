/*
 * Creates an aura that stays on its owner for up to TIMETOEXIST seconds and periodically damages
 * one nearby enemy. The full constructor raises the owner's StaticCharged flag.
 * RunAttackObjectSequence, called each frame, ends the aura when its lifetime passes or when that
 * flag has been cleared elsewhere. Between shocks the aura follows the owner and advances two
 * timers. Once attackTimer passes TIMETOSHOCK, it hits the first qualifying object in goList, or
 * failing that the first qualifying player, and returns 1 on that frame.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TileEngine
{
	/// <summary>
	/// A Lightning explosive aura that the wizard can use
	/// </summary>
	public class StaticCharge: AttackObject
	{
		public static float SPEED = 2;
		public static float TIMETOEXIST = 10F;
		private float currentDistanceTravelled;
		/// <summary>
		/// This is an instance field, unlike the static lifetime; the full constructor and LevelUp
		/// overwrite this starting 1 with 0.4 at level 2 or 0.9 otherwise.
		/// </summary>
		public float TIMETOSHOCK = 1F;

		public override string GetFileName()
		{
			return DEFAULT_FILE;
		}
		public Vector2 AttackPosition = Vector2.Zero;
		private float attackTimer = 0;
		private float existTimer = 0;
		private static float ATTACKCIRCLERADIUS = 200;

		/// <summary>
		/// Creates a new Lightning explosive aura for the wizard
		/// </summary>
		public StaticCharge()
		{
			DEFAULT_FILE = "Sprites/orangemagic";
			Name = "Explosive Aura";
			Description = "Detonates nearby enemies.";
		}
		/// <summary>
		/// Creates a new Lightning explosive aura with laoded sprite sheet
		/// </summary>
		/// <param name="tex">The texture of the aura</param>
		public StaticCharge(Texture2D tex)
			: this()
		{
			Texture = tex;
			AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(3, 64, 64, 0, 0));
			this.FrameSequences["default"].FramesPerSecond = 10;
		}
		/// <summary>
		/// Creates a new explosive aura around its owner
		/// </summary>
		/// <param name="tex">The texture of the aura</param>
		/// <param name="o">Owner of the attack</param>
		public StaticCharge(Texture2D tex, GameObject o, int dam)
			: this(tex)
		{
			owner = o;
			// Setting this flag ties the aura to its owner; RunAttackObjectSequence destroys the
			// aura as soon as it finds the flag false.
			owner.StaticCharged = true;
			this.Position = o.AnimatedSprite.Position;
			this.Damage = dam;
			IsAnimating = true;
			if (Level == 2)
				TIMETOSHOCK = .4F;
			else
				TIMETOSHOCK = .9F;
		}

		public override void LevelUp(int level)
		{
			Level = level;
			if (Level == 2)
				TIMETOSHOCK = .4F;
			else
				TIMETOSHOCK = .9F;
		}

		public override string LevelUpQuote(int level)
		{
			if (level == 1)
				return (Name + " detonates more rapidly.");
			return "";
		}

		//Runs the attack frame by frame
		public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
		{
			int retInt = 0;
			if (existTimer > TIMETOEXIST)
			{
				currentState = State.Destroyed;
				owner.StaticCharged = false;
				return retInt;
			}
			else if (!owner.StaticCharged)
			{
				// The owner is put back into Moving because the aura ended before its lifetime ran
				// out.
				owner.ActionState = GameObject.State.Moving;
				currentState = State.Destroyed;
				return retInt;
			}
			else
			{
				// attackTimer keeps growing while nothing is in range, so an enemy that walks in
				// after a quiet spell is shocked on its first frame in range.
				if (attackTimer > TIMETOSHOCK)
				{
					foreach (GameObject go in goList)
					{
						if (go.allegiance == owner.allegiance)
							continue;
						if (!go.Alive)
							continue;
						if (go.Invulnerable)
							continue;

						//Check if within temporary circle for radius
						float dist = Vector2.Distance(
							go.AnimatedSprite.Position + go.AnimatedSprite.Center,
							Position + Center);
						// Range is measured between the aura's center and the target's center. For
						// a 64-pixel-wide target, anything within 32 + 200 = 232 pixels is hit.
						float minDist = go.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;
						if (dist > minDist)
							continue;

						go.HitPoints -= Damage;
						if (go.HitPoints <= 0)
							go.Killer = owner;
						// Only one target is hit per shock: the loop returns on the first match,
						// and objects in goList take precedence over players.
						retInt = 1;
						HitObjects.Add(go);
						attackTimer = 0;
						currentState = State.Shock;
						existTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
						attackTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
						return retInt;
					}
					// Players are screened by Invisibility rather than Alive, and a kill here does
					// not set Killer.
					foreach (MainCharacter gp in players)
					{
						if (gp.allegiance == owner.allegiance)
							continue;
						if (gp.Invulnerable)
							continue;
						if (gp.Invisibility)
							continue;

						//Check if within temporary circle for radius
						float dist = Vector2.Distance(
							gp.AnimatedSprite.Position + gp.AnimatedSprite.Center,
							Position + Center);
						float minDist = gp.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;
						if (dist > minDist)
							continue;

						gp.HitPoints -= Damage;
						retInt = 1;
						HitObjects.Add(gp);
						attackTimer = 0;
						currentState = State.Shock;
						existTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
						attackTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
						return retInt;
					}
				}
				existTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
				attackTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
				Position = owner.AnimatedSprite.Position;
				currentState = State.Normal;
				// HitObjects is cleared on every frame without a shock, so it holds the struck
				// target only for the frame of the hit.
				HitObjects.Clear();
				// Update runs only on this path, so the animation does not advance on shock or
				// destroy frames.
				Update(gameTime);
				return retInt;
			}

		}
	}
}
