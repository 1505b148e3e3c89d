/*
 * Stores game saves and high-score tables as XML-serialized SaveGameData records inside one named
 * storage container on an XNA StorageDevice. Each storage method opens that container with
 * BeginOpenContainer, blocks on its wait handle, works with one or more files, and then disposes
 * the container, which commits the changes. Character saves are named userID-characterName.sav, so
 * listing, saving, loading and deleting a character all build the same name from the same two
 * strings. High-score files are addressed by a file name the caller passes in. The instance field
 * Data is a staging copy that SaveGame and SaveHighScores fill field by field, and LoadGame
 * returns it when no save exists.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;
using Microsoft.Xna.Framework;
#endregion

namespace TileEngine
{
    /// <summary>
    /// Holds one staging record and the static and instance helpers that read and write it. Callers
    /// pass the device, player index and user ID into every call, so the class keeps no device
    /// state of its own.
    /// </summary>
    public class Save
    {
        /// <summary>
        /// One flat record that XmlSerializer reads and writes as a whole, both for character saves
        /// and for high-score files. Because it is a struct, every assignment and every return of a
        /// SaveGameData hands over a separate copy of all fields.
        /// </summary>
        public struct SaveGameData
        {
            /// <summary>
            /// An int despite its name. LoadGame sets it to -1 when no save file exists, so callers
            /// can treat -1 as the signal to start a new game.
            /// </summary>
            public int MapName;
            public string CharacterName;
            public string CharClass;
            public int Experience;
            public int HitPoints;
            /// <summary>
            /// Skill0 through Skill10 are eleven ints. SaveGame copies only Skill0 to Skill4 into
            /// Data, while SaveHighScores copies all eleven.
            /// </summary>
            public int Skill0; //**HighScores**//
            public int Skill1;
            public int Skill2;
            public int Skill3;
            public int Skill4;
            public int Skill5;
            public int Skill6;
            public int Skill7;
            public int Skill8;
            public int Skill9; //**HighScores**//
            public int Skill10;
            /// <summary>
            /// Name0 through Name10 are eleven strings. SaveHighScores copies only Name0 to Name9
            /// into Data, so Name10 keeps whatever value Data already held.
            /// </summary>
            public string Name0; //**HighScores**//
            public string Name1;
            public string Name2;
            public string Name3;
            public string Name4;
            public string Name5;
            public string Name6;
            public string Name7;
            public string Name8;
            public string Name9;
            public string Name10; // local high scores
            /// <summary>
            /// QuickScore0 through QuickScore9 are ten ints. SaveHighScores and LoadHighScores
            /// handle all ten, together with the ten QuickScoreName strings.
            /// </summary>
            public int QuickScore0; //** Quick High Scores**//
            public int QuickScore1;
            public int QuickScore2;
            public int QuickScore3;
            public int QuickScore4;
            public int QuickScore5;
            public int QuickScore6;
            public int QuickScore7;
            public int QuickScore8;
            public int QuickScore9; //** Quick High Scores**//
            public string QuickScoreName0; //** Quick High Scores**//
            public string QuickScoreName1;
            public string QuickScoreName2;
            public string QuickScoreName3;
            public string QuickScoreName4;
            public string QuickScoreName5;
            public string QuickScoreName6;
            public string QuickScoreName7;
            public string QuickScoreName8;
            public string QuickScoreName9;//** Quick High Scores**//
            public int Energy;
        }

        /// <summary>
        /// Shared staging record. SaveGame and SaveHighScores overwrite parts of it, and LoadGame
        /// returns it on a missing file, so values from an earlier call can carry over into later
        /// ones.
        /// </summary>
        public SaveGameData Data;

        /// <summary>
        /// Starts Data with default values: zero for every int and null for every string.
        /// </summary>
        public Save()
        {
            Data = new SaveGameData();
        }

        // Save functions
        /// <summary>
        /// List of available Saved Games
        /// </summary>
        public static List<String> LoadAvailableSavedGames(StorageDevice device, string userID)
        {
            // search for save games file by opening the storage container
            IAsyncResult result = device.BeginOpenContainer("Monsters Elect", null, null);
            // Blocks the calling thread until the container is open. EndOpenContainer is called
            // only after this returns.
            result.AsyncWaitHandle.WaitOne(); //Waits until the container asynchronous operation finishes//
            // The handle is closed only after EndOpenContainer has taken the container from the
            // result.
            StorageContainer container = device.EndOpenContainer(result);
            result.AsyncWaitHandle.Close();

            // Get all of the save game file names from the container and convert them
            // to character names.
            string[] filenames = container.GetFileNames();  // filenames of list of character names i.e. test.sav, BigBoy.sav
            List<String> charNamesList = new List<string>();
            // Add list of character names in this users game directory to string list
            foreach (string filename in filenames)
            {
                // If this is not a file, continue on to the next one
                if (!container.FileExists(filename))
                    continue;

                // Open file and get name of characters

                Stream stream = container.OpenFile(filename, FileMode.Open);
                // A new serializer for each file. Every entry must deserialize as SaveGameData,
                // whether it is a character save or a high-score file.
                XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                SaveGameData loadedData = (SaveGameData)serializer.Deserialize(stream);
                stream.Close();


                // Skips records whose CharacterName equals the fixed marker string, and keeps only
                // files whose name contains userID followed by a dash. For example, with userID
                // "u1", the file "u1-Bob.sav" adds "Bob", and "u2-Ann.sav" is skipped.
                if (loadedData.CharacterName.ToString() != "SpeedTimeRecord5827465" && filename.Contains(userID + "-"))
                {
                    // Debug output only. It does not affect the returned list.
                    System.Diagnostics.Debug.WriteLine("NameOfCharacter:   " + (loadedData.CharacterName).ToString());
                    charNamesList.Add(loadedData.CharacterName);
                }
            }

            // Disposed only after the loop, so the one container serves every file read above.
            container.Dispose();
            // Holds names in container file order. If nothing matches, the list is empty, not
            // null.
            return charNamesList;
        }

        /// <summary>
        /// Save game
        /// </summary>
        public void SaveGame(StorageDevice device, SaveGameData saveGameData, PlayerIndex playerIndex, string userID)
        {
            // If we don't already have a storage device, get one by prompting the user
            if (device == null)
            {
                // Shows the device selector only when no device was passed. The chosen device
                // lives in this local parameter, so the caller's reference is not updated.
                IAsyncResult result = StorageDevice.BeginShowSelector(playerIndex, null, null);
                device = StorageDevice.EndShowSelector(result);
            }


            // Copies a subset of fields into Data: map, name, class, hit points, Skill0 to Skill4,
            // experience and energy. The file written below is serialized from saveGameData
            // itself, so this copy only affects later uses of Data.
            Data.MapName = saveGameData.MapName;
            Data.CharacterName = saveGameData.CharacterName;
            Data.CharClass = saveGameData.CharClass;
            Data.HitPoints = saveGameData.HitPoints;
            Data.Skill0 = saveGameData.Skill0;
            Data.Skill1 = saveGameData.Skill1;
            Data.Skill2 = saveGameData.Skill2;
            Data.Skill3 = saveGameData.Skill3;
            Data.Skill4 = saveGameData.Skill4;
            Data.Experience = saveGameData.Experience;
            Data.Energy = saveGameData.Energy;


            // Open a storage container.
            IAsyncResult result2 =
                device.BeginOpenContainer("Monsters Elect", null, null);

            // Wait for the WaitHandle to become signaled.
            result2.AsyncWaitHandle.WaitOne();

            // The container stays open until the finally block disposes it, which commits the
            // delete and the create together.
            StorageContainer saveGame = device.EndOpenContainer(result2);

            // Close the wait handle.
            result2.AsyncWaitHandle.Close();

            // file name
            string filename = userID + "-" + saveGameData.CharacterName + ".sav";

            // The file name comes from userID and CharacterName. Saving the same character again
            // replaces its file rather than adding a second one.
            try
            {
                // Delete Save Game if it already exists
                if (saveGame.FileExists(filename))
                    saveGame.DeleteFile(filename);

                // The using block closes the stream before finally disposes the container, so the
                // written data is complete when the commit happens.
                using (Stream stream = saveGame.CreateFile(filename))
                {
                    //Save SaveGameData with XMLSerializer
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                    // Writes every field of saveGameData, including the ones not copied into Data.
                    serializer.Serialize(stream, saveGameData);
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                // Dispose the container, to commit changes.
                saveGame.Dispose();
                // An IOException from the delete or the write is caught here and not passed on to
                // the caller. The container is disposed either way.
                saveGame = null;
            }
        }

        /// <summary>
        /// High Scores
        /// </summary>
        public void SaveHighScores(SaveGameData saveGameData, string filename, StorageDevice device)
        {
            // Copies almost every field into Data, then serializes Data rather than the argument.
            // Name10 is not copied, so the file holds Data's existing Name10.
            Data.MapName = saveGameData.MapName;
            Data.CharacterName = saveGameData.CharacterName;
            Data.CharClass = saveGameData.CharClass;
            Data.HitPoints = saveGameData.HitPoints;

            // The eleven Skill values from the argument go straight into Data.
            Data.Skill0 = saveGameData.Skill0;//**HighScores**//
            Data.Skill1 = saveGameData.Skill1;
            Data.Skill2 = saveGameData.Skill2;
            Data.Skill3 = saveGameData.Skill3;
            Data.Skill4 = saveGameData.Skill4;
            Data.Skill5 = saveGameData.Skill5;
            Data.Skill6 = saveGameData.Skill6;
            Data.Skill7 = saveGameData.Skill7;
            Data.Skill8 = saveGameData.Skill8;
            Data.Skill9 = saveGameData.Skill9;//**HighScores**//
            Data.Skill10 = saveGameData.Skill10;

            // Name0 to Name9 only. See the note on Name10 above.
            Data.Name0 = saveGameData.Name0;//**HighScores**//
            Data.Name1 = saveGameData.Name1;
            Data.Name2 = saveGameData.Name2;
            Data.Name3 = saveGameData.Name3;
            Data.Name4 = saveGameData.Name4;
            Data.Name5 = saveGameData.Name5;
            Data.Name6 = saveGameData.Name6;
            Data.Name7 = saveGameData.Name7;
            Data.Name8 = saveGameData.Name8;
            Data.Name9 = saveGameData.Name9;

            // All ten quick scores, followed by their ten names.
            Data.QuickScore0 = saveGameData.QuickScore0;//**Quick HighScores**//
            Data.QuickScore1 = saveGameData.QuickScore1;
            Data.QuickScore2 = saveGameData.QuickScore2;
            Data.QuickScore3 = saveGameData.QuickScore3;
            Data.QuickScore4 = saveGameData.QuickScore4;
            Data.QuickScore5 = saveGameData.QuickScore5;
            Data.QuickScore6 = saveGameData.QuickScore6;
            Data.QuickScore7 = saveGameData.QuickScore7;
            Data.QuickScore8 = saveGameData.QuickScore8;
            Data.QuickScore9 = saveGameData.QuickScore9;//**Quick HighScores**//

            Data.QuickScoreName0 = saveGameData.QuickScoreName0;//**Quick HighScores**//
            Data.QuickScoreName1 = saveGameData.QuickScoreName1;
            Data.QuickScoreName2 = saveGameData.QuickScoreName2;
            Data.QuickScoreName3 = saveGameData.QuickScoreName3;
            Data.QuickScoreName4 = saveGameData.QuickScoreName4;
            Data.QuickScoreName5 = saveGameData.QuickScoreName5;
            Data.QuickScoreName6 = saveGameData.QuickScoreName6;
            Data.QuickScoreName7 = saveGameData.QuickScoreName7;
            Data.QuickScoreName8 = saveGameData.QuickScoreName8;
            Data.QuickScoreName9 = saveGameData.QuickScoreName9;//**Quick HighScores**/

            // Experience and Energy finish the copy before anything is written.
            Data.Experience = saveGameData.Experience;
            Data.Energy = saveGameData.Energy;

            // Open a storage container.
            IAsyncResult result = device.BeginOpenContainer("Monsters Elect", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            // Unlike SaveGame, this method never prompts for a device. The caller must supply an
            // open-ready StorageDevice.
            StorageContainer saveGame = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();


            // The file name is used exactly as given, with no userID prefix and no .sav suffix.
            string filepath = filename;// leaderboard file

            // FileMode.Create replaces any existing file with the same name, so each call writes
            // the full table again.
            Stream stream = saveGame.OpenFile(filepath, FileMode.Create);
            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
            // Writes the staging record Data, not the saveGameData argument.
            serializer.Serialize(stream, Data);

            // The stream is closed before the container is disposed, so the commit includes the
            // finished file.
            stream.Close();

            // Dispose the container, to commit changes.
            saveGame.Dispose();

        }
        /// <summary>
        /// Returns the saved record for the user and character, or Data with MapName set to -1 when
        /// no save exists.
        /// </summary>
        public SaveGameData LoadGame(StorageDevice device, PlayerIndex playerIndex, string characterName, string userID)
        {
            // If we don't already have a storage device, get one by prompting the user
            if (device == null)
            {
                // Same selector fallback as SaveGame. The device chosen here is used only for this
                // call.
                IAsyncResult result = StorageDevice.BeginShowSelector(playerIndex, null, null);
                device = StorageDevice.EndShowSelector(result);
            }

            // Open a storage container.
            IAsyncResult result2 =
                device.BeginOpenContainer("Monsters Elect", null, null);

            // Wait for the WaitHandle to become signaled.
            result2.AsyncWaitHandle.WaitOne();

            // Opened only after the device is known, whether it was passed in or picked through
            // the selector.
            StorageContainer saveGame = device.EndOpenContainer(result2);

            // Close the wait handle.
            result2.AsyncWaitHandle.Close();

            // Must match the name SaveGame builds. For example, user "u1" and character "Bob" give
            // "u1-Bob.sav".
            string filename = userID + "-" + characterName + ".sav";

            // Check whether the file exists, before trying to open it.
            if (!saveGame.FileExists(filename)) //If file doesn't exist//
            {
                // Changes only MapName. The rest of the returned copy is whatever Data already
                // held from earlier SaveGame or SaveHighScores calls, or the defaults.
                Data.MapName = -1; //For start new game//

                // Dispose the container, to commit changes.
                saveGame.Dispose();

                // A struct copy of Data is returned, so the caller's changes do not reach this
                // instance.
                return Data;
            }

            // Opened only after the existence check above, so FileMode.Open finds the file unless
            // it was removed in between.
            Stream stream = saveGame.OpenFile(filename, FileMode.Open); // Load a stream with the save game data//
            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
            // Replaces every field from the XML. Fields missing from the file keep their default
            // values.
            SaveGameData loadGameData = (SaveGameData)serializer.Deserialize(stream);

            // The stream is closed before the container is disposed.
            stream.Close();

            // Dispose the container, to commit changes.
            saveGame.Dispose();

            // These Debug lines run after the container is closed and only trace values. They do
            // not change the result.
            Debug.WriteLine("MapName:               " + loadGameData.MapName.ToString());
            Debug.WriteLine("NameOfCharacter:   " + (loadGameData.CharacterName).ToString());
            Debug.WriteLine("CharacterClass:       " + (loadGameData.CharClass).ToString());
            Debug.WriteLine("HitPoints:   " + loadGameData.HitPoints.ToString());
            Debug.WriteLine("Skill0:   " + loadGameData.Skill0.ToString()); //**HighScores**//
            Debug.WriteLine("Skill1:       " + loadGameData.Skill1.ToString());
            Debug.WriteLine("Skill2:    " + loadGameData.Skill2.ToString());
            Debug.WriteLine("Skill3:              " + loadGameData.Skill3.ToString());
            Debug.WriteLine("Skill4:              " + loadGameData.Skill4.ToString());//**HighScores**//
            Debug.WriteLine("Experience:              " + loadGameData.Experience.ToString());
            Debug.WriteLine("Energy:              " + loadGameData.Energy.ToString());

            // Returns the deserialized record. Data is not updated from it.
            return loadGameData;

        }

        /// <summary>
        /// Reads a high-score file by the name the caller gives. It expects the file to exist and
        /// does no existence check; CheckIfFileExists can be called first.
        /// </summary>
        public SaveGameData LoadHighScores(string filename, StorageDevice device)
        {

            // Like SaveHighScores, this needs a non-null device and offers no selector fallback.
            IAsyncResult result = device.BeginOpenContainer("Monsters Elect", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer saveGame = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            // The file name is used as given, in the same form SaveHighScores writes.
            string filepath = filename;

            SaveGameData loadGameData;
            // FileMode.Open needs an existing file. Nothing here creates one.
            Stream stream = saveGame.OpenFile(filepath, FileMode.Open);
            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
            // Deserialization runs before the try, so the finally block below only covers the
            // logging that follows.
            loadGameData = (SaveGameData)serializer.Deserialize(stream);

            // Logging is wrapped so that the stream and container are still released if any of
            // these lines throws.
            try
            {

                // Each value is written to debug output. None of these lines changes loadGameData.
                Debug.WriteLine("MapName:               " + loadGameData.MapName.ToString());
                Debug.WriteLine("NameOfCharacter:   " + (loadGameData.CharacterName).ToString());
                Debug.WriteLine("CharacterClass:       " + (loadGameData.CharClass).ToString());
                Debug.WriteLine("HitPoints:   " + loadGameData.HitPoints.ToString());
                Debug.WriteLine("Skill0:   " + loadGameData.Skill0.ToString());//**HighScores**//
                Debug.WriteLine("Skill1:       " + loadGameData.Skill1.ToString());
                Debug.WriteLine("Skill2:    " + loadGameData.Skill2.ToString());
                Debug.WriteLine("Skill3:              " + loadGameData.Skill3.ToString());
                Debug.WriteLine("Skill4:              " + loadGameData.Skill4.ToString());
                Debug.WriteLine("Skill5:   " + loadGameData.Skill5.ToString());
                Debug.WriteLine("Skill6:       " + loadGameData.Skill6.ToString());
                Debug.WriteLine("Skill7:    " + loadGameData.Skill7.ToString());
                Debug.WriteLine("Skill8:              " + loadGameData.Skill8.ToString());
                Debug.WriteLine("Skill9:              " + loadGameData.Skill9.ToString());
                Debug.WriteLine("Skill10:              " + loadGameData.Skill10.ToString());//**HighScores**//

                // Name10 is not logged. This matches SaveHighScores, which writes only Name0 to
                // Name9 from its argument.
                Debug.WriteLine("Name0:   " + (loadGameData.Name0).ToString());
                Debug.WriteLine("Name1:       " + (loadGameData.Name1).ToString());
                Debug.WriteLine("Name2:    " + (loadGameData.Name2).ToString());
                Debug.WriteLine("Name3:              " + (loadGameData.Name3).ToString());
                Debug.WriteLine("Name4:              " + (loadGameData.Name4).ToString());
                Debug.WriteLine("Name5:   " + (loadGameData.Name5).ToString());
                Debug.WriteLine("Name6:       " + (loadGameData.Name6).ToString());
                Debug.WriteLine("Name7:    " + (loadGameData.Name7).ToString());
                Debug.WriteLine("Name8:              " + (loadGameData.Name8).ToString());
                Debug.WriteLine("Name9:              " + (loadGameData.Name9).ToString());

                // All ten quick scores are logged.
                Debug.WriteLine("QuickScore0    " + loadGameData.QuickScore0.ToString());//Quick High Scores//
                Debug.WriteLine("QuickScore1    " + loadGameData.QuickScore1.ToString());
                Debug.WriteLine("QuickScore2    " + loadGameData.QuickScore2.ToString());
                Debug.WriteLine("QuickScore3    " + loadGameData.QuickScore3.ToString());
                Debug.WriteLine("QuickScore4    " + loadGameData.QuickScore4.ToString());
                Debug.WriteLine("QuickScore5    " + loadGameData.QuickScore5.ToString());
                Debug.WriteLine("QuickScore6    " + loadGameData.QuickScore6.ToString());
                Debug.WriteLine("QuickScore7    " + loadGameData.QuickScore7.ToString());
                Debug.WriteLine("QuickScore8    " + loadGameData.QuickScore8.ToString());
                Debug.WriteLine("QuickScore9    " + loadGameData.QuickScore9.ToString());//Quick High Scores//

                // All ten quick-score names are logged.
                Debug.WriteLine("QuickScoreName0    " + (loadGameData.QuickScoreName0).ToString());//Quick High Scores//
                Debug.WriteLine("QuickScoreName1    " + (loadGameData.QuickScoreName1).ToString());
                Debug.WriteLine("QuickScoreName2    " + (loadGameData.QuickScoreName2).ToString());
                Debug.WriteLine("QuickScoreName3    " + (loadGameData.QuickScoreName3).ToString());
                Debug.WriteLine("QuickScoreName4    " + (loadGameData.QuickScoreName4).ToString());
                Debug.WriteLine("QuickScoreName5    " + (loadGameData.QuickScoreName5).ToString());
                Debug.WriteLine("QuickScoreName6    " + (loadGameData.QuickScoreName6).ToString());
                Debug.WriteLine("QuickScoreName7    " + (loadGameData.QuickScoreName7).ToString());
                Debug.WriteLine("QuickScoreName8    " + (loadGameData.QuickScoreName8).ToString());
                Debug.WriteLine("QuickScoreName9    " + (loadGameData.QuickScoreName9).ToString());//Quick High Scores//

                // The last two logged fields.
                Debug.WriteLine("Experience:              " + loadGameData.Experience.ToString());
                Debug.WriteLine("Energy:              " + loadGameData.Energy.ToString());
            }
            finally
            {

                // Dispose the container, to commit changes.
                stream.Close();
                // The stream is closed before the container is disposed, in the same order as the
                // other methods.
                saveGame.Dispose();
            }

            // Returned as a copy. Data is left unchanged.
            return loadGameData;

        }

        /// <summary>
        /// Removes one character's save, using the same userID-charName.sav naming as SaveGame and
        /// LoadGame.
        /// </summary>
        public void DeleteGame(StorageDevice device, string charName, PlayerIndex playerIndex, string userID)
        {
            // If we don't already have a storage device, get one by prompting the user
            if (device == null)
            {
                // The selector fallback matches SaveGame and LoadGame.
                IAsyncResult result = StorageDevice.BeginShowSelector(playerIndex, null, null);
                device = StorageDevice.EndShowSelector(result);
            }

            // Open a storage container.
            IAsyncResult result2 =
                device.BeginOpenContainer("Monsters Elect", null, null);

            // Wait for the WaitHandle to become signaled.
            result2.AsyncWaitHandle.WaitOne();

            // The container stays open only for the delete below.
            StorageContainer saveGame = device.EndOpenContainer(result2);

            // Close the wait handle.
            result2.AsyncWaitHandle.Close();

            // For example, user "u1" and character "Bob" give "u1-Bob.sav". The marker and
            // high-score files are never touched by this name.
            string filename = userID + "-" + charName + ".sav";

            // Check whether the file exists, before trying to delete it.
            if (saveGame.FileExists(filename))
                saveGame.DeleteFile(filename);

            // Dispose the container, to commit changes.
            saveGame.Dispose();

        }

        /// <summary>
        /// Check if File Exists
        /// </summary>
        public bool CheckIfFileExists(StorageDevice device, string filename)
        {
            // Open a storage container.
            IAsyncResult result =
                device.BeginOpenContainer("Monsters Elect", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            // Opened once for a single existence check, then disposed on both paths.
            StorageContainer saveGame = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();
            // The file name is checked exactly as given, without the userID prefix used by the
            // .sav methods, so callers pass full names such as a high-score file name.
            string filepath = filename;

            // A missing file returns false and an existing one returns true. The container is
            // disposed before either return.
            if (!saveGame.FileExists(filename))
            {
                // Disposed before returning false.
                saveGame.Dispose();
                return false;
            }
            else
            {
                // Disposed before returning true.
                saveGame.Dispose();
                return true;
            }
        }
    }
}
