using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using TileEngine;
using TileGame;
using Xunit;

namespace MapPipeline.Tests
{
    [Collection("ZombieGame")]
    public class CampaignTests
    {
        readonly ZombieGame game;

        public CampaignTests(ZombieGameFixture fixture) => game = fixture.Game;

        T Get<T>(string name) => (T)typeof(ZombieGame).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);

        void Set(string name, object value) => typeof(ZombieGame).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, value);

        void Call(string name, params object[] args) => typeof(ZombieGame).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, args);

        [Fact]
        public void ANewCharacterPlaysCampaignLevelOneAndItsEndMovesOn()
        {
            // the start menu, then Campaign: a new Dwarven Viking, which loads the first level on the next frame
            Set("menuState", ZombieGame.Menus.StartMenu);
            Call("LoadLevels", 0);
            Set("menuState", ZombieGame.Menus.CreateCharacterMenu);
            Set("playerName", "Tester");
            Get<Menu>("createCharacterMenu").SelectedItem = (int)CharacterClasses.WarriorChar;
            Call("ProcessCreateCharacterMenuSelection");
            game.RunOneFrame();

            TileMap tileMap = Get<TileMap>("tileMap");
            MainCharacter player = Get<List<MainCharacter>>("players").Single();
            Assert.Equal("Go to the Castle", tileMap.MapName);
            Assert.Equal(new Vector2(64, 64), tileMap.startingPoint);
            Assert.Equal(tileMap.startingPoint, player.AnimatedSprite.Position);
            // the map's own seven monsters are on the zombies' side, kept off the cells that block them
            List<GameObject> zombies = Get<List<GameObject>>("zombieList");
            Assert.Equal(7, zombies.Count);
            Assert.All(zombies, zombie => Assert.Contains(-1, zombie.BlockedInts));
            // standing on the start, the player has met the level's opening talk
            Assert.Equal(ZombieGame.Menus.DialogueMenu, Get<ZombieGame.Menus>("menuState"));
            Assert.Equal("Watcher", Get<Dialogue>("dialogue").Talks[0].Name);

            // the end is the level's ChangeLevel event; walking onto it ends the level
            KeyValuePair<int, Event> end = tileMap.eventLayer.eventsDict.Single(e => e.Value is ChangeLevel);
            Assert.Equal(end.Value.Position * 64, tileMap.endingPoint);
            Get<Dialogue>("dialogue").Talks = new List<Talk>();
            Get<Dialogue>("dialogue").Visible = false;
            Set("menuState", ZombieGame.Menus.NoMenu);
            player.AnimatedSprite.Position = tileMap.endingPoint;
            game.RunOneFrame();

            Assert.True(end.Value.Triggered);
            Assert.Equal(ZombieGame.Menus.DialogueMenu, Get<ZombieGame.Menus>("menuState"));
        }
    }
}
