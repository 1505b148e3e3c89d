/*
 * Defines the Queen, a human-allegiance enemy with a single Mortar attack and a sprite that
 * neither moves nor rotates. The parameterless constructor sets stats and the attack; the texture
 * constructor chains to it first, then builds a 96×96-frame sprite with walk and attack sequences.
 * TargetHit marks her dead.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TileEngine
{
    public class Queen : GameObject
    {
        public static string DEFAULT_FILE = "Sprites/queen";

        private bool releaseAttackObject = false;
        private float distanceTravelled = 0;

        private bool movingDirectly = false;

        public Queen()
        {
            Name = "Queen";
            allegiance = "humans";
            spawnInto = "CommonZombie";
            Direction = Vector2.Zero;
            // Attack arguments are passed through as they stand; this is the Queen's only attack.
            Attacks.Add(new Attack(new Mortar(), 500, 0.8f, this, false, "attack", 0.0f, 0.0f, 2));
            HitPoints = 7;
            Experience = 100;
            BlockedInts.Add(-2);
        }

        public Queen(Texture2D texture) : this()
        {
            // The sheet uses 96×96 frames; the walk rows sit at y 0–288 and the attack rows at y
            // 384–672, one row per facing.
            AnimatedSprite = new AnimatedSprite(texture, 96, 96, 4);
            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
            // Assumes the AnimatedSprite constructor has already registered a "default" sequence.
            AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 96, 96, 0, 0));
            AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 96, 96, 0, 96));
            AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 96, 96, 0, 192));
            AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 96, 96, 0, 288));
            AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10;

            AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 96, 96, 0, 384));
            // Attack rows have two frames at 3 per second, so one cycle lasts about 0.67 s.
            AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 3;
            AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 96, 96, 0, 480));
            AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 3;
            AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 96, 96, 0, 576));
            AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 3;
            AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 96, 96, 0, 672));
            AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 3;

            // Zero speed and NoRotate leave the Queen's sprite unmoved and unrotated.
            AnimatedSprite.Speed = 0.0f;
            NoRotate = true;
        }

        public override void TargetHit()
        {
            // Marks death in three places, sequence name, Alive and ActionState, so code reading
            // any of them sees the Queen as dead.
            AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
        }

        private void GetPath()
        {


        }
    }
}
