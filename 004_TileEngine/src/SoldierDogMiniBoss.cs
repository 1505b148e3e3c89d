/*
 * Sets up a zombie mini-boss with 150 hit points, a single leap attack and animations cut from a
 * sprite sheet of 64-by-64 cells. Walking rows come first at y = 0, 64, 128 and 192, with 4 frames
 * at 10 per second. Attack rows follow at y = 256 to 448, with 2 frames at 3 per second. A hit
 * switches the boss to a dead state.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace TileEngine
{
    class SoldierDogMiniBoss : GameObject
    {
        public Vector2 AttackPosition = Vector2.Zero;
        private float AttackCircleRadius = 10.0f;
        private float AITimer = 0;
        private float attackAITimer = 0;
        private float distanceTravelled = 0;
        private bool movingDirectly = false;
        public static string DEFAULT_FILE = "Sprites/minibossswampguy";
        public SoldierDogMiniBoss()
            : base()
        {

            Name = "Swampy McThing";
            allegiance = "zombies";

            // Sets spawnInto to "ZombieDog" on every instance.
            this.spawnInto = "ZombieDog";
            this.Direction = Vector2.Zero;
            this.HitPoints = 150;
            // StartHitPoints is copied after HitPoints is set, so both begin at 150.
            this.StartHitPoints = HitPoints;
            Attacks.Add(new Attack(new Leap(), 100, 1f, this, true, "attack", 5f));

            BlockedInts.Add(-2);
            this.MiniBoss = true;
        }

        public SoldierDogMiniBoss(Texture2D texture)
            : this()
        {

             // The sprite has to exist before LoadFrameSequences runs, because that method reads
             // AnimatedSprite straight away.
             this.AnimatedSprite = new AnimatedSprite(texture, 64, 64, 4);
            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
            // This expects the sprite to already hold a sequence keyed "default".
            this.AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10.0f;
            // Each direction has its own row, and rows sit 64 pixels apart because cells are 64
            // pixels high.
            this.AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 64, 64, 0, 0));
            this.AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10.0f;
            this.AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 64, 64, 0, 64));
            this.AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10.0f;
            this.AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 64, 64, 0, 128));
            this.AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10.0f;
            this.AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 64, 64, 0, 192));
            this.AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10.0f;

            // Attack rows start at y = 256, right after the four walking rows, and use 2 frames at
            // a slower 3 per second.
            this.AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 64, 64, 0, 256));
            this.AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 3.0f;
            this.AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 64, 64, 0, 320));
            this.AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 3.0f;
            this.AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 64, 64, 0, 384));
            this.AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 3.0f;
            this.AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 64, 64, 0, 448));
            this.AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 3.0f;

            this.AnimatedSprite.Speed = 3.0f;

            // NoRotate is set to true, which keeps the sprite unrotated and leaves facing to the
            // directional rows.
            NoRotate = true;
        }

        public override void TargetHit()
        {
            // Any call to TargetHit marks the boss dead at once, whatever its hit points, and
            // selects the sequence named "dead".
            this.AnimatedSprite.CurrentFrameSequenceName = "dead";
            this.Alive = false;
            this.ActionState = State.Dead;
        }
    }
}
