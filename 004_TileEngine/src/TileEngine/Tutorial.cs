/*
 * Drives a six-step tutorial with two parallel lists: the prompt for each step in Tasks and its
 * completion message in CompletedTasks, both indexed by currentItem. SetUpTutorial fills them and
 * resets the step. CheckIfTaskIsCompleted tests the current step's condition, advances on success
 * and rearms timeLeft, which UpdateTime counts down by frame time.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class Tutorial
    {
        private int currentItem = 0;
        public float timeLeft;
        public List<Talk> Tasks = new List<Talk>();
        public List<Talk> CompletedTasks = new List<Talk>();
        public bool NextOne = false;

        public int CurrentItem
        {
            get { return currentItem; }
        }

        public void SetUpTutorial()
        {
            // SetUpTutorial appends rather than replaces, so a second call without ClearTutorial
            // leaves twelve entries in each list.
            currentItem = 0;
            timeLeft = 1f;
            Tasks.Add(new Talk("Welcome to the Tutorial.", "Monsters Elect is a fairly straight forward game, so you should be able to finish this tutorial in no time."));
            // Each CompletedTasks entry sits at the same index as the Tasks entry it completes, so
            // adding or removing a step means editing both lists together.
            CompletedTasks.Add(new Talk("Follow the Instructions", "Please read the instructions and complete the tasks."));
            Tasks.Add(new Talk("Kill or be killed... or run.", "While running is important, let's first learn to attack. Press RB, LB, Right or Left Trigger to trigger an ability."));
            CompletedTasks.Add(new Talk("Good Job!", "You got mad skills!"));
            Tasks.Add(new Talk("Let's Move It", "Work your way to the ending which looks similar to the beginning patch. Pressing the left stick allows sprinting."));
            CompletedTasks.Add(new Talk("Good Job!", "You found the next level!"));
            Tasks.Add(new Talk("A Time to Kill. Now!", "An enemy has appeared. Use your skills to kill this one."));
            CompletedTasks.Add(new Talk("Good Job!", "Now there are fewer monsters out there trying to eat people."));
            Tasks.Add(new Talk("The End", "Monsters know no end. So the only way to end things is too find end. Just don't die! The attacks are real!"));
            CompletedTasks.Add(new Talk("Good Job!", "You finished the tutorial!"));
            Tasks.Add(new Talk("The End is Just the Beginning", "Monsters Elect offers four game modes.Quick Play, Maze Race you run through levels as fast as possible. Try them out and enjoy!"));
            CompletedTasks.Add(new Talk("Follow the Instructions", "Please read the instructions and complete the tasks."));
        }

        /// <summary>
        /// Clearing leaves currentItem and timeLeft unchanged; SetUpTutorial is what resets them.
        /// </summary>
        public void ClearTutorial()
        {
            Tasks.Clear();
            CompletedTasks.Clear();
        }

        /// <summary>
        /// Steps 0 and 5 advance unconditionally. Step 1 waits for the character to have a current
        /// attack, step 2 for level to equal 1, step 3 for enemyCount to reach 0 and step 4 for
        /// gameOver. After step 5, currentItem is 6, one past the six entries in each list, and
        /// every later call returns false.
        /// </summary>
        public bool CheckIfTaskIsCompleted(MainCharacter mainChar, int level, int enemyCount, bool gameOver)
        {
            if (currentItem == 0)
            {
                currentItem++;
                timeLeft = 1f;
                return true;
            }
            else
                if (currentItem == 1)
                {
                    if (mainChar.CurrentAttack != null)
                    {
                        currentItem++;
                        timeLeft = 1f;
                        return true;
                    }
                    else
                        return false;
                }
                else
                    if (currentItem == 2)
                    {
                        if (level == 1)
                        {
                            currentItem++;
                            timeLeft = 1f;
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                        if (currentItem == 3)
                        {
                            if (enemyCount == 0)
                            {
                                currentItem++;
                                timeLeft = 1f;
                                return true;
                            }
                            else
                                return false;
                        }
                        else
                            if (currentItem == 4)
                            {
                                // The last two steps set timeLeft to 0 instead of 1 when they
                                // advance.
                                if (gameOver)
                                {
                                    currentItem++;
                                    timeLeft = 0;
                                    return true;
                                }
                                else
                                    return false;
                            }else
                                if (currentItem == 5)
                                {
                                    currentItem++;
                                    timeLeft = 0;
                                    return true;
                                }
            return false;
        }

        public void UpdateTime(GameTime gameTime)
        {
            // No clamp is applied, so timeLeft keeps falling below zero until a step rearms it.
            // Starting from 1 at 0.25 s per frame, it reaches 0 after four calls.
            timeLeft -= (float)gameTime.ElapsedGameTime.TotalSeconds;
        }
    }
}
