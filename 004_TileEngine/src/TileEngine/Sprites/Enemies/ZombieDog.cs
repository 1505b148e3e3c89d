/*
 * Builds a zombie-side enemy whose only attack is a Leap, with 5 hit points and a 32x32 sprite
 * moving at speed 2. The texture constructor runs the parameterless one first and then adds its
 * attack and death sequences.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using TileEngine;


namespace TileEngine
{
    public class ZombieDog : Zombies
    {
        public static string DEFAULT_FILE = "Sprites/zombiedog";

        public Vector2 AttackPosition = Vector2.Zero;
        float AttackCircleRadius = 10;

        float AITimer = 0f;
        float attackAITimer = 0f;
        float distanceTravelled = 0;
        bool movingDirectly = false;

        public ZombieDog()
        {
            Name = "ZombieDog";
            allegiance = "zombies";
            Direction = Vector2.Zero;
            Attacks.Add(new Attack(new Leap(), 100, 1f, this, true, "attack", 5f, 0f, 4));
            HitPoints = 5;
        }

        public ZombieDog(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 32, 32, 4);
            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
            AnimatedSprite.AddFrameSequence("attack", new FrameAnimationSequence(5, 32, 32, 0, 32));
            // Five attack frames at 5 fps make one pass of the attack animation last one second.
            AnimatedSprite.FrameSequences["attack"].FramesPerSecond = 5f;

            AnimatedSprite.AddFrameSequence("dead", new FrameAnimationSequence(2, 64, 32, 0, 64));
            AnimatedSprite.FrameSequences["dead"].FramesPerSecond = .5f;

            AnimatedSprite.Speed = 2f;
        }

        /// <summary>
        /// Dying is immediate on TargetHit: the dead sequence is set and the object is marked not
        /// alive in the Dead state.
        /// </summary>
        public override void TargetHit()
        {
            AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
        }
    }
}
