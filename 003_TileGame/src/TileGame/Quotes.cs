/*
 * Supplies the campaign's scripted talks, chosen by level number through a switch. Each call
 * builds a new list, so a caller can remove talks from it, as Dialogue does with its Talks,
 * without changing what a later call returns.
 */
using System.Collections.Generic;
using TileEngine;

namespace TileGame
{
    /// <summary>
    /// What is said at the beginning and at the end of each campaign level, by the speakers
    /// the game has pictures of (the Watcher, Queen Cee, the Captain) and by the hero.
    /// </summary>
    public static class Quotes
    {
        /// <summary>
        /// Levels 0 to 12 each have lines; any other level falls through the switch and gets an
        /// empty list. playerName is spliced into the text and, on the hero's own lines, used as
        /// the speaker's name.
        /// </summary>
        public static List<Talk> GetBeginningQuotes(int level, string playerName)
        {
            List<Talk> talks = new List<Talk>();
            switch (level)
            {
                // Level 0 opens with an exchange, and the hero's reply is added second because
                // talks play from the front of the list.
                case 0:
                    talks.Add(new Talk("Watcher", "Monsters have come out of the forest, " + playerName + ". Go to the castle and warn them."));
                    talks.Add(new Talk(playerName, "Then I go."));
                    break;
                case 1:
                    talks.Add(new Talk("Watcher", "Journey on. Something old and hungry waits on this road."));
                    break;
                // Levels 2, 5, 6, 9 and 12, the battle levels in BattleNumbers, get a single
                // opening talk like the others.
                case 2:
                    talks.Add(new Talk("Captain", "Monsters at the gates! Help us hold them, " + playerName + "!"));
                    break;
                case 3:
                    talks.Add(new Talk("Queen Cee", "They have taken the halls of the castle. Clear the entryway."));
                    break;
                case 4:
                    talks.Add(new Talk("Queen Cee", "Something big is up in the tower. Bring it down."));
                    break;
                case 5:
                    talks.Add(new Talk("Queen Cee", "They are coming for the hall. Stand with us!"));
                    break;
                case 6:
                    talks.Add(new Talk("Captain", "Now drive them back beyond the walls!"));
                    break;
                case 7:
                    // Level 7 also has a second talk, spoken under playerName.
                    talks.Add(new Talk("Queen Cee", "The monsters follow you wherever you go, " + playerName + ". You are banished from the castle."));
                    talks.Add(new Talk(playerName, "Into the desert, then."));
                    break;
                case 8:
                    talks.Add(new Talk("Watcher", "There is no dessert in the desert. Only bats, and what they serve."));
                    break;
                case 9:
                    talks.Add(new Talk("Watcher", "Monsters fight monsters here. Strike while they clash."));
                    break;
                case 10:
                    talks.Add(new Talk("Watcher", "Can you smell the soup? The kitchen of the Evil Queen is near."));
                    break;
                case 11:
                    talks.Add(new Talk("Watcher", "The final corner. Her dragon guards it."));
                    break;
                case 12:
                    // Only this opening and those of levels 0, 2 and 7 put playerName into the
                    // text.
                    talks.Add(new Talk("Queen Cee", "So you are back, " + playerName + ". The monarchy will not bow to a banished hero."));
                    break;
            }
            return talks;
        }

        /// <summary>
        /// Uses the same level numbering as GetBeginningQuotes, with exactly one talk per level; an
        /// unknown level again yields an empty list.
        /// </summary>
        public static List<Talk> GetEndQuotes(int level, string playerName)
        {
            List<Talk> talks = new List<Talk>();
            switch (level)
            {
                case 0:
                    talks.Add(new Talk("Watcher", "The forest is behind you. The road goes on."));
                    break;
                // Levels 1, 3, 9 and 11 end with the hero speaking, so the talk's name is
                // playerName.
                case 1:
                    talks.Add(new Talk(playerName, "It is dead, again. The castle is near."));
                    break;
                case 2:
                    talks.Add(new Talk("Captain", "The gates held! The Queen will hear of you."));
                    break;
                case 3:
                    talks.Add(new Talk(playerName, "The entryway is clear."));
                    break;
                case 4:
                    talks.Add(new Talk("Queen Cee", "The tower is ours again."));
                    break;
                case 5:
                    talks.Add(new Talk("Captain", "The hall stands."));
                    break;
                case 6:
                    talks.Add(new Talk("Captain", "They are running!"));
                    break;
                case 7:
                    talks.Add(new Talk("Watcher", "You found your way through the sand."));
                    break;
                case 8:
                    talks.Add(new Talk("Watcher", "The desert is quiet now."));
                    break;
                case 9:
                    talks.Add(new Talk(playerName, "Only one side is left standing."));
                    break;
                case 10:
                    talks.Add(new Talk("Watcher", "Her lair lies ahead."));
                    break;
                case 11:
                    talks.Add(new Talk(playerName, "The dragon has fallen."));
                    break;
                case 12:
                    // The last level's closing line is the only ending that names the hero in its
                    // text.
                    talks.Add(new Talk("Watcher", "The monarchy has fallen. The land is free, " + playerName + "."));
                    break;
            }
            return talks;
        }
    }
}
