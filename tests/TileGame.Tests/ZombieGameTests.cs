/*
 * Drives the zombie game through its splash, menus and play modes, one GameRun script per test.
 * Each script runs in its own process, one step per drawn frame. The scripts press pad buttons and
 * keys, then check the game's private fields, read by name through Get. No test here sets
 * Guide.SimulateTrialMode, so every game starts in trial mode; the trial tests assert this. Menu
 * positions used in Choose follow the item lists in the summary and the lists the tests assert.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using TileEngine;
using Xunit;
using Menus = TileGame.ZombieGame.Menus;
using Pad = TileGame.Tests.GameRun.Pad;

namespace TileGame.Tests
{
    /// <summary>
    /// The zombie game's jobs from its start, through its own update and draw, driven by pad buttons.
    /// Start menu items: 0 Campaign, 1 Quick Play, 2 Maze Race, 3 Battle, 4 Tutorial, 5 High Scores,
    /// 6 Credits, 7 Exit, 8 Purchase Game.
    /// </summary>
    public class ZombieGameTests
    {
        /// <summary>
        /// The SDL key code for Return. Key sends it to close the quick play scoreboard.
        /// </summary>
        const int SdlReturn = 13;

        [Fact]
        public void SplashThenStartThenStorageDeviceThenStartMenu()
        {
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                // The script's first step runs on the first drawn frame, while the splash is still
                // showing.
                Assert.Equal(Menus.PointHitMenu, run.Menu);
                yield return run.Until(() => run.Menu == Menus.StartMenu);
                // The start menu waits on pad one until Start is pressed. Once ToStartMenu has
                // pressed it, the check is off.
                Assert.True(run.Get<Menu>("startMenu").ControllerOneCheck);
                yield return run.ToStartMenu();
                Assert.False(run.Get<Menu>("startMenu").ControllerOneCheck);
                // Nine items, at positions 0 to 8, matching the positions the other tests pass to
                // Choose.
                Assert.Equal(new[] { "Campaign Mode", "Quick Play Mode", "Maze Race", "Battle Mode", "Tutorial",
                    "High Scores", "View Credits", "Exit", "Purchase Game!!!" }, run.Get<Menu>("startMenu").ItemList);
            }
        }

        [Fact]
        public void QuickPlayHeroMovesAimsAttacksMeetsEnemiesAndReachesTheExit()
        {
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                yield return run.ToStartMenu();
                // The items are Quick Play, map 0, then item 2, which gives a warrior, as checked
                // below.
                yield return run.StartLevel(1, 0, 2);
                TileMap map = run.Get<TileMap>("tileMap");
                MainCharacter hero = run.Players[0];
                Assert.Equal("Level 1", map.MapName);
                // The map is 50 tiles wide.
                Assert.Equal(50, map.GetWidth());
                Assert.IsType<WarriorClass>(hero.CharClass);

                Vector2 start = hero.AnimatedSprite.Position;
                // Half a second with the left stick fully right moves the hero toward larger X.
                yield return run.Stick(1, 0, 0.5);
                Assert.True(hero.AnimatedSprite.Position.X > start.X);

                // The right stick held toward (-1, 0) aims the hero. The sine of the rotation is
                // -1, to three decimal places.
                yield return run.Stick(-1, 0, 0.3, right: true);
                Assert.Equal(-1, System.Math.Sin(hero.AnimatedSprite.Rotation), 3);

                // The right shoulder starts an attack, so CurrentAttack is set.
                yield return run.Press(Pad.RightShoulder);
                Assert.NotNull(hero.CurrentAttack);

                // Zombies spawn within 20 seconds of play.
                yield return run.Until(() => run.Get<List<GameObject>>("zombieList").Count > 0, 20);

                hero.AnimatedSprite.Position = map.endingPoint;
                // A new TileMap object at quickPlayLevel 2 shows the level changed. The load still
                // has to finish before the map's name is read.
                yield return run.Until(() => run.Get<int>("quickPlayLevel") == 2 && run.Get<TileMap>("tileMap") != map);
                yield return run.Until(() => !run.Get<bool>("loading"));
                Assert.Equal("Level 2", run.Get<TileMap>("tileMap").MapName);
            }
        }

        [Fact]
        public void QuickPlayScoreIsTheLevelReachedTimesTheMapSizeAndTrialModeSavesNoScore()
        {
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                yield return run.ToStartMenu();
                // Map 2 is the one with a size multiplier of 4.
                yield return run.StartLevel(1, 2, 0);
                run.Players[0].HitPoints = 0;
                yield return run.Until(() => run.Menu == Menus.DialogueMenu);
                // The score is the level reached times the map's multiplier: 1 × 4 = 4.
                Assert.Equal(4, run.Get<int>("quickPlayScore"));
                List<string> board = new List<string>();
                foreach (Talk talk in run.Get<Scoreboard>("scoreboard").Talks)
                    board.Add(talk.Name + " " + talk.Text);
                // The third entry has an empty name and an empty text, so only the joining space
                // is left.
                Assert.Equal(new[] { "Level Reached 1", "Level Size Multiplier 4", " ", "Total Score 4" }, board);

                yield return run.Key(SdlReturn);
                // Return on the keyboard, then A, closes the scoreboard and opens the high scores.
                yield return run.Press(Pad.A);
                yield return run.Until(() => run.Menu == Menus.HighScoreMenu);
                yield return run.Frames(5);
                // In trial mode no score above -1 lands in the list.
                Assert.Empty(run.Get<List<int>>("quickPlayHighScores").FindAll(score => score > -1));
            }
        }

        [Fact]
        public void MazeRaceRunsAClockOnItsMaze()
        {
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                yield return run.ToStartMenu();
                yield return run.Choose(2);
                // Maze race item 1 plays without loading a profile. StartLevel(1) then takes it.
                Assert.Equal(new[] { "Load Your Profile", "Play Maze Race Without Saving Your Score" }, run.Get<Menu>("mazeRaceMenu").ItemList);
                yield return run.StartLevel(1);
                Assert.Equal("Maze Race 1", run.Get<TileMap>("tileMap").MapName);
                Assert.IsType<WarriorClass>(run.Players[0].CharClass);
                yield return run.Wait(1);
                // After one second of game time the clock shows at least 500 ms, a margin kept
                // below the full second.
                Assert.True(run.Get<Timer>("timer").ConvertToMilliSeconds() >= 500);
            }
        }

        [Fact]
        public void BattleOnePlayerWithTheAlliesAndEnemiesSet()
        {
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                yield return run.ToStartMenu();
                yield return run.Choose(3);
                Assert.Equal(Menus.BattleMenu, run.Menu);
                yield return run.Choose(0);
                // Battle menu item 0, then item 1, opens the battle settings.
                yield return run.Choose(1);
                Assert.Equal(Menus.BattleSettingsMenu, run.Menu);
                // Allies start at 100, as BattleSettingsStopAtZero checks, so one Right makes 110.
                // Then Down, and two Lefts bring the enemies to 80.
                yield return run.Press(Pad.Right);
                yield return run.Press(Pad.Down);
                yield return run.Press(Pad.Left);
                yield return run.Press(Pad.Left);
                // Item 0 of the settings menu starts the battle.
                yield return run.StartLevel(0);
                TileMap map = run.Get<TileMap>("tileMap");
                Assert.Equal(3, map.normalHallLong);
                // Each total counts the fighters still waiting on the map plus those already
                // spawned, so the figures hold however many have spawned.
                Assert.Equal(110, map.NumberOfAllies + run.Get<List<GameObject>>("humanList").Count);
                Assert.Equal(80, map.NumberOfEnemies + run.Get<List<GameObject>>("zombieList").Count);
                Assert.IsType<MageClass>(run.Players[0].CharClass);
            }
        }

        [Fact]
        public void BattleTwoPlayersTheSecondJoinsWithStartOnTheSecondPad()
        {
            // Two virtual pads. The second one is index 1 in Press and Choose.
            GameRun.Play(Script, 2);

            IEnumerable Script(GameRun run)
            {
                yield return run.ToStartMenu();
                yield return run.Choose(3);
                yield return run.Choose(1);
                yield return run.Choose(0);
                Assert.Equal(Menus.BattleMenu, run.Menu);
                // Start on the second pad in the battle menu opens character creation for player
                // two.
                yield return run.Press(Pad.Start, 1);
                Assert.Equal(Menus.CreateCharacterMenu, run.Menu);
                // Pad two picks class item 2 here, which gives a warrior.
                yield return run.Choose(2, 1);
                Assert.Equal(Menus.BattleSettingsMenu, run.Menu);
                yield return run.Choose(0, 1);
                // With no items, StartLevel only waits for the battle to play.
                yield return run.StartLevel();
                Assert.Equal(2, run.Players.Count);
                Assert.Equal(PlayerIndex.Two, run.Players[1].PlayersIndex);
                // Player two gets the default name "Player 2".
                Assert.Equal("Player 2", run.Players[1].Name);
                Assert.IsType<WarriorClass>(run.Players[1].CharClass);
            }
        }

        [Fact]
        public void QuickPlayTheSecondPadsStartJoinsInPlayAndNotInTheMenu()
        {
            GameRun.Play(Script, 2);

            IEnumerable Script(GameRun run)
            {
                yield return run.ToStartMenu();
                yield return run.Choose(1);
                // In the quick play menu, the second pad's Start changes nothing; the menu stays
                // as it was.
                yield return run.Press(Pad.Start, 1);
                Assert.Equal(Menus.QuickPlayMenu, run.Menu);
                yield return run.StartLevel(0, 2);
                // During play, the second pad's Start opens the join menu for player two.
                yield return run.Press(Pad.Start, 1);
                Assert.Equal(Menus.CharacterEnterGameMenu, run.Menu);
                yield return run.Choose(0, 1);
                // The two choices on pad two give player two a mage, joined as PlayerIndex.Two.
                yield return run.Choose(1, 1);
                Assert.Equal(2, run.Players.Count);
                Assert.Equal(PlayerIndex.Two, run.Players[1].PlayersIndex);
                Assert.IsType<MageClass>(run.Players[1].CharClass);
            }
        }

        [Fact]
        public void TutorialTalksThenAsksForAnAttack()
        {
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                yield return run.ToStartMenu();
                yield return run.Choose(4);
                yield return run.Until(() => run.Menu == Menus.DialogueMenu);
                // Keeps the dialogue object and reads its Talks again after later dialogues open.
                Dialogue dialogue = run.Get<Dialogue>("dialogue");
                Assert.Equal("Welcome to the Tutorial.", dialogue.Talks[0].Name);
                while (run.Menu == Menus.DialogueMenu)
                    yield return run.Press(Pad.A);
                yield return run.Until(() => run.Menu == Menus.DialogueMenu);
                Assert.Equal("Kill or be killed... or run.", dialogue.Talks[1].Name);
                while (run.Menu == Menus.DialogueMenu)
                    yield return run.Press(Pad.A);
                // The tutorial's second dialogue asks for an attack. The right shoulder gives one
                // and brings "Good Job!".
                yield return run.Press(Pad.RightShoulder);
                yield return run.Until(() => run.Menu == Menus.DialogueMenu);
                Assert.Equal("Good Job!", dialogue.Talks[0].Name);
            }
        }

        [Fact]
        public void HighScoresAndCreditsGoBackWithB()
        {
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                yield return run.ToStartMenu();
                // Start menu item 5 is High Scores.
                yield return run.Choose(5);
                Assert.Equal(Menus.HighScoreMenu, run.Menu);
                yield return run.Frames(2);
                // Two frames after the high score menu opens, the record file exists in the game's
                // storage folder.
                Assert.True(File.Exists(Path.Combine(GameRun.StorageRoot, "Monsters Elect", "SpeedTimeRecord5827465.lst")));
                // B returns to the start menu, both from the high scores and from the credits.
                yield return run.Press(Pad.B);
                Assert.Equal(Menus.StartMenu, run.Menu);
                yield return run.Choose(6);
                Assert.Equal(Menus.CreditsMenu, run.Menu);
                yield return run.Press(Pad.B);
                Assert.Equal(Menus.StartMenu, run.Menu);
            }
        }

        [Fact]
        public void CampaignCreatesANamedCharacterOfTheChosenClassAndLoadsNoneInTrialMode()
        {
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                yield return run.ToStartMenu();
                yield return run.Choose(0);
                // Campaign item 2, Load Level, lists no character, because this test's storage is
                // new and trial mode saves nothing.
                yield return run.Choose(2);
                Assert.Equal(Menus.LoadCharacterMenu, run.Menu);
                yield return run.Frames(5);
                Assert.Empty(run.Get<Menu>("loadCharacterMenu").ItemList);
                yield return run.Press(Pad.B);
                yield return run.Until(() => run.Menu == Menus.StartMenu);
                yield return run.Choose(0);
                // Two Ups from the campaign menu entered earlier, then A, reach character
                // creation, as checked next.
                yield return run.Press(Pad.Up);
                yield return run.Press(Pad.Up);
                yield return run.Press(Pad.A);
                Assert.Equal(Menus.CreateCharacterMenu, run.Menu);
                yield return run.Until(() => run.Get<string>("playerName") == "NamyMcName");
                yield return run.Press(Pad.Down);
                // Holds A until the character exists, as NewCampaign does.
                run.Hold(Pad.A);
                yield return run.Until(() => run.Players.Count > 0);
                Assert.Equal("NamyMcName", run.Players[0].Name);
                Assert.IsType<MageClass>(run.Players[0].CharClass);
            }
        }

        [Fact]
        public void PauseMenuSetsVolumeAutoTargetAndController()
        {
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                yield return run.ToStartMenu();
                // The items are Quick Play, map 0, then item 0.
                yield return run.StartLevel(1, 0, 0);
                MainCharacter hero = run.Players[0];
                yield return run.Press(Pad.Start);
                Assert.Equal(Menus.PauseMenu, run.Menu);
                yield return run.Choose(3);
                // Right in the volume menu raises the level to 0.6, compared to three decimal
                // places.
                yield return run.Press(Pad.Right);
                Assert.Equal(0.6f, run.Get<float>("volumeLevel"), 3);
                yield return run.Press(Pad.B);
                Assert.Equal(Menus.PauseMenu, run.Menu);
                yield return run.Choose(2);
                // Pause item 2, then item 1, turns auto target on.
                yield return run.Choose(1);
                Assert.True(hero.AutoTarget);
                yield return run.Choose(4);
                // Pause item 4, then item 1, turns the new controller setup off and returns to the
                // pause menu.
                yield return run.Choose(1);
                Assert.False(hero.NewControllerSetUp);
                Assert.Equal(Menus.PauseMenu, run.Menu);
                // Pause item 0 resumes play with no menu.
                yield return run.Choose(0);
                Assert.Equal(Menus.NoMenu, run.Menu);
            }
        }

        [Fact]
        public void ExitGameAsksFirstAndNoGoesBack()
        {
            // With gameExits, Play passes only if the game exits before the script ends.
            GameRun.Play(Script, gameExits: true);

            IEnumerable Script(GameRun run)
            {
                yield return run.ToStartMenu();
                yield return run.StartLevel(1, 0, 0);
                yield return run.Press(Pad.Start);
                yield return run.Choose(6);
                Assert.Equal(Menus.ExitGameMenu, run.Menu);
                // Item 0 of the exit question, No, goes back to the pause menu.
                yield return run.Choose(0);
                Assert.Equal(Menus.PauseMenu, run.Menu);
                yield return run.Choose(6);
                // Item 1 exits. Wait(5) gives the game time to close, and if the script reaches
                // its end first, Play fails with "The game did not exit."
                yield return run.Choose(1);
                yield return run.Wait(5);
            }
        }

        [Fact]
        public void GameOverRestartsTheLevel()
        {
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                yield return run.ToStartMenu();
                yield return run.Choose(3);
                // A battle, started through battle menu item 0 and its next two menus' item 0.
                yield return run.StartLevel(0, 0, 0);
                // Zero hit points ends the battle on the game over menu.
                run.Players[0].HitPoints = 0;
                yield return run.Until(() => run.Menu == Menus.GameOverMenu);
                // Lets the menu fill its list before it is read.
                yield return run.Frames(2);
                Assert.Equal(new[] { "Restart Level", "Go To Main Menu" }, run.Get<Menu>("gameOverMenu").ItemList);
                yield return run.Choose(0);
                Assert.Equal(Menus.NoMenu, run.Menu);
                Assert.True(run.Players[0].Alive);
                // Restarting brings the hero back alive with its starting hit points.
                Assert.Equal(run.Players[0].StartHitPoints, run.Players[0].HitPoints);
            }
        }

        [Fact]
        public void MenuSelectionStopsAtBothEnds()
        {
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                yield return run.ToStartMenu();
                Menu startMenu = run.Get<Menu>("startMenu");
                // Up on item 0 leaves the selection at 0.
                yield return run.Press(Pad.Up);
                Assert.Equal(0, startMenu.SelectedItem);
                // Ten Downs on nine items stop at item 8, and one Up then gives 7.
                for (int i = 0; i < 10; i++)
                    yield return run.Press(Pad.Down);
                Assert.Equal(8, startMenu.SelectedItem);
                yield return run.Press(Pad.Up);
                Assert.Equal(7, startMenu.SelectedItem);
            }
        }

        [Fact]
        public void BattleSettingsStopAtZero()
        {
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                yield return run.ToStartMenu();
                yield return run.Choose(3);
                yield return run.Choose(0);
                // Battle menu item 0, then item 0 again, opens the battle settings.
                yield return run.Choose(0);
                BattleSettings settings = run.Get<BattleSettings>("battleSettings");
                // Down moves to the enemies row.
                yield return run.Press(Pad.Down);
                // Eleven Lefts are more than it takes to bring the enemies to 0, and the count
                // stops there. The allies, left untouched, stay at 100.
                for (int i = 0; i < 11; i++)
                    yield return run.Press(Pad.Left);
                Assert.Equal(0, settings.numberEnemies);
                Assert.Equal(100, settings.numberAllies);
                // A second Down still leaves the selection at 1, so Down stops at that row.
                yield return run.Press(Pad.Down);
                Assert.Equal(1, run.Get<Menu>("battleSettingsMenu").SelectedItem);
            }
        }

        [Fact]
        public void TrialModeOffersThePurchaseAndBuysNothing()
        {
            GameRun.Play(Script);

            IEnumerable Script(GameRun run)
            {
                Assert.True(Guide.IsTrialMode);
                yield return run.ToStartMenu();
                // Start menu item 8 is Purchase Game. Without a live account it only sets the
                // message, and the item stays in the list.
                yield return run.Choose(8);
                Assert.Equal("You can't buy the game without a live account.", run.Get<string>("message"));
                Assert.Contains("Purchase Game!!!", run.Get<Menu>("startMenu").ItemList);
                // Quick play on map 1, to reach the pause menu in trial mode.
                yield return run.StartLevel(1, 1, 0);
                yield return run.Press(Pad.Start);
                // In trial mode the pause menu's item 7 is Purchase Game.
                Assert.Equal("Purchase Game", run.Get<Menu>("pauseMenu").ItemList[7]);
                yield return run.Choose(7);
                Assert.True(run.Get<bool>("showMessage"));
                // Taking it shows the message, the pause menu keeps its 8 items, and the game
                // stays in trial mode.
                Assert.Equal(8, run.Get<Menu>("pauseMenu").ItemList.Count);
                Assert.True(Guide.IsTrialMode);
            }
        }
    }
}
