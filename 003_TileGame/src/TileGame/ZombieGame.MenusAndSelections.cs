/*
 * Drives the game's menus: per-frame update methods for the high score, create-character,
 * character info, select-skills, map and exit screens, plus handlers that act on a confirmed
 * choice in the start, campaign, create-character, quick play, maze race and sound check menus.
 * All of them share state on the partial ZombieGame class. menuState is the screen to show and
 * previousMenuState is where the B button returns. The mode flags (quickPlay, mazeRace,
 * battleMode) and the players list decide which branch runs. A typical path is: the start menu
 * handler sets a mode and a state, the create-character update reads input, and
 * ProcessCreateCharacterMenuSelection builds the MainCharacter and sets loading.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

using TileEngine;

namespace TileGame
{
    public partial class ZombieGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Called each frame while the high score screen is open. Scores load only while
        /// mazeRaceHighScores is empty, so the storage read happens once per visit; pressing B
        /// clears the lists so the next visit reads again. Nothing loads when the storage device is
        /// null or disconnected.
        /// </summary>
        void UpdateHighScoreMenu(GameTime gameTime)
        {
            if (device != null && device.IsConnected)
            {
                // With no file and nothing loaded, a default save is written. The lists stay
                // empty, so on the next frame the file exists and the else-if branch below loads
                // what was just written.
                if (!save.CheckIfFileExists(device, HighScoresFilename) &&
                    mazeRaceHighScores.Count == 0)
                {
                    SetUpHighScoresSave();
                    save.SaveHighScores(save.Data, HighScoresFilename, device);
                }
                else if (mazeRaceHighScores.Count == 0)
                {
                    save.Data = save.LoadHighScores(HighScoresFilename,
                                                    device);

                    // A maze race slot is taken only when its value is below 9999999. Each name
                    // further down uses the same test on its own score, so the score and name
                    // lists stay aligned by index. For example, if only Skill0 and Skill3 pass,
                    // both lists get two entries, in the order 0 then 3.
                    if (save.Data.Skill0 < 9999999)
                        mazeRaceHighScores.Add(save.Data.Skill0);

                    if (save.Data.Skill1 < 9999999)
                        mazeRaceHighScores.Add(save.Data.Skill1);

                    if (save.Data.Skill2 < 9999999)
                        mazeRaceHighScores.Add(save.Data.Skill2);

                    if (save.Data.Skill3 < 9999999)
                        mazeRaceHighScores.Add(save.Data.Skill3);

                    if (save.Data.Skill4 < 9999999)
                        mazeRaceHighScores.Add(save.Data.Skill4);

                    if (save.Data.Skill5 < 9999999)
                        mazeRaceHighScores.Add(save.Data.Skill5);

                    if (save.Data.Skill6 < 9999999)
                        mazeRaceHighScores.Add(save.Data.Skill6);

                    if (save.Data.Skill7 < 9999999)
                        mazeRaceHighScores.Add(save.Data.Skill7);

                    if (save.Data.Skill8 < 9999999)
                        mazeRaceHighScores.Add(save.Data.Skill8);

                    if (save.Data.Skill9 < 9999999)
                        mazeRaceHighScores.Add(save.Data.Skill9);

                    // Names are filtered on Skill values, not on the names themselves, so a name
                    // is kept exactly when its score was kept.
                    if (save.Data.Skill0 < 9999999)
                        mazeRaceHighScoresNames.Add(save.Data.Name0);

                    if (save.Data.Skill1 < 9999999)
                        mazeRaceHighScoresNames.Add(save.Data.Name1);

                    if (save.Data.Skill2 < 9999999)
                        mazeRaceHighScoresNames.Add(save.Data.Name2);

                    if (save.Data.Skill3 < 9999999)
                        mazeRaceHighScoresNames.Add(save.Data.Name3);

                    if (save.Data.Skill4 < 9999999)
                        mazeRaceHighScoresNames.Add(save.Data.Name4);

                    if (save.Data.Skill5 < 9999999)
                        mazeRaceHighScoresNames.Add(save.Data.Name5);

                    if (save.Data.Skill6 < 9999999)
                        mazeRaceHighScoresNames.Add(save.Data.Name6);

                    if (save.Data.Skill7 < 9999999)
                        mazeRaceHighScoresNames.Add(save.Data.Name7);

                    if (save.Data.Skill8 < 9999999)
                        mazeRaceHighScoresNames.Add(save.Data.Name8);

                    if (save.Data.Skill9 < 9999999)
                        mazeRaceHighScoresNames.Add(save.Data.Name9);

                    //Quickplay
                    if (save.Data.QuickScore0 > -1)
                        quickPlayHighScores.Add(save.Data.QuickScore0);

                    if (save.Data.QuickScore1 > -1)
                        quickPlayHighScores.Add(save.Data.QuickScore1);

                    if (save.Data.QuickScore2 > -1)
                        quickPlayHighScores.Add(save.Data.QuickScore2);

                    if (save.Data.QuickScore3 > -1)
                        quickPlayHighScores.Add(save.Data.QuickScore3);

                    if (save.Data.QuickScore4 > -1)
                        quickPlayHighScores.Add(save.Data.QuickScore4);

                    if (save.Data.QuickScore5 > -1)
                        quickPlayHighScores.Add(save.Data.QuickScore5);

                    if (save.Data.QuickScore6 > -1)
                        quickPlayHighScores.Add(save.Data.QuickScore6);

                    if (save.Data.QuickScore7 > -1)
                        quickPlayHighScores.Add(save.Data.QuickScore7);

                    if (save.Data.QuickScore8 > -1)
                        quickPlayHighScores.Add(save.Data.QuickScore8);

                    if (save.Data.QuickScore9 > -1)
                        quickPlayHighScores.Add(save.Data.QuickScore9);

                    // Quick play slots use the same pairing. A slot counts when its score is above
                    // -1, so a stored 0 is still listed.
                    if (save.Data.QuickScore0 > -1)
                        quickPlayHighScoresNames.Add(save.Data.QuickScoreName0);

                    if (save.Data.QuickScore1 > -1)
                        quickPlayHighScoresNames.Add(save.Data.QuickScoreName1);

                    if (save.Data.QuickScore2 > -1)
                        quickPlayHighScoresNames.Add(save.Data.QuickScoreName2);

                    if (save.Data.QuickScore3 > -1)
                        quickPlayHighScoresNames.Add(save.Data.QuickScoreName3);

                    if (save.Data.QuickScore4 > -1)
                        quickPlayHighScoresNames.Add(save.Data.QuickScoreName4);

                    if (save.Data.QuickScore5 > -1)
                        quickPlayHighScoresNames.Add(save.Data.QuickScoreName5);

                    if (save.Data.QuickScore6 > -1)
                        quickPlayHighScoresNames.Add(save.Data.QuickScoreName6);

                    if (save.Data.QuickScore7 > -1)
                        quickPlayHighScoresNames.Add(save.Data.QuickScoreName7);

                    if (save.Data.QuickScore8 > -1)
                        quickPlayHighScoresNames.Add(save.Data.QuickScoreName8);

                    if (save.Data.QuickScore9 > -1)
                        quickPlayHighScoresNames.Add(save.Data.QuickScoreName9);

                    //If the lists of names and scores are empty then the save file
                    //is brand new and has never been saved, so add a zero (quickplay gets -1)
                    //This way the menu won't show up empty
                    if (mazeRaceHighScores.Count == 0)
                        mazeRaceHighScores.Add(0);

                    // Only the score lists get these placeholders and the name lists stay empty.
                    // Code that draws the menu should not assume both lists have the same length.
                    if (quickPlayHighScores.Count == 0)
                        quickPlayHighScores.Add(-1);
                }
            }

            // Going back also clears all four lists, which is what lets the load branch above run
            // again next time. If a game is already under way (players exist), level 0 is
            // reloaded.
            if (GamePad.GetState(playerIndex).Buttons.B == ButtonState.Pressed)
            {
                menuState = previousMenuState;
                mazeRaceHighScores.Clear();
                mazeRaceHighScoresNames.Clear();
                quickPlayHighScores.Clear();
                quickPlayHighScoresNames.Clear();
                if (players.Count > 0)
                    LoadLevels(0);
            }
        }

        /// <summary>
        /// Two paths. In quick play, battle or maze race mode the name comes from the player count
        /// and the class comes from the menu. Otherwise (campaign) a chain of else-if steps runs
        /// one step per frame: sign in, then on-screen keyboard for a name, then class selection.
        /// </summary>
        void UpdateCreateCharacterMenu(GameTime gameTime)
        {
            bool input;
            //Fill the create character menu with characters if it's zero.
            if (createCharacterMenu.ItemList.Count == 0)
            {
                createCharacterMenu.ItemList.Add("Elven Hunter");
                createCharacterMenu.ItemList.Add("Battle Fairy");
                createCharacterMenu.ItemList.Add("Dwarven Viking");
            }

            // playerName depends on how many players exist before this one is created: 0 gives
            // "Player 1", 1 gives "Player 2". With two or more players the last value is kept.
            if (quickPlay == true || battleMode == true || mazeRace == true)
            {
                if (players.Count == 0)
                    playerName = "Player 1";
                else if (players.Count == 1)
                    playerName = "Player 2";

                input = createCharacterMenu.GetInput(playerIndex, gameTime);

                // In a maze race the class is never chosen by hand. If no selection was confirmed
                // this frame, the warrior class is forced and the character is created on the same
                // frame.
                if (input)
                    ProcessCreateCharacterMenuSelection();
                else if (mazeRace)
                {
                    createCharacterMenu.SelectedItem = (int)CharacterClasses.WarriorChar;
                    ProcessCreateCharacterMenuSelection();
                }

                //Click B to go back in the menu
                if (GamePad.GetState(playerIndex).Buttons.B ==
                    ButtonState.Pressed)
                {
                    playerName = "";
                    menuState = previousMenuState;
                    // After stepping back, previousMenuState is rewritten so the next B press
                    // leads to the start menu before any player exists, or to no menu once one
                    // does.
                    if (players.Count == 0)
                        previousMenuState = Menus.StartMenu;
                    else
                        previousMenuState = Menus.NoMenu;

                }
            }
            else
            {   
                // This first step opens the sign-in guide when playerIndex has no signed-in gamer.
                // The signin flag marks that the guide was opened, so the next branch can run once
                // after it closes.
                if (device != null &&
                    !Gamer.SignedInGamers.Contains
                                    (Gamer.SignedInGamers[playerIndex])
                    && !Guide.IsVisible)
                {
                    // Four sign-in panes are shown and offline accounts are allowed (onlineOnly is
                    // false).
                    Guide.ShowSignIn(4, false);
                    signin = true;
                }
                else if (device != null && signin == true
                                && !Guide.IsVisible)
                {
                    // Resetting the flag takes up the first frame after the sign-in guide closes,
                    // so the keyboard prompt opens on a later frame.
                    signin = false;
                }
                else if (device != null && keyBoardResult == "" &&
                         !Guide.IsVisible)
                {
                    // The keyboard is asynchronous. GetText stores the result in keyBoardResult
                    // when the guide finishes, and until then the Guide.IsVisible checks keep
                    // every branch from acting.
                    Guide.BeginShowKeyboardInput(playerIndex, "Name Your Character",
                        "Don't repeat names or the old name will be erased",
                        "NamyMcName", new AsyncCallback(GetText), null);
                }
                else if (keyBoardResult == "" && device == null)
                {
                    // With no storage device there is no keyboard prompt. A default name is set,
                    // and the final branch takes over on the next frame.
                    if (players.Count == 0)
                        keyBoardResult = "Player 1";
                    else if (players.Count == 1)
                        keyBoardResult = "Player 2";
                }
                else if (keyBoardResult != "" && !Guide.IsVisible)
                {
                    // A null result is treated as a cancelled keyboard (see the else below), and
                    // an empty one keeps the chain waiting.
                    if (keyBoardResult != null)
                    {
                        playerName = keyBoardResult.ToString();

                        // Long names are cut inside the loop. A character is appended before n is
                        // tested, and the loop stops once n passes max_len. Tracing a 30-character
                        // name: n runs 0..21 and 22 characters are appended before the break, so
                        // the name keeps 22 characters. Names of 20 or fewer characters are not
                        // changed.
                        int max_len = 20;/* max length you want */
                        string newString = "";
                        char addChar;
                        if (playerName.Length > max_len)
                        {
                            int n = 0;
                            foreach (char s in playerName)
                            {
                                addChar = s;
                                newString += addChar;

                                if (n > max_len) break;

                                ++n;
                            }
                            playerName = newString;
                        }
                        // The class menu is read only after a name exists. The name is recomputed
                        // from keyBoardResult every frame until a class is confirmed.
                        input = createCharacterMenu.GetInput(playerIndex, gameTime);
                        
                        if (input)
                            ProcessCreateCharacterMenuSelection();

                        if (GamePad.GetState(playerIndex).Buttons.B ==
                            ButtonState.Pressed)
                        {
                            // Clearing keyBoardResult means the keyboard prompt opens again if the
                            // player comes back to this menu.
                            keyBoardResult = "";
                            menuState = previousMenuState;
                        }
                    }
                    else
                    {
                        //keyboard was canceled so go back.
                        keyBoardResult = "";
                        menuState = previousMenuState;
                    }
                }
            }
        }

        /// <summary>
        /// Only handles going back on B, and only while some player in the list has playerIndex.
        /// With no matching player, B does nothing here.
        /// </summary>
        void UpdateCharacterInfoMenu(GameTime gameTime)
        {
            if (characterInfoMenu.ItemList.Count == 0)
            {
                foreach (MainCharacter mc in players)
                {
                    if (mc.PlayersIndex == playerIndex)
                    {
                        if (GamePad.GetState(playerIndex).Buttons.B ==
                            ButtonState.Pressed)
                            menuState = previousMenuState;
                    }
                }
            }

            foreach (MainCharacter mc in players)
            {
                if (mc.PlayersIndex == playerIndex)
                {
                    if (GamePad.GetState(playerIndex).Buttons.B ==
                            ButtonState.Pressed)
                        menuState = previousMenuState;
                }
            }
        }

        /// <summary>
        /// The skill list is built from the matching player's attacks when it is empty. It is
        /// cleared on exit, so it is rebuilt from the current attack list on the next visit.
        /// </summary>
        void UpdateSelectSkillsMenu(GameTime gameTime)
        {
            if (selectSkillsMenu.ItemList.Count == 0)
            {
                foreach (MainCharacter mc in players)
                {
                    if (mc.PlayersIndex == playerIndex)
                    foreach (Attack attack in mc.CharClass.ListOfAttacks)
                    {
                        selectSkillsMenu.ItemList.Add(attack.Name.ToString());
                    }
                }
            }

            bool input = selectSkillsMenu.GetInput(playerIndex, gameTime);

            // A confirmed selection switches the menu into assign mode. From then on, every frame
            // hands the matching player to CheckAssignSkillToButton, which decides when the
            // assignment is complete.
            if (input && selectSkillsMenu.Assign == false)
                selectSkillsMenu.Assign = true;

            if (selectSkillsMenu.Assign == true)
            {
                foreach (MainCharacter mc in players)
                {
                    if (mc.PlayersIndex == playerIndex)
                        selectSkillsMenu.CheckAssignSkillToButton(mc);
                }
            }

            // B always returns to the pause menu, even while in assign mode.
            if (GamePad.GetState(playerIndex).Buttons.B ==
                            ButtonState.Pressed)
            {
                menuState = Menus.PauseMenu;
                selectSkillsMenu.ItemList.Clear();
            }
        }

        /// <summary>
        /// Only a B press is handled here. It returns to the pause menu no matter how the map was
        /// opened.
        /// </summary>
        void UpdateMapMenu(GameTime gameTime)
        {
            //if clicked B get out of the map menu
            if (GamePad.GetState(playerIndex).Buttons.B ==
                ButtonState.Pressed)
            {
                menuState = Menus.PauseMenu;
            }
        }

        void UpdateExitGameMenu(GameTime gameTime)
        {
            // Actions happen only when GetInput reports a confirmed selection this frame.
            bool input = exitGameMenu.GetInput(playerIndex, gameTime);

            if (input)
                ProcessExitGameMenuSelection();
        }

        /// <summary>
        /// Every player in the list receives experience for the object. The message shows only the
        /// string returned for the last player. With no players, an empty message is still placed
        /// at the object's sprite position.
        /// </summary>
        private void AddExperience(GameObject go)
        {
            string strExp = "";
            foreach (MainCharacter mc in players)
            {
                strExp = mc.AddExperienceToChar(go);
            }

            onScreenMessages.Add(new OnScreenMessage(go.AnimatedSprite.Position,
                strExp));
        }

        /// <summary>
        /// Async callback for Guide.BeginShowKeyboardInput. It stores whatever EndShowKeyboardInput
        /// returns, including null, which the create-character update treats as cancelled.
        /// </summary>
        void GetText(IAsyncResult result)
        {
            keyBoardResult = Guide.EndShowKeyboardInput(result);
        }

        /// <summary>
        /// Greedy word wrap. A word stays on the current line while the line width plus the word is
        /// under width, and each placed word also adds one space. Example with width 100, space 5
        /// and words 40, 40, 30: after the first word the width is 45, after the second it is 90,
        /// and 90+30 is not below 100, so the third word starts a new line with width 35. A first
        /// word at least as wide as width gets a leading newline, and every line ends with a
        /// trailing space.
        /// </summary>
        string WrapText(string text, SpriteFont font, int width)
        {
            string[] originalLines = text.Split(' ');

            StringBuilder wrappedLines = new StringBuilder();

            float actualWidth = 0.0f;
            float spaceWidth = font.MeasureString(" ").X;

            foreach (string str in originalLines)
            {
                Vector2 size = font.MeasureString(str);
                if (actualWidth + size.X < width)
                {
                    wrappedLines.Append(str + " ");
                    actualWidth += size.X + spaceWidth;
                }
                else
                {
                    wrappedLines.Append("\n" + str + " ");
                    actualWidth = size.X + spaceWidth;
                }
            }
            return wrappedLines.ToString();
        }

        private void RemoveFromList(GameObject go)
        {
            // An object is removed only from the list named by its allegiance string. Any other
            // allegiance value leaves all three lists unchanged.
            if (go.allegiance == "humans")
                humanList.Remove(go);

            else if (go.allegiance == "zombies")
                zombieList.Remove(go);

            else if (go.allegiance == "neutrals")
                neutralList.Remove(go);
        }

        /// <summary>
        /// Mode flags, level counters, the kill count and fireworks are reset before branching, so
        /// every choice starts from a clean state, whatever mode was played before. MenuLoaded is
        /// cleared on each existing player.
        /// </summary>
        private void ProcessStartMenuSelection()
        {
            foreach (MainCharacter mc in players)
            {
                mc.MenuLoaded = false;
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
            battleSettings.onePlayer = false;

            if (startMenu.SelectedItem == (int)MenuChoices.CampaignMenu)
            {
                previousMenuState = menuState;
                menuState = Menus.CampaignMenu;
                quickPlay = false;
            }
            else if (startMenu.SelectedItem == (int)MenuChoices.QuickPlayMenu)
            {
                previousMenuState = menuState;
                menuState = Menus.QuickPlayMenu;
                quickPlay = true;
            }
            else if (startMenu.SelectedItem == (int)MenuChoices.MazeRaceMenu)
            {
                // Maze race, tutorial, high score and credits set previousMenuState to StartMenu
                // directly, rather than copying menuState as the other entries do.
                previousMenuState = Menus.StartMenu;
                menuState = Menus.MazeRaceMenu;
            }
            else if (startMenu.SelectedItem
                     == (int)MenuChoices.BattleMenu)
            {
                previousMenuState = menuState;
                menuState = Menus.BattleMenu;
                battleMode = true;
            }
            else if (startMenu.SelectedItem == (int)MenuChoices.TutorialMenu)
            {
                previousMenuState = Menus.StartMenu;
                menuState = Menus.TutorialMenu;
            }
            else if (startMenu.SelectedItem
                     == (int)MenuChoices.HighScoreMenu)
            {
                previousMenuState = Menus.StartMenu;
                menuState = Menus.HighScoreMenu;
            }
            else if (startMenu.SelectedItem == (int)MenuChoices.Credits)
            {
                previousMenuState = Menus.StartMenu;
                menuState = Menus.CreditsMenu;
            }
            else if (startMenu.SelectedItem == (int)MenuChoices.QuitGame)
            {
                Exit();
            }
            else if (startMenu.SelectedItem == (int)MenuChoices.BuyGame &&
                     Guide.IsTrialMode)
            {
                // Only honoured in trial mode. After the marketplace opens, the Buy Game entry is
                // removed from the start menu, so later indexes past it shift down by one.
                if (CanBuyGame(playerIndex))
                {
                    Guide.ShowMarketplace(playerIndex);
                    startMenu.ItemList.RemoveAt((int)MenuChoices.BuyGame);
                    showMessage = false;
                    message = "";
                }
                else
                {
                    message = "You can't buy the game without a live account.";
                    showMessage = true;             
                }
            }
            // The cursor goes back to the first entry after any choice, including an unmatched
            // one.
            startMenu.SelectedItem = 0;
        }

        private void ProcessCampaignMenuSelection()
        {
            // Each campaign choice leaves quickPlay false, so the create-character screen takes
            // the campaign path with sign-in and the keyboard.
            if (campaignMenu.SelectedItem == (int)CampaignMenu.NewCampaign)
            {
                previousMenuState = menuState;
                menuState = Menus.CreateCharacterMenu;
                quickPlay = false;
            }
            else if (campaignMenu.SelectedItem == (int)CampaignMenu.LoadSaveGames)
            {
                previousMenuState = menuState;
                menuState = Menus.LoadSaveGamesMenu;
                quickPlay = false;
            }
            else if (campaignMenu.SelectedItem == (int)CampaignMenu.LoadChar)
            {
                previousMenuState = menuState;
                menuState = Menus.LoadCharacterMenu;
                quickPlay = false;
            }
            startMenu.SelectedItem = 0;
        }

        /// <summary>
        /// Builds a MainCharacter for the current playerIndex from the selected class. The menu
        /// state is decided first, while players.Count still holds the count from before this
        /// character is added.
        /// </summary>
        private void ProcessCreateCharacterMenuSelection()
        {
            keyBoardResult = "";
            CharacterClass cc;
            Texture2D cclassTexture, cursorTex;
            // Worked cases for battle mode: with no players and onePlayer false, the state goes to
            // BattleMenu so a second player can join; with one player already created, it goes to
            // BattleSettingsMenu. Outside battle mode, play starts (NoMenu).
            if (battleMode == false)
                menuState = Menus.NoMenu;
            else if (battleSettings.onePlayer == true || players.Count == 1)
                menuState = Menus.BattleSettingsMenu;
            else
                menuState = Menus.BattleMenu;

            // Each of the three branches adds a player and fills in the newest one by position.
            // The first player takes playerIndex out of playerIndexList and, outside battle mode,
            // sets loading. The second only receives its name, class and stats. If no branch
            // matches, no player is added.
            if (createCharacterMenu.SelectedItem == (int)CharacterClasses.ArcherChar)
            {
                players.Add(new MainCharacter(playerIndex));
                if (players.Count == 1)
                {
                    playerIndexList.Remove(playerIndex);
                    players[0].Name = playerName;
                    cc = CharacterClass.GetCharacterClassType(
                        "Elven Hunter",
                        players[0]);
                    players[0].CharClass = cc;
                    players[0].SetUpHitPointsAndEnergy();
                    if (battleMode == false)
                        loading = true;
                }
                else if (players.Count == 2)
                {
                    players[1].Name = playerName;
                    cc = CharacterClass.GetCharacterClassType(
                        "Elven Hunter",
                        players[1]);
                    players[1].CharClass = cc;
                    players[1].SetUpHitPointsAndEnergy();
                }
            }
            else if (createCharacterMenu.SelectedItem ==
                     (int)CharacterClasses.WizardChar)
            {
                players.Add(new MainCharacter(playerIndex));
                if (players.Count == 1)
                {
                    playerIndexList.Remove(playerIndex);
                    players[0].Name = playerName;

                    cc = CharacterClass.GetCharacterClassType(
                        "Battle Fairy",
                        players[0]);

                    players[0].CharClass = cc;
                    players[0].SetUpHitPointsAndEnergy();
                    if (battleMode == false)
                        loading = true;
                }
                else if (players.Count == 2)
                {
                    players[1].Name = playerName;

                    cc = CharacterClass.GetCharacterClassType(
                        "Battle Fairy",
                        players[1]);

                    players[1].CharClass = cc;
                    players[1].SetUpHitPointsAndEnergy();
                }
            }
            else if (createCharacterMenu.SelectedItem ==
                     (int)CharacterClasses.WarriorChar)
            {
                players.Add(new MainCharacter(playerIndex));
                if (players.Count == 1)
                {
                    playerIndexList.Remove(playerIndex);
                    players[0].Name = playerName;
                    cc = CharacterClass.GetCharacterClassType(
                        "Dwarven Viking",
                        players[0]);
                    players[0].CharClass = cc;
                    players[0].SetUpHitPointsAndEnergy();
                    if (battleMode == false)
                        loading = true;
                }
                else if (players.Count == 2)
                {
                    players[1].Name = playerName;
                    cc = CharacterClass.GetCharacterClassType(
                        "Dwarven Viking",
                        players[1]);
                    players[1].CharClass = cc;
                    players[1].SetUpHitPointsAndEnergy();
                }
            }

            // A second player is placed in the running level directly: a texture matching its
            // class, the cursor texture, the map's starting point, the render list and the humans
            // allegiance. The cursor starts at the centre of the viewport, for example (640, 360)
            // on a 1280x720 viewport.
            if (players.Count == 2)
            {
                if (players[1].CharClass.GetType() == typeof(WarriorClass))
                    cclassTexture = Content.Load<Texture2D>
                                    (@"Sprites/dwarf2");
                else if (players[1].CharClass.GetType() == typeof(ArcherClass))
                    cclassTexture = Content.Load<Texture2D>
                                    (@"Sprites/archer2");
                else
                    cclassTexture = Content.Load<Texture2D>
                                    (@"Sprites/fairy2");

                cursorTex = Content.Load<Texture2D>(@"Sprites/cursor2");

                players[1].SetUpHitPointsAndEnergy();
                players[1].ChangeTextures(cclassTexture,
                                          tileMap.TypeOfLevel,
                                          cursorTex);

                players[1].AnimatedSprite.Position = tileMap.startingPoint;

                renderList.Add(players[1]);
                players[1].allegiance = "humans";
                players[1].CursorVector = new Vector2(
                     GraphicsDevice.Viewport.Width / 2,
                     GraphicsDevice.Viewport.Height / 2);
            }
            // Resetting to 0 makes the class menu open on its first entry for the next character.
            createCharacterMenu.SelectedItem = 0;
        }

        /// <summary>
        /// The three level choices differ only in currentLevel (0, 1 or 2), which is set before
        /// going to character creation. previousMenuState is fixed to QuickPlayMenu so B from
        /// character creation returns here.
        /// </summary>
        void ProcessQuickPlayMenuSelection()
        {
            if (quickPlayMenu.SelectedItem == (int)QuickPlayMenu.OneColumn)
            {
                menuState = Menus.CreateCharacterMenu;
                previousMenuState = Menus.QuickPlayMenu;
                currentLevel = 0;
            }
            else if (quickPlayMenu.SelectedItem ==
                     (int)QuickPlayMenu.LotsOfColumns)
            {
                menuState = Menus.CreateCharacterMenu;
                previousMenuState = Menus.QuickPlayMenu;
                currentLevel = 1;
            }
            else if (quickPlayMenu.SelectedItem ==
                     (int)QuickPlayMenu.Trees)
            {
                menuState = Menus.CreateCharacterMenu;
                previousMenuState = Menus.QuickPlayMenu;
                currentLevel = 2;
            }
            else if (quickPlayMenu.SelectedItem ==
                     (int)QuickPlayMenu.BuyGame &&
                     Guide.IsTrialMode)
            {
                // Nothing happens if the player cannot buy the game, and unlike the start menu no
                // message is set.
                if (CanBuyGame(playerIndex))
                {
                    Guide.ShowMarketplace(playerIndex);
                }
            }

            quickPlayMenu.SelectedItem = 0;
        }

        /// <summary>
        /// Each branch that starts a race creates one player with the fixed Dwarven Viking class,
        /// zeroes the race timer and sets loading, skipping the create-character menu. These
        /// branches rely on players being empty, since they configure players[0].
        /// </summary>
        private void ProcessMazeRaceMenuSelection()
        {
            if (mazeRaceMenu.SelectedItem == (int)MazeMenu.PlayWithoutSavingHighScore &&
                Gamer.SignedInGamers.Contains
                    (Gamer.SignedInGamers[playerIndex]))
            {
                mazeRace = true;
                menuState = Menus.NoMenu;
                players.Add(new MainCharacter(playerIndex));
                playerIndexList.Remove(playerIndex);
                players[0].Name = playerName;
                CharacterClass cc = CharacterClass.GetCharacterClassType(
                    "Dwarven Viking", players[0]);
                players[0].CharClass = cc;
                players[0].SetUpHitPointsAndEnergy();
                timer.SetTimerToZero();
                loading = true;
            }
            else if ((mazeRaceMenu.SelectedItem == (int)MazeMenu.PlayWithoutSavingHighScore &&
                     !Gamer.SignedInGamers.Contains
                        (Gamer.SignedInGamers[playerIndex])) && OptOutOfSignIn == false)
            {
                // Opens the sign-in guide and stays on this menu. The same menu choice can be
                // confirmed again after signing in.
                Guide.ShowSignIn(4, false);

            }
            else if (mazeRaceMenu.SelectedItem == (int)MazeMenu.PlayAndSaveHighScore &&
                     !Gamer.SignedInGamers.Contains
                         (Gamer.SignedInGamers[playerIndex]) && OptOutOfSignIn == false)
            {
                mazeRace = true;
                menuState = Menus.NoMenu;
                players.Add(new MainCharacter(playerIndex));
                playerIndexList.Remove(playerIndex);
                players[0].Name = playerName;
                CharacterClass cc = CharacterClass.GetCharacterClassType(
                    "Dwarven Viking", players[0]);
                players[0].CharClass = cc;
                players[0].SetUpHitPointsAndEnergy();
                timer.SetTimerToZero();
                loading = true;
                // Only this branch resets the menu cursor. The other branches leave SelectedItem
                // where it was.
                mazeRaceMenu.SelectedItem = 0;
            }
        }

        /// <summary>
        /// Both choices return to the start menu. Confirming that sound is heard stops the player
        /// and starts the intro music again from the beginning, while the other choice leaves the
        /// music alone.
        /// </summary>
        void ProcessSoundCheckMenuSelection()
        {
            if (soundCheckMenu.SelectedItem == (int)SoundCheck.ClickIfYouCanHear)
            {
                menuState = Menus.StartMenu;
                MediaPlayer.Stop();
                MediaPlayer.Play(introMusic);
            }
            else if (soundCheckMenu.SelectedItem == (int)SoundCheck.IfClickAndCantHear)
            {
                menuState = Menus.StartMenu;
                return;
            }
        }
    }
}
