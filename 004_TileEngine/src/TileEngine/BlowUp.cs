using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// Explosion attack: it deals damage once, when its animation reaches frame index 3, to every
    /// opposing object within ATTACKCIRCLERADIUS, then marks itself Destroyed.
    /// </summary>
    public class BlowUp : AttackObject
    {
        public static float ATTACKCIRCLERADIUS = 50f;
        public static int DAMAGE = 10;

        /// <summary>
        /// Half of the 64x64 frame, so the blast is measured from the middle of the sprite rather
        /// than its top-left corner.
        /// </summary>
        Vector2 center = new Vector2(32, 32);
        /// <summary>
        /// Objects already damaged by this blast, so each one loses HitPoints at most once.
        /// </summary>
        List<GameObject> hitGO = new List<GameObject>();

        bool initiatedExplode = false;

        public BlowUp()
        {
            DEFAULT_FILE = "Sprites/blowupzombie";
        }
        public BlowUp(Texture2D tex)
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(4, 64, 64, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10f;
        }
        public BlowUp(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            // Starts at the owner's position minus its sprite center, e.g. owner at (100,100) with
            // center (32,32) spawns at (68,68).
            Position = new Vector2(o.AnimatedSprite.Position.X - o.AnimatedSprite.Center.X, o.AnimatedSprite.Position.Y - o.AnimatedSprite.Center.Y);
            // Requires the owner to have a CurrentAttack with an attackObject.
            DistanceToTravel = o.CurrentAttack.attackObject.DistanceToTravel;
            Damage = dam;
        }
        public override string GetFileName()
        {
            return DEFAULT_FILE;
        }

        #region Update Code


        /// <summary>
        /// Run the sequence of frames for this mvoe, main difference here is that distance travelled doesnt matter
        /// When the last frame is reached, the state is destroyed, removing the object from play
        /// </summary>
        /// <param name="goList">The list of gameobjects to check for collisions with</param>
        /// <param name="collisionLayer">The map for collisions</param>
        /// <param name="gameTime">The current gametime, for xna framework purposes</param>
        /// <returns>-1 for mark for removal, 0 for stay, 1 for hit a gameobject</returns>
        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {

            // Only the first call reports Explosion; every later call reports Normal until the
            // damage frame sets Destroyed.
            if (!initiatedExplode)
            {
                initiatedExplode = true;
                currentState = State.Explosion;
            }
            else
                currentState = State.Normal;

            CurrentFrameSequence.Update(gameTime);

            if (CurrentFrameSequence.CurrentFrame == 3)
            {
                foreach (GameObject go in goList)
                {
                    // Objects on the owner's side are skipped. Allegiances other than "zombies"
                    // and "humans" are never skipped.
                    if (owner.allegiance == "zombies" && go.allegiance == "zombies" || owner.allegiance == "humans" && go.allegiance == "humans")
                        continue;

                    float distance = Vector2.Distance(go.AnimatedSprite.Position + go.AnimatedSprite.Center, this.Position + center);
                    // The check is strict, so a target exactly 50 units away is still hit.
                    if (distance > ATTACKCIRCLERADIUS)
                    {
                        continue;
                    }
                    if (!hitGO.Contains(go))
                    {
                        hitGO.Add(go);
                        // Damage is truncated toward zero, e.g. 9.8 removes 9 hit points.
                        go.HitPoints -= (int)Damage;
                    }
                }
                currentState = State.Destroyed;
            }

            // Always returns 0; the end of the blast is signalled only through currentState.
            return 0;
        }
        #endregion

    }
}
