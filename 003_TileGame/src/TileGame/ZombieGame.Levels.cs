/*
 * Builds the game state for a level or for the start menu. It clears every per-level list and
 * menu, then either restores the start menu's options and music and stops, or builds a tile map
 * for the active mode (quick play, maze race, tutorial, battle or campaign). It then places and
 * re-equips each player, loads map objects into the render list, flocks and allegiance lists, and
 * adds battle leaders. Last it sets up speaker portraits, pause and game-over menus and opening
 * dialogue, and saves campaign progress. The mode flags, currentLevel and resetLevel must be set
 * before the call, since they pick the branch.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using TileEngine;

namespace TileGame
{
    public partial class ZombieGame : Microsoft.Xna.Framework.Game {
        /// <summary>
        /// The ind argument is not read; currentLevel picks the level. Nothing is torn down while
        /// the point-hit screen is up.
        /// </summary>
        private void LoadLevels(int ind)
        {
            if (menuState == ZombieGame.Menus.PointHitMenu)
            {
                return;
            }

            // Every list and menu is emptied before anything is added, so objects, particles and
            // menu items from the previous level do not carry over and menu items do not pile up
            // on repeated loads.
            renderList.Clear();
            humanList.Clear();
            zombieList.Clear();
            neutralList.Clear();
            freezeCameraUntilDeadGameObjects.Clear();
            deleteGameObjectList.Clear();
            attackObjectList.Clear();
            attackObjectToCreateList.Clear();
            deleteAttackObjectList.Clear();
            bosses.Clear();
            miniBosses.Clear();
            flockList.Clear();
            particles.Clear();
            deleteParticles.Clear();
            onScreenMessages.Clear();
            trackingParticles.Clear();
            talkerTextDictionary.Clear();
            pauseMenu.ItemList.Clear();
            verifyDeleteSavedGameMenu.ItemList.Clear();
            startMenu.ItemList.Clear();
            quickPlayMenu.ItemList.Clear();
            gameOverMenu.ItemList.Clear();
            loadSaveGamesMenu.ItemList.Clear();
            characterInfoMenu.ItemList.Clear();
            characterEnterGameMenu.ItemList.Clear();
            battleMenu.ItemList.Clear();
            battleSettingsMenu.ItemList.Clear();
            volumeMenu.ItemList.Clear();
            message = "";
            showMessage = false;
            camera = new Camera();

            // Start-menu path: menus and static textures are rebuilt and the game state is
            // returned to its defaults. No tile map is loaded, so the method returns before any
            // level code runs.
            if (menuState == ZombieGame.Menus.StartMenu || menuState == ZombieGame.Menus.PointHitMenu)
            {
                // The controller of the first player is kept in playerIndex before the player list
                // is emptied.
                if (players.Count > 0)
                {
                    playerIndex = players[0].PlayersIndex;
                }
                players.Clear();
                splashScreen = Content.Load<Texture2D>("Sprites/splashScreen");
                menuSelectBubble = Content.Load<Texture2D>("Sprites/menuselectbubble");
                controllerA = Content.Load<Texture2D>("Sprites/xboxControllerButtonA");
                controllerB = Content.Load<Texture2D>("Sprites/xboxControllerButtonB");
                controllerY = Content.Load<Texture2D>("Sprites/xboxControllerButtonY");
                controllerX = Content.Load<Texture2D>("Sprites/xboxControllerButtonX");
                controllerRightStick = Content.Load<Texture2D>("Sprites/xboxControllerRightThumbstick");
                controllerLeftStick = Content.Load<Texture2D>("Sprites/xboxControllerLeftThumbstick");
                controllerRight = Content.Load<Texture2D>("Sprites/xboxControllerRightShoulder");
                controllerLeft = Content.Load<Texture2D>("Sprites/xboxControllerLeftShoulder");
                controllerRightTrigger = Content.Load<Texture2D>("Sprites/xboxControllerRightTrigger");
                controllerLeftTrigger = Content.Load<Texture2D>("Sprites/xboxControllerLeftTrigger");
                controllerStart = Content.Load<Texture2D>("Sprites/xboxControllerStart");
                downArrow = Content.Load<Texture2D>("Sprites/downarrow");
                upArrow = Content.Load<Texture2D>("Sprites/uparrow");
                barIcon = Content.Load<Texture2D>("Sprites/bar");
                box = Content.Load<Texture2D>("Sprites/box");
                stars = Content.Load<Texture2D>("Sprites/stars");
                xmark = Content.Load<Texture2D>("Sprites/xmark");
                dialogueBox = Content.Load<Texture2D>("Sprites/dialoguebox");
                createCharacterMenu.ItemList.Clear();
                exitGameMenu.ItemList.Clear();
                startMenu.ItemList.Add("Campaign Mode");
                startMenu.ItemList.Add("Quick Play Mode");
                startMenu.ItemList.Add("Maze Race");
                startMenu.ItemList.Add("Battle Mode");
                startMenu.ItemList.Add("Tutorial");
                startMenu.ItemList.Add("High Scores");
                startMenu.ItemList.Add("View Credits");
                startMenu.ItemList.Add("Exit");
                // The purchase option is offered only while the game runs as a trial.
                if (Guide.IsTrialMode)
                {
                    startMenu.ItemList.Add("Purchase Game!!!");
                }
                playerIndexList.Add(PlayerIndex.One);
                playerIndexList.Add(PlayerIndex.Two);
                playerIndexList.Add(PlayerIndex.Three);
                playerIndexList.Add(PlayerIndex.Four);
                // The kept controller is removed from the list, which leaves the other controllers
                // for extra players to pick from.
                playerIndexList.Remove(playerIndex);
                exitGameMenu.ItemList.Add("No, I don't want to Exit!");
                exitGameMenu.ItemList.Add("Yes, I do want to exit!");
                battleMenu.ItemList.Add("One Player");
                battleMenu.ItemList.Add("Two Player");
                battleSettingsMenu.ItemList.Add("Allies");
                battleSettingsMenu.ItemList.Add("Enemies");
                battleSettings = new BattleSettings();
                quickPlayLevel = 1;
                introMusic = Content.Load<Song>("Sounds/zipline");
                // MediaPlayer is used only when the game has control of playback, so music the
                // user is already playing is not interrupted.
                if (MediaPlayer.GameHasControl)
                {
                    MediaPlayer.Play(introMusic);
                }
                quickPlay = false;
                mazeRace = false;
                tutorial = false;
                battleMode = false;
                quickPlayLevel = 1;
                currentLevel = 0;
                raceToEnd = false;
                numberOfKills = 0;
                fireworks = new Fireworks();
                return;
            }

            // Each mode stops the intro music and then builds its own map. When resetLevel is set,
            // the quick-play, tutorial and campaign branches reset the existing map in place
            // instead of building a new one. They clear the flag so the next load builds normally,
            // and send players back to the start.
            if (quickPlay)
            {
                if (MediaPlayer.GameHasControl)
                {
                    MediaPlayer.Stop();
                }
                if (!resetLevel)
                {
                    tileMap = new TileMap();
                    tileMap = new TileMap(quickTileMapProperties[currentLevel]);
                    tileMap.MapName = "Level " + quickPlayLevel.ToString();
                }
                else
                {
                    tileMap.ResetLevel(quickTileMapProperties[currentLevel]);
                    resetLevel = false;
                    ResetPlayersToStart();
                }
            }
            else if (mazeRace)
            {
                if (MediaPlayer.GameHasControl)
                {
                    MediaPlayer.Stop();
                }
                tileMap = new TileMap();
                // Maze race and battle mode always build a fresh map and never take the reset
                // path.
                tileMap = new TileMap(mazeRaceTileMapProperties);
                tileMap.MapName = "Maze Race " + quickPlayLevel.ToString();
            }
            else if (tutorial)
            {
                if (MediaPlayer.GameHasControl)
                {
                    MediaPlayer.Stop();
                }
                if (!resetLevel)
                {
                    tileMap = new TileMap();
                    tileMap = new TileMap(tutorialMapProperties[currentLevel]);
                }
                else
                {
                    tileMap.ResetLevel(tutorialMapProperties[currentLevel]);
                    resetLevel = false;
                    ResetPlayersToStart();
                }
            }
            else if (battleMode)
            {
                if (MediaPlayer.GameHasControl)
                {
                    MediaPlayer.Stop();
                }
                tileMap = new TileMap();
                tileMap = new TileMap(battleTileMapProperties);
                // Battle maps take their ally and enemy counts from the battle settings the player
                // picked.
                tileMap.NumberOfAllies = battleSettings.numberAllies;
                tileMap.NumberOfEnemies = battleSettings.numberEnemies;
            }
            else
            {
                if (MediaPlayer.GameHasControl)
                {
                    MediaPlayer.Stop();
                }
                if (!resetLevel)
                {
                    tileMap = new TileMap();
                    // Campaign maps come from the content pipeline by asset name and are then set
                    // up with the matching properties entry, so maps and tileMapProperties must
                    // share the same indexing.
                    tileMap = Content.Load<TileMap>(maps[currentLevel]);
                    tileMap.SetUpLevel(tileMapProperties[currentLevel]);
                }
                else
                {
                    tileMap.ResetLevel(tileMapProperties[currentLevel]);
                    resetLevel = false;
                    ResetPlayersToStart();
                }

                // When normalHallLong is 3, the map's own battle setting supplies the counts.
                // Otherwise the spawn and mini-boss numbers are chosen below.
                if (tileMap.normalHallLong == 3)
                {
                    tileMap.NumberOfAllies = tileMap.BattleSetting.numberAllies;
                    tileMap.NumberOfEnemies = tileMap.BattleSetting.numberEnemies;
                }
                else
                {
                    // A map has a boss if any event in its event layer is a BossFight.
                    foreach (KeyValuePair<int, Event> pair in tileMap.eventLayer.eventsDict)
                    {
                        if (pair.Value.GetType() == typeof(BossFight))
                        {
                            tileMap.HasBoss = true;
                        }
                    }

                    // Levels below 5 get 10 group spawns and levels above 5 get 15. Mini-bosses
                    // are set to 2 only when there is no boss. Level 5 matches neither branch, so
                    // its counts stay as the map set them.
                    if (currentLevel < 5)
                    {
                        tileMap.NumberOfGroupSpawns = 10;
                        if (!tileMap.HasBoss)
                        {
                            tileMap.NumberOfMiniBosses = 2;
                        }
                    }
                    else if (currentLevel > 5)
                    {
                        tileMap.NumberOfGroupSpawns = 15;
                        if (!tileMap.HasBoss)
                        {
                            tileMap.NumberOfMiniBosses = 2;
                        }
                    }
                }
            }

            // A map with a pre-level effect switches the game to that menu state, so the effect is
            // shown before play.
            if (tileMap.PreLevelEffect != null)
            {
                menuState = ZombieGame.Menus.PreLevelEffectsMenu;
                preLevelEffect = tileMap.PreLevelEffect;
            }
            level = tileMap.MapName;
            displayLevel = 1.5f;
            // The camera locks onto the map's starting point, sized to the current viewport.
            camera.LockToTarget(tileMap.startingPoint, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
            // Triggered state is cleared on all events before the player loop. The loop can then
            // mark spawn events as triggered again for a restart at the boss, so this order
            // matters.
            tileMap.eventLayer.UnTriggerAllEvents();
            vision = Content.Load<Texture2D>("Sprites/vision");
            healthbar = Content.Load<Texture2D>("Sprites/healthbar");
            menuSelectBubble = Content.Load<Texture2D>("Sprites/menuselectbubble");
            healthpackTexture = Content.Load<Texture2D>("Sprites/healthpack");
            soundEffects.Add(Content.Load<SoundEffect>("Sounds/smack"));
            soundEffects.Add(Content.Load<SoundEffect>("Sounds/gunfire"));
            explosion = Content.Load<Texture2D>("Sprites/explosion");
            slashEffect = Content.Load<Texture2D>("Sprites/slasheffect");
            soundWaveEffect = Content.Load<Texture2D>("Sprites/soundwave");
            bloodTexture = Content.Load<Texture2D>("Sprites/blood");
            // Shuffle is turned on and the next song is started, so each level begins with a
            // different track.
            if (MediaPlayer.GameHasControl)
            {
                MediaPlayer.Stop();
                MediaPlayer.IsShuffled = true;
                MediaPlayer.MoveNext();
            }
            flockList.Clear();
            numberZombiesToSpawnDictionary.Clear();
            // A fresh pause menu is created and filled near the end of this method.
            pauseMenu = new Menu();

            // playerNumber tells the first player (index 0) apart from the rest, which share the
            // second player's textures and start values.
            int playerNumber = 0;
            foreach (MainCharacter player in players)
            {
                // Dead players are revived with the default animation before they are placed.
                if (!player.Alive)
                {
                    player.Alive = true;
                    player.AnimatedSprite.CurrentFrameSequenceName = "default";
                }

                Texture2D playerTexture;
                Texture2D cursorTexture;
                // Zombie levels use the zombie-hero sprites and fixed starting hit points. The
                // other branch picks sprites by character class.
                if (tileMap.TypeOfLevel == "ZombieLevel")
                {
                    if (playerNumber == 0)
                    {
                        playerTexture = Content.Load<Texture2D>("Sprites/zombiehero1");
                        cursorTexture = Content.Load<Texture2D>("Sprites/cursor1");
                        // The first player starts with player1StartHP. Every other player starts
                        // with player2StartHP.
                        player.HitPoints = player1StartHP;
                    }
                    else
                    {
                        playerTexture = Content.Load<Texture2D>("Sprites/zombiehero2");
                        cursorTexture = Content.Load<Texture2D>("Sprites/cursor2");
                        player.HitPoints = player2StartHP;
                    }
                    player.ChangeTextures(playerTexture, tileMap.TypeOfLevel, cursorTexture);
                    player.AnimatedSprite.Position = tileMap.startingPoint;
                    renderList.Add(player);
                    player.CursorVector = new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height / 2);
                }
                else
                {
                    if (playerNumber == 0)
                    {
                        // Warriors and archers have their own sprites. Any other class falls back
                        // to the fairy sprite.
                        if (player.CharClass.GetType() == typeof(WarriorClass))
                            playerTexture = Content.Load<Texture2D>("Sprites/dwarf1");
                        else if (player.CharClass.GetType() == typeof(ArcherClass))
                            playerTexture = Content.Load<Texture2D>("Sprites/archer1");
                        else
                            playerTexture = Content.Load<Texture2D>("Sprites/fairy1");
                        cursorTexture = Content.Load<Texture2D>("Sprites/cursor1");
                        player.SetUpHitPointsAndEnergy();
                    }
                    else
                    {
                        if (player.CharClass.GetType() == typeof(WarriorClass))
                            playerTexture = Content.Load<Texture2D>("Sprites/dwarf2");
                        else if (player.CharClass.GetType() == typeof(ArcherClass))
                            playerTexture = Content.Load<Texture2D>("Sprites/archer2");
                        else
                            playerTexture = Content.Load<Texture2D>("Sprites/fairy2");
                        cursorTexture = Content.Load<Texture2D>("Sprites/cursor2");
                        player.SetUpHitPointsAndEnergy();
                    }
                    player.ChangeTextures(playerTexture, tileMap.TypeOfLevel, cursorTexture);

                    // Attack cooldowns and status flags are cleared, so each level starts with
                    // every attack ready and no leftover invisibility, invulnerability or
                    // pushback.
                    foreach (Attack attack in player.CharClass.ListOfAttacks)
                    {
                        attack.CoolDown = 0f;
                    }
                    player.ActionState = GameObject.State.Moving;
                    player.Invisibility = false;
                    player.Invulnerable = false;
                    player.PushBack = false;

                    // Restarting after reaching the boss puts each player three tiles down and
                    // right of the BossFight event (tile coordinates times 64 pixels) and centres
                    // the camera on the event. Spawn events are set to already-triggered and
                    // non-repeating, so the zombies in front of the boss do not spawn again.
                    if (tileMap.ReachedBoss)
                    {
                        foreach (KeyValuePair<int, Event> pair in tileMap.eventLayer.eventsDict)
                        {
                            if (pair.Value.GetType() == typeof(BossFight))
                            {
                                player.AnimatedSprite.Position = (pair.Value.Position + new Vector2(3f, 3f)) * 64f;
                                camera.Position = new Vector2(pair.Value.Position.X * 64f, pair.Value.Position.Y * 64f) - new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height / 2);
                            }
                            if (pair.Value.GetType() == typeof(SpawnZombies))
                            {
                                pair.Value.Triggered = true;
                                pair.Value.TriggerByDistanceToGoal = false;
                                pair.Value.RepeatTrigger = false;
                                pair.Value.FreezeCamera = false;
                            }
                        }
                        player.allegiance = "humans";
                    }
                    else if (tileMap.normalHallLong != 3 || ((!battleMode || playerNumber == 0 || battleSettings.coopMode) && tileMap.BattleSetting.type == "Human Castle"))
                    {
                        player.AnimatedSprite.Position = tileMap.startingPoint;
                        player.allegiance = "humans";
                    }
                    else if ((playerNumber == 0 || battleSettings.coopMode) && tileMap.BattleSetting.type != "Zombie Castle")
                    {
                        player.AnimatedSprite.Position = tileMap.startingPoint;
                        player.allegiance = "humans";
                    }
                    else if (playerNumber == 0 || battleSettings.coopMode)
                    {
                        player.AnimatedSprite.Position = tileMap.endingPoint;
                        player.allegiance = "humans";
                    }
                    else
                    {
                        player.AnimatedSprite.Position = tileMap.endingPoint;
                        player.allegiance = "zombies";
                    }

                    player.CursorVector = new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height / 2);
                    // The class object is replaced by a new instance of the same exact type, bound
                    // to this player. A class of any other type keeps its existing object.
                    if (player.CharClass.GetType() == typeof(WarriorClass))
                    {
                        player.CharClass = new WarriorClass(player);
                    }
                    else if (player.CharClass.GetType() == typeof(ArcherClass))
                    {
                        player.CharClass = new ArcherClass(player);
                    }
                    else if (player.CharClass.GetType() == typeof(MageClass))
                    {
                        player.CharClass = new MageClass(player);
                    }

                    // Level-based attack setup runs only in campaign mode. The other modes keep
                    // the class's default attacks.
                    if (!quickPlay && !mazeRace && !tutorial && !battleMode)
                    {
                        player.SetUpAttacksForLevel(currentLevel);
                    }
                    renderList.Add(player);
                }
                playerNumber++;
            }

            // Each texture named by the object layer is loaded and given its asset path as its
            // Name before the list goes to LoadAnimatedSpriteLayer, which builds the map's game
            // objects.
            List<string> gameObjectFileNames = new List<string>();
            gameObjectFileNames = tileMap.GameObjectLayer.GetGameObjectFilesNames();
            List<Texture2D> gameObjectTextures = new List<Texture2D>();
            foreach (string fileName in gameObjectFileNames)
            {
                Texture2D texture = Content.Load<Texture2D>(fileName);
                texture.Name = fileName;
                gameObjectTextures.Add(texture);
            }
            List<GameObject> gameObjects = tileMap.GameObjectLayer.LoadAnimatedSpriteLayer(gameObjectTextures);

            // One flock is made per side. Objects whose allegiance is not humans, zombies or
            // neutrals are still rendered but join no flock.
            Flock zombieFlock = new Flock(0, 150f, 125f, 0.1f);
            currentFlock++;
            Flock humanFlock = new Flock(1, 100f, 75f, 0.25f);
            currentFlock++;
            Flock neutralFlock = new Flock(1, 100f, 75f, 0.25f);
            currentFlock++;
            foreach (GameObject gameObject in gameObjects)
            {
                renderList.Add(gameObject);
                if (gameObject.allegiance == "humans")
                {
                    gameObject.flock = humanFlock;
                    humanFlock.Members.Add(gameObject);
                }
                else if (gameObject.allegiance == "zombies")
                {
                    gameObject.flock = zombieFlock;
                    zombieFlock.Members.Add(gameObject);
                }
                else if (gameObject.allegiance == "neutrals")
                {
                    gameObject.flock = neutralFlock;
                    neutralFlock.Members.Add(gameObject);
                }
            }
            // The add order makes flockList[0] the human flock, [1] the zombie flock and [2] the
            // neutral flock. The leader code below depends on those indexes.
            flockList.Add(humanFlock);
            flockList.Add(zombieFlock);
            flockList.Add(neutralFlock);

            // For battle maps with leaders, each leader is made fresh from the oneOfEachZombieList
            // entry named by the second dot-separated part of its type name. Its start and current
            // hit points are both raised by half: 200 becomes 300.
            if (tileMap.normalHallLong == 3 && tileMap.BattleSetting.Leaders.Count != 0)
            {
                foreach (GameObject leader in tileMap.BattleSetting.Leaders)
                {
                    string[] typeNameParts = leader.GetType().ToString().Split('.');
                    GameObject leaderObject = ListofGameObjects.GetGameObjectFromTexture(oneOfEachZombieList[typeNameParts[1]]);
                    leaderObject.StartHitPoints = (int)(leaderObject.StartHitPoints * 1.5);
                    leaderObject.HitPoints = (int)(leaderObject.HitPoints * 1.5f);

                    int lane;
                    Vector2 leaderPosition;
                    // Zombie leaders in a Zombie Castle battle, and all human leaders, stand one
                    // tile above startingPoint. Everyone else stands one tile below endingPoint.
                    // Both stand in the middle column of the map.
                    if ((tileMap.BattleSetting.type == "Zombie Castle" && leaderObject.allegiance == "zombies") || leaderObject.allegiance == "humans")
                    {
                        lane = RandomFunctions.RandomInt(1, tileMap.BattleSetting.numberOfLanes + 1);
                        leaderPosition = new Vector2(tileMap.GetWidth() / 2 * 64, tileMap.startingPoint.Y - 64f);
                    }
                    else
                    {
                        lane = RandomFunctions.RandomInt(1, tileMap.BattleSetting.numberOfLanes + 1);
                        leaderPosition = new Vector2(tileMap.GetWidth() / 2 * 64, tileMap.endingPoint.Y + 64f);
                    }
                    leaderObject.AnimatedSprite.Position = leaderPosition;
                    leaderObject.ActionState = GameObject.State.Moving;
                    leaderObject.AnimatedSprite.CurrentFrameSequenceName = "WALKDOWN";

                    // Only leaders away from the origin join a flock and the render list, but
                    // every leader goes into its allegiance list.
                    if (leaderObject.AnimatedSprite.Position != Vector2.Zero)
                    {
                        if (leaderObject.allegiance == "humans")
                        {
                            flockList[0].Members.Add(leaderObject);
                            leaderObject.flock = flockList[0];
                        }
                        else if (leaderObject.allegiance == "zombies")
                        {
                            flockList[1].Members.Add(leaderObject);
                            leaderObject.flock = flockList[1];
                        }
                        else if (leaderObject.allegiance == "neutrals")
                        {
                            flockList[2].Members.Add(leaderObject);
                            leaderObject.flock = flockList[2];
                        }
                        renderList.Add(leaderObject);
                    }

                    if (leaderObject.allegiance == "humans")
                        humanList.Add(leaderObject);
                    else if (leaderObject.allegiance == "zombies")
                        zombieList.Add(leaderObject);
                    else
                        neutralList.Add(leaderObject);
                }
            }

            // The map objects are added to the allegiance lists after the leaders. Objects with an
            // allegiance other than the three known ones go into no list.
            foreach (GameObject gameObject in gameObjects)
            {
                gameObject.BlockedInts.Add(-1);
                if (gameObject.allegiance == "humans")
                {
                    humanList.Add(gameObject);
                }
                else if (gameObject.allegiance == "zombies")
                {
                    zombieList.Add(gameObject);
                }
                else if (gameObject.allegiance == "neutrals")
                {
                    neutralList.Add(gameObject);
                }
            }
            // Only the local list is emptied. The objects stay referenced from renderList, the
            // flocks and the allegiance lists.
            gameObjects.Clear();

            // Three fixed speaker portraits are registered under the names the dialogue uses. Each
            // is 96 by 96 pixels and animated at 5 frames per second.
            AnimatedSprite talker = new AnimatedSprite(Content.Load<Texture2D>("Sprites/talking_hermit"), 96, 96, 9);
            talker.FrameSequences["default"].FramesPerSecond = 5f;
            talker.IsAnimating = true;
            talkerTextDictionary.Add("Watcher", talker);
            talker = new AnimatedSprite(Content.Load<Texture2D>("Sprites/talking_queen"), 96, 96, 12);
            talker.FrameSequences["default"].FramesPerSecond = 5f;
            talker.IsAnimating = true;
            talkerTextDictionary.Add("Queen Cee", talker);
            talker = new AnimatedSprite(Content.Load<Texture2D>("Sprites/talking_commander"), 96, 96, 12);
            talker.FrameSequences["default"].FramesPerSecond = 5f;
            talker.IsAnimating = true;
            talkerTextDictionary.Add("Captain", talker);
            // players[0] is read here without a check, so a level load needs at least one player.
            // The ContainsKey test keeps Dictionary.Add from throwing when the player's name
            // matches a portrait already added.
            if (!talkerTextDictionary.ContainsKey(players[0].Name))
            {
                if (players[0].CharClass.GetType() == typeof(ArcherClass))
                    talker = new AnimatedSprite(Content.Load<Texture2D>("Sprites/talking_hunter"), 96, 96, 9);
                else if (players[0].CharClass.GetType() == typeof(WarriorClass))
                    talker = new AnimatedSprite(Content.Load<Texture2D>("Sprites/talking_dwarf"), 96, 96, 9);
                else
                    talker = new AnimatedSprite(Content.Load<Texture2D>("Sprites/talking_fairy"), 96, 96, 9);
                talker.FrameSequences["default"].FramesPerSecond = 5f;
                talker.IsAnimating = true;
                talkerTextDictionary.Add(players[0].Name, talker);
            }

            characterEnterGameMenu.ItemList.Add("New Character");
            // Loading a saved character is not offered in quick play.
            if (!quickPlay)
            {
                characterEnterGameMenu.ItemList.Add("Load Saved Character");
            }
            pauseMenu.ItemList.Add("Resume");
            pauseMenu.ItemList.Add("View Map");
            pauseMenu.ItemList.Add("Auto Target");
            pauseMenu.ItemList.Add("Adjust Volume");
            pauseMenu.ItemList.Add("Controller Set Up");
            pauseMenu.ItemList.Add("Exit To Start Menu");
            pauseMenu.ItemList.Add("Exit Game");
            if (Guide.IsTrialMode)
            {
                pauseMenu.ItemList.Add("Purchase Game");
            }
            gameOverMenu.ItemList.Add("Restart Level");
            gameOverMenu.ItemList.Add("Go To Main Menu");
            // When replay is allowed and the kill target is not met, the game-over menu shows how
            // many kills are left. With a target of 20 and 12 kills it reads "Go out and kill 8
            // more monsters".
            if (battleNumbers.AllowReplay(currentLevel) && battleNumbers.GetNumberToSubtract(currentLevel) > numberOfKills)
            {
                string killMoreText = "Go out and kill " + (battleNumbers.GetNumberToSubtract(currentLevel) - numberOfKills).ToString() + " more monsters";
                gameOverMenu.ItemList.Add(killMoreText);
            }
            volumeMenu.ItemList.Add("Volume Level");

            // Only a fresh campaign start gets the opening quotes. After that, earlier kills lower
            // the level's enemy count, capped at the level's subtract number. With 50 enemies, 12
            // kills and a cap of 20, 12 are removed and the text ends "= 38". With 30 kills only
            // 20 come off, leaving 30.
            if (!quickPlay && !mazeRace && !battleMode && !tutorial && !tileMap.ReachedBoss)
            {
                dialogue.Talks = Quotes.GetBeginningQuotes(currentLevel, players[0].Name);
                if (battleNumbers.GetNumberToSubtract(currentLevel) > 0)
                {
                    int enemiesRemoved = (int)MathHelper.Min(numberOfKills, battleNumbers.GetNumberToSubtract(currentLevel));
                    string monsterCountText = "         " + tileMap.NumberOfEnemies.ToString() + "\n minus   " + numberOfKills + " max " + battleNumbers.GetNumberToSubtract(currentLevel);
                    tileMap.NumberOfEnemies = tileMap.NumberOfEnemies - enemiesRemoved;
                    monsterCountText = monsterCountText + "\n    = " + tileMap.NumberOfEnemies.ToString();
                    dialogue.Talks.Add(new Talk("Number of Monsters", monsterCountText));
                }
            }

            // The kill counter and fireworks are reset only for levels that ask for it, and only
            // after the kills have been used above.
            if (battleNumbers.ResetLevelKills(currentLevel))
            {
                fireworks = new Fireworks();
                numberOfKills = 0;
            }

            // device is checked for null first, so IsConnected is never read on a missing device.
            // Saving happens only in the full, non-trial campaign.
            if (device != null && !quickPlay && device.IsConnected && !Guide.IsTrialMode && !mazeRace && !tutorial && !battleMode)
            {
                SaveGame();
            }
        }

        /// <summary>
        /// Puts every player back to full starting hit points at the map's starting point. It runs
        /// on the reset paths before the player loop, which may then set position and hit points
        /// again.
        /// </summary>
        private void ResetPlayersToStart()
        {
            foreach (MainCharacter player in players)
            {
                player.HitPoints = player.StartHitPoints;
                player.AnimatedSprite.Position = tileMap.startingPoint;
            }
        }
    }
}
