/*
 * Creates a timed attack that lasts TIMETOEXIST seconds on its owner and, every TIMETOATTACK
 * seconds, picks a target and sets its state to ReleaseBullet. It does no damage itself; instead
 * it points the owner's AttackedTarget at the chosen enemy. The Shotgun constructor in this
 * program aims at AttackedTarget when it is set. Otherwise the attack follows the owner and
 * reports Normal, returning 0 on every call.
 */
using System;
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
	public class SteadyRampage : AttackObject
	{
		public static float SPEED = 5;
		public static float TIMETOATTACK = .5F;
		public static float TIMETOEXIST = 10F;
		private float currentDistanceTravelled;
		private Vector2 direction;

		public override string GetFileName()
		{
			return DEFAULT_FILE;
		}
		public Vector2 AttackPosition = Vector2.Zero;
		private float attackTimer = 0;
		private float existTimer = 0;
		private static float ATTACKCIRCLERADIUS = 200;

		/// <summary>
		/// Creates a Gun Attack Object for the human character
		/// </summary>
		public SteadyRampage()
		{
			DEFAULT_FILE = "Sprites/bullet";
			Name = "Rampage";
			DEFAULT_SOUND = "Sounds/gunfire";
		}

		/// <summary>
		/// Creates a human Gun Attack Object and makes a default animation sequence
		/// </summary>
		/// <param name="tex">The texture of the gun bullet</param>
		public SteadyRampage(Texture2D tex)
			: this()
		{
			this.Texture = tex;
			AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 2, 4, 0, 0));
			this.FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10;
		}

		/// <summary>
		/// Creates a human level 1 gun attack object
		/// </summary>
		/// <param name="tex">The texture</param>
		/// <param name="o">The game object using the attack</param>
		public SteadyRampage(Texture2D tex, GameObject o, int dam)
			: this(tex)
		{
			owner = o;
			// The facing is taken from the rotation with the same convention as Shotgun: rotation
			// 0 gives (0, -1).
			direction.X = (float)Math.Sin((double)o.AnimatedSprite.Rotation);
			direction.Y = (float)Math.Cos((double)o.AnimatedSprite.Rotation) * -1f;
			this.Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;
			ObjectToCreate = "Bullet";
			this.Damage = dam;
		}
		public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
		{
			if (existTimer > TIMETOEXIST)
			{
				currentState = State.Destroyed;
				return 0;
			}
			else
			{
				if (attackTimer > TIMETOATTACK)
				{
					// Picks the first object in goList of another allegiance with positive hit
					// points. Unlike StaticCharge, there is no range check and players are not
					// considered, so the target can be anywhere in the list.
					foreach (GameObject go in goList)
					{
						if (go.allegiance == owner.allegiance)
							continue;
						if (go.HitPoints <= 0)
							continue;
						currentState = State.ReleaseBullet;
						// The attack timer restarts from 0 on a release frame, so with
						// TIMETOATTACK at 0.5 the next release needs more than half a second of
						// frames.
						attackTimer = 0;
						existTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
						owner.AttackedTarget = go;
						
						return 0;
					}
				}
				else
				{
					currentState = State.Normal;
				}
				existTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
				attackTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
				// Tracks the owner's sprite position each frame; a release frame returns early and
				// keeps the previous position.
				Position = owner.AnimatedSprite.Position;
				currentState = State.Normal;
				return 0;
			}

		}
	}
}
