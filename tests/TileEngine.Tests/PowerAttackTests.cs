/*
 * Exercises the warrior, archer and mage power attacks through World's helpers. Press goes through
 * the hero's move list, while Cast builds an Attack of a chosen kind and damage. ShootAt measures
 * protection by firing an enemy longbowman's arrow at the hero and returning the hit points lost.
 * Wait runs an attack object for a number of seconds at 60 frames per second so that timed effects
 * can run out.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using TileEngine;
using Xunit;

namespace TileEngine.Tests
{
    // The new attacks of the three classes, each doing what its name says.
    public class PowerAttackTests
    {
        /// <summary>
        /// All tests share this one walled 20x11 field, so any change to its cells would carry into
        /// the other tests.
        /// </summary>
        static readonly CollisionLayer Layer = World.Field(20, 11);

        // an enemy arrow flown at the hero from the left
        static int ShootAt(MainCharacter hero)
        {
            Longbowman archer = World.Npc(new Longbowman(), hero.AnimatedSprite.Position - new Vector2(200, 0), 64);
            // A quarter-turn rotation aims the archer's arrow toward larger x, at the hero 200
            // pixels to its right.
            archer.AnimatedSprite.Rotation = MathHelper.PiOver2;
            archer.CurrentAttack = archer.Attacks[0];
            int before = hero.HitPoints;
            World.RunUntilDone(World.Release(archer), new List<GameObject>(), Layer, new List<MainCharacter> { hero });
            hero.PushBack = false;
            // An unprotected hero loses 2 hit points per arrow, as the checks after each effect
            // ends show.
            return before - hero.HitPoints;
        }

        static void Wait(AttackObject ao, MainCharacter hero, float seconds)
        {
            // seconds * 60 runs, so 1.5 s means 90 runs of the attack object.
            for (int i = 0; i < seconds * 60; i++)
                ao.RunAttackObjectSequence(new List<GameObject>(), new List<GameObject>(), Layer, new List<MainCharacter> { hero }, World.Frame());
        }

        [Fact]
        public void WarriorBubbleShieldsTheHeroWhileItLasts()
        {
            MainCharacter hero = World.Hero(new Vector2(600, 300), "humans");
            AttackObject bubble = Assert.Single(World.Press(hero, "powerattack1"));
            Assert.IsType<Bubble>(bubble);

            // The bubble must still protect after 1 s and be Done by 2.5 s, which pins its life
            // between those two times.
            Wait(bubble, hero, 1);
            Assert.Equal(0, ShootAt(hero));
            Wait(bubble, hero, 1.5f);
            Assert.Equal(AttackObject.State.Done, bubble.currentState);
            Assert.Equal(2, ShootAt(hero));
        }

        [Fact]
        public void WarriorChargeRunsAtTheTargetKnocksItBackAndStops()
        {
            MainCharacter hero = World.Hero(new Vector2(200, 300), "humans");
            SoldierMelee goblin = World.Npc(new SoldierMelee(), new Vector2(420, 316), 32);
            // The charge takes its target from AttackedTarget, so the target is set before the
            // button is pressed.
            hero.AttackedTarget = goblin;
            List<AttackObject> attacks = World.Press(hero, "powerattack2");
            Assert.IsType<Charge>(Assert.Single(attacks));
            Assert.Equal(GameObject.State.Charging, hero.ActionState);

            List<MainCharacter> players = new List<MainCharacter> { hero };
            // The loop ends as soon as RunAttacks drops the finished charge from the list, or
            // after 300 frames.
            for (int i = 0; i < 300 && attacks.Count > 0; i++)
            {
                // The hero is moved each frame as the game moves it; without this step the
                // charging hero would not cover any ground.
                hero.ReturnToDefault(World.Frame());
                hero.Movement(Layer, false, new Camera(), 1280, 704, World.SafeArea, World.Frame());
                World.RunAttacks(attacks, new List<GameObject> { goblin }, Layer, players);
            }

            Assert.Empty(attacks);
            // Soldiers start with 7 hit points; the charge deals 8, leaving -1, so the value is
            // not clamped at 0.
            Assert.Equal(7 - 8, goblin.HitPoints);
            Assert.Equal(GameObject.State.PushBack, goblin.ActionState);
            // The hero stops near the goblin at x = 420, between 350 and 520, rather than running
            // on past it.
            Assert.InRange(hero.AnimatedSprite.Position.X, 350, 520);
            Assert.NotEqual(GameObject.State.Charging, hero.ActionState);
        }

        [Fact]
        public void WarriorTauntTurnsTheEnemiesAroundOnTheHero()
        {
            MainCharacter hero = World.Hero(new Vector2(300, 300), "humans");
            Knight knight = World.Npc(new Knight(), new Vector2(500, 300), 64);
            SoldierMelee near = World.Npc(new SoldierMelee(), new Vector2(450, 320), 32);
            SoldierMelee far = World.Npc(new SoldierMelee(), new Vector2(1000, 320), 32);
            near.AttackedTarget = knight;
            far.AttackedTarget = knight;

            // Cast with damage 0 so that only the retargeting is tested: near, 150 pixels away,
            // turns to the hero, while far, 700 pixels away, keeps the knight, and the knight's
            // own unset target stays null.
            World.Cast(hero, new Taunt(), 0).RunAttackObjectSequence(new List<GameObject> { knight, near, far }, new List<GameObject>(), Layer, new List<MainCharacter> { hero }, World.Frame());

            Assert.Same(hero, near.AttackedTarget);
            Assert.Same(knight, far.AttackedTarget);
            Assert.Null(knight.AttackedTarget);
        }

        [Fact]
        public void WarriorReflectDamageSendsTheDamageBack()
        {
            MainCharacter hero = World.Hero(new Vector2(600, 300), "humans");
            AttackObject reflect = World.Cast(hero, new ReflectDamage(), 0);

            // The arrow is fired right after Cast, before the reflect object has run even once, so
            // the protection starts when the attack is cast.
            Assert.Equal(0, ShootAt(hero));
            // Six seconds of runs end the reflection; the next arrow costs the usual 2.
            Wait(reflect, hero, 6);
            Assert.False(hero.ReflectingDamage);
            Assert.Equal(2, ShootAt(hero));
        }

        [Fact]
        public void WarriorInvulnerabilityStopsDamageForItsTime()
        {
            MainCharacter hero = World.Hero(new Vector2(600, 300), "humans");
            AttackObject invulnerability = World.Cast(hero, new InvulnerabilityAttack(), 0);

            // As with reflection, invulnerability already holds before its object has run; four
            // seconds of runs end it.
            Assert.Equal(0, ShootAt(hero));
            Wait(invulnerability, hero, 4);
            Assert.Equal(2, ShootAt(hero));
        }

        [Fact]
        public void WarriorLifeLeechHealsByTheDamageDealt()
        {
            MainCharacter hero = World.Hero(new Vector2(300, 300), "humans");
            // Hit points are lowered from 40 so that the healing has room to show.
            hero.HitPoints = 20;
            SoldierMelee near = World.Npc(new SoldierMelee(), new Vector2(370, 320), 32);
            SoldierMelee far = World.Npc(new SoldierMelee(), new Vector2(700, 320), 32);

            // Damage 3 reaches near, 70 pixels from the hero, but not far; the hero gains what it
            // dealt, 20 + 3 = 23.
            int hit = World.Cast(hero, new LifeLeech(), 3).RunAttackObjectSequence(new List<GameObject> { near, far }, new List<GameObject>(), Layer, new List<MainCharacter> { hero }, World.Frame());

            Assert.Equal(1, hit);
            Assert.Equal(7 - 3, near.HitPoints);
            Assert.Equal(7, far.HitPoints);
            Assert.Equal(20 + 3, hero.HitPoints);
            Assert.True(hero.LifeLeeching);
        }

        [Fact]
        public void SpinningSlashHitsTheEnemiesAllAround()
        {
            MainCharacter hero = World.Hero(new Vector2(300, 300), "humans");
            SoldierMelee before = World.Npc(new SoldierMelee(), new Vector2(380, 316), 32);
            SoldierMelee behind = World.Npc(new SoldierMelee(), new Vector2(250, 316), 32);
            SoldierMelee away = World.Npc(new SoldierMelee(), new Vector2(600, 316), 32);

            AttackObject spin = World.Cast(hero, new SpinningSlash(), 4);
            // A frame limit of 1 means the spin runs exactly once.
            World.RunUntilDone(spin, new List<GameObject> { before, behind, away }, Layer, new List<MainCharacter>(), 1);

            // Damage 4 takes 7 down to 3 both in front of the hero (x = 380) and behind it (x =
            // 250), but leaves the soldier at x = 600 untouched.
            Assert.Equal(new[] { 3, 3, 7 }, new[] { before.HitPoints, behind.HitPoints, away.HitPoints });
            Assert.Equal(AttackObject.State.SlashAttack, spin.currentState);
        }

        [Fact]
        public void ArcherExplodingArrowBlowsUpWhereItStrikes()
        {
            MainCharacter hero = World.Hero(new Vector2(100, 300), "humans");
            hero.CharClass = new ArcherClass(hero);
            hero.AnimatedSprite.Rotation = MathHelper.PiOver2;
            SoldierMelee struck = World.Npc(new SoldierMelee(), new Vector2(500, 316), 32);
            SoldierMelee beside = World.Npc(new SoldierMelee(), new Vector2(510, 360), 32);
            SoldierMelee away = World.Npc(new SoldierMelee(), new Vector2(800, 316), 32);
            // With the archer class, powerattack2 gives an exploding bullet carrying the move's
            // own damage, not a damage chosen by Cast.
            List<AttackObject> attacks = World.Press(hero, "powerattack2");
            Assert.IsType<ExplodingBullet>(Assert.Single(attacks));

            World.RunUntilDone(attacks[0], new List<GameObject> { struck, beside, away }, Layer, new List<MainCharacter> { hero });

            // The struck soldier and the one beside it each lose 12, while the one 300 pixels
            // further on is outside the blast.
            Assert.Equal(new[] { 7 - 12, 7 - 12, 7 }, new[] { struck.HitPoints, beside.HitPoints, away.HitPoints });
            Assert.InRange(attacks[0].Position.X, 450, 520);
        }

        [Fact]
        public void MageLightningTeleportStrikesAtTheCursorAndTakesTheHeroThere()
        {
            MainCharacter hero = World.Hero(new Vector2(100, 300), "humans");
            hero.CharClass = new MageClass(hero);
            hero.CursorVector = new Vector2(700, 300);
            SoldierMelee there = World.Npc(new SoldierMelee(), new Vector2(690, 290), 32);
            SoldierMelee here = World.Npc(new SoldierMelee(), new Vector2(150, 300), 32);

            // Damage 5 at the cursor (700, 300): the soldier at (690, 290) is hit, and the one
            // next to the hero is not.
            AttackObject lightning = World.Cast(hero, new TeleportLightning(), 5);
            int hit = lightning.RunAttackObjectSequence(new List<GameObject> { there, here }, new List<GameObject>(), Layer, new List<MainCharacter> { hero }, World.Frame());

            Assert.Equal(1, hit);
            Assert.Equal(new[] { 7 - 5, 7 }, new[] { there.HitPoints, here.HitPoints });
            // The strike only sets this state; moving the hero is the separate
            // TransportPlayerToCursor call that follows.
            Assert.Equal(AttackObject.State.TransportToCursor, lightning.currentState);
            hero.TransportPlayerToCursor(Layer);
            // The hero ends at the corner of cell (11, 4) in 64-pixel cells, at (704, 256), not at
            // the cursor point itself.
            Assert.Equal(new Vector2(11 * 64, 4 * 64), hero.AnimatedSprite.Position);
        }
    }
}
