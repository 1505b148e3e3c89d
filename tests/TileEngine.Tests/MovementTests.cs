using System.Collections.Generic;
using Microsoft.Xna.Framework;
using TileEngine;
using Xunit;

namespace TileEngine.Tests
{
    public class MovementTests
    {
        /// <summary>
        /// -1 marks a wall cell.
        /// </summary>
        static readonly List<int> Walls = new List<int> { -1 };

        // a marching soldier goes its way until a wall of the collision layer stops it, then turns
        [Fact]
        public void GameObjectMovesAndIsStoppedByTheCollisionLayer()
        {
            CollisionLayer layer = World.Field(6, 6);
            SoldierMelee soldier = World.Npc(new SoldierMelee(), new Vector2(80, 100), 32);
            soldier.ActionState = GameObject.State.Marching;
            soldier.Direction = new Vector2(1, 0);
            // Set high so that only the wall ends the march.
            soldier.MAXDISTANCETOMARCH = 10000;

            float furthestRight = 0;
            for (int i = 0; i < 300; i++)
            {
                soldier.RunSequence(new List<GameObject>(), World.Frame(), new List<MainCharacter>(), layer, World.SafeArea, Vector2.Zero, "");
                // Checked on every one of the 300 frames, including those spent against the wall.
                Assert.True(CollisionFunctions.CheckCollisionWithCollisionLayer(soldier, soldier.AnimatedSprite.Position, layer, Walls));
                furthestRight = MathHelper.Max(furthestRight, soldier.AnimatedSprite.Position.X + soldier.AnimatedSprite.Width);
            }

            // it came up to the wall at x = 5 * 64 and went no further, and it has turned away from it
            Assert.InRange(furthestRight, 5 * 64 - 2, 5 * 64);
            Assert.NotEqual(new Vector2(1, 0), soldier.Direction);
        }

        // an enemy that spots the hero comes at it along an A* path around a wall between them
        [Fact]
        public void EnemyFindsItsWayAroundAWallToTheHero()
        {
            CollisionLayer layer = World.Field(12, 10);
            // The wall fills column 5, rows 1 to 4, and ends at y 320. The centre check against 5
            // * 64 records passing below it.
            for (int y = 1; y < 5; y++)
                layer.SetCellIndex(5, y, -1);
            MainCharacter hero = World.Hero(new Vector2(8 * 64, 2 * 64), "humans");
            SoldierMelee soldier = World.Npc(new SoldierMelee(), new Vector2(2 * 64 + 16, 2 * 64 + 16), 32);
            soldier.flock.Members.Add(soldier);
            List<MainCharacter> players = new List<MainCharacter> { hero };

            bool passedTheWall = false;
            // Runs for at most 1200 frames, stopping once the soldier attacks.
            for (int i = 0; i < 1200 && soldier.ActionState != GameObject.State.Attacking; i++)
            {
                soldier.RunSequence(new List<GameObject>(), World.Frame(), players, layer, World.SafeArea, Vector2.Zero, "");
                // The centre is never in a wall cell along the way.
                Assert.NotEqual(-1, layer.GetCellIndex(Engine.ConvertPositionToCell(World.Center(soldier))));
                passedTheWall |= World.Center(soldier).Y > 5 * 64;
            }

            Assert.Same(hero, soldier.AttackedTarget);
            Assert.True(passedTheWall);
            Assert.Equal(GameObject.State.Attacking, soldier.ActionState);
        }

        // an ally told to follow walks straight to its destination when nothing stands between
        [Fact]
        public void AllyFollowingWalksStraightToItsDestination()
        {
            CollisionLayer layer = World.Field(12, 6);
            SoldierMelee ally = World.Npc(new SoldierMelee(), new Vector2(100, 150), 32);
            ally.allegiance = "humans";
            ally.flock.Members.Add(ally);
            ally.ActionState = GameObject.State.Following;
            ally.Destination = new Vector2(600, 150);

            for (int i = 0; i < 120; i++)
                ally.RunSequence(new List<GameObject>(), World.Frame(), new List<MainCharacter>(), layer, World.SafeArea, Vector2.Zero, "");

            // Starting at x 100, it has to make at least 150 pixels of progress within 120 frames.
            Assert.InRange(ally.AnimatedSprite.Position.X, 250, 600);
            // Y stays within 1 pixel of 150, so the walk is a straight line.
            Assert.Equal(150, ally.AnimatedSprite.Position.Y, 1);
        }
    }
}
