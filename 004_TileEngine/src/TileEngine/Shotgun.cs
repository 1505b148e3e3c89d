/*
 * Creates an arrow-volley attack object. The full constructor aims from its owner, either along
 * the owner's facing or straight at the owner's attacked target. It places the object at the
 * owner's center and picks how many bullets to create from its level. It never moves or damages
 * anything itself: RunAttackObjectSequence only switches its state, to Shotgun while there is
 * something to create and to Destroyed otherwise.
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
	public class Shotgun : AttackObject
	{
		public static float SPEED = 5;
		public static float MAXDISTANCETRAVELLED = 700;
		private float currentDistanceTravelled;
		private Vector2 direction;

		public Vector2 AttackPosition = Vector2.Zero;
		private float AttackCircleRadius = 10;

		/// <summary>
		/// Creates a Gun Attack Object for the human character
		/// </summary>
		public Shotgun()
		{
			DEFAULT_FILE = "Sprites/bullet";
			Damage = 1;
			Name = "Arrow Volley";
			Description = "Fires multiple arrows.";
			DEFAULT_SOUND = "Sounds/gunfire";
		}

		/// <summary>
		/// Creates a human Gun Attack Object and makes a default animation sequence
		/// </summary>
		/// <param name="tex">The texture of the gun bullet</param>
		public Shotgun(Texture2D tex)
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
		public Shotgun(Texture2D tex, GameObject o, int dam)
			: this(tex)
		{
			owner = o;
			if (owner.AttackedTarget == null)
			{
				// With no target, the aim comes from the sprite rotation: rotation 0 gives (0,
				// -1), straight up the screen, and rotation π/2 gives (1, 0).
				direction.X = (float)Math.Sin((double)o.AnimatedSprite.Rotation);
				direction.Y = (float)Math.Cos((double)o.AnimatedSprite.Rotation) * -1f;
			}
			else
			{
				Vector2 playerCenter = owner.AnimatedSprite.Position + owner.AnimatedSprite.Center;
				Vector2 attackCenter = owner.AttackedTarget.AnimatedSprite.Position + owner.AttackedTarget.AnimatedSprite.Center;
				Vector2 D = attackCenter - playerCenter;
				D.Normalize();

				direction = D;
				// Turns the aim back into a sprite rotation with the same convention. A target due
				// right gives D = (1, 0), atan2 = 0 and angle = π/2, and sin and negated cos of
				// π/2 give (1, 0) again.
				float angle = (float)Microsoft.Xna.Framework.MathHelper.ToRadians(90) + (float)Math.Atan2(D.Y, D.X);
				owner.AnimatedSprite.Rotation = angle;
			}

			this.Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;
			// Level 3 creates 5 bullets, level 2 creates 3 and any other level 1; LevelUp repeats
			// this mapping.
			if (Level == 3)
				NumberObjectToCreate = 5;
			else if (Level == 2)
				NumberObjectToCreate = 3;
			else
				NumberObjectToCreate = 1;
			ObjectToCreate = "Bullet";
			this.Damage = dam;
			this.Rotation = owner.AnimatedSprite.Rotation;
		}

		public override void LevelUp(int level)
		{
			Level = level;
			if (level == 3)
				NumberObjectToCreate = 5;
			else if (level == 2)
				NumberObjectToCreate = 3;
			else
				NumberObjectToCreate = 1;
		}

		public override string LevelUpQuote(int level)
		{
			// Quotes exist only for level arguments 2 and 1; any other level gets an empty string.
			if (level == 2)
				return (Name + " now has five arrows.");
			if (level == 1)
				return (Name + " now has three arrows.");

			return "";

		}

		public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
		{
			// Returns 0 on every call; the bullets named by ObjectToCreate are not created in this
			// method.
			if (NumberObjectToCreate > 0)
			{
				currentState = State.Shotgun;
			}
			else
			{
				currentState = State.Destroyed;
			}


			return 0;
		}
	}
}
