using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using TileEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TileEngine.Tests
{
    // What the tests put the engine's objects in: frames, an open field walled in, a hero,
    // and (for the code that picks a game object by its texture's name) named textures.
    static class World
    {
        public static readonly Rectangle SafeArea = new Rectangle(0, 0, 1280, 720);

        public static GameTime Frame(double seconds = 1.0 / 60)
        {
            // The total time is zero and only the elapsed time is set; the default elapsed time is
            // one 60th of a second.
            return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
        }

        // width x height cells, the border blocked (-1) like the generated levels' walls
        public static CollisionLayer Field(int width, int height)
        {
            CollisionLayer layer = new CollisionLayer(width, height);
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                    if (x == 0 || y == 0 || x == width - 1 || y == height - 1)
                        layer.SetCellIndex(x, y, -1);
            return layer;
        }

        public static MainCharacter Hero(Vector2 position, string allegiance)
        {
            MainCharacter hero = new MainCharacter(PlayerIndex.One);
            // The sprite has no texture, because these tests never draw the hero.
            hero.AnimatedSprite = new AnimatedSprite(null, 64, 64, 4);
            hero.AnimatedSprite.Position = position;
            hero.AnimatedSprite.Speed = 1.9f;
            hero.allegiance = allegiance;
            hero.CharClass = new WarriorClass(hero);
            hero.StartHitPoints = hero.HitPoints = 40;
            return hero;
        }

        public static T Npc<T>(T go, Vector2 position, int size) where T : GameObject
        {
            go.AnimatedSprite = new AnimatedSprite(null, size, size, 4);
            go.AnimatedSprite.Position = position;
            go.AnimatedSprite.Speed = 2;
            return go;
        }

        public static Vector2 Center(GameObject go)
        {
            return go.AnimatedSprite.Position + go.AnimatedSprite.Center;
        }

        // the attack object the game releases for go's current attack (UpdateNoMenu: SetUpAttackObject(h, texture, damage))
        public static AttackObject Release(GameObject go)
        {
            // The attack object is released without a texture, with the damage of go's current
            // attack.
            return ListOfAttackObjects.SetUpAttackObject(go, null, go.CurrentAttack.Damage);
        }

        // the hero's own attack of that type, as MainCharacter.CheckHumanAttack picks it and the game releases it
        public static AttackObject Cast(MainCharacter hero, AttackObject kind, int damage)
        {
            // Range 300 and the name "powerattack1" are used for every kind; only the kind and the
            // damage vary.
            hero.CurrentAttack = new Attack(kind, 300, 0f, hero, false, "powerattack1", 0f, 0f, damage);
            return Release(hero);
        }

        // the hero presses the button of a move: MainCharacter.CheckHumanAttack picks the attacks,
        // and the game releases one attack object for each (UpdateNoMenu)
        public static List<AttackObject> Press(MainCharacter hero, string move)
        {
            // Only the moves with that name are queued. The queue is cleared after the check so
            // the next press starts empty.
            foreach (Move m in hero.InputAttack.Moves)
                if (m.Name == move)
                    hero.InputAttack.PlayerMoves.Add(m);
            hero.CheckHumanAttack();
            hero.InputAttack.PlayerMoves.Clear();

            List<AttackObject> released = new List<AttackObject>();
            foreach (Attack a in hero.CurrentAttacks)
            {
                hero.CurrentAttack = a;
                AttackObject ao = ListOfAttackObjects.SetUpAttackObject(hero, null, a.Damage);
                // The attack object is raised to its attack's level, as the game does once it is
                // released.
                ao.LevelUp(a.Level);
                released.Add(ao);
            }
            hero.CurrentAttacks.Clear();
            return released;
        }

        // one update of the game's attack objects (UpdateNoMenu): each runs, releases what it creates,
        // and goes once it is done or has left its mark
        public static void RunAttacks(List<AttackObject> attacks, List<GameObject> targets, CollisionLayer layer, List<MainCharacter> players)
        {
            List<AttackObject> created = new List<AttackObject>();
            // This loops over a copy because the loop removes from attacks. The created objects
            // join only after the loop, so they first run on the next call.
            foreach (AttackObject ao in attacks.ToArray())
            {
                ao.RunAttackObjectSequence(targets, new List<GameObject>(), layer, players, Frame());
                if (ao.currentState == AttackObject.State.Shotgun)
                    ao.CreateShotgun(created, ao);
                else if (ao.currentState == AttackObject.State.Spinning)
                    ao.CreateSpinning(created, ao);
                else if (ao.currentState == AttackObject.State.GemFire)
                    ao.CreateNewBullet(created, ao);
                else if (ao.currentState == AttackObject.State.MultiSlash)
                    ao.CreateMultiSlash(created, ao);

                // Attack objects in these states stay for the next update; any other state removes
                // them after this run.
                if (ao.currentState != AttackObject.State.Normal && ao.currentState != AttackObject.State.GemFire &&
                    ao.currentState != AttackObject.State.Bomb && ao.currentState != AttackObject.State.HitSomethingBig &&
                    ao.currentState != AttackObject.State.Shock && ao.currentState != AttackObject.State.ShortArrow &&
                    ao.currentState != AttackObject.State.Arrow)
                    attacks.Remove(ao);
            }
            attacks.AddRange(created);
        }

        // runs an attack object the way the game does until it says it is done (or a frame limit)
        public static int RunUntilDone(AttackObject ao, List<GameObject> enemies, CollisionLayer layer, List<MainCharacter> players, int frames = 600)
        {
            int hits = 0;
            // The loop stops at Done, or after the frame limit (ten seconds at the default 600).
            for (int i = 0; i < frames && ao.currentState != AttackObject.State.Done; i++)
                hits += ao.RunAttackObjectSequence(enemies, new List<GameObject>(), layer, players, Frame());
            return hits;
        }

        static Game game;

        public static GraphicsDevice Device
        {
            get
            {
                // This is called only to create the game and its device if none exists yet; the
                // texture is discarded.
                NamedTexture("");
                return game.GraphicsDevice;
            }
        }

        // A texture with a content name, as Content.Load gives it; the graphics device comes from a hidden Game.
        public static Texture2D NamedTexture(string name)
        {
            // One Game serves the whole process and is created on first use; the assembly runs its
            // tests one at a time because of this shared static.
            if (game == null)
            {
                game = new Game();
                // The device is created directly, without running the game.
                GraphicsDeviceManager graphics = new GraphicsDeviceManager(game);
                ((IGraphicsDeviceManager)graphics).CreateDevice();
            }
            return new Texture2D(game.GraphicsDevice, 64, 64) { Name = name };
        }
    }
}
