/*
 * Turns menu selections into changes of the shared menu state, and reads and writes save data for
 * the signed-in gamer. Each Process…Selection method reads one menu's SelectedItem and sets
 * menuState. Many first copy the current state into previousMenuState so the exit menu can return
 * to it, and many reset SelectedItem or clear ItemList afterwards. LoadSavedGame fills players[0]
 * when the list is empty, and otherwise adds players[1] and finishes it with LoadPlayerTwoInfo.
 * SaveGame and SaveHighScore write data back; SaveHighScore keeps two ten-entry tables, fastest
 * times ascending and quick-play scores descending. GameOver picks the follow-up menu and starts
 * the death music.
 */
#pragma warning disable 108
using System.Collections.Generic;

namespace TileGame
{
    /// <summary>
    /// A top-down video game.
    /// </summary>
    public partial class ZombieGame : Microsoft.Xna.Framework.Game
    {
        #region Private methods for processing specific menus.
        /// <summary>
        /// Method used to process what happens when they select an item on the
        /// pause menu.  Actions this select includes making a select menu visible,
        /// closing that menu and entering the game again, or starting a new level.
        /// </summary>
        private void ProcessPauseMenuSelection()
        {
            // MenuLoaded is cleared on every player whichever item was picked, before the branches
            // below run.
            foreach (TileEngine.MainCharacter player in players)
            {
                player.MenuLoaded = false;
            }
            // Item 0 just closes the pause menu and leaves previousMenuState as it was.
            if (pauseMenu.SelectedItem == 0)
            {
                menuState = Menus.NoMenu;
            }
            else if (pauseMenu.SelectedItem == 1)
            {
                // Items 1 to 4 each store the pause state in previousMenuState before switching to
                // their sub-menu.
                previousMenuState = menuState;
                menuState = Menus.MapMenu;
            }
            else if (pauseMenu.SelectedItem == 2)
            {
                previousMenuState = menuState;
                menuState = Menus.AutoTarget;
            }
            else if (pauseMenu.SelectedItem == 3)
            {
                previousMenuState = menuState;
                menuState = Menus.VolumeMenu;
            }
            else if (pauseMenu.SelectedItem == 4)
            {
                previousMenuState = menuState;
                menuState = Menus.NewController;
            }
            else if (pauseMenu.SelectedItem == 5)
            {
                // Items 5 and 6 open the same confirmation menu, and exitGame decides what a
                // confirm does there: false returns to the start menu and reloads level 0, true
                // calls Exit.
                previousMenuState = menuState;
                menuState = Menus.ExitGameMenu;
                exitGame = false;
            }
            else if (pauseMenu.SelectedItem == 6)
            {
                previousMenuState = menuState;
                menuState = Menus.ExitGameMenu;
                exitGame = true;
            }
            else if (pauseMenu.SelectedItem == 7 && Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
            {
                // CanBuyGame is false when nobody is signed in at playerIndex or that profile
                // lacks purchase privileges, and then the message is shown instead of the
                // marketplace.
                if (CanBuyGame(playerIndex))
                {
                    Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace(playerIndex);
                    // After the marketplace opens, the entry at index 6 is removed from the pause
                    // menu's ItemList, and any earlier message is hidden and emptied.
                    pauseMenu.ItemList.RemoveAt(6);
                    showMessage = false;
                    message = "";
                }
                else
                {
                    message = "You can't buy the game without a live account.";
                    showMessage = true;
                }
            }
            
            // Runs after every branch, so the pause menu opens on its first item the next time it
            // is shown.
            pauseMenu.SelectedItem = 0;
        }
        /// <summary>
        /// This method actually handles what happens after a player makes a selection
        /// on the battle menu.
        /// </summary>
        private void ProcessBattleMenuSelection()
        {
            // Once either mode flag is set, a selection here changes nothing. Only the first
            // choice sets the mode: item 1 gives onePlayer false and twoPlayer true. Any other
            // item leaves both false but still goes to the character menu.
            if (battleSettings.onePlayer
            || battleSettings.twoPlayer)
            {
            }
            else
            {
                battleSettings.onePlayer = battleMenu.SelectedItem == 0;
                battleSettings.twoPlayer = battleMenu.SelectedItem == 1;
                menuState = Menus.CreateCharacterMenu;
            }
        }
        /// <summary>
        /// This method actually handles what happens after a player makes a selection
        /// on the battle set up menu.
        /// </summary>
        private void ProcessBattleSettingsMenuSelection()
        {
            // Any selection on this menu closes it and sets loading; nothing is read from
            // SelectedItem.
            menuState = Menus.NoMenu;
            loading = true;
        }
        /// <summary>
        /// Method used to process what happens after the player has made a selection
        /// on the game over menu.
        /// </summary>
        private void ProcessGameOverMenuSelection()
        {
            // As on the pause menu, every player's MenuLoaded flag is cleared before the chosen
            // item is acted on.
            foreach (TileEngine.MainCharacter player in players)
            {
                player.MenuLoaded = false;
            }
            // Item 0 retries: it sets resetLevel before LoadLevels(0), so that call can see the
            // flag.
            if (gameOverMenu.SelectedItem == 0)
            {
                menuState = Menus.NoMenu;
                resetLevel = true;
                LoadLevels(0);
            }
            else if (gameOverMenu.SelectedItem == 1)
            {
                // Item 1 goes back to the start menu. SelectedItem is reset here, while item 0
                // leaves it at 0 already.
                gameOverMenu.SelectedItem = 0;
                previousMenuState = menuState;
                menuState = Menus.StartMenu;
                LoadLevels(0);
            }
            else if (gameOverMenu.SelectedItem == 2)
            {
                // Item 2 asks battleNumbers for the replay level based on the current one, and
                // sets replayLevel before LoadLevels(0) runs.
                gameOverMenu.SelectedItem = 0;
                previousMenuState = menuState;
                menuState = Menus.NoMenu;
                currentLevel = battleNumbers.LoadReplayLevel(currentLevel);
                replayLevel = true;
                LoadLevels(0);
            }
        }
        /// <summary>
        /// Method used to handle what happens when you choose an option from the
        /// auto target menu.
        /// </summary>
        private void ProcessAutoTargetMenuSelection()
        {
            // Item 0 turns auto-targeting off only for the character whose PlayersIndex equals
            // playerIndex. It also drops that character's AttackedTarget; item 1 turns
            // auto-targeting on and leaves AttackedTarget alone.
            if (autoTargetMenu.SelectedItem == 0)
            {
                foreach (TileEngine.MainCharacter mainChar in players)
                {
                    if (mainChar.PlayersIndex == playerIndex)
                    {
                        mainChar.AutoTarget = false;
                        mainChar.AttackedTarget = null;
                    }
                }

                // Both items return to the pause menu directly rather than to previousMenuState,
                // and set previousMenuState to NoMenu.
                menuState = Menus.PauseMenu;
                previousMenuState = Menus.NoMenu;

                // The item list is emptied after the choice, and no items are added back here.
                autoTargetMenu.ItemList.Clear();
            }
            else if (autoTargetMenu.SelectedItem == 1)
            {
                foreach (TileEngine.MainCharacter mainChar in players)
                {
                    if (mainChar.PlayersIndex == playerIndex)
                    {
                        mainChar.AutoTarget = true;
                    }
                }

                menuState = Menus.PauseMenu;
                previousMenuState = Menus.NoMenu;

                autoTargetMenu.ItemList.Clear();
            }
        }
        /// <summary>
        /// This method handles what happens when the user selects what type of controller scheme
        /// he/she wants.
        /// </summary>
        private void ProcessNewControllerMenuSelection()
        {
            // Item 0 selects the new control scheme and item 1 the old one, for the character
            // matching playerIndex. The flag is stored on the character and then passed to
            // InputAttack.ChangeControllers, so both stay in step.
            if (newControllerMenu.SelectedItem == 0)
            {
                foreach (TileEngine.MainCharacter mainChar in players)
                {
                    if (mainChar.PlayersIndex == playerIndex)
                    {
                        mainChar.NewControllerSetUp = true;
                        mainChar.InputAttack.ChangeControllers(mainChar.NewControllerSetUp);
                    }
                }
                // Like the auto-target menu, both items go back to the pause menu, set
                // previousMenuState to NoMenu and empty this menu's list.
                menuState = Menus.PauseMenu;
                previousMenuState = Menus.NoMenu;

                newControllerMenu.ItemList.Clear();
            }
            else if (newControllerMenu.SelectedItem == 1)
            {
                foreach (TileEngine.MainCharacter mainChar in players)
                {
                    if (mainChar.PlayersIndex == playerIndex)
                    {
                        mainChar.NewControllerSetUp = false;
                        mainChar.InputAttack.ChangeControllers(mainChar.NewControllerSetUp);
                    }
                }
                menuState = Menus.PauseMenu;
                previousMenuState = Menus.NoMenu;

                newControllerMenu.ItemList.Clear();

            }
        }
        /// <summary>
        /// This method handles what happens when the user selects a saved game to load.
        /// </summary>
        private void ProcessSavedGamesMenuSelection()
        {
            // The text of the chosen entry becomes playerName, which LoadSavedGame uses to find
            // the save, so this assignment must come first.
            playerName = loadSaveGamesMenu.ItemList[loadSaveGamesMenu.SelectedItem];
            menuState = Menus.NoMenu;
            LoadSavedGame();
            // loading is set only when the load leaves exactly one player, that is, when the first
            // player was loaded. A second player joins without it and is placed into the running
            // level by LoadPlayerTwoInfo.
            if (players.Count == 1)
                loading = true;
            loadSaveGamesMenu.SelectedItem = 0;
        }
        /// <summary>
        /// Picks a save by name and, instead of loading it at once, fills the level menu with the
        /// levels that save has reached.
        /// </summary>
        private void ProcessLoadCharacterMenuSelection()
        {
            // playerName must be set before LoadMenuSelectLevels, which reads the save under that
            // name.
            playerName = loadCharacterMenu.ItemList[loadCharacterMenu.SelectedItem];
            menuState = Menus.SelectLevelMenu;
            LoadMenuSelectLevels();
            loadCharacterMenu.SelectedItem = 0;
        }
        private void ProcessSelectLevelMenuSelection()
        {
            // The menu index is used directly as the level number. This works because
            // LoadMenuSelectLevels adds levels 0 up to the saved MapName in order, so entry i is
            // level i.
            LoadSavedGame(selectLevelMenu.SelectedItem);
            menuState = Menus.NoMenu;
            if (players.Count == 1)
                loading = true;
            // The list is cleared because LoadMenuSelectLevels only appends; without this a second
            // visit would show the levels twice.
            selectLevelMenu.ItemList.Clear();
        }
        /// <summary>
        /// This method handles what happens when the user selects just a character to create
        /// as opposed to a character and level name.
        /// </summary>
        private void ProcessCharacterEnterMenuSelection()
        {
            // Item 0 goes to character creation and item 1 to the saved-games list, and both
            // record this menu as the previous state.
            if (characterEnterGameMenu.SelectedItem == 0)
            {
                previousMenuState = menuState;
                menuState = Menus.CreateCharacterMenu;
            }
            else if (characterEnterGameMenu.SelectedItem == 1)
            {
                previousMenuState = menuState;
                menuState = Menus.LoadSaveGamesMenu;
            }
            characterEnterGameMenu.SelectedItem = 0;

        }
        /// <summary>
        /// method used to handle what happens when you choose an option from the
        /// exit game menu.
        /// </summary>
        private void ProcessExitGameMenuSelection()
        {
            // Item 0 cancels by returning to whatever menu stored itself in previousMenuState,
            // such as the pause menu. Item 1 confirms.
            if (exitGameMenu.SelectedItem == 0)
            {
                menuState = previousMenuState;
            }
            else if (exitGameMenu.SelectedItem == 1)
            {
                exitGameMenu.SelectedItem = 0;
                // exitGame comes from the pause menu item that opened this menu: item 6 quits the
                // game, item 5 goes back to the start menu.
                if (exitGame)
                    Exit();
                else
                {
                    menuState = Menus.StartMenu;
                    LoadLevels(0);
                }
            }

        }
        /// <summary>
        /// This method handles what happens when the user makes a selection on the delete 
        /// save game menu.
        /// </summary>
        private void ProcessVerifyDeleteSavedGameMenuSelection()
        {
            // Item 0 cancels back to the saved-games list. Item 1 deletes the save named by the
            // entry still selected in loadSaveGamesMenu, then empties that list.
            if (verifyDeleteSavedGameMenu.SelectedItem == 0)
            {
                menuState = Menus.LoadSaveGamesMenu;
            }
            else if (verifyDeleteSavedGameMenu.SelectedItem == 1)
            {
                playerName = loadSaveGamesMenu.ItemList[loadSaveGamesMenu.SelectedItem];
                DeleteSavedGame();
                loadSaveGamesMenu.ItemList.Clear();
                menuState = Menus.LoadSaveGamesMenu;
            }
            verifyDeleteSavedGameMenu.SelectedItem = 0;
        }
        /// <summary>
        /// This method handles what happens when the user selects an attack level up to use another skill
        /// point.
        /// </summary>
        /// <param name="mainChar">
        /// This parameter represents one of the main character objects the user is trying to level up.
        /// </param>
        private void ProcessCharacterInfoMenuSelection(TileEngine.MainCharacter mainChar)
        {
            // A skill point is spent only while Level is greater than the number already
            // allocated. For example, at Level 3 with 2 allocated, AttackLevelUp runs; with 3
            // allocated it does not. The +1 maps menu index 0 to attack 1.
            if (mainChar.CharClass.Level > mainChar.CharClass.NumberOfSkillPointAllocated())
            {
                mainChar.CharClass.AttackLevelUp(characterInfoMenu.SelectedItem + 1);
            }
        }
        private bool CanBuyGame(Microsoft.Xna.Framework.PlayerIndex playerInd)
        {
            // SignedInGamers, indexed by PlayerIndex, gives null when nobody is signed in at that
            // slot, which counts as unable to buy.
            Microsoft.Xna.Framework.GamerServices.SignedInGamer gamer = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[playerInd];
            if (gamer == null)
                return false;

            return gamer.Privileges.AllowPurchaseContent;
        }

        #endregion
        #region Utility methods
        /// <summary>
        /// Loads a saved game from storage
        /// </summary>
        private void LoadSavedGame()
        {
            // With no players yet, the save becomes player one: the start level comes from the
            // saved MapName, and the index is taken out of playerIndexList. Otherwise the new
            // character is appended and handled as players[1], which matches the added entry only
            // when exactly one player existed before.
            if (players.Count == 0)
            {
                // A save is identified by the storage device, the player index, playerName and the
                // gamertag signed in at playerIndex. LoadGame's result replaces save.Data.
                save.Data = save.LoadGame(device, playerIndex, playerName,
                    Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[playerIndex].Gamertag);
                currentLevel = save.Data.MapName;
                players.Add(new TileEngine.MainCharacter(playerIndex));
                playerIndexList.Remove(playerIndex);
                players[0].Name = save.Data.CharacterName;
                TileEngine.CharacterClass charClass =
                    TileEngine.CharacterClass.GetCharacterClassType(
                    save.Data.CharClass, players[0]);
                players[0].CharClass = charClass;
                players[0].Experience = save.Data.Experience;
                int skill0 = save.Data.Skill0;
                int skill1 = save.Data.Skill1;
                int skill2 = save.Data.Skill2;
                int skill3 = save.Data.Skill3;
                int skill4 = save.Data.Skill4;
                int skill5 = save.Data.Skill5;
                int skill6 = save.Data.Skill6;
                int skill7 = save.Data.Skill7;
                int skill8 = save.Data.Skill8;
                int skill9 = save.Data.Skill9;
                int skill10 = save.Data.Skill10;
                // The eleven stored skill values are passed in order Skill0 to Skill10.
                // SetUpHitPointsAndEnergy runs after class, experience and skills are set.
                players[0].LoadSkillsToCharacter(skill0, skill1, skill2, skill3, skill4,
                    skill5, skill6, skill7, skill8, skill9, skill10);
                players[0].SetUpHitPointsAndEnergy();
            }
            else
            {
                // For the second player currentLevel is left as it is, so they join the level
                // already in play, and playerIndexList is not changed.
                save.Data = save.LoadGame(device, playerIndex, playerName,
                Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[playerIndex].Gamertag);
                players.Add(new TileEngine.MainCharacter(playerIndex));
                players[1].Name = save.Data.CharacterName;
                TileEngine.CharacterClass charClass =
                    TileEngine.CharacterClass.GetCharacterClassType(
                    save.Data.CharClass, players[1]);
                players[1].CharClass = charClass;
                players[1].Experience = save.Data.Experience;
                // Here SetUpHitPointsAndEnergy runs before the skills are loaded, but
                // LoadPlayerTwoInfo calls it again after them.
                players[1].SetUpHitPointsAndEnergy();
                int skill0 = save.Data.Skill0;
                int skill1 = save.Data.Skill1;
                int skill2 = save.Data.Skill2;
                int skill3 = save.Data.Skill3;
                int skill4 = save.Data.Skill4;
                int skill5 = save.Data.Skill5;
                int skill6 = save.Data.Skill6;
                int skill7 = save.Data.Skill7;
                int skill8 = save.Data.Skill8;
                int skill9 = save.Data.Skill9;
                int skill10 = save.Data.Skill10;
                players[1].LoadSkillsToCharacter(skill0, skill1, skill2, skill3, skill4,
                    skill5, skill6, skill7, skill8, skill9, skill10);
                LoadPlayerTwoInfo();
            }
            // The saved-games menu is disabled after either path.
            loadSaveGamesMenu.Enabled = false;
        }
        /// <summary>
        /// Same steps as LoadSavedGame(), except the first player starts at levelNumber instead of
        /// the saved MapName; the second-player path ignores levelNumber.
        /// </summary>
        private void LoadSavedGame(int levelNumber)
        {
            if (players.Count == 0)
            {
                save.Data = save.LoadGame(device, playerIndex, playerName,
                    Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[playerIndex].Gamertag);
                currentLevel = levelNumber;
                players.Add(new TileEngine.MainCharacter(playerIndex));
                playerIndexList.Remove(playerIndex);
                players[0].Name = save.Data.CharacterName;
                TileEngine.CharacterClass charClass =
                    TileEngine.CharacterClass.GetCharacterClassType(
                    save.Data.CharClass, players[0]);
                players[0].CharClass = charClass;
                players[0].Experience = save.Data.Experience;
                int skill0 = save.Data.Skill0;
                int skill1 = save.Data.Skill1;
                int skill2 = save.Data.Skill2;
                int skill3 = save.Data.Skill3;
                int skill4 = save.Data.Skill4;
                int skill5 = save.Data.Skill5;
                int skill6 = save.Data.Skill6;
                int skill7 = save.Data.Skill7;
                int skill8 = save.Data.Skill8;
                int skill9 = save.Data.Skill9;
                int skill10 = save.Data.Skill10;
                players[0].LoadSkillsToCharacter(skill0, skill1, skill2, skill3, skill4,
                    skill5, skill6, skill7, skill8, skill9, skill10);
                players[0].SetUpHitPointsAndEnergy();
            }
            else
            {
                save.Data = save.LoadGame(device, playerIndex, playerName,
                Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[playerIndex].Gamertag);
                players.Add(new TileEngine.MainCharacter(playerIndex));
                players[1].Name = save.Data.CharacterName;
                TileEngine.CharacterClass charClass =
                    TileEngine.CharacterClass.GetCharacterClassType(
                    save.Data.CharClass, players[1]);
                players[1].CharClass = charClass;
                players[1].Experience = save.Data.Experience;
                players[1].SetUpHitPointsAndEnergy();
                int skill0 = save.Data.Skill0;
                int skill1 = save.Data.Skill1;
                int skill2 = save.Data.Skill2;
                int skill3 = save.Data.Skill3;
                int skill4 = save.Data.Skill4;
                int skill5 = save.Data.Skill5;
                int skill6 = save.Data.Skill6;
                int skill7 = save.Data.Skill7;
                int skill8 = save.Data.Skill8;
                int skill9 = save.Data.Skill9;
                int skill10 = save.Data.Skill10;
                players[1].LoadSkillsToCharacter(skill0, skill1, skill2, skill3, skill4,
                    skill5, skill6, skill7, skill8, skill9, skill10);
                LoadPlayerTwoInfo();
            }
            loadSaveGamesMenu.Enabled = false;
        }
        private void LoadMenuSelectLevels()
        {
            // The saved MapName is treated as the highest level reached, and the inclusive loop
            // adds levels 0 through MapName. For example, MapName 2 adds the names from
            // tileMapProperties[0], [1] and [2]. Entries are appended to whatever the list already
            // holds.
            save.Data = save.LoadGame(device, playerIndex, playerName,
                Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[playerIndex].Gamertag);
            int mapName = save.Data.MapName;
            for (int i = 0; i <= mapName; i++)
            {
                selectLevelMenu.ItemList.Add(tileMapProperties[i].mapName);
            }
        }
        /// <summary>
        /// Loads the second player's information when going from one player to two players.
        /// </summary>
        private void LoadPlayerTwoInfo()
        {
            Microsoft.Xna.Framework.Graphics.Texture2D texture;
            Microsoft.Xna.Framework.Graphics.Texture2D cursor;
            // The sprite depends on the exact class type: WarriorClass gets dwarf2, ArcherClass
            // gets archer2, and any other type, including subclasses of those two, gets fairy2.
            if (players[1].CharClass.GetType() == typeof(TileEngine.WarriorClass))
                texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Sprites/dwarf2");
            else if (players[1].CharClass.GetType() == typeof(TileEngine.ArcherClass))
                texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Sprites/archer2");
            else
                texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Sprites/fairy2");
            cursor = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Sprites/cursor2");
            // Runs after LoadSavedGame has set the skills, so hit points and energy reflect them.
            // Adding the character to renderList makes the second player drawn with the rest of
            // the scene.
            players[1].SetUpHitPointsAndEnergy();
            players[1].ChangeTextures(texture, tileMap.TypeOfLevel, cursor);
            // The start point set here is replaced at the end of the method by player one's
            // position, so player two appears where player one stands.
            players[1].AnimatedSprite.Position = tileMap.startingPoint;
            renderList.Add(players[1]);
            players[1].allegiance = "loner";
            // The cursor starts at the viewport centre, using integer division: for example a 1280
            // by 720 viewport gives (640, 360).
            players[1].CursorVector = new Microsoft.Xna.Framework.Vector2(GraphicsDevice.Viewport.Width / 2,
                GraphicsDevice.Viewport.Height / 2);
            players[1].AnimatedSprite.Position = players[0].AnimatedSprite.Position;
        }
        /// <summary>
        /// Used to save a saved game when the user reaches a boss.
        /// </summary>
        private void SaveGame()
        {
            // For each player the save stored under that player's name is loaded fresh, and it is
            // written back only when currentLevel is at least the stored MapName. For example,
            // stored 4 and current 3 skips the write, so going back to an earlier level never
            // lowers saved progress.
            save.Data.MapName = currentLevel;
            foreach (TileEngine.MainCharacter player in players)
            {
                save.Data = save.LoadGame(device, player.PlayersIndex, player.Name,
                    Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[player.PlayersIndex].Gamertag);
                if (currentLevel >= save.Data.MapName)
                {
                    save.Data.MapName = currentLevel;
                    save.Data.CharacterName = player.Name;
                    save.Data.CharClass = player.CharClass.Name;
                    save.Data.HitPoints = player.HitPoints;
                    save.Data.Experience = player.Experience;
                    save.Data.Energy = player.Energy;
                    // Skill0 to Skill3 are written as 0, and Skill4 to Skill10 keep whatever the
                    // loaded save held.
                    save.Data.Skill0 = 0;
                    save.Data.Skill1 = 0;
                    save.Data.Skill2 = 0;
                    save.Data.Skill3 = 0;

                    save.SaveGame(device, save.Data, player.PlayersIndex,
                        Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[player.PlayersIndex].Gamertag);
                }
            }
        }
        public void LoadHighScore()
        {
        }
        /// <summary>
        /// Used to save a high score when the user beats the game.
        /// </summary>
        /// <param name="time">
        /// Represents the in-game clock.  Used to calculate how long it too the user
        /// to beat the game.
        /// </param>
        private void SaveHighScore(TileEngine.Timer time, int quickScore)
        {
            //Calculates how many milliseconds it took the user to beat the game.
            int totalTime = 0;
            // A null timer means a quick-play result, and totalTime then stays 0.
            if (time != null)
                totalTime = time.ConvertToMilliSeconds();

            //Checks if a file exists yet or not.
            if (!save.CheckIfFileExists(device, HighScoresFilename))
            {
                SetUpHighScoresSave();
                save.SaveHighScores(save.Data, HighScoresFilename, device);
            }
            //Loads the current high scores.
            save.Data = save.LoadHighScores(HighScoresFilename, device);
            //Loads the speed run high scores and names into lists
            List<int> scores = new List<int>();
            // In the high-score file, Skill0 to Skill9 hold the ten speed-run times and Name0 to
            // Name9 the matching names.
            scores.Add(save.Data.Skill0);
            scores.Add(save.Data.Skill1);
            scores.Add(save.Data.Skill2);
            scores.Add(save.Data.Skill3);
            scores.Add(save.Data.Skill4);
            scores.Add(save.Data.Skill5);
            scores.Add(save.Data.Skill6);
            scores.Add(save.Data.Skill7);
            scores.Add(save.Data.Skill8);
            scores.Add(save.Data.Skill9);
            List<string> names = new List<string>();
            names.Add(save.Data.Name0);
            names.Add(save.Data.Name1);
            names.Add(save.Data.Name2);
            names.Add(save.Data.Name3);
            names.Add(save.Data.Name4);
            names.Add(save.Data.Name5);
            names.Add(save.Data.Name6);
            names.Add(save.Data.Name7);
            names.Add(save.Data.Name8);
            names.Add(save.Data.Name9);
            //Loads quick play scores and names into lists.
            List<int> qscores = new List<int>();
            // QuickScore0 to QuickScore9 and QuickScoreName0 to QuickScoreName9 hold the
            // quick-play table in the same way.
            qscores.Add(save.Data.QuickScore0);
            qscores.Add(save.Data.QuickScore1);
            qscores.Add(save.Data.QuickScore2);
            qscores.Add(save.Data.QuickScore3);
            qscores.Add(save.Data.QuickScore4);
            qscores.Add(save.Data.QuickScore5);
            qscores.Add(save.Data.QuickScore6);
            qscores.Add(save.Data.QuickScore7);
            qscores.Add(save.Data.QuickScore8);
            qscores.Add(save.Data.QuickScore9);
            List<string> qnames = new List<string>();
            qnames.Add(save.Data.QuickScoreName0);
            qnames.Add(save.Data.QuickScoreName1);
            qnames.Add(save.Data.QuickScoreName2);
            qnames.Add(save.Data.QuickScoreName3);
            qnames.Add(save.Data.QuickScoreName4);
            qnames.Add(save.Data.QuickScoreName5);
            qnames.Add(save.Data.QuickScoreName6);
            qnames.Add(save.Data.QuickScoreName7);
            qnames.Add(save.Data.QuickScoreName8);
            qnames.Add(save.Data.QuickScoreName9);
            
            //If a new score was given, add that score to the list of high scores
            if (time != null)
                scores.Add(totalTime);
            else
            {
                //The reason why the check != -1 is because that is what quick score is set to
                //when the user wins maze race.  If a new score was given, add that score to the
                //list of high scores.
                if (quickScore != -1)
                    qscores.Add(quickScore);
            }
            //Sort the scores from least to greatest.
            scores.Sort();
            //Set the scores to save file data.
            save.Data.Skill0 = scores[0];
            save.Data.Skill1 = scores[1];
            save.Data.Skill2 = scores[2];
            save.Data.Skill3 = scores[3];
            save.Data.Skill4 = scores[4];
            save.Data.Skill5 = scores[5];
            save.Data.Skill6 = scores[6];
            save.Data.Skill7 = scores[7];
            save.Data.Skill8 = scores[8];
            save.Data.Skill9 = scores[9];

            //Get the index of where the new score is in teh list.
            int index = scores.IndexOf(totalTime);

            //Checks if the new score payed off or not.
            if (time != null && index < 10)
            {
                // Inserting the gamertag of players[0] at that rank shifts later names down one
                // place. The list grows to eleven, and the last name is dropped when only Name0 to
                // Name9 are copied back.
                names.Insert(index, Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[players[0].PlayersIndex].Gamertag);
            }

            //Sets up the save file data to the new scores and names.
            save.Data.Name0 = names[0];
            save.Data.Name1 = names[1];
            save.Data.Name2 = names[2];
            save.Data.Name3 = names[3];
            save.Data.Name4 = names[4];
            save.Data.Name5 = names[5];
            save.Data.Name6 = names[6];
            save.Data.Name7 = names[7];
            save.Data.Name8 = names[8];
            save.Data.Name9 = names[9];

            //Does what was done for the speed run sorting but with different lists.
            qscores.Sort(CompareHighestFirst);
            save.Data.QuickScore0 = qscores[0];
            save.Data.QuickScore1 = qscores[1];
            save.Data.QuickScore2 = qscores[2];
            save.Data.QuickScore3 = qscores[3];
            save.Data.QuickScore4 = qscores[4];
            save.Data.QuickScore5 = qscores[5];
            save.Data.QuickScore6 = qscores[6];
            save.Data.QuickScore7 = qscores[7];
            save.Data.QuickScore8 = qscores[8];
            save.Data.QuickScore9 = qscores[9];

            //Does what was done for the speed run scores but with different variable names.
            int indexName = qscores.IndexOf(quickScore);
            // A quickScore of -1 means no new quick-play entry, so no name is inserted. Otherwise
            // the gamertag is placed at the score's rank in the same way as for times.
            if (quickScore != -1 && indexName < 10)
            {
                qnames.Insert(indexName, Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[players[0].PlayersIndex].Gamertag);
            }

            save.Data.QuickScoreName0 = qnames[0];
            save.Data.QuickScoreName1 = qnames[1];
            save.Data.QuickScoreName2 = qnames[2];
            save.Data.QuickScoreName3 = qnames[3];
            save.Data.QuickScoreName4 = qnames[4];
            save.Data.QuickScoreName5 = qnames[5];
            save.Data.QuickScoreName6 = qnames[6];
            save.Data.QuickScoreName7 = qnames[7];
            save.Data.QuickScoreName8 = qnames[8];
            save.Data.QuickScoreName9 = qnames[9];
            // The same fixed character-name string that SetUpHighScoresSave writes is set on the
            // high-score data before saving.
            save.Data.CharacterName = "SpeedTimeRecord5827465";

            save.SaveHighScores(save.Data, HighScoresFilename, device);
            //Clears the cached high score lists.
            mazeRaceHighScores.Clear();
            quickPlayHighScores.Clear();
        }
        /// <summary>
        /// Used to set up the high score save all the variables and data.
        /// </summary>
        private void SetUpHighScoresSave()
        {
            // The placeholders are chosen to lose any comparison. Times are 999999999, so any real
            // time sorts ahead of them in ascending order. Quick scores are -1, so any
            // non-negative score sorts ahead of them in descending order.
            save.Data.CharacterName = "SpeedTimeRecord5827465";
            save.Data.MapName = 0;
            save.Data.CharClass = "";
            save.Data.HitPoints = 0;
            save.Data.Experience = 0;
            save.Data.Energy = 0;
            save.Data.Skill0 = 999999999;
            save.Data.Skill1 = 999999999;
            save.Data.Skill2 = 999999999;
            save.Data.Skill3 = 999999999;
            save.Data.Skill4 = 999999999;
            save.Data.Skill5 = 999999999;
            save.Data.Skill6 = 999999999;
            save.Data.Skill7 = 999999999;
            save.Data.Skill8 = 999999999;
            save.Data.Skill9 = 999999999;
            save.Data.Skill10 = 999999999;
            save.Data.Name0 = "";
            save.Data.Name1 = "";
            save.Data.Name2 = "";
            save.Data.Name3 = "";
            save.Data.Name4 = "";
            save.Data.Name5 = "";
            save.Data.Name6 = "";
            save.Data.Name7 = "";
            save.Data.Name8 = "";
            save.Data.Name9 = "";
            save.Data.Name10 = "";
            save.Data.QuickScore0 = -1;
            save.Data.QuickScore1 = -1;
            save.Data.QuickScore2 = -1;
            save.Data.QuickScore3 = -1;
            save.Data.QuickScore4 = -1;
            save.Data.QuickScore5 = -1;
            save.Data.QuickScore6 = -1;
            save.Data.QuickScore7 = -1;
            save.Data.QuickScore8 = -1;
            save.Data.QuickScore9 = -1;
            save.Data.QuickScoreName0 = "";
            save.Data.QuickScoreName1 = "";
            save.Data.QuickScoreName2 = "";
            save.Data.QuickScoreName3 = "";
            save.Data.QuickScoreName4 = "";
            save.Data.QuickScoreName5 = "";
            save.Data.QuickScoreName6 = "";
            save.Data.QuickScoreName7 = "";
            save.Data.QuickScoreName8 = "";
            save.Data.QuickScoreName9 = "";
        }
        /// <summary>
        /// Used to delete a saved game's file.
        /// </summary>
        private void DeleteSavedGame()
        {
            // The save is found by playerName, playerIndex and the gamertag signed in at
            // playerIndex, so playerName must already name the save to delete.
            save.DeleteGame(device, playerName, playerIndex,
                Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[playerIndex].Gamertag);
        }
        /// <summary>
        /// Delegate method used to sort the scores in descending order.
        /// </summary>
        /// <param name="x">Represents the first index</param>
        /// <param name="y">Represents the second index</param>
        /// <returns>Returns the value based upon what is in the first and second
        /// index's comparision.</returns>
        private static int CompareHighestFirst(int x, int y)
        {
            // Swapping the operands reverses the default order. For example, x=5 and y=9 gives
            // 9.CompareTo(5), which is positive, so 5 sorts after 9.
            return (y.CompareTo(x));
        }
        private void GameOver()
        {
            menuState = Menus.GameOverMenu;
            if (quickPlay)
            {
                gameOver = true;
                scoreboard.Enabled = true;
                scoreboard.Visible = true;
                // Quick play scores the run as quickPlayLevel times twice the current level, with
                // a minimum factor of 1. For example, level 3 with quickPlayLevel 5 gives 5×6=30,
                // and level 0 gives 5×1=5. The menu is then switched to the dialogue menu instead.
                int levelCount = currentLevel * 2;
                if (levelCount == 0)
                    levelCount = 1;
                quickPlayScore = quickPlayLevel * levelCount;
                scoreboard.AddScore(quickPlayLevel, levelCount, quickPlayScore);
                gameOver = true;
                menuState = Menus.DialogueMenu;
            }
            else
            {
                // Outside quick play the map is marked ReachedBoss if any BossFight event on it
                // has been triggered. The type check is exact, so subclasses of BossFight are not
                // counted.
                foreach (KeyValuePair<int, TileEngine.Event> e in tileMap.eventLayer.eventsDict)
                {
                    if (e.Value.GetType() == typeof(TileEngine.BossFight) && e.Value.Triggered)
                    {
                        tileMap.ReachedBoss = true;
                    }
                }
            }
            // The current track is stopped before the death music starts, and the death music
            // plays once without repeating.
            Microsoft.Xna.Framework.Media.MediaPlayer.Stop();
            Microsoft.Xna.Framework.Media.MediaPlayer.Play(deathMusic);
            Microsoft.Xna.Framework.Media.MediaPlayer.IsRepeating = false;
        }
        #endregion
    }
}
#pragma warning restore 108
