/*
 * Tests saving and loading through the game's storage by driving the game with GameRun scripts. A
 * test can call Play more than once, and each call runs in a process of its own on the test's
 * storage root, so a later play reads the saves and scores an earlier play wrote. NewCampaign,
 * MazeRace and QuickPlayUntilDead are step sequences that scripts yield; GameRun runs them one
 * step per drawn frame. Each test sets Guide.SimulateTrialMode in its own method, and Main calls
 * that method again in every spawned process before Play runs there.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using TileEngine;
using Xunit;
using Menus = TileGame.ZombieGame.Menus;
using Pad = TileGame.Tests.GameRun.Pad;

namespace TileGame.Tests
{
    /// <summary>
    /// Saved games and high scores through Storage (a folder of the test's own, GameRun.StorageRoot),
    /// behind the trial check: each test that saves sets the trial off by its own call.
    /// Campaign menu items: 0 New Campaign, 1 Load Campaign (the saved games), 2 Load Level (a saved
    /// character's levels). The profile signed in is this machine's user.
    /// </summary>
    public class SaveTests
    {
        /// <summary>
        /// The SDL key code for Return. Key sends it as a key press and then a release to close the
        /// scoreboard dialogue.
        /// </summary>
        const int SdlReturn = 13;

        /// <summary>
        /// The folder under the test's storage root where the game writes its .sav files; the file
        /// checks look here.
        /// </summary>
        static string Container
        {
            get { return Path.Combine(GameRun.StorageRoot, "Monsters Elect"); }
        }

        static string SavedGame
        {
            // A save's file name joins the signed-in profile's name, which is this machine's user,
            // to the character name with a hyphen. For a user "runner" it is
            // "runner-NamyMcName.sav".
            get { return Path.Combine(Container, System.Environment.UserName + "-NamyMcName.sav"); }
        }

        /// <summary>
        /// New campaign: a Battle Fairy named NamyMcName (the keyboard dialog's default), playing its first level
        /// (its start saves the game).
        /// </summary>
        static IEnumerable NewCampaign(GameRun run)
        {
            // Steps through the splash and the storage device choice to the start menu.
            yield return run.ToStartMenu();
            // Start menu item 0 is Campaign, and the campaign menu's item 0 is New Campaign.
            yield return run.Choose(0);
            yield return run.Choose(0);
            // Waits until the keyboard dialog's default name has reached playerName before moving
            // on.
            yield return run.Until(() => run.Get<string>("playerName") == "NamyMcName");
            yield return run.Press(Pad.Down);
            // Holds A instead of pressing it, so the step waits on the game's result (a player in
            // the list) rather than on a fixed number of frames.
            run.Hold(Pad.A);
            yield return run.Until(() => run.Players.Count > 0);
            // Releases A so that later presses of A read as new presses.
            run.Hold(Pad.A, false);
            // Loading a level can take longer than Until's default of 10 seconds, so this wait
            // allows 20.
            yield return run.Until(() => !run.Get<bool>("loading"), 20);
            // Clicks through the level's opening dialogue. If no dialogue shows, no press is made.
            while (run.Menu == Menus.DialogueMenu)
                yield return run.Press(Pad.A);
        }

        /// <summary>
        /// Where the hero stands and who it is: the level's name, the hero's name and class, its attacks and their levels.
        /// </summary>
        static List<string> Character(GameRun run)
        {
            // Needs at least one player in the list, so call this only once a level plays.
            MainCharacter hero = run.Players[0];
            // The order is the map name, the hero's name and the class name, then one entry per
            // attack.
            List<string> character = new List<string> { run.Get<TileMap>("tileMap").MapName, hero.Name, hero.CharClass.Name };
            // Each attack becomes "name:level", for example "gunattack:2".
            character.AddRange(hero.CharClass.ListOfAttacks.ConvertAll(attack => attack.Name + ":" + attack.Level));
            return character;
        }

        [Fact]
        public void CampaignSaveLoadsAfterARestartWithTheSameCharacterClassLevelAndSkills()
        {
            // Runs again in each spawned process, since Main calls this method there before Play.
            Guide.SimulateTrialMode = false;
            // Three plays in three processes, run in order. Play counts plays per test: Save is
            // play 0, Load is 1 and LoadLevel is 2. In the process for play 1, Play(Save) returns
            // at once because TILEGAME_PLAY does not match, so only Load runs there.
            GameRun.Play(Save);
            GameRun.Play(Load);
            GameRun.Play(LoadLevel);

            IEnumerable Save(GameRun run)
            {
                yield return NewCampaign(run);
                MainCharacter hero = run.Players[0];
                // Sets experience before the level ends, so the save written at the next level's
                // start carries 150.
                hero.Experience = 150;
                // Moving the hero onto the map's ending point ends the level.
                hero.AnimatedSprite.Position = run.Get<TileMap>("tileMap").endingPoint;
                yield return run.Until(() => run.Menu == Menus.DialogueMenu);
                while (run.Menu == Menus.DialogueMenu)
                    yield return run.Press(Pad.A);
                // currentLevel 1 is the second level. The wait also needs the end-of-level screen
                // gone and the loading done.
                yield return run.Until(() => run.Get<int>("currentLevel") == 1 && run.Menu != Menus.EndLevel && !run.Get<bool>("loading"), 20);
                // At the second level, "Journey On", the attack is at level 2.
                Assert.Equal(new[] { "Journey On", "NamyMcName", "Battle Fairy", "gunattack:2" }, Character(run));
            }

            IEnumerable Load(GameRun run)
            {
                yield return run.ToStartMenu();
                yield return run.Choose(0);
                // Campaign menu item 1 is Load Campaign. The menu is checked right after the
                // press, and the list only after a few frames.
                yield return run.Choose(1);
                Assert.Equal(Menus.LoadSaveGamesMenu, run.Menu);
                yield return run.Frames(5);
                // One save, listed by the character's name.
                Assert.Equal(new[] { "NamyMcName" }, run.Get<Menu>("loadSaveGamesMenu").ItemList);
                yield return run.Press(Pad.A);
                yield return run.Until(() => run.Players.Count > 0 && !run.Get<bool>("loading"), 20);
                // The loaded game resumes at the level where it was saved.
                Assert.Equal(1, run.Get<int>("currentLevel"));
                Assert.Equal(new[] { "Journey On", "NamyMcName", "Battle Fairy", "gunattack:2" }, Character(run));
                Assert.Equal(150, run.Players[0].Experience);
            }

            IEnumerable LoadLevel(GameRun run)
            {
                yield return run.ToStartMenu();
                yield return run.Choose(0);
                // Campaign menu item 2 is Load Level, which lists saved characters.
                yield return run.Choose(2);
                yield return run.Frames(5);
                Assert.Equal(new[] { "NamyMcName" }, run.Get<Menu>("loadCharacterMenu").ItemList);
                yield return run.Press(Pad.A);
                // Lists the levels the character has reached: the first, then "Journey On".
                Assert.Equal(new[] { "Go to the Castle", "Journey On" }, run.Get<Menu>("selectLevelMenu").ItemList);
                yield return run.Choose(0);
                yield return run.Until(() => run.Players.Count > 0 && !run.Get<bool>("loading"), 20);
                // Replaying the first level gives the attack level it had there, 1. The experience
                // of 150 is still kept, as checked next.
                Assert.Equal(new[] { "Go to the Castle", "NamyMcName", "Battle Fairy", "gunattack:1" }, Character(run));
                Assert.Equal(150, run.Players[0].Experience);
            }
        }

        [Fact]
        public void DeleteAsksFirstThenRemovesTheSaveFromTheList()
        {
            Guide.SimulateTrialMode = false;
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                yield return NewCampaign(run);
                // NewCampaign's first level wrote the save when it started.
                Assert.True(File.Exists(SavedGame));
                yield return run.Press(Pad.Start);
                // Pause item 5, then item 1 of the menu that follows, lead back to the start menu,
                // as checked next.
                yield return run.Choose(5);
                yield return run.Choose(1);
                Assert.Equal(Menus.StartMenu, run.Menu);
                yield return run.Choose(0);
                yield return run.Choose(1);
                yield return run.Frames(5);
                // Keeps this Menu object and reads its list again after the delete, so the same
                // object is expected to update.
                Menu saves = run.Get<Menu>("loadSaveGamesMenu");
                Assert.Equal(new[] { "NamyMcName" }, saves.ItemList);
                // Y on a save asks for confirmation first. The file still exists while the
                // question is shown.
                yield return run.Press(Pad.Y);
                Assert.Equal(Menus.VerifyDeleteSavedGameMenu, run.Menu);
                Assert.Equal(new[] { "No, don't delete!", "Yes, get rid of this thing!" }, run.Get<Menu>("verifyDeleteSavedGameMenu").ItemList);
                Assert.True(File.Exists(SavedGame));
                // Item 1, "Yes", deletes the save and returns to the list of saves.
                yield return run.Choose(1);
                Assert.Equal(Menus.LoadSaveGamesMenu, run.Menu);
                yield return run.Frames(5);
                Assert.Empty(saves.ItemList);
                Assert.False(File.Exists(SavedGame));
            }
        }

        [Fact]
        public void MazeRaceTimeAndQuickPlayScoresLandInTheirPlacesAndShowAfterARestart()
        {
            Guide.SimulateTrialMode = false;
            GameRun.Play(Race);
            GameRun.Play(Scores);

            IEnumerable Race(GameRun run)
            {
                yield return run.ToStartMenu();
                // Start menu item 2 is Maze Race, and the maze race menu's item 0 is Load Your
                // Profile.
                yield return run.Choose(2);
                yield return run.Choose(0);
                yield return MazeRace(run);
                // The race time in milliseconds, which must be the only maze race score.
                int time = run.Get<Timer>("timer").ConvertToMilliSeconds();
                Assert.Equal(new[] { time }, run.Get<List<int>>("mazeRaceHighScores"));
                // for the game started again to compare with
                File.WriteAllText(Path.Combine(GameRun.StorageRoot, "race time"), time.ToString());
                // B leaves the high scores for the start menu, which QuickPlayUntilDead waits for.
                yield return run.Press(Pad.B);
                // On map 0 the score is level 1 × 1 = 1.
                yield return QuickPlayUntilDead(run, 0);
                Assert.Equal(new[] { 1 }, run.Get<List<int>>("quickPlayHighScores"));
                yield return run.Press(Pad.B);
                // On map 2 the score is level 1 × 4 = 4. It is listed before the earlier 1, so the
                // list runs from high to low.
                yield return QuickPlayUntilDead(run, 2);
                Assert.Equal(new[] { 4, 1 }, run.Get<List<int>>("quickPlayHighScores"));
            }

            IEnumerable Scores(GameRun run)
            {
                yield return run.ToStartMenu();
                // Start menu item 5 is High Scores. Opening it loads the lists written by the
                // first play.
                yield return run.Choose(5);
                yield return run.Frames(5);
                string name = System.Environment.UserName;
                Assert.Equal(new[] { int.Parse(File.ReadAllText(Path.Combine(GameRun.StorageRoot, "race time"))) }, run.Get<List<int>>("mazeRaceHighScores"));
                // Each score's name is the profile signed in, which is this machine's user.
                Assert.Equal(new[] { name }, run.Get<List<string>>("mazeRaceHighScoresNames"));
                Assert.Equal(new[] { 4, 1 }, run.Get<List<int>>("quickPlayHighScores"));
                Assert.Equal(new[] { name, name }, run.Get<List<string>>("quickPlayHighScoresNames"));
            }
        }

        [Fact]
        public void TrialModeSavesNoGameAndNoHighScore()
        {
            // Nothing here turns trial mode off, so the game starts in trial mode, as the first
            // assertion checks.
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                Assert.True(Guide.IsTrialMode);
                yield return NewCampaign(run);
                // A profile is signed in for the player, so the missing saves checked next are not
                // due to a missing profile.
                Assert.NotNull(Gamer.SignedInGamers[run.Players[0].PlayersIndex]);
                // Passes when the folder is missing or holds no .sav file.
                Assert.False(Directory.Exists(Container) && Directory.GetFiles(Container, "*.sav").Length > 0);
                yield return run.Press(Pad.Start);
                // Leaves the level through the pause menu and goes on to the maze race with these
                // three choices.
                yield return run.Choose(5);
                yield return run.Choose(1);
                yield return run.Choose(2);
                yield return MazeRace(run);
                // In trial mode the list holds a single 0, not the race's time.
                Assert.Equal(new[] { 0 }, run.Get<List<int>>("mazeRaceHighScores"));
                yield return run.Press(Pad.B);
                yield return QuickPlayUntilDead(run, 2);
                // The list holds a single -1, not the score of 4 that map 2 gives.
                Assert.Equal(new[] { -1 }, run.Get<List<int>>("quickPlayHighScores"));
                Assert.Empty(Directory.GetFiles(Container, "*.sav"));
            }
        }

        /// <summary>
        /// From the maze race's first level (the profile loaded) through its three levels to the high scores.
        /// </summary>
        static IEnumerable MazeRace(GameRun run)
        {
            // Plays the maze race's three levels in turn, using the level number to tell them
            // apart.
            for (int level = 1; level <= 3; level++)
            {
                // Waits until the level numbered as the loop's level plays with no menu and no
                // loading.
                yield return run.Until(() => run.Menu == Menus.NoMenu && !run.Get<bool>("loading") && run.Get<int>("quickPlayLevel") == level, 20);
                // Gives the level half a second of play before moving the hero onto its ending
                // point.
                yield return run.Wait(0.5);
                run.Players[0].AnimatedSprite.Position = run.Get<TileMap>("tileMap").endingPoint;
                // The first two levels end by moving to the next number. The third ends on the
                // high score menu.
                yield return run.Until(() => run.Get<int>("quickPlayLevel") != level || run.Menu == Menus.HighScoreMenu);
            }
            yield return run.Frames(5);
            Assert.Equal(Menus.HighScoreMenu, run.Menu);
        }

        /// <summary>
        /// From the start menu, quick play on a map (its score is the level reached times 1, 2 or 4)
        /// until the hero dies, then the scoreboard and the high scores.
        /// </summary>
        static IEnumerable QuickPlayUntilDead(GameRun run, int map)
        {
            // Waits for the start menu, since the run may arrive here from the high score menu.
            yield return run.Until(() => run.Menu == Menus.StartMenu);
            // The items are Quick Play, the map, then item 0 of the menu after it.
            yield return run.StartLevel(1, map, 0);
            // With no hit points the hero dies, and the scoreboard dialogue opens.
            run.Players[0].HitPoints = 0;
            yield return run.Until(() => run.Menu == Menus.DialogueMenu);
            // Closes the scoreboard with Return on the keyboard, then A on pad one.
            yield return run.Key(SdlReturn);
            yield return run.Press(Pad.A);
            yield return run.Until(() => run.Menu == Menus.HighScoreMenu);
            yield return run.Frames(5);
        }
    }
}
