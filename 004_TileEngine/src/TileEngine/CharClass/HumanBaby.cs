/*
 * Sets up a weak humans-side character with one close attack, three hit points and a 32 pixel
 * sprite sheet, and turns the sprite to its dead sequence when TargetHit is called. The texture
 * constructor chains to the parameterless one first, so the stats and the attack exist before the
 * frame sequences are loaded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// A human baby: weak and slow to hit back; bitten, it turns into a ZombieBaby.
    /// </summary>
    public class HumanBaby : Humans
    {
        public static string DEFAULT_FILE = "Sprites/humanbaby";

        public HumanBaby()
        {
            Name = "HumanBaby";
            allegiance = "humans";
            spawnInto = "ZombieBaby";
            Direction = Vector2.Zero;
            HitPoints = 3;
            StartHitPoints = HitPoints;
            Attacks.Add(new Attack(new Slash(), 32, 3.0f, this, false, "attack", 0.0f, 0.0f, 1));
            BlockedInts.Add(-2);
        }

        public HumanBaby(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 32, 32, 4);
            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
            // The default sequence added by the sprite constructor stays current, because
            // AddFrameSequence only makes a sequence current when none is. These rows are switched
            // to by name.
            AnimatedSprite.AddFrameSequence("attack", new FrameAnimationSequence(4, 32, 32, 0, 64));
            AnimatedSprite.FrameSequences["attack"].FramesPerSecond = 15;
            AnimatedSprite.AddFrameSequence("dead", new FrameAnimationSequence(2, 64, 32, 0, 96));
            AnimatedSprite.FrameSequences["dead"].FramesPerSecond = 0.5f;

            AnimatedSprite.AddFrameSequence("held", new FrameAnimationSequence(2, 32, 32, 0, 32));
            AnimatedSprite.FrameSequences["held"].FramesPerSecond = 5;
            AnimatedSprite.Speed = 1.0f;
        }

        public override void TargetHit()
        {
            AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
        }
    }
}
