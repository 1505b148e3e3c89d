using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using TileEngine;

namespace TileGame
{
    public partial class ZombieGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Bands by currentLevel: levels below 3 give 1000, levels 3 to 7 give 500, and level 8 and
        /// above give 0.
        /// </summary>
        int NumberOfIncreasedChanceofGroupSpawn()
        {
            if (currentLevel < 3)
                return 1000;
            if (currentLevel < 8)
                return 500;

            return 0;
        }

        /// <summary>
        /// Same bands as above: below 3 gives 5, 3 to 7 gives 8, and 8 and above gives 10. For
        /// example, level 5 yields 8.
        /// </summary>
        int NumberOfSpawnsForLevel()
        {
            if (currentLevel < 3)
                return 5;
            if (currentLevel < 8)
                return 8;
            return 10;
        }

        /// <summary>
        /// Runs for a single frame. menuState is set to NoMenu first, so the next frame goes to
        /// gameplay instead of adding another player.
        /// </summary>
        void UpdateTutorialMenu(GameTime gameTime)
        {
            menuState = Menus.NoMenu;

            tut.ClearTutorial();
            tut.SetUpTutorial();
            // Queues the current tutorial task as a talk; dialogue.Talks must be non-null here.
            dialogue.Talks.Add(tut.Tasks[tut.CurrentItem]);

            tutorial = true;
            //Create the new player and make a new elven hunter out of them.
            players.Add(new MainCharacter(playerIndex));
            // Only the first player is set up. Its index leaves playerIndexList, so Start on that
            // pad no longer opens the enter-game prompt. It gets the Elven Hunter class before hit
            // points and energy are set, and loading reloads the levels next frame.
            if (players.Count == 1)
            {
                playerIndexList.Remove(playerIndex);
                players[0].Name = playerName;
                CharacterClass charClass = CharacterClass.GetCharacterClassType("Elven Hunter", players[0]);

                players[0].CharClass = charClass;
                players[0].SetUpHitPointsAndEnergy();
                loading = true;
            }
        }

        /// <summary>
        /// The first phase waits for a controller to claim the game and become playerIndex. After
        /// that, a storage device is requested once before the menu takes input.
        /// </summary>
        void UpdateStartMenu(GameTime gameTime)
        {
            bool input;
            if (startMenu.ControllerOneCheck)
            {
                // A throw while checking controllers ends the check instead of repeating it every
                // frame.
                try
                {
                    input = startMenu.CheckControllerInput();
                    if (input)
                    {
                        startMenu.ControllerOneCheck = false;
                        playerIndex = startMenu.PlayersIndex;
                    }
                }
                catch
                {
                    startMenu.ControllerOneCheck = false;
                }
            }
            else
            {
                //if a device is not connected to the player, they can connect in the start menu
                if (!Guide.IsVisible && !GameSaveRequested && device == null && !OptOutOfSaveDevice)
                {
                    //Prompt the user to select a device
                    try
                    {
                        // GameSaveRequested is set before the selector opens, so later frames poll
                        // the result instead of opening a second selector. If opening throws, both
                        // fields are reset.
                        GameSaveRequested = true;
                        deviceResult = StorageDevice.BeginShowSelector(null, null);
                    }
                    catch
                    {
                        GameSaveRequested = false;
                        device = null;
                    }
                }
                // The user is done selecting the device
                else if (GameSaveRequested && deviceResult.IsCompleted)
                {
                    // A null device means the selector was cancelled. OptOutOfSaveDevice then
                    // stops it reappearing until Start is pressed with no device.
                    device = StorageDevice.EndShowSelector(deviceResult);
                    if (device == null)
                        //They chose not to select a device, escape sets back to "No"
                        OptOutOfSaveDevice = true;

                    GameSaveRequested = false;
                }
                else
                {
                    // Start with no device clears the opt-out, so the selector opens again next
                    // frame. Menu input is read only in this branch and never while a selection is
                    // pending.
                    if (device == null)
                        if (GamePad.GetState(playerIndex).Buttons.Start == ButtonState.Pressed)
                            OptOutOfSaveDevice = false;

                    input = startMenu.GetInput(playerIndex, gameTime);
                    //IF the user selects something, then process it
                    if (input)
                        ProcessStartMenuSelection();


                }
            }
        }

