/*
 * Defines a boss enemy on the zombie side. The parameterless constructor sets its identity, two
 * attacks, flocking and 500 hit points. The texture constructor chains to it, then builds the
 * 96-pixel sprite and registers its walking and attacking animations. TargetHit switches it to its
 * dead state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
	/// <summary>
	/// The BabyBoss GameObject with animations and attacks
	/// </summary>
	public class BabyBoss : Humans
	{
		public static string DEFAULT_FILE = "Sprites/firedragon";

		public BabyBoss() : base()
		{
			Name = "Fire Dragon";
			allegiance = "zombies";
			spawnInto = "CommonZombie";
			Boss = true;
			this.Direction = Vector2.Zero;
			flock = new Flock(0, 100.0f, 75.0f, 0.25f);
			Attacks.Add(new Attack(new ShockWaves(), 100, 1f, this, false, "closeattack", 0, 0f, 6));
			Attacks.Add(new Attack(new Fireball(), 500, .5f, this, false, "attack", 0, 0f, 6));
			StartHitPoints = 500;
			// HitPoints is copied from StartHitPoints after StartHitPoints is set, so the boss
			// starts at its full 500.
			HitPoints = StartHitPoints;
			BlockedInts.Add(-2);
		}

		/// <summary>
		/// Constructor for the BabyBoss
		/// </summary>
		/// <param name="texture">The BabyBoss sprite</param>
		public BabyBoss(Texture2D texture) : this()
		{
			// The sprite must exist before LoadFrameSequences runs, because every line there goes
			// through AnimatedSprite.
			AnimatedSprite = new AnimatedSprite(texture, 96, 96, 4);

			LoadFrameSequences();
		}

		/// <summary>
		/// Loads the animations for the BabyBoss
		/// </summary>
		private void LoadFrameSequences()
		{
			// The "default" sequence is indexed before this method adds any sequence, so it must
			// already exist once the AnimatedSprite is built.
			this.AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10;
			// The last argument grows by the 96-pixel frame height from one sequence to the next,
			// so each direction gets its own band of the sheet: walks at 0 to 288, attacks at 384
			// to 672.
			AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 96, 96, 0, 0));
			this.AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10;
			AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 96, 96, 0, 96));
			this.AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10;
			AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 96, 96, 0, 192));
			this.AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10;
			AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 96, 96, 0, 288));
			this.AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10;

			// Attacks use 2 frames at 3 per second, about 0.67 s per cycle, against 4 frames at 10
			// per second, or 0.4 s, for a walk.
			AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 96, 96, 0, 384));
			this.AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 3;
			AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 96, 96, 0, 480));
			this.AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 3;
			AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 96, 96, 0, 576));
			this.AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 3;
			AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 96, 96, 0, 672));
			this.AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 3;
			AnimatedSprite.Speed = 3f;
			NoRotate = true;
		}

		/// <summary>
		/// Sets this GameObject as dead
		/// </summary>
		public override void TargetHit()
		{
			// Marks the boss dead in three places at once: the animation name, the Alive flag and
			// the action state.
			AnimatedSprite.CurrentFrameSequenceName = "dead";
			Alive = false;
			ActionState = State.Dead;
		}
	}

}
