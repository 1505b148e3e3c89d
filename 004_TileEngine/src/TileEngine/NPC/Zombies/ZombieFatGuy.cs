/*
 * Sets up a zombies-side character with ten hit points, one BlowUp attack and a 32 pixel sprite,
 * and switches it to its dead sequence on TargetHit. The texture constructor runs the
 * parameterless one first, and the frame setup relies on that order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// A fat zombie that walks up to its target and blows itself up
    /// (the game removes it once its attack is released).
    /// </summary>
    public class ZombieFatGuy : Zombies
    {
        public static string DEFAULT_FILE = "Sprites/zombiefatguy";

        public ZombieFatGuy()
        {
            Name = "ZombieFatGuy";
            allegiance = "zombies";
            Direction = Vector2.Zero;
            flock = new Flock(0, 100f, 75f, 0.25f);
            HitPoints = 10;
            StartHitPoints = HitPoints;
            Attacks.Add(new Attack(new BlowUp(), 40, 0f, this, false, "attack", 0f, 0.5f, BlowUp.DAMAGE));
        }

        public ZombieFatGuy(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 32, 32, 4);
            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
            AnimatedSprite.AddFrameSequence("attack", new FrameAnimationSequence(4, 32, 32, 0, 32));
            // Reads Attacks[0], which the parameterless constructor added, so the attack animation
            // plays over the attack's TimeBeforeAttack. With 0.5 seconds, 4 / 0.5 gives 8 frames
            // per second.
            AnimatedSprite.FrameSequences["attack"].FramesPerSecond = AnimatedSprite.FrameSequences["attack"].NumberFrames / Attacks[0].TimeBeforeAttack;

            AnimatedSprite.AddFrameSequence("dead", new FrameAnimationSequence(2, 64, 32, 0, 64));
            AnimatedSprite.FrameSequences["dead"].FramesPerSecond = 0.5f;

            AnimatedSprite.Speed = 1;
        }

        public override void TargetHit()
        {
            AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
        }
    }
}