        /// <summary>
        /// The first call only loads the 1280 by 720 single-frame splash sprite; the countdown
        /// starts the frame after.
        /// </summary>
        void UpdatePointHitMenu(GameTime gameTime)
        {
            //if this is the first run through, then this allocates memory for the first texture
            if (pointHitGames == null)
            {
                try
                {
                    Rectangle titleSafeArea = GraphicsDevice.Viewport.TitleSafeArea;

                    //the shield
                    pointHitGames = new AnimatedSprite(Content.Load<Texture2D>(@"Sprites/pointhitgames"), 1280, 720, 1);
                    pointHitGames.Position = new Vector2(0, 0);


                }
                catch
                {
                    // A failed load leaves pointHitGames null, so the load is tried again next
                    // frame and the countdown waits.
                    pointHitGames = null;
                }
                
            }
            else
            {
                //continues to subtract the time from the timer; once the timer is less than 0 then the next screen pops up
                pointHitTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                // When pointHitTimer drops below zero the start menu opens, and level 0 is loaded
                // right away instead of through the loading flag.
                if (pointHitTimer < 0)
                {
                    //frees up memory from these textures once the images are no longer being drawn
                    pointHitHammer = null;
                    pointHitPoint = null;
                    menuState = Menus.StartMenu;
                    LoadLevels(0);


                }

            }


        }

        /// <summary>
        /// Adds one star particle system per frame, ages the existing ones, then counts down to the
        /// next level.
        /// </summary>
        void UpdateEndLevelMenu(GameTime gameTime)
        {
            //creates star particles in locations on the screen each model loop for the rocket effect
            float randX = RandomFunctions.RandomBetween(0, (float)graphics.GraphicsDevice.Viewport.Width);
            float randY = RandomFunctions.RandomBetween(0, (float)graphics.GraphicsDevice.Viewport.Height);
            // The random point lies in screen space. Adding camera.Position puts it in world
            // space, so the stars cover the visible area wherever the camera is.
            ParticleSystem star = new StarParticleSystem(1, new Vector2(randX, randY) + camera.Position, stars);
            particles.Add(star);
            foreach (ParticleSystem particle in particles)
            {
                //if the particle has been on the screen for long enough, delete it
                if (particle.Done)
                {
                    //cant modify the collection while iterating over so we must add to a list and then loop over that list after the foreach loop
                    deleteParticles.Add(particle);
                }
                else //otherwise update the particles
                {
                    particle.Update(gameTime);
                }
            }


            foreach (ParticleSystem particle in deleteParticles)
            {
                particles.Remove(particle);
            }

            //clear the list of particles that should be removed.
            deleteParticles.Clear();

            //once the time runs out, the game then starts out again on the next level
            endLevelTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            // endLevelTimer is reset to 3 for the next level end; at 60 frames per second that is
            // about 180 frames of effects. loading reloads with the currentLevel the dialogue menu
            // already advanced.
            if (endLevelTimer < 0)
            {
                menuState = Menus.NoMenu;
                loading = true;
                endLevelTimer = 3;
            }

        }
        void UpdatePauseMenu(GameTime gameTime)
        {

            bool input = pauseMenu.GetInput(playerIndex, gameTime);
            if (input)
                ProcessPauseMenuSelection();


        }

