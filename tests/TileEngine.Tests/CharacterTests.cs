/*
 * Runs enemies and power-ups through the game's own paths. An enemy type name is turned into its
 * texture file name and back into an instance, then stepped frame by frame against a hero at the
 * far end of a walled field. Any attack objects it releases are run each frame until the hero
 * loses a hit point. A power-up is picked up and used through gamepad button states, and its
 * effect is timed at 60 updates per second.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using TileEngine;
using Xunit;

namespace TileEngine.Tests
{
    public class CharacterTests
    {
        // The game makes an enemy from its name: ListofGameObjects.CheckType, its texture file,
        // and GetGameObjectFromTexture on the loaded texture. It comes at the hero and hurts it.
        [Theory]
        [InlineData("CommonSoldier")]
        [InlineData("SoldierFatGuy")]
        [InlineData("HumanBaby")]
        [InlineData("BossRobot")]
        [InlineData("ZombieBatMiniBoss")]
        public void EnemyMadeByItsNameComesAtTheHeroAndHurtsIt(string name)
        {
            // This name-to-file-to-object round trip is checked by comparing the resulting type
            // name with the name passed in.
            string file = ListofGameObjects.FileNameForGameObject(ListofGameObjects.CheckType("TileEngine." + name));
            GameObject enemy = ListofGameObjects.GetGameObjectFromTexture(World.NamedTexture(file));
            Assert.Equal(name, enemy.GetType().Name);

            CollisionLayer layer = World.Field(20, 11);
            enemy.AnimatedSprite.Position = new Vector2(100, 300);
            // The hero takes the opposite allegiance so the enemy treats it as a foe: zombies
            // against a human enemy, humans otherwise.
            MainCharacter hero = World.Hero(new Vector2(1100, 300), enemy.allegiance == "humans" ? "zombies" : "humans");
            List<MainCharacter> players = new List<MainCharacter> { hero };
            // The enemy starts at x = 100 and the hero at x = 1100, about 1000 pixels apart, so
            // any hit has to follow real movement.
            float startDistance = Vector2.Distance(World.Center(enemy), World.Center(hero));

            List<AttackObject> attacks = new List<AttackObject>();
            // The cap is 3000 frames, or 50 s at 60 per frame; the loop stops at the first damage
            // because World.Hero starts the hero at 40.
            for (int i = 0; i < 3000 && hero.HitPoints == 40; i++)
            {
                enemy.RunSequence(new List<GameObject>(), World.Frame(), players, layer, World.SafeArea, Vector2.Zero, "");
                if (enemy.ReleaseAttackObject)
                {
                    attacks.Add(World.Release(enemy));
                    // World.Release does not clear the flag, so it is cleared here to keep one
                    // attack from being released again on the next frame.
                    enemy.ReleaseAttackObject = false;
                }
                World.RunAttacks(attacks, new List<GameObject>(), layer, players);
                hero.PushBack = false;
            }

            Assert.True(Vector2.Distance(World.Center(enemy), World.Center(hero)) < startDistance);
            Assert.True(hero.HitPoints < 40);
        }

        // the power-ups: picked up where they lie, used with the right shoulder, they give their effect for its time
        [Fact]
        public void PowerUpGivesItsEffectForItsTime()
        {
            MainCharacter hero = World.Hero(new Vector2(100, 100), "humans");
            Invulnerability shield = new Invulnerability(World.NamedTexture(Invulnerability.DEFAULT_FILE));
            shield.AnimatedSprite.Position = new Vector2(120, 120);
            // Holding the left shoulder picks up the power-up lying beside the hero; the right
            // shoulder, set next, uses it.
            hero.NewGamePadState = new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(), new GamePadButtons(Buttons.LeftShoulder), new GamePadDPad());
            Assert.Same(shield, hero.CheckPowerUpPickUp(new List<GameObject> { shield }));

            hero.NewGamePadState = new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(), new GamePadButtons(Buttons.RightShoulder), new GamePadDPad());
            Assert.True(hero.CheckPowerUpUse());
            Assert.True(hero.PositiveEffect.Invulnerable);

            int frames = 0;
            // RunEffect returns true once the effect has run out; at 1/60 s a frame, a 10 s effect
            // takes about 600 frames, hence the range of 9.5 to 10.5 s.
            while (!hero.RunEffect(World.Frame()))
                frames++;
            Assert.InRange(frames / 60f, 9.5f, 10.5f);
            Assert.False(hero.PositiveEffect.Invulnerable);

            hero.PowerUp = new RandomPowerUp(World.NamedTexture(RandomPowerUp.DEFAULT_FILE));
            Assert.True(hero.CheckPowerUpUse());
            // The random power-up may give any one of three effects, so any of them passes.
            Assert.True(hero.PositiveEffect.Invulnerable || hero.PositiveEffect.SpeedChange > 0 || hero.PositiveEffect.FastAttack);
        }
    }
}
