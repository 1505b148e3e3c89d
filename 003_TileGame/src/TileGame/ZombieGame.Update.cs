/*
 * Runs the game's per-frame update. It loads levels when the loading flag is set, keeps background
 * music going, and watches the pads for Start. It then samples input and hands the frame to one
 * handler chosen by menuState. Three of those handlers are here: the delete-save confirmation,
 * character entry and the dialogue screen. The handlers share the class's state flags (menuState,
 * previousMenuState, playerIndex, loading, gameOver and the mode flags). Changing a flag here
 * decides which handler runs on the next frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;

using TileEngine;

namespace TileGame
{
    /// <summary>
    /// Main game class.
    /// </summary>
    public partial class ZombieGame : Microsoft.Xna.Framework.Game
    {
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Updates the state of the game.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            try
            {
              
                // loading is set again by the dialogue handler whenever play returns to the start
                // menu, so LoadLevels(0) reruns on the following frame and the flag is cleared so
                // it runs once.
                if (loading)
                {
                    LoadLevels(0);
                    loading = false;
                }


                bool endInput = false;

                //Loops the background music
                if (MediaPlayer.Queue.ActiveSong != null && !MediaPlayer.GameHasControl)
                    MediaPlayer.Stop();
                else
                {
                    // Nothing is done while a song is playing; a new track is chosen only after it
                    // stops.
                    if (MediaPlayer.State == MediaState.Playing)
                    {

                    }
                    else if (newSongCounter > (float)(2) && MediaPlayer.State == MediaState.Stopped && menuState == Menus.NoMenu)
                    {
                        newSongCounter = 0.0f;
                        MediaPlayer.Play(backgroundMusic[RandomFunctions.RandomInt(0, backgroundMusic.Count)]);
                        MediaPlayer.Volume = volumeLevel;
                    }
                }

                //picks enter game state
                if (players.Count < 2 && menuState == Menus.NoMenu && !battleMode || tutorial == true)
                {

                    // Because && binds tighter than ||, this scan runs whenever tutorial is true,
                    // whatever the player count, menu or battle mode. Every connected index is
                    // checked, so if two pads press Start on the same frame, the last one in
                    // playerIndexList becomes playerIndex.
                    foreach (PlayerIndex index in playerIndexList)
                    {
                        if (GamePad.GetState(index).Buttons.Start == ButtonState.Pressed)
                        {
                            // The current menu is saved before switching, so the enter-game screen
                            // has a state to go back to.
                            previousMenuState = menuState;
                            menuState = Menus.CharacterEnterGameMenu;
                            playerIndex = index;
                        }
                    }
                }

                // Mouse and InputHelper are sampled before the menu switch, so every handler below
                // sees this frame's input.
                mouseState = Mouse.GetState();


                InputHelper.Update();


                // When the window is not active, no menu handler runs, but the music and Start
                // checks above still do.
                if (IsActive)
                {
                    switch (menuState)
                    {
                        case Menus.NoMenu:

                            UpdateNoMenu(gameTime);
                            break;

                        case Menus.StartMenu:

                            UpdateStartMenu(gameTime);
                            break;

                        case Menus.PauseMenu:

                            UpdatePauseMenu(gameTime);
                            break;

                        case Menus.LoadSaveGamesMenu:

                            UpdateLoadSaveGamesMenu(gameTime);
                            break;


                        case Menus.CreateCharacterMenu:

                            UpdateCreateCharacterMenu(gameTime);
                            break;

                        case Menus.CharacterInfoMenu:

                            UpdateCharacterInfoMenu(gameTime);
                            break;

                        case Menus.DialogueMenu:

                            UpdateDialogueMenu(gameTime);
                            break;

                        case Menus.CharacterEnterGameMenu:
                            UpdateCharacterEnterGameMenu(gameTime);
                            break;

                        case Menus.ExitGameMenu:
                            UpdateExitGameMenu(gameTime);

                            break;

                        case Menus.VerifyDeleteSavedGameMenu:

                            UpdateVerifyDeleteSavedGameMenu(gameTime);
                            break;

                        case Menus.GameOverMenu:

                            UpdateGameOverMenu(gameTime);
                            break;

                        case Menus.QuickPlayMenu:

                            UpdateQuickPlayMenu(gameTime);
                            break;

                        case Menus.SoundCheckMenu:

                            UpdateSoundCheckMenu(gameTime);
                            break;

                        case Menus.PointHitMenu:

                            UpdatePointHitMenu(gameTime);
                            break;

                        case Menus.CreditsMenu:

                            UpdateCreditsMenu(gameTime);
                            break;

                        case Menus.MazeRaceMenu:

                            UpdateMazeRaceMenu(gameTime);
                            break;

                        case Menus.HighScoreMenu:

                            UpdateHighScoreMenu(gameTime);
                            break;

                        case Menus.AutoTarget:

                            UpdateAutoTargetMenu(gameTime);
                            break;

                        case Menus.CampaignMenu:

                            UpdateCampaignMenu(gameTime);
                            break;

                        case Menus.SelectLevelMenu:

                            UpdateSelectLevelMenu(gameTime);
                            break;

                        case Menus.LoadCharacterMenu:
                            UpdateLoadCharacterMenu(gameTime);

                            break;

                        case Menus.SelectSkillsMenu:

                            UpdateSelectSkillsMenu(gameTime);
                            break;

                        case Menus.TutorialMenu:

                            UpdateTutorialMenu(gameTime);
                            break;

                        case Menus.BattleMenu:
                            UpdateBattleMenu(gameTime);
                            break;
                        case Menus.BattleSettingsMenu:
                            UpdateBattleSettingsMenu(gameTime);
                            break;

                        case Menus.VolumeMenu:
                            UpdateVolumeMenu(gameTime);
                            break;

                        case Menus.PreLevelEffectsMenu:
                            UpdatePreLevelEffectsMenu(gameTime);
                            break;

                        case Menus.MapMenu:
                            UpdateMapMenu(gameTime);
                            break;

                        case Menus.NewController:

                            UpdateNewControllerMenu(gameTime);
                            break;

                        case Menus.EndLevel:
                            UpdateEndLevelMenu(gameTime);
                            break;
                    }
                }


                // base.Update lets the framework update registered game components after the menu
                // handler.
                base.Update(gameTime);
            }
            catch { }
        }

        private void UpdateVerifyDeleteSavedGameMenu(GameTime gameTime)
        {

            // The two choices are added only the first time the list is empty, so repeated frames
            // don't duplicate them. "No" goes in first at index 0.
            if (verifyDeleteSavedGameMenu.ItemList.Count == 0)
            {
                verifyDeleteSavedGameMenu.ItemList.Add("No, don't delete!");
                verifyDeleteSavedGameMenu.ItemList.Add("Yes, get rid of this thing!");
            }

            // GetInput reports true once the player has finished choosing; only then is the
            // selection acted on.
            bool endInput = verifyDeleteSavedGameMenu.GetInput(playerIndex, gameTime);

            if (endInput)
                ProcessVerifyDeleteSavedGameMenuSelection();
        }

        private void UpdateCharacterEnterGameMenu(GameTime gameTime)
        {
            // Battle mode skips the enter-game screen and goes straight back to play.
            if (battleMode)
            {
                menuState = Menus.NoMenu;
            }
            else
            {
                // In a maze race the state is switched to character creation, but this frame still
                // reads the enter-game menu input below. If input ends on this frame,
                // ProcessCharacterEnterMenuSelection runs after the switch.
                if (mazeRace)
                {
                    menuState = Menus.CreateCharacterMenu;
                }

                bool endInput = characterEnterGameMenu.GetInput(playerIndex, gameTime);

                if (endInput)
                    ProcessCharacterEnterMenuSelection();
            }
        }

        /// <summary>
        /// On maps marked "TimeLimit", SetTimerToZero is called on every frame the dialogue screen
        /// is shown.
        /// </summary>
        private void UpdateDialogueMenu(GameTime gameTime)
        {
            //Time Limit
            if (tileMap.SpecialMapAttributes == "TimeLimit")
                timer.SetTimerToZero();

            // Only when both the dialogue and scoreboard queues are null or empty are both boxes
            // hidden, disabled and reset with fresh lists. The next state is then picked from the
            // mode flags.
            if ((dialogue.Talks == null || dialogue.Talks.Count == 0) && (scoreboard.Talks == null || scoreboard.Talks.Count == 0))
            {
                dialogue.Visible = false;
                dialogue.Enabled = false;
                scoreboard.Visible = false;
                scoreboard.Enabled = false;
                scoreboard.Talks = new List<Talk>();
                dialogue.Talks = new List<Talk>();
                scoreboard.Finished = false;
                dialogue.Finished = false;
                dialogue.NextDialogue = false;
                scoreboard.NextDialogue = false;

                if (gameOver)
                {
                    if (quickPlay)
                    {
                        // The quick-play score is saved only if a storage device is connected, the
                        // game is not in trial mode and the first player's controller has a
                        // signed-in gamer. players must hold at least one entry here.
                        if (device != null && device.IsConnected && !Guide.IsTrialMode && Gamer.SignedInGamers.Contains(Gamer.SignedInGamers[players[0].PlayersIndex]))
                            SaveHighScore(null, quickPlayScore);

                        menuState = Menus.HighScoreMenu;
                        // previousMenuState is set to StartMenu so that leaving the high-score
                        // screen leads to the start menu.
                        previousMenuState = Menus.StartMenu;
                        gameOver = false;
                    }
                    else if (tutorial)
                    {
                        // A tutorial game over returns to the start menu and, like the branch
                        // below, sets loading so the levels are reloaded next frame.
                        menuState = Menus.StartMenu;
                        gameOver = false;
                        loading = true;
                    }
                    else
                    {
                        menuState = Menus.StartMenu;

                        gameOver = false;
                        loading = true;
                    }
                }
                else
                {
                    // When the game is not over, the tutorial simply resumes play.
                    if (tutorial)
                    {
                        menuState = Menus.NoMenu;
                    }

                    else if (victory)
                    {
                        // After a victory, play returns to the start menu with a level reload
                        // queued.
                        menuState = Menus.StartMenu;
                        loading = true;
                    }
                    else if (continueLeveling)
                    {
                        // continueLeveling is cleared here so the next empty dialogue does not
                        // resume play again.
                        continueLeveling = false;
                        menuState = Menus.NoMenu;
                    }
                    else
                    { 
                        // In the default case the level number moves on. With replayLevel set it
                        // is raised a second time (3 becomes 5) and menuState is left unchanged;
                        // otherwise the end-of-level screen follows.
                        currentLevel++;

                        if (replayLevel)
                        {
                            replayLevel = false;
                            currentLevel++;
                        }
                        else
                            menuState = Menus.EndLevel;
                    }
                }
            }
            else
            {
                // While talks remain, only the text entry for the first talk's speaker name is
                // animated. Names missing from talkerTextDictionary are skipped.
                if (dialogue.Talks != null && dialogue.Talks.Count > 0)
                {
                    if (talkerTextDictionary.ContainsKey(dialogue.Talks[0].Name))
                    {
                        talkerTextDictionary[dialogue.Talks[0].Name].Update(gameTime);
                    }
                }
            }
            // Each player's pad state is refreshed before the A-press checks below read it.
            foreach (MainCharacter character in players)
            {
                character.UpdateGamePad();
            }


            // Before the dialogue is finished, a new A press from any player advances both the
            // dialogue and the scoreboard together.
            if (!dialogue.Finished)
            {
                foreach (MainCharacter character in players)
                {
                    if (character.IsNewAPress())
                    {
                        dialogue.NextDialogue = true;
                        scoreboard.NextDialogue = true;
                    }
                }
            }
            else
            {
                // Once the dialogue reports finished, an A press marks both the dialogue and the
                // scoreboard finished.
                foreach (MainCharacter character in players)
                {
                    if (character.IsNewAPress())
                    {
                        dialogue.Finished = true;
                        scoreboard.Finished = true;
                    }
                }
            }
        }
    }
}