        void UpdateVolumeMenu(GameTime gameTime)
        {
            int input = 0;
            input = volumeMenu.GetIncrease(playerIndex, gameTime);
            if (input != 0)
            {
                // Each step changes the volume by a tenth and the result is clamped to 0..1. For
                // example, 0.95 raised by one step gives 1.05 and is stored as 1.
                volumeLevel += input / 10.0f;
                if (volumeLevel > 1)
                    volumeLevel = 1;
                else
                    if (volumeLevel < 0)
                        volumeLevel = 0;

                // Applied at once so the change is audible while adjusting.
                MediaPlayer.Volume = volumeLevel;

            }

            // B returns to whichever menu opened this one.
            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed)
            {
                menuState = previousMenuState;
            }


        }

        void UpdateGameOverMenu(GameTime gameTime)
        {
            // Player sprites keep animating behind the game-over menu.
            foreach (MainCharacter player in players)
            {
                player.AnimatedSprite.Update(gameTime);
            }
            bool input = gameOverMenu.GetInput(playerIndex, gameTime);
            if (input)
                ProcessGameOverMenuSelection();


        }

        void UpdateBattleMenu(GameTime gameTime)
        {
            // Menu input is read while no player count is chosen. It is read again once a mode is
            // chosen, unless two players are wanted and only one has joined.
            if (!battleSettings.onePlayer && !battleSettings.twoPlayer && battleMenu.GetInput(playerIndex, gameTime))
                ProcessBattleMenuSelection();
            else
                if ((battleSettings.pvpMode || battleSettings.coopMode) && (players.Count != 1 || !battleSettings.twoPlayer))
                {
                    bool input = battleMenu.GetInput(playerIndex, gameTime);
                    if (input)
                        ProcessBattleMenuSelection();
                }

            // While the second player is awaited, Start on any free pad sends that pad to
            // character creation as playerIndex.
            if (players.Count == 1)
            {
                if (battleSettings.twoPlayer)
                {
                    foreach (PlayerIndex player in playerIndexList)
                    {
                        if (GamePad.GetState(player).Buttons.Start == ButtonState.Pressed)
                        {
                            menuState = Menus.CreateCharacterMenu;
                            playerIndex = player;
                        }
                    }
                }
            }

            // B leaves battle setup and reloads the levels.
            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed)
            {
                menuState = Menus.StartMenu;
                loading = true;
            }
        }

        void UpdateBattleSettingsMenu(GameTime gameTime)
        {
            bool input = battleSettingsMenu.GetInput(playerIndex, gameTime);
            int increase = 0;


            // With no players this loop never runs and no setting can change. The break applies at
            // most one step per frame.
            foreach (MainCharacter player in players)
            {
                increase = battleSettingsMenu.GetIncrease(playerIndex, gameTime);
                if (increase != 0)
                {
                    if (battleSettingsMenu.SelectedItem == 0)
                    {
                        // Item 0 moves allies in steps of 10 and item 1 moves enemies, both
                        // clamped to 0..1000. Items 2 and 3 move the at-once limits in steps of 5,
                        // clamped to 0..50. For example, a +1 step at 1000 would give 1010 and is
                        // held at 1000.
                        battleSettings.numberAllies += increase * 10;
                        if (battleSettings.numberAllies > 1000)
                            battleSettings.numberAllies = 1000;
                        else
                            if (battleSettings.numberAllies < 0)
                                battleSettings.numberAllies = 0;
                    }
                    else
                        if (battleSettingsMenu.SelectedItem == 1)
                        {
                            battleSettings.numberEnemies += increase * 10;
                            if (battleSettings.numberEnemies > 1000)
                                battleSettings.numberEnemies = 1000;
                            else
                                if (battleSettings.numberEnemies < 0)
                                    battleSettings.numberEnemies = 0;
                        }
                        else
                            if (battleSettingsMenu.SelectedItem == 2)
                            {
                                battleSettings.allowedAtOnceAllies += increase * 5;
                                if (battleSettings.allowedAtOnceAllies > 50)
                                    battleSettings.allowedAtOnceAllies = 50;
                                else
                                    if (battleSettings.allowedAtOnceAllies < 0)
                                        battleSettings.allowedAtOnceAllies = 0;
                            }
                            else
                                if (battleSettingsMenu.SelectedItem == 3)
                                {
                                    battleSettings.allowedAtOnceEnemies += increase * 5;
                                    if (battleSettings.allowedAtOnceEnemies > 50)
                                        battleSettings.allowedAtOnceEnemies = 50;
                                    else
                                        if (battleSettings.allowedAtOnceEnemies < 0)
                                            battleSettings.allowedAtOnceEnemies = 0;
                                }
                    break;
                }

            }

            // The selection is processed after any change, so it sees the updated values.
            if (input)
                ProcessBattleSettingsMenuSelection();

            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed)
            {
                menuState = Menus.StartMenu;
                loading = true;
            }
        }

        /// <summary>
        /// Picks a storage device, makes sure the profile on playerIndex is signed in, then fills
        /// the list with that gamertag's saves.
        /// </summary>
        void UpdateLoadSaveGamesMenu(GameTime gameTime)
        {
            bool initializeMenu = false;// this becomes true whenever a new game is added and the menu needs to be updated
            // A cancelled selector leaves device null without setting the opt-out. Unless
            // OptOutOfSaveDevice is already set, the selector opens again on a later frame once
            // the Guide has closed.
            if (!Guide.IsVisible && !GameSaveRequested && device == null && !OptOutOfSaveDevice)
            {
                GameSaveRequested = true;
                deviceResult = StorageDevice.BeginShowSelector(null, null);
            }
            // The user is done selecting the device.
            else if (GameSaveRequested && deviceResult.IsCompleted)
            {
                device = StorageDevice.EndShowSelector(deviceResult);
                GameSaveRequested = false;
            }
            else
                if (device != null && device.IsConnected && loadSaveGamesMenu.ItemList.Count == 0)//if the device has been selected and loadGames has nothing in it, then laod new games
                {
                    //the user is not signed into a profile and the user has not opted out of signing into a controller
                    if (!Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]) && !Guide.IsVisible)
                    {
                        // Opens the sign-in Guide with four panes and local profiles allowed.
                        // signin records that the list must wait for the Guide to close.
                        Guide.ShowSignIn(4, false); //signs the user into a profile


                        signin = true;
                    }
                    else //else if the user is signed in and they are indicating interest in signing into a profile
                    {
                        // After the Guide closes the flag is cleared, and the names load on the
                        // following frame.
                        if (signin && !Guide.IsVisible)// the guide has been closed, so the names start reloading on the next pass
                        {
                            signin = false;
                        }
                        //The user is not signing in, so the names of the saved games are loaded
                        else if (!signin && Gamer.SignedInGamers[playerIndex] != null)
                        {
                            //goes through the saved game folder and loads up the new name of the savd game
                            List<string> gameSaves = Save.LoadAvailableSavedGames(device, Gamer.SignedInGamers[playerIndex].Gamertag);
                            // The list is filled only while it is empty, so the saves are read
                            // once per device and profile.
                            foreach (string name in gameSaves)
                            {
                                loadSaveGamesMenu.ItemList.Add(name);
                            }
                        }
                    }
                }
            //you must select a save game or signin into a profile
            if (loadSaveGamesMenu.ItemList.Count > 0 || initializeMenu)
            {
                //if the player has disconnected the storage device or signed out of a profile after selecting a save game to load, clear the load save games menu and set up for the device connection to cause it to reload upon reconnection.  This is to make sure that player always uses the correct device and correct profile to load games in.

                if (!device.IsConnected || !Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]))
                {
                    // Dropping the device makes the selector run again, and the list refills for
                    // the new device and profile.
                    loadSaveGamesMenu.ItemList.Clear();
                    loadSaveGamesMenu.SelectedItem = 0;
                    device = null;


                }

                bool input = false; ;

                input = loadSaveGamesMenu.GetInput(playerIndex, gameTime);

                // Y opens the delete confirmation and cancels any selection made this frame.
                if (GamePad.GetState(playerIndex).Buttons.Y == ButtonState.Pressed)
                {
                    input = false;
                    menuState = Menus.VerifyDeleteSavedGameMenu;
                }

                if (input)
                    ProcessSavedGamesMenuSelection();
            }
            // X reopens sign-in and clears the list, so it reloads for whichever profile signs in.
            if (GamePad.GetState(playerIndex).Buttons.X == ButtonState.Pressed && !Guide.IsVisible && !OptOutOfSignIn)
            {
                //signs the user into a profile
                signin = true;
                loadSaveGamesMenu.ItemList.Clear();
                Guide.ShowSignIn(4, false);

            }
            else
            {
                // Any frame with the Guide visible sets OptOutOfSignIn, which blocks the X path
                // until B is pressed.
                if (Guide.IsVisible)
                {
                    //the user opted out, so they will not be asked if they want to sign in (for the rest of the time they are in the loadSaveMemuo)
                    OptOutOfSignIn = true;
                }
            }
            // B resets the opt-out so sign-in is offered again next time.
            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed)
            {
                menuState = previousMenuState;
                OptOutOfSignIn = false;
            }


        }

        void UpdateQuickPlayMenu(GameTime gameTime)
        {
            // Items are added only when the list is empty, so the order small, medium, large stays
            // fixed.
            if (quickPlayMenu.ItemList.Count < 1)
            {
                quickPlayMenu.ItemList.Add("Small Map");
                quickPlayMenu.ItemList.Add("Medium Map");
                quickPlayMenu.ItemList.Add("Large Map");

            }


            bool input = quickPlayMenu.GetInput(playerIndex, gameTime);
            if (input)
                ProcessQuickPlayMenuSelection();


            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed)
            {
                menuState = previousMenuState;
            }
        }

        void UpdateSoundCheckMenu(GameTime gameTime)
        {
            if (soundCheckMenu.ItemList.Count < 1)
            {
                soundCheckMenu.ItemList.Add("Listen To Game Sounds");
                soundCheckMenu.ItemList.Add("Listen To My Own Sounds");


            }


            bool input = soundCheckMenu.GetInput(playerIndex, gameTime);
            if (input)
                ProcessSoundCheckMenuSelection();


        }

        void UpdateAutoTargetMenu(GameTime gameTime)
        {
            // Rebuilt each time the menu opens, since B clears it. The highlight starts on the
            // current setting of the player on playerIndex, with 1 meaning on.
            if (autoTargetMenu.ItemList.Count < 1)
            {


                autoTargetMenu.ItemList.Add("Turn Off Auto Attack");
                autoTargetMenu.ItemList.Add("Turn On Auto Attack");

                foreach (MainCharacter player in players)
                {
                    if (player.PlayersIndex == playerIndex)
                    {
                        if (player.AutoTarget)
                            autoTargetMenu.SelectedItem = 1;
                        else
                            autoTargetMenu.SelectedItem = 0;


                    }

                }


            }


            bool input = autoTargetMenu.GetInput(playerIndex, gameTime);
            if (input)
                ProcessAutoTargetMenuSelection();

            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed)
            {
                // B returns to the pause menu and records gameplay as the state before it.
                menuState = Menus.PauseMenu;
                previousMenuState = Menus.NoMenu;
                autoTargetMenu.ItemList.Clear();
            }
        }

        void UpdateNewControllerMenu(GameTime gameTime)
        {
            // The order is reversed from the auto-target menu: index 0 is the new set-up, so a
            // player with NewControllerSetUp starts on 0.
            if (newControllerMenu.ItemList.Count < 1)
            {


                newControllerMenu.ItemList.Add("New Controller Set Up: RB, LB, RT, LT");
                newControllerMenu.ItemList.Add("Old Controller Set Up: R + L Stick, RB, LB");

                foreach (MainCharacter player in players)
                {
                    if (player.PlayersIndex == playerIndex)
                    {
                        if (player.NewControllerSetUp)
                            newControllerMenu.SelectedItem = 0;
                        else
                            newControllerMenu.SelectedItem = 1;


                    }

                }


            }


            bool input = newControllerMenu.GetInput(playerIndex, gameTime);
            if (input)
                ProcessNewControllerMenuSelection();

            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed)
            {
                menuState = Menus.PauseMenu;
                previousMenuState = Menus.NoMenu;
                newControllerMenu.ItemList.Clear();
            }
        }

        void UpdatePreLevelEffectsMenu(GameTime gameTime)
        {
            preLevelEffect.Update(gameTime);
            // The menu ends once the effect's Length drops below zero.
            if (preLevelEffect.Length < 0)
            {
                menuState = Menus.NoMenu;
            }

            // A non-empty Filename only triggers the sound; the same sound is loaded whatever it
            // holds. It is cleared so the sound plays once.
            if (preLevelEffect.Filename != "")
            {
                SoundEffect loseSound = Content.Load<SoundEffect>(@"Sounds/smack");
                loseSound.Play();
                preLevelEffect.Filename = "";
            }

            Vector2 moveCamera = Vector2.Zero;
            //moves the camera to the hero in focus until he is off screen
            bool primaryCharacter = true;
            // Only the first living player is the primary character for the scroll check. Dead
            // players are skipped and do not take that role.
            foreach (MainCharacter player in players)
            {
                if (!player.Alive)
                {
                    continue;
                }
                else
                {
                    moveCamera = camera.CheckForCameraScroll(player, GraphicsDevice.Viewport.TitleSafeArea,
                        moveCamera, primaryCharacter);

                    //any player whose not put on screen when the game is just starting is no longer the primary character
                    primaryCharacter = false;
                }
            }
            // Speed control applies only when there is movement.
            if (moveCamera != Vector2.Zero)
            {
                moveCamera = camera.ControlCameraSpeed(moveCamera);
            }
            camera.Position += moveCamera;

            int viewportWidth = GraphicsDevice.Viewport.Width;
            int viewportHeight = GraphicsDevice.Viewport.Height;
            // The camera is bounded by map size minus viewport; for example, a 3200-pixel-wide map
            // in a 1280-pixel viewport gives a horizontal bound of 1920.
            camera.ClampToArea(tileMap.GetWidthInPixels() - viewportWidth, tileMap.GetHeightInPixels() - viewportHeight);
        }

        void UpdateCreditsMenu(GameTime gameTime)
        {
            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed)
            {
                menuState = previousMenuState;
            }
        }
        void UpdateCampaignMenu(GameTime gameTime)
        {


            // Items are added once, so their order fixes the index each option gets.
            if (campaignMenu.ItemList.Count < 1)
            {
                campaignMenu.ItemList.Add("New Campaign");
                campaignMenu.ItemList.Add("Load Campaign");
                campaignMenu.ItemList.Add("Load Level");
            }
            bool input = campaignMenu.GetInput(playerIndex, gameTime);
            if (input)
                ProcessCampaignMenuSelection();

            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed)
            {
                menuState = Menus.StartMenu;
            }
        }

        void UpdateSelectLevelMenu(GameTime gameTime)
        {



            bool input = selectLevelMenu.GetInput(playerIndex, gameTime);
            if (input)
                ProcessSelectLevelMenuSelection();

            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed)
            {
                // B goes back to the load-character menu and clears the level list so it is
                // rebuilt on return.
                menuState = Menus.LoadCharacterMenu;
                selectLevelMenu.ItemList.Clear();
            }
        }

        /// <summary>
        /// Follows the same device and sign-in sequence as the saved-games menu, without the delete
        /// option.
        /// </summary>
        void UpdateLoadCharacterMenu(GameTime gameTime)
        {


            if (!Guide.IsVisible && !GameSaveRequested && device == null && !OptOutOfSaveDevice)
            {
                GameSaveRequested = true;
                deviceResult = StorageDevice.BeginShowSelector(null, null);
            }
            // The user is done selecting the device.
            else if (GameSaveRequested && deviceResult.IsCompleted)
            {
                device = StorageDevice.EndShowSelector(deviceResult);
                GameSaveRequested = false;
            }
            else
                if (device != null && device.IsConnected && loadCharacterMenu.ItemList.Count == 0)//if the device has been selected and loadGames has nothing in it, then laod new games
                {
                    //the user is not signed into a profile and the user has not opted out of signing into a controller
                    if (!Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]) && !Guide.IsVisible)
                    {
                        Guide.ShowSignIn(4, false); //signs the user into a profile


                        signin = true;
                    }
                    else //else if the user is signed in and they are indicating interest in signing into a profile
                    {
                        if (signin && !Guide.IsVisible)// the guide has been closed, so the names start reloading on the next pass
                        {
                            signin = false;
                        }
                        //The user is not signing in, so the names of the saved games are loaded
                        else if (!signin)
                        {
                            //goes through the saved game folder and loads up the new name of the savd game
                            List<string> gameSaves = Save.LoadAvailableSavedGames(device, Gamer.SignedInGamers[playerIndex].Gamertag);
                            foreach (string name in gameSaves)
                            {
                                loadCharacterMenu.ItemList.Add(name);
                            }
                        }
                    }
                }
            //you must select a save game or signin into a profile
            if (loadCharacterMenu.ItemList.Count > 0)
            {
                //if the player has disconnected the storage device or signed out of a profile after selecting a save game to load, clear the load save games menu and set up for the device connection to cause it to reload upon reconnection.  This is to make sure that player always uses the correct device and correct profile to load games in.

                if (!device.IsConnected || !Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]))
                {
                    loadCharacterMenu.ItemList.Clear();
                    loadCharacterMenu.SelectedItem = 0;
                    device = null;


                }

                bool input = false; ;

                input = loadCharacterMenu.GetInput(playerIndex, gameTime);



                if (input)
                    ProcessLoadCharacterMenuSelection();
            }
            if (GamePad.GetState(playerIndex).Buttons.X == ButtonState.Pressed && !Guide.IsVisible && !OptOutOfSignIn)
            {
                //signs the user into a profile
                signin = true;
                loadCharacterMenu.ItemList.Clear();
                Guide.ShowSignIn(4, false);

            }
            else
            {
                if (Guide.IsVisible)
                {
                    //the user opted out, so they will not be asked if they want to sign in (for the rest of the time they are in the loadSaveMemuo)
                    OptOutOfSignIn = true;
                }
            }
            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed)
            {
                menuState = previousMenuState;
                OptOutOfSignIn = false;
            }

        }



        /// <summary>
        /// Starts a maze race at once when a signed-in profile and a connected device are present.
        /// Otherwise it shows a one- or two-item menu depending on sign-in.
        /// </summary>
        void UpdateMazeRaceMenu(GameTime gameTime)
        {

            //checks to see if the player is signed in and has a device connected
            if (Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]) && device != null
                && device.IsConnected)
            {

                // The player joins as a Dwarven Viking, its pad leaves playerIndexList, and the
                // timer is zeroed before the levels reload.
                mazeRace = true;
                menuState = Menus.NoMenu;

                //Set up the first and second players.

                players.Add(new MainCharacter(playerIndex));
                playerIndexList.Remove(playerIndex);
                players[0].Name = playerName;
                CharacterClass charClass = CharacterClass.GetCharacterClassType("Dwarven Viking", players[0]);
                players[0].CharClass = charClass;
                players[0].SetUpHitPointsAndEnergy();
                timer.SetTimerToZero();
                loading = true;
            }
            else//otherwise the player is not signed in, so check to see if the player has signed in
            {
                // Signed in but without a device: only the play-without-saving item is offered.
                if (Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]))
                {
                    //check to see if the player has already downladed the maze race menu stuff
                    if (mazeRaceMenu.ItemList.Count != 1)
                    {

                        // The item count tells which version of the list is built. A count other
                        // than 1 means the list is empty or holds the two-item version, so it is
                        // replaced and input is read from the next frame.
                        mazeRaceMenu.ItemList.Clear();
                        mazeRaceMenu.ItemList.Add("Play Maze Race Without Saving");
                    }
                    else
                    {
                        bool input = mazeRaceMenu.GetInput(playerIndex, gameTime);
                        if (input)
                            ProcessMazeRaceMenuSelection();
                    }
                }
                else// if the player is not signed in, check to see if they have indicated they do not want to sign in
                {
                    if (Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]) || OptOutOfSignIn)
                    {
                        // Opting out of sign-in starts the race without adding a player here.
                        mazeRace = true;
                        menuState = Menus.NoMenu;
                        loading = true;
                    }
                    else//if they are not signed in and havent indicated that they dont want to sign in, check to see if the list is still 2
                    {

                        if (!Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[playerIndex]) && !OptOutOfSignIn)
                        {

                            // A count other than 2 means the list is empty or holds the one-item
                            // version. It is rebuilt and input is read from the next frame.
                            if (mazeRaceMenu.ItemList.Count != 2)
                            {
                                mazeRaceMenu.ItemList.Clear();
                                mazeRaceMenu.ItemList.Add("Load Your Profile");
                                mazeRaceMenu.ItemList.Add("Play Maze Race Without Saving Your Score");
                            }
                            else
                            {
                                bool input = mazeRaceMenu.GetInput(playerIndex, gameTime);
                                if (input)
                                    ProcessMazeRaceMenuSelection();
                            }
                        }

                    }
                }
            }
            // B returns to the previous menu and resets the sign-in opt-out.
            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed)
            {
                menuState = previousMenuState;
                OptOutOfSignIn = false;
            }
        }
    }
}
