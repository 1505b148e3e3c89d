/*
 * Sets up the game before the first frame: it fixes a 1280x720 back buffer and adds the dialogue
 * and scoreboard components, both switched off. It then fills lookup collections with sprite
 * textures keyed by type name, music, battle settings, map-type settings and map property sets.
 * LoadContent creates the sprite batch and loads level 0. Order matters: tileSet,
 * battleSettingsList and mapTypeSettingDict are filled before the TileMapProperties that refer to
 * them. In XNA, base.Initialize calls LoadContent, so every collection is filled before
 * LoadLevels(0) runs.
 */
#region Using Statements
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using TileEngine;

#endregion

namespace TileGame
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class ZombieGame : Game
    {
        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            //set the resolutions here
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            // The preferred sizes only set what is requested; ApplyChanges makes the device take
            // 1280x720 now, before any content is sized against it.
            graphics.ApplyChanges();

            // Adding the component to Components lets the game update and draw it each frame.
            // Turning off Enabled and Visible keeps it idle and unseen until other code switches
            // it on.
            dialogue = new Dialogue(this, Content);
            Components.Add(dialogue);
            dialogue.Enabled = false;
            dialogue.Visible = false;

            // Set up the same way as the dialogue: registered now but idle and hidden until
            // enabled.
            scoreboard = new Scoreboard(this, Content);
            Components.Add(scoreboard);
            scoreboard.Enabled = false;
            scoreboard.Visible = false;

            //load the tileset into memory
            tileSet = new Tileset(Content.Load<Texture2D>("tileset64"));

            // Each entry is added and then read back by the same key to set Name. The key must
            // match the literal exactly, or the lookup on the next line fails. Texture2D is a
            // reference type, so setting Name changes the stored texture and lets it carry its
            // asset path.
            oneOfEachZombieList.Add("CommonSoldier", Content.Load<Texture2D>("Sprites/skeletonarch"));
            oneOfEachZombieList["CommonSoldier"].Name = "Sprites/skeletonarch";
            oneOfEachZombieList.Add("SoldierGrenadier", Content.Load<Texture2D>("Sprites/troll"));
            oneOfEachZombieList["SoldierGrenadier"].Name = "Sprites/troll";
            oneOfEachZombieList.Add("SoldierDog", Content.Load<Texture2D>("Sprites/swampguy"));
            oneOfEachZombieList["SoldierDog"].Name = "Sprites/swampguy";
            oneOfEachZombieList.Add("SoldierFlameThrower", Content.Load<Texture2D>("Sprites/devil"));
            oneOfEachZombieList["SoldierFlameThrower"].Name = "Sprites/devil";
            oneOfEachZombieList.Add("SoldierMelee", Content.Load<Texture2D>("Sprites/goblin"));
            oneOfEachZombieList["SoldierMelee"].Name = "Sprites/goblin";
            oneOfEachZombieList.Add("ZombieBat", Content.Load<Texture2D>("Sprites/bat"));
            oneOfEachZombieList["ZombieBat"].Name = "Sprites/bat";
            oneOfEachZombieList.Add("CommonVampire", Content.Load<Texture2D>("Sprites/mummy"));
            oneOfEachZombieList["CommonVampire"].Name = "Sprites/mummy";
            oneOfEachZombieList.Add("MortarVampire", Content.Load<Texture2D>("Sprites/cannon"));
            oneOfEachZombieList["MortarVampire"].Name = "Sprites/cannon";
            oneOfEachZombieList.Add("Knight", Content.Load<Texture2D>("Sprites/bluewarrior"));
            oneOfEachZombieList["Knight"].Name = "Sprites/bluewarrior";
            oneOfEachZombieList.Add("Longbowman", Content.Load<Texture2D>("Sprites/longbowman"));
            oneOfEachZombieList["Longbowman"].Name = "Sprites/longbowman";
            oneOfEachZombieList.Add("Queen", Content.Load<Texture2D>("Sprites/queen"));
            oneOfEachZombieList["Queen"].Name = "Sprites/queen";
            oneOfEachZombieList.Add("Commander", Content.Load<Texture2D>("Sprites/commander"));
            oneOfEachZombieList["Commander"].Name = "Sprites/commander";
            oneOfEachZombieList.Add("EvilQueen", Content.Load<Texture2D>("Sprites/evilqueen"));
            oneOfEachZombieList["EvilQueen"].Name = "Sprites/evilqueen";
            // Mini-boss keys add the "MiniBoss" suffix to a base key and load their own separate
            // texture, not the base type's one.
            oneOfEachZombieList.Add("SoldierMeleeMiniBoss", Content.Load<Texture2D>("Sprites/minibossgoblin"));
            oneOfEachZombieList["SoldierMeleeMiniBoss"].Name = "Sprites/minibossgoblin";
            oneOfEachZombieList.Add("CommonSoldierMiniBoss", Content.Load<Texture2D>("Sprites/minibossskeletonarch"));
            oneOfEachZombieList["CommonSoldierMiniBoss"].Name = "Sprites/minibossskeletonarch";
            oneOfEachZombieList.Add("SoldierDogMiniBoss", Content.Load<Texture2D>("Sprites/minibossswampguy"));
            oneOfEachZombieList["SoldierDogMiniBoss"].Name = "Sprites/minibossswampguy";
            oneOfEachZombieList.Add("CommonVampireMiniBoss", Content.Load<Texture2D>("Sprites/minibossmummy"));
            oneOfEachZombieList["CommonVampireMiniBoss"].Name = "Sprites/minibossmummy";
            oneOfEachZombieList.Add("SoldierGrenadierMiniBoss", Content.Load<Texture2D>("Sprites/minibosstroll"));
            oneOfEachZombieList["SoldierGrenadierMiniBoss"].Name = "Sprites/minibosstroll";
            oneOfEachZombieList.Add("SoldierFlameThrowerMiniBoss", Content.Load<Texture2D>("Sprites/minibossdevil"));
            oneOfEachZombieList["SoldierFlameThrowerMiniBoss"].Name = "Sprites/minibossdevil";
            oneOfEachZombieList.Add("ZombieBatMiniBoss", Content.Load<Texture2D>("Sprites/minibossbat"));
            oneOfEachZombieList["ZombieBatMiniBoss"].Name = "Sprites/minibossbat";
            oneOfEachZombieList.Add("MortarVampireMiniBoss", Content.Load<Texture2D>("Sprites/minibosscannon"));
            oneOfEachZombieList["MortarVampireMiniBoss"].Name = "Sprites/minibosscannon";

            //now make the graphical objects used for shooting turrents/bullets, etc...
            oneOfEachAttackObjectList.Add("Bullet", Content.Load<Texture2D>("Sprites/arrow"));
            // Unlike the zombie sprites, these entries get no Name. Several keys share one asset,
            // such as "Sprites/blank" or "Sprites/arrow". The ContentManager caches by asset name,
            // so those keys end up holding the same Texture2D instance.
            oneOfEachAttackObjectList.Add("ChainLightning", Content.Load<Texture2D>("Sprites/fireball"));
            oneOfEachAttackObjectList.Add("Charge", Content.Load<Texture2D>("Sprites/blank"));
            oneOfEachAttackObjectList.Add("ExplodingBullet", Content.Load<Texture2D>("Sprites/arrowgrenade"));
            oneOfEachAttackObjectList.Add("FlameThrower", Content.Load<Texture2D>("Sprites/blank"));
            oneOfEachAttackObjectList.Add("Grenade", Content.Load<Texture2D>("Sprites/boulder"));
            oneOfEachAttackObjectList.Add("Leap", Content.Load<Texture2D>("Sprites/blank"));
            oneOfEachAttackObjectList.Add("LongSlash", Content.Load<Texture2D>("Sprites/soundwave"));
            oneOfEachAttackObjectList.Add("SoundWave", Content.Load<Texture2D>("Sprites/blank"));
            oneOfEachAttackObjectList.Add("Shotgun", Content.Load<Texture2D>("Sprites/arrow"));
            oneOfEachAttackObjectList.Add("Slash", Content.Load<Texture2D>("Sprites/soundwave"));
            oneOfEachAttackObjectList.Add("ShockWaves", Content.Load<Texture2D>("Sprites/blank"));
            oneOfEachAttackObjectList.Add("SonicShot", Content.Load<Texture2D>("Sprites/soundwave"));
            oneOfEachAttackObjectList.Add("SpinningBullets", Content.Load<Texture2D>("Sprites/arrow"));
            oneOfEachAttackObjectList.Add("StaticCharge", Content.Load<Texture2D>("Sprites/orangemagic"));
            oneOfEachAttackObjectList.Add("Stomp", Content.Load<Texture2D>("Sprites/blank"));
            oneOfEachAttackObjectList.Add("SmallFlame", Content.Load<Texture2D>("Sprites/explosion"));
            oneOfEachAttackObjectList.Add("SmallShock", Content.Load<Texture2D>("Sprites/explosion"));
            oneOfEachAttackObjectList.Add("Lightning", Content.Load<Texture2D>("Sprites/explosion"));
            oneOfEachAttackObjectList.Add("SpeedBurst", Content.Load<Texture2D>("Sprites/bluemagic"));
            oneOfEachAttackObjectList.Add("InvisibilityAttack", Content.Load<Texture2D>("Sprites/blank"));
            oneOfEachAttackObjectList.Add("PushEnemiesBack", Content.Load<Texture2D>("Sprites/leaves"));
            oneOfEachAttackObjectList.Add("Bubble", Content.Load<Texture2D>("Sprites/shield"));
            oneOfEachAttackObjectList.Add("BiteMark", Content.Load<Texture2D>("Sprites/blood"));
            oneOfEachAttackObjectList.Add("TeleportVampire", Content.Load<Texture2D>("Sprites/blank"));
            oneOfEachAttackObjectList.Add("Mortar", Content.Load<Texture2D>("Sprites/mortar"));
            oneOfEachAttackObjectList.Add("MultipleSlash", Content.Load<Texture2D>("Sprites/soundwave"));
            oneOfEachAttackObjectList.Add("Fireball", Content.Load<Texture2D>("Sprites/fireball"));
            oneOfEachAttackObjectList.Add("SpinningGrenade", Content.Load<Texture2D>("Sprites/boulder"));
            oneOfEachAttackObjectList.Add("LongFlameThrower", Content.Load<Texture2D>("Sprites/blank"));

            // Four songs go into backgroundMusic. The freeze-screen and death songs are kept in
            // their own fields instead of in this list.
            backgroundMusic.Add(Content.Load<Song>("Sounds/a breeze from alabama on x and s"));
            backgroundMusic.Add(Content.Load<Song>("Sounds/bethena on dulcimer and kalimba"));
            backgroundMusic.Add(Content.Load<Song>("Sounds/harlem rag on e grand and m tom"));
            backgroundMusic.Add(Content.Load<Song>("Sounds/st louis rag with string and s"));
            freezeScreenSong = Content.Load<Song>("Sounds/maple with  grand and taiko");
            deathMusic = Content.Load<Song>("Sounds/consumed with gun");

            // List position is the identity of each BattleSettings: later code reaches them only
            // as battleSettingsList[0] to [6]. This entry is index 0, used by "Hold the Gates" and
            // given the Commander leader below. Inserting or reordering entries shifts every one
            // of those references.
            battleSettingsList.Add(new BattleSettings("Human Castle", 2, //commander fight
                130, 300, 20, 27, 12, 0
            ));

            // Index 1: gets the Queen leader and an ExtraBorderX of 4 below, and is used by
            // "Holdout in the Hall".
            battleSettingsList.Add(new BattleSettings("Normal", 3,
                100, 400, 20, 27, 2, 0
            ));


            // Index 2: ExtraBorderX is set to 4 below; used by "Drive them Back".
            battleSettingsList.Add(new BattleSettings("Human Castle", 4,
                130, 200, 20, 27, 12, 0
            ));

            // Index 3: used by "Battle Against the Monarchy".
            battleSettingsList.Add(new BattleSettings("Zombie Castle", 4,
                120, 200, 20, 27, 12, 0
            ));

            // Index 4: gets the EvilQueen leader below. This is the only entry with a non-zero
            // last argument and a zero second-to-last one.
            battleSettingsList.Add(new BattleSettings("Normal", 3,
                120, 200, 20, 27, 0, 4
            ));

            // Index 5: used by "Monster Clash".
            battleSettingsList.Add(new BattleSettings("Normal", 3,
                150, 400, 20, 20, 6, 0
            ));

            // Index 6: the third and fourth arguments are zero here, unlike all the others. Used
            // by the standalone battleTileMapProperties.
            battleSettingsList.Add(new BattleSettings("Normal", 3,
                0, 0, 20, 20, 2, 0
            ));


            //load the  map type settings into a dictionary
            //                                        GroupsOfLittles, BigGuys, MedGuys, SmallGuys, Santas, ShopTrees, Cabins, TallCabins
            mapTypeSettingDict.Add("Forest", new MapTypeSettings(      2,              0,      10,       0,         4,         0,      0,        0));

            // Each key here is looked up by exact string when the map property sets are built
            // below. A key that is renamed or missing breaks those lookups.
            mapTypeSettingDict.Add("Castle", new MapTypeSettings(      0,              4,      0,        2,         4,         2,      0,        0));

            mapTypeSettingDict.Add("Walls",  new MapTypeSettings(      2,              0,      10,       0,         0,         4,      1,        0));

            mapTypeSettingDict.Add("Desert", new MapTypeSettings(      6,              0,      10,       0,         8,         0,      0,        0));

            mapTypeSettingDict.Add("Hall Battle", new MapTypeSettings(      0,      4,      4,        2,         0,         6,      0,        0));

            // Same values as "Desert"; kept under its own key for the "Monster Clash" battle map.
            mapTypeSettingDict.Add("Desert Battle", new MapTypeSettings(      6,              0,      10,       0,         8,         0,      0,        0));

            // Same values as "Forest"; used only by battleTileMapProperties.
            mapTypeSettingDict.Add("Field Battle", new MapTypeSettings(      2,              0,      10,       0,         4,         0,      0,        0));

            // By the column header above, Lava asks for 8 BigGuys, 6 SmallGuys, 6 ShopTrees, 8
            // Cabins and 4 TallCabins, and no littles, MedGuys or Santas. It is the only type with
            // TallCabins.
            mapTypeSettingDict.Add("Lava", new MapTypeSettings(      0,              8,      0,       6,         0,         6,      8,        4));

            //leaders for the battles
            battleSettingsList[0].Leaders.Add(new Commander());
            // Leaders are attached after construction and by index, so these lines rely on the
            // list order built above.
            battleSettingsList[1].Leaders.Add(new Queen());
            battleSettingsList[4].Leaders.Add(new EvilQueen());

            // Border extras are set on the two Normal battles that use indices 1 and 2 (the hall
            // and "Drive them Back"); the other settings keep the values their constructor gives.
            battleSettingsList[1].ExtraBorderX = 4;
            battleSettingsList[1].ExtraBorderY = 0;
            battleSettingsList[2].ExtraBorderX = 4;
            battleSettingsList[2].ExtraBorderY = 0;

            // A single pre-level effect is registered with a 3f value.
            preLevelEffects.Add(new PreLevelEffects(3f, "string"));

            //World Map Property list 
            tileMapProperties.Add(new TileMapProperties(70, 70, tileSet, 0, mapTypeSettingDict["Forest"], "", 1, "Normal", "Go to the Castle", 6, false, 0, true, null, null)); //begin level
            // The world-map list holds thirteen entries, as does maps below. Entries that pass a
            // BattleSettings are small, 20 to 25 tiles by 13 to 17, and use 3 as the fourth
            // argument. The exploring maps pass null there and run from 50x100 up to 150x150.
            tileMapProperties.Add(new TileMapProperties(80, 80, tileSet, 0, mapTypeSettingDict["Forest"], "FirstBoss", 1, "Normal", "Journey On", 10, false, 0, true, null, null)); //1st boss area
            tileMapProperties.Add(new TileMapProperties(20, 13, tileSet, 3, mapTypeSettingDict["Walls"], "", 0, "Normal", "Hold the Gates", 10, false, 0, false, battleSettingsList[0], null)); //human fortress
            tileMapProperties.Add(new TileMapProperties(100, 100, tileSet, 1, mapTypeSettingDict["Castle"], "", 2, "Normal", "Castle Entryway", 0, false, 5, true, null, null)); //zombie castle
            tileMapProperties.Add(new TileMapProperties(120, 120, tileSet, 1, mapTypeSettingDict["Castle"], "BossTank", 2, "Normal", "Up the Tower", 0, false, 7, true, null, null)); //zombie castle
            tileMapProperties.Add(new TileMapProperties(24, 17, tileSet, 3, mapTypeSettingDict["Hall Battle"], "", 0, "Normal", "Holdout in the Hall", 10, false, 0, false, battleSettingsList[1], null)); //human medieval hall
            tileMapProperties.Add(new TileMapProperties(25, 13, tileSet, 3, mapTypeSettingDict["Walls"], "", 0, "Normal", "Drive them Back", 10, false, 0, false, battleSettingsList[2], null)); //second battle area
            tileMapProperties.Add(new TileMapProperties(50, 100, tileSet, 0, mapTypeSettingDict["Desert"], "", 2, "Normal", "Banished", 8, false, 0, true, null, null)); //banished from castle
            tileMapProperties.Add(new TileMapProperties(100, 75, tileSet, 0, mapTypeSettingDict["Desert"], "BatBoss", 1, "Normal", "No Dessert in the Desert", 8, false, 0, true, null, null)); //2nd boss
            tileMapProperties.Add(new TileMapProperties(20, 13, tileSet, 3, mapTypeSettingDict["Desert Battle"], "", 0, "Normal", "Monster Clash", 10, false, 0, false, battleSettingsList[5], null)); //3rd battle area
            tileMapProperties.Add(new TileMapProperties(100, 150, tileSet, 0, mapTypeSettingDict["Lava"], "", 2, "Normal", "Can Smell the Soup", 8, false, 0, true, null, null)); //before evil queen
            // The final boss area is the largest map, 150 by 150, and reuses the Lava settings of
            // the map before it.
            tileMapProperties.Add(new TileMapProperties(150, 150, tileSet, 1, mapTypeSettingDict["Lava"], "BabyBoss", 0, "Normal", "Final Corner", 0, false, 7, false, null, null)); //final boss area
            tileMapProperties.Add(new TileMapProperties(20, 13, tileSet, 3, mapTypeSettingDict["Walls"], "", 0, "Normal", "Battle Against the Monarchy", 10, false, 0, false, battleSettingsList[3], null)); //final battle area


            // Quick-play maps grow from 50 to 75 to 100 tiles square, and their twelfth argument
            // rises with them from 1 to 3.
            quickTileMapProperties.Add(new TileMapProperties(50, 50, tileSet, 0, mapTypeSettingDict["Forest"], "", 0, "Normal", "Small", 10, false, 1, false, null, null));
            quickTileMapProperties.Add(new TileMapProperties(75, 75, tileSet, 0, mapTypeSettingDict["Forest"], "", 0, "Normal", "Medium", 9, false, 2, false, null, null));
            quickTileMapProperties.Add(new TileMapProperties(100, 100, tileSet, 0, mapTypeSettingDict["Forest"], "", 0, "Normal", "Large", 9, false, 3, false, null, null));

            // Maze Race has a single property set rather than a list, built on the Desert map
            // type.
            mazeRaceTileMapProperties = new TileMapProperties(75, 75, tileSet, 0, mapTypeSettingDict["Desert"], "", 0, "Normal", "Maze Race", 9, false, 0, false, null, null);


            // Two tutorial maps, 30x30 and 50x50, both on Forest settings with a zero in the tenth
            // argument.
            tutorialMapProperties.Add(new TileMapProperties(30, 30, tileSet, 0, mapTypeSettingDict["Forest"], "", 0, "Normal", "Tutorial", 0, false, 1, false, null, null));
            tutorialMapProperties.Add(new TileMapProperties(50, 50, tileSet, 0, mapTypeSettingDict["Forest"], "", 0, "Normal", "Tutorial Two", 0, false, 1, false, null, null));

            // Standalone battle map set: the same 20x13 size as the story battles, paired with
            // battle settings index 6.
            battleTileMapProperties = new TileMapProperties(20, 13, tileSet, 3, mapTypeSettingDict["Field Battle"], "", 1, "Normal", "Battle Time", 10, false, 0, false, battleSettingsList[6], null);

            //MAP LIST
            maps.Add(@"Maps/level1");
            // Content paths are verbatim strings, level1 through level13, in order.
            maps.Add(@"Maps/level2");
            maps.Add(@"Maps/level3");
            maps.Add(@"Maps/level4");
            maps.Add(@"Maps/level5");
            maps.Add(@"Maps/level6");
            maps.Add(@"Maps/level7");
            maps.Add(@"Maps/level8");
            maps.Add(@"Maps/level9");
            maps.Add(@"Maps/level10");
            maps.Add(@"Maps/level11");
            maps.Add(@"Maps/level12");
            maps.Add(@"Maps/level13");

            // Loaded like the other sprites through Content, so it is ready before any level is
            // drawn.
            targetedIcon = Content.Load<Texture2D>("Sprites/targeted");



            // base.Initialize initializes the components added above and then calls LoadContent.
            // Every collection filled here must therefore be complete before this line.
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new AlignedSpriteBatch(GraphicsDevice);
            // Runs after spriteBatch exists and after Initialize has filled every settings
            // collection that level loading can read.
            LoadLevels(0);
        }
    }
}
