using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using TileEngine;
using Xunit;

namespace TileEngine.Tests
{
    public class AttackTests
    {
        // a goblin comes up to the hero, slashes it once its attack is ready, and the slash ends
        // in the state the game answers with a slash mark and removal
        [Fact]
        public void EnemySlashHitsTheHeroInRangeAndEnds()
        {
            CollisionLayer layer = World.Field(10, 10);
            MainCharacter hero = World.Hero(new Vector2(240, 180), "humans");
            SoldierMelee goblin = World.Npc(new SoldierMelee(), new Vector2(200, 200), 32);
            List<MainCharacter> players = new List<MainCharacter> { hero };

            // Runs for at most 120 frames, stopping as soon as the attack is ready.
            for (int i = 0; i < 120 && !goblin.ReleaseAttackObject; i++)
                goblin.RunSequence(new List<GameObject>(), World.Frame(), players, layer, World.SafeArea, Vector2.Zero, "");
            Assert.True(goblin.ReleaseAttackObject);
            Assert.Same(hero, goblin.AttackedTarget);

            AttackObject slash = World.Release(goblin);
            int hit = slash.RunAttackObjectSequence(new List<GameObject>(), new List<GameObject>(), layer, players, World.Frame());

            Assert.Equal(1, hit);
            // The hero starts with 40 hit points, and a slash costs 2.
            Assert.Equal(40 - 2, hero.HitPoints);
            Assert.Contains(hero, slash.HitObjects);
            Assert.Equal(AttackObject.State.SlashAttack, slash.currentState);

            // the next slash hits all it reaches: a human beside the hero and the hero
            slash = World.Release(goblin);
            // Placed 16 pixels up and left of the slash, inside its reach.
            SoldierMelee ally = World.Npc(new SoldierMelee(), slash.Position - new Vector2(16, 16), 32);
            ally.allegiance = "humans";
            int allyHitPoints = ally.HitPoints;
            slash.RunAttackObjectSequence(new List<GameObject> { ally }, new List<GameObject>(), layer, players, World.Frame());
            Assert.Equal(allyHitPoints - 2, ally.HitPoints);
            // The hero is hit a second time and drops to 36.
            Assert.Equal(40 - 4, hero.HitPoints);
        }

        // an arrow flies at the first enemy on its way and is done once it struck; one that meets a wall is done too
        [Fact]
        public void ArrowHitsTheTargetOnItsWayAndIsDone()
        {
            CollisionLayer layer = World.Field(12, 6);
            Longbowman archer = World.Npc(new Longbowman(), new Vector2(100, 150), 64);
            // Faces along +x, toward the knight.
            archer.AnimatedSprite.Rotation = MathHelper.PiOver2;
            archer.CurrentAttack = archer.Attacks[0];
            Knight knight = World.Npc(new Knight(), new Vector2(400, 150), 64);
            List<GameObject> targets = new List<GameObject> { knight };

            AttackObject arrow = World.Release(archer);
            int hits = World.RunUntilDone(arrow, targets, layer, new List<MainCharacter>());

            Assert.Equal(1, hits);
            // The knight starts with 15 hit points.
            Assert.Equal(15 - 2, knight.HitPoints);
            Assert.Equal(GameObject.State.PushBack, knight.ActionState);
            // The arrow's centre stops within the knight's 64 pixel span, x 400 to 464.
            Assert.InRange(arrow.Position.X + arrow.Center.X, 400, 464);

            AttackObject wasted = World.Release(archer);
            Assert.Equal(0, World.RunUntilDone(wasted, new List<GameObject>(), layer, new List<MainCharacter>()));
            Assert.Equal(AttackObject.State.Done, wasted.currentState);
            // With no target, it flies to the field's last column, x 704 to 768, and stops there.
            Assert.InRange(wasted.Position.X, 11 * 64, 12 * 64);
        }

        // the archer's volley: the more its level, the more arrows, fanned out around where the archer faces
        [Fact]
        public void VolleyReleasesItsArrowsInAFanAroundTheFacing()
        {
            MainCharacter hero = World.Hero(new Vector2(300, 300), "humans");
            hero.CharClass = new ArcherClass(hero);
            hero.AnimatedSprite.Rotation = MathHelper.PiOver2;
            List<AttackObject> attacks = World.Press(hero, "gunattack");
            Assert.IsType<Shotgun>(Assert.Single(attacks));
            // Raised by 3 levels before the volley is released.
            attacks[0].LevelUp(3);

            // This first run replaces the Shotgun with its bullets; at this level there are 5 of
            // them.
            World.RunAttacks(attacks, new List<GameObject>(), World.Field(20, 20), new List<MainCharacter> { hero });

            Assert.Equal(5, attacks.Count);
            Assert.All(attacks, a => Assert.IsType<Bullet>(a));
            for (int i = 0; i < 20; i++)
                World.RunAttacks(attacks, new List<GameObject>(), World.Field(20, 20), new List<MainCharacter> { hero });
            // Each bullet's angle from the hero's centre. Atan2 gives 0 along +x, the facing.
            float[] angles = attacks.Select(a => (float)Math.Atan2(a.Position.Y - World.Center(hero).Y, a.Position.X - World.Center(hero).X)).OrderBy(a => a).ToArray();
            // A mean of 0 means the fan is centred on the facing.
            Assert.Equal(0, angles.Average(), 2);
            // The outermost bullets are 60 degrees apart, for example -30 and +30.
            Assert.Equal(MathHelper.ToRadians(60), angles.Last() - angles.First(), 2);
        }
    }
}
