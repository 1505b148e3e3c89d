/*
 * Declares, within the partial game class, the file name used for high scores and an enumeration
 * listing every menu or screen state the game can be in.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.IO; // file input/output


using TileEngine;

namespace TileGame
    {
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class ZombieGame : Microsoft.Xna.Framework.Game
        {
        /// <summary>
        /// Static and read-only, so every instance shares one fixed name; it holds only a file name
        /// with no directory part.
        /// </summary>
        private static readonly string HighScoresFilename = "SpeedTimeRecord5827465.lst";

        /// <summary>
        /// NoMenu is the first member, so it takes the value zero and is the default of any
        /// uninitialised Menus field. Values follow declaration order, so inserting a member shifts
        /// the numbers of those after it.
        /// </summary>
        public enum Menus {
            NoMenu,
            StartMenu,
            PauseMenu,
            LoadSaveGamesMenu,
            CreateCharacterMenu,
            CharacterInfoMenu,
            CharacterEnterGameMenu,
            ExitGameMenu,
            DialogueMenu,
            VerifyDeleteSavedGameMenu,
            GameOverMenu,
            QuickPlayMenu,
            SoundCheckMenu,
            PointHitMenu,
            CreditsMenu,
            MazeRaceMenu,
            HighScoreMenu,
            AutoTarget,
            LoadCharacterMenu,
            CampaignMenu,
            SelectLevelMenu,
            SelectSkillsMenu,
            TutorialMenu,
            BattleMenu,
            BattleSettingsMenu,
            VolumeMenu,
            PreLevelEffectsMenu,
            MapMenu,
            NewController,
            EndLevel
            }
        }
    }
