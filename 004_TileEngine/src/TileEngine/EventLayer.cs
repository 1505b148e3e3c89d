/*
 * Keeps a grid of tile cells that point into a numbered collection of game events, and builds,
 * edits and draws the two together. ProcessFile reads a text level file into the grid and a
 * dictionary of SpawnZombies, ChangeLevel, BossFight and StartDialogue events. The generator
 * methods instead append events through AddEvent, and some of them paint rectangles of cells with
 * the new event's key; RemoveEvent renumbers both the cells and the keys so they stay aligned.
 * Cell values and dictionary keys share one numbering, with -1 meaning an empty cell, and several
 * methods read currentIndex as the key of the next added event. Draw renders each cell's key and
 * each event marker as digit sprites, offset by a camera.
 */
namespace TileEngine
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Owns both the cell grid and the event dictionary. eventsDict and currentIndex are public
    /// fields, so callers and ProcessFile may replace them directly.
    /// </summary>
    public class EventLayer
    {
        /// <summary>
        /// Row-major grid indexed [y, x]; each cell holds the key of an event in eventsDict, or -1
        /// for no event. Only the sized constructor allocates it, so Width, Height and the cell
        /// methods need an instance built that way or by ProcessFile.
        /// </summary>
        private int[,] map;
        /// <summary>
        /// Events keyed by their place in the numbering. AddEvent uses the current count as the key
        /// and RemoveEvent shifts later keys down, so the keys stay 0..Count-1 while only those two
        /// methods edit the dictionary.
        /// </summary>
        public Dictionary<int, Event> eventsDict = new Dictionary<int, Event>();
        /// <summary>
        /// AddEvent and RemoveEvent move this in step with the dictionary, but ProcessFile sets it
        /// from the file's Events header. The generator methods read it as the key the next added
        /// event will get, which holds only while it equals eventsDict.Count.
        /// </summary>
        public int currentIndex = 0;

        /// <summary>
        /// Creates an empty event dictionary but no grid, so Width, Height, Draw and the cell
        /// methods need the sized constructor instead.
        /// </summary>
        public EventLayer()
        {
            this.eventsDict = new Dictionary<int, Event>();
        }

        public EventLayer(int width, int height)
            : this()
        {
            // The array is [rows, columns], so height comes first; for example (4, 2) gives 2 rows
            // of 4 cells, all set to -1 below.
            this.map = new int[height, width];

            // -1 is the default value for the tile map.
            for (int y = 0; y < this.map.GetLength(0); y++)
            {
                for (int x = 0; x < this.map.GetLength(1); x++)
                {
                    this.map[y, x] = -1;
                }
            }
        }

        public int Width
        {
            get { return this.map.GetLength(1); }
        }

        public int Height
        {
            get { return this.map.GetLength(0); }                         
        }

        /// <summary>
        /// The key is the dictionary's current count, so with keys 0..n-1 the new event becomes key
        /// n. If that count already exists as a key, Dictionary.Add throws ArgumentException.
        /// </summary>
        public void AddEvent(Event newevent)
        {
            this.eventsDict.Add(this.eventsDict.Count, newevent);
            this.currentIndex++;
        }

        /// <summary>
        /// Throws KeyNotFoundException when no event has that key.
        /// </summary>
        public Event GetEventFromIndex(int eventindex)
        {
            return this.eventsDict[eventindex];
        }
        

        /// <summary>
        /// Copies the overlapping top-left region and fills every new cell with -1. For example, a
        /// 3x2 map resized to 5x1 keeps row 0's three cells, sets columns 3 and 4 to -1 and drops
        /// row 1. Events whose cells are cut off stay in eventsDict.
        /// </summary>
        public void AdjustSize(int newWidth, int newHeight)
        {
            int[,] newmap = new int[newHeight, newWidth];

            for (int y = 0; y < newmap.GetLength(0); y++)
            {
                for (int x = 0; x < newmap.GetLength(1); x++)
                {
                    if (x < this.Width && y < this.Height)
                        newmap[y, x] = this.map[y, x];
                    else
                        newmap[y, x] = -1;
                }
            }

            this.map = newmap;
        }

        /// <summary>
        /// Arguments are (x, y) but the array is read as [y, x]; coordinates outside the grid throw
        /// IndexOutOfRangeException.
        /// </summary>
        public int GetCellIndex(int x, int y)
        {
            return this.map[y, x];
        }

        public int GetCellIndex(Point point)
        {
            return this.map[point.Y, point.X];
        }

        /// <summary>
        /// No clipping happens here, so callers such as FillInThree keep their coordinates inside
        /// Width and Height first.
        /// </summary>
        public void SetCellIndex(int x, int y, int cellIndex)
        {
            this.map[y, x] = cellIndex;
        }

        public void SetCellIndex(Point point, int cellIndex)
        {
            this.map[point.Y, point.X] = cellIndex;
        }

        /// <summary>
        /// Calls Begin and End itself, so it cannot be called while spriteBatch is already begun.
        /// Each tile is 64 pixels scaled by zoomMultiplier/zoomDivider, with the multiply done
        /// before the integer divide, then shifted by the camera position. For example, zoom 1/2
        /// makes tiles 32 pixels wide, and cell x=3 starts at 96 minus camera.X. texture is read as
        /// a row of 32x32 digit glyphs, with glyph n at x = n*32.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Camera camera, Texture2D texture,Texture2D texture2, int zoomMultiplier, int zoomDivider)
        {
            spriteBatch.Begin();

            for (int x = 0; x < this.Width; x++)
            {
                for (int y = 0; y < this.Height; y++)
                {
                    int num = this.map[y, x];
                    // Empty cells draw nothing.
                    if (num == -1)
                    {
                        continue;
                    }
                    // Keys 0-9 use one full-size glyph; keys of 100 and above match neither branch
                    // and are not drawn.
                    if (num <= 9)
                        spriteBatch.Draw(
                            texture,
                            new Rectangle(
                                    (x * 64 * zoomMultiplier / zoomDivider) - (int)(camera.Position.X),
                                    (y * 64 * zoomMultiplier / zoomDivider) - (int)(camera.Position.Y),
                                        64 * zoomMultiplier / zoomDivider,
                                        64 * zoomMultiplier / zoomDivider),
                            new Rectangle(num * 32, 0, 32, 32),
                            Color.White);
                    else if (num > 9 && num < 100)
                    {
                        // Two-digit keys are split into tens and units; for example, 47 gives
                        // glyphs 4 and 7, each drawn half a tile wide, side by side.
                        int firstCharacter = num / 10;
                        int secondCharacter = num % 10;
                        spriteBatch.Draw(
                            texture,
                            new Rectangle(
                                    (x * 64 * zoomMultiplier / zoomDivider) - (int)(camera.Position.X),
                                    (y * 64 * zoomMultiplier / zoomDivider) - (int)(camera.Position.Y),
                                        (64 * zoomMultiplier / zoomDivider)/2,
                                        64 * zoomMultiplier / zoomDivider),
                            new Rectangle(firstCharacter * 32, 0, 32, 32),
                            Color.White);
                        // The second glyph is moved a fixed 32 pixels to the right, which equals
                        // half a tile only at zoom 1/1.
                        spriteBatch.Draw(
                            texture,
                            new Rectangle(
                                    (x * 64 * zoomMultiplier / zoomDivider) - (int)(camera.Position.X) + 32,
                                    (y * 64 * zoomMultiplier / zoomDivider) - (int)(camera.Position.Y),
                                        (64 * zoomMultiplier / zoomDivider) / 2,
                                        64 * zoomMultiplier / zoomDivider),
                            new Rectangle(secondCharacter * 32, 0, 32, 32),
                            Color.White);
                    }

                }
            }
            // Event markers: texture2 is stretched over the event's tile, and the event's key is
            // drawn on top using the same digit rules as the cells.
            foreach (KeyValuePair<int,Event> i in this.eventsDict)
            {
                int num = i.Key;
                // Position is in tile units and is truncated to whole tiles before scaling, so
                // fractional positions snap to a tile corner.
                int x = (int)i.Value.Position.X;
                int y = (int)i.Value.Position.Y;
                spriteBatch.Draw(texture2, new Rectangle(
                                    (x * 64 * zoomMultiplier / zoomDivider) - (int)(camera.Position.X),
                                    (y * 64 * zoomMultiplier / zoomDivider) - (int)(camera.Position.Y),
                                        64 * zoomMultiplier / zoomDivider,
                                        64 * zoomMultiplier / zoomDivider), Color.White);
                            if (num <= 9)
                        spriteBatch.Draw(
                            texture,
                            new Rectangle(
                                    (x * 64 * zoomMultiplier / zoomDivider) - (int)(camera.Position.X),
                                    (y * 64 * zoomMultiplier / zoomDivider) - (int)(camera.Position.Y),
                                        64 * zoomMultiplier / zoomDivider,
                                        64 * zoomMultiplier / zoomDivider),
                            new Rectangle(num * 32, 0, 32, 32),
                            Color.White);
                    else if (num > 9 && num < 100)
                    {
                        int firstCharacter = num / 10;
                        int secondCharacter = num % 10;
                        spriteBatch.Draw(
                            texture,
                            new Rectangle(
                                    (x * 64 * zoomMultiplier / zoomDivider) - (int)(camera.Position.X),
                                    (y * 64 * zoomMultiplier / zoomDivider) - (int)(camera.Position.Y),
                                        (64 * zoomMultiplier / zoomDivider) / 2,
                                        64 * zoomMultiplier / zoomDivider),
                            new Rectangle(firstCharacter * 32, 0, 32, 32),
                            Color.White);
                        spriteBatch.Draw(
                            texture,
                            new Rectangle(
                                    (x * 64 * zoomMultiplier / zoomDivider) - (int)(camera.Position.X) + 32,
                                    (y * 64 * zoomMultiplier / zoomDivider) - (int)(camera.Position.Y),
                                        (64 * zoomMultiplier / zoomDivider) / 2,
                                        64 * zoomMultiplier / zoomDivider),
                            new Rectangle(secondCharacter * 32, 0, 32, 32),
                            Color.White);
                    }
            }

            spriteBatch.End();
        }

        /// <summary>
        /// Parses a line-based level file. Blank lines are skipped, and the first quoted value on
        /// an &lt;Events line becomes currentIndex. Lines inside Events are event headers, each
        /// followed by its attribute lines; lines inside Layout are rows of space-separated cell
        /// keys. Values come from splitting a line on double quotes, so quoted value k sits at
        /// index 2k-1 and no value may itself contain a quote. Parse errors, missing values and
        /// duplicate event indices throw, and the using block disposes the reader.
        /// </summary>
        public static EventLayer ProcessFile(string filename)
        {
            EventLayer newEventLayer;
            List<List<int>> layout = new List<List<int>>();
            List<GameObject> gameObjsctsToSpawn = new List<GameObject>();
            Dictionary<int, Event> events = new Dictionary<int, Event>();
            int currentIndex = 0;
            using (StreamReader reader = new StreamReader(filename))
            {
                bool eventStart = false;
                bool layoutStart = false;
                while (!reader.EndOfStream)
                {
                    // Trimming lets indented elements match the Contains tests below.
                    string line = reader.ReadLine().Trim();

                    if (String.IsNullOrEmpty(line))
                    {
                        continue;
                    }
                    if (line.Contains("<Events"))
                    {
                        eventStart = true;
                        layoutStart = false;
                        // Takes the text between the first pair of quotes; for example, a line
                        // whose only quoted value is "5" sets currentIndex to 5.
                        string[] breakpoints = line.Split('"');
                        currentIndex= int.Parse(breakpoints[1]);
                    }
                    else if (line.Contains("</Events>"))
                    {
                        eventStart = false;
                        layoutStart = false;
                    }
                    else if (line.Contains("</Layout>"))
                    {
                        layoutStart = false;
                        eventStart = false;
                    }
                    else if (line.Contains("<Layout"))
                    {
                        layoutStart = true;
                        eventStart = false;
                    }
                    else if (eventStart)
                    {
                        // Header line: quoted values 1 to 4 are the type name, the dictionary key,
                        // and the tile X and Y.
                        string[] breakpoints = line.Split('"');
                        string eventtype = breakpoints[1];
                        int indexToPlaceEvent = int.Parse(breakpoints[3]);
                        int EventX = int.Parse(breakpoints[5]);
                        int EventY = int.Parse(breakpoints[7]);
                        // Type.GetType must be able to resolve the name, for example a
                        // namespace-qualified name in this assembly. An unresolved name returns
                        // null and matches no branch, and the next line is then treated as another
                        // header.
                        if (Type.GetType(eventtype)==typeof(SpawnZombies))
                        {
                            SpawnZombies spawnZombies = new SpawnZombies();
                            // SpawnZombies attributes are one line of 18 quoted values in the
                            // fixed order read below. A missing value throws
                            // IndexOutOfRangeException and a malformed one throws FormatException.
                            line = reader.ReadLine().Trim();
                             breakpoints = line.Split('"');
                            bool FreezeCamera = bool.Parse(breakpoints[1]);
                            bool FreezeCameraUntilDead = bool.Parse(breakpoints[3]);
                            int TimeForFreezingCamera = int.Parse(breakpoints[5]);
                            int NextEvent = int.Parse(breakpoints[7]);
                            int TimeToNextEvent = int.Parse(breakpoints[9]);
                            int EventTimeLength = int.Parse(breakpoints[11]);
                            bool TriggerAtTheEndOfEvent = bool.Parse(breakpoints[13]);
                            bool RepeatNextEvent = bool.Parse(breakpoints[15]);
                            bool AllowMultipleTriggers = bool.Parse(breakpoints[17]);
                            string MusicFile = breakpoints[19];
                            bool TriggerByTime = bool.Parse(breakpoints[21]);
                            int TimeToEvent = int.Parse(breakpoints[23]);
                            bool RepeatTrigger = bool.Parse(breakpoints[25]);
                            int TimeToRepeat = int.Parse(breakpoints[27]);
                            bool SpawnAtSideOfScreen = bool.Parse(breakpoints[29]);
                            string NameOfSpawnSide = breakpoints[31];
                            bool TriggerByZombieNumber = bool.Parse(breakpoints[33]);
                            int NumberofZombiesToTrigger = int.Parse(breakpoints[35]);

                            // Each child line up to </SpawnZombies> names a game object type and
                            // an index. The type string goes to ListofGameObjects.CheckType, and
                            // the result is stored with that index. eventStart is true for the
                            // whole of this branch, so only the closing tag or the end of the
                            // stream stops the loop.
                            while (eventStart && (!reader.EndOfStream ))
                            {
                               line= reader.ReadLine().Trim();
                                if (line.Contains("</SpawnZombies>")) { break; }
                                breakpoints = line.Split('"');
                                string GameObjectType = breakpoints[1];
                                int indexInEventList = int.Parse(breakpoints[3]);
                                GameObject newGameObject= ListofGameObjects.CheckType(GameObjectType);
                                spawnZombies.gameObjectsToSpawn.Add(newGameObject, indexInEventList);

                            }

                            spawnZombies.Position = new Vector2(EventX, EventY);
                            spawnZombies. FreezeCamera = FreezeCamera;
                            spawnZombies. FreezeCameraUntilDead = FreezeCameraUntilDead;
                            spawnZombies. TimeForFreezingCamera = TimeForFreezingCamera;
                            spawnZombies. NextEvent = NextEvent;
                            spawnZombies. TimeToNextEvent = TimeToNextEvent;
                            spawnZombies. EventTimeLength = EventTimeLength;
                            spawnZombies. TriggerAtTheEndOfEvent = TriggerAtTheEndOfEvent;
                            spawnZombies. RepeatNextEvent = RepeatNextEvent;
                            spawnZombies. AllowMultipleTriggers = AllowMultipleTriggers;
                            spawnZombies. MusicFile = MusicFile;
                            spawnZombies. TriggerByTime = TriggerByTime;
                            spawnZombies. TimeToEvent = TimeToEvent;
                            spawnZombies. RepeatTrigger = RepeatTrigger;
                            spawnZombies. TimeToRepeat = TimeToRepeat;
                            spawnZombies. SpawnAtSideOfScreen = SpawnAtSideOfScreen;
                            spawnZombies. NameOfSpawnSide = NameOfSpawnSide;
                            spawnZombies.TriggerByZombieNumber = TriggerByZombieNumber;
                            spawnZombies. NumberofZombiesToTrigger = NumberofZombiesToTrigger;
                            // Dictionary.Add throws on a repeated index, so every event header in
                            // a file needs a distinct index.
                            events.Add(indexToPlaceEvent, spawnZombies);
                            // Discards one more line without parsing it.
                            line = reader.ReadLine().Trim();

                        }
                        else if (Type.GetType(eventtype) == typeof(ChangeLevel))
                        {
                            ChangeLevel changeLevel = new ChangeLevel();

                            // ChangeLevel has no child lines: one line of 8 quoted values, with
                            // the level name first and the music file last.
                            line = reader.ReadLine().Trim();
                            breakpoints = line.Split('"');
                            string nextlevel = breakpoints[1];



                            bool TriggerByTime = bool.Parse(breakpoints[3]);
                            int TimeToEvent = int.Parse(breakpoints[5]);
                            bool TriggerAtTheEndOfEvent = bool.Parse(breakpoints[7]);
                            int NumberofZombiesToTrigger = int.Parse(breakpoints[9]);


                         
                            int NextEvent = int.Parse(breakpoints[11]);
                            int TimeToNextEvent = int.Parse(breakpoints[13]);
                            string MusicFile = breakpoints[15];

                            changeLevel.NextLevel = nextlevel;
                            changeLevel.TriggerByTime = TriggerByTime;
                            changeLevel.NextEvent = NextEvent;
                            changeLevel.TimeToEvent = TimeToEvent;
                            changeLevel.TriggerAtTheEndOfEvent = TriggerAtTheEndOfEvent;
                            changeLevel.NumberofZombiesToTrigger = NumberofZombiesToTrigger;
                            changeLevel.TimeToNextEvent = TimeToNextEvent;
                            changeLevel.MusicFile = MusicFile;
                            changeLevel.Position = new Vector2(EventX, EventY);
                            events.Add(indexToPlaceEvent, changeLevel);
                            line = reader.ReadLine().Trim();
                        }
                        else if (Type.GetType(eventtype) == typeof(BossFight))
                        {
                            BossFight bossFight = new BossFight();
                            // BossFight takes 17 quoted values on one line, name first, in the
                            // order read below, and has no child lines.
                            line = reader.ReadLine().Trim();
                            breakpoints = line.Split('"');
                            string Name = breakpoints[1];
                            bool FreezeCamera = bool.Parse(breakpoints[3]);
                            bool FreezeCameraUntilDead = bool.Parse(breakpoints[5]);
                            int TimeForFreezingCamera = int.Parse(breakpoints[7]);
                            int NextEvent = int.Parse(breakpoints[9]);
                            int TimeToNextEvent = int.Parse(breakpoints[11]);
                            bool TriggerAtTheEndOfEvent = bool.Parse(breakpoints[13]);
                            bool RepeatNextEvent = bool.Parse(breakpoints[15]);
                            string MusicFile = breakpoints[17];
                            bool TriggerByTime = bool.Parse(breakpoints[19]);
                            int TimeToEvent = int.Parse(breakpoints[21]);
                            bool RepeatTrigger = bool.Parse(breakpoints[23]);
                            int TimeToRepeat = int.Parse(breakpoints[25]);
                            bool SpawnAtSideOfScreen = bool.Parse(breakpoints[27]);
                            string NameOfSpawnSide = breakpoints[29];
                            bool TriggerByZombieNumber = bool.Parse(breakpoints[31]);
                            int NumberofZombiesToTrigger = int.Parse(breakpoints[33]);

                            bossFight.Name = Name;
                            bossFight.FreezeCamera = FreezeCamera;
                            bossFight.FreezeCameraUntilDead = FreezeCameraUntilDead;
                            bossFight.TimeForFreezingCamera = TimeForFreezingCamera;
                            bossFight.NextEvent = NextEvent;
                            bossFight.TimeToNextEvent = TimeToNextEvent;
                            bossFight.TriggerAtTheEndOfEvent = TriggerAtTheEndOfEvent;
                            bossFight.RepeatNextEvent = RepeatNextEvent;
                            bossFight.MusicFile = MusicFile;
                            bossFight.TriggerByTime = TriggerByTime;
                            bossFight.TimeToEvent = TimeToEvent;
                            bossFight.RepeatTrigger = RepeatTrigger;
                            bossFight.TimeToRepeat = TimeToRepeat;
                            bossFight.SpawnAtSideOfScreen = SpawnAtSideOfScreen;
                            bossFight.NameOfSpawnSide = NameOfSpawnSide;
                            bossFight.TriggerByZombieNumber = TriggerByZombieNumber;
                            bossFight.NumberofZombiesToTrigger = NumberofZombiesToTrigger;
                            bossFight.Position = new Vector2(EventX, EventY);
                            events.Add(indexToPlaceEvent, bossFight);
                            line = reader.ReadLine().Trim();

                        }
                        else if (Type.GetType(eventtype) == typeof(StartDialogue))
                        {
                            StartDialogue startDialogue = new StartDialogue();

                            // StartDialogue reads 7 quoted values, then one Talk per child line
                            // (speaker, then text) up to </StartDialogue>, kept in file order.
                            line = reader.ReadLine().Trim();
                            breakpoints = line.Split('"');

                            int NextEvent = int.Parse(breakpoints[1]);
                            bool TriggerAtTheEndOfEvent = bool.Parse(breakpoints[3]);
                            string MusicFile = breakpoints[5];
                            bool TriggerByTime = bool.Parse(breakpoints[7]);
                            int TimeToEvent = int.Parse(breakpoints[9]);
                            bool TriggerByZombieNumber = bool.Parse(breakpoints[11]);
                            int NumberofZombiesToTrigger = int.Parse(breakpoints[13]);
                           

                            while (eventStart && (!reader.EndOfStream))
                            {
                                line = reader.ReadLine().Trim();
                                if (line.Contains("</StartDialogue>")) { break; }
                                breakpoints = line.Split('"');
                                string Person = breakpoints[1];
                               string Text= breakpoints[3];
                                Talk talk = new Talk(Person, Text);
                                startDialogue.Talks.Add(talk);

                            }
                            startDialogue.Position = new Vector2( EventX,  EventY);
                            startDialogue.NextEvent = NextEvent;
                           
                            startDialogue.TriggerAtTheEndOfEvent = TriggerAtTheEndOfEvent;
                      
                            startDialogue.MusicFile = MusicFile;
                            startDialogue.TriggerByTime = TriggerByTime;
                            startDialogue.TimeToEvent = TimeToEvent;
                            startDialogue.TriggerByZombieNumber = TriggerByZombieNumber;
                            startDialogue.NumberofZombiesToTrigger = NumberofZombiesToTrigger;
                            events.Add(indexToPlaceEvent, startDialogue);
                            line = reader.ReadLine().Trim();
                        }
                    }
                    else if (layoutStart)
                    {
                        // Tokens are split on single spaces and empty tokens are dropped, so runs
                        // of spaces are allowed; for example "0  -1 3" gives 0, -1, 3. Tabs are
                        // not separators and would fail int.Parse.
                        List<int> lineToAdd = new List<int>();
                        string[] ugh = line.Split(' ');
                        foreach (string c in ugh)
                        {
                            if (!String.IsNullOrEmpty(c))
                                lineToAdd.Add(int.Parse(c));
                        }

                        layout.Add(lineToAdd);
                    }
                }
                
            }
            // The first row sets the width. With no Layout rows, layout[0] throws; a later row
            // that is shorter throws in the copy below; extra values in a longer row are ignored.
            int width = layout[0].Count;
            int height = layout.Count;

            newEventLayer = new EventLayer(width, height);


            for (int y = 0; y < height; ++y)
            {
                for (int x = 0; x < width; ++x)
                {
                    newEventLayer.SetCellIndex(x, y, layout[y][x]);
                }
            }
            // The parsed dictionary and the header's count replace the constructor's defaults;
            // currentIndex is not recomputed from the events read.
            newEventLayer.eventsDict = events;
            newEventLayer.currentIndex = currentIndex;
            return newEventLayer;
        }

        public List<Event> LoadEventLayer()
        {
            List<Event> events = new List<Event>();

            return events;
        }

        public void RemoveEvent(string eventName)
        {
            // Only the leading number of the name is used; for example, "3 SpawnZombies" removes
            // key 3.
            string[] breakpoints = eventName.Split(' ');
            string num = breakpoints[0];
            int indexInArray =int.Parse(num);
            // Cells are renumbered even when no event has that key. For example, removing 1 turns
            // cells holding 1 into -1 and cells holding 2 and 3 into 1 and 2, while -1 and 0 are
            // untouched.
            for(int x =0; x< Width; ++x)
            {
                for(int y =0; y<Height; ++y)
                {
                    int currentslot = this.map[y, x];
                    if (currentslot > indexInArray)
                    {
                        this.map[y, x] = currentslot - 1;
                    }
                    else if (currentslot == indexInArray)
                        this.map[y, x] = -1;
                    else continue;
                }
            }
            // currentIndex drops only when a key was actually removed.
            if (this.eventsDict.Remove(indexInArray))
                this.currentIndex--;
            // Rebuilds the dictionary with every key above the removed one moved down by one,
            // matching the cell renumbering above; for example, removing 1 from keys 0, 1, 2, 3
            // leaves keys 0, 1, 2. Index values stored inside events, such as NextEvent, keep
            // their numbers.
            Dictionary<int, Event> transfer = new Dictionary<int, Event>();
            int newDictIndex;
            foreach(KeyValuePair<int,Event> j in this.eventsDict)
            {
                if (j.Key > indexInArray)
                    newDictIndex = j.Key - 1;
                else
                    newDictIndex = j.Key;
                transfer.Add(newDictIndex, j.Value);
            }
            this.eventsDict = transfer;
        }
        public void UnTriggerAllEvents()
        {
            foreach(KeyValuePair<int,Event> eventPair in this.eventsDict)
            {
                eventPair.Value.Triggered = false;
            }
        }

        /// <summary>
        /// Adds a ChangeLevel event and paints the 6x6 tiles around the ending point with its key.
        /// The key is read from currentIndex before AddEvent, so it matches the key AddEvent
        /// assigns only while currentIndex equals eventsDict.Count.
        /// </summary>
        public void SetEndingPointToChangeLevel(Vector2 endingVector )
        {
            int index = currentIndex;
            ChangeLevel endLevelEvent = new ChangeLevel("Next Level");
            AddEvent(endLevelEvent);
            // Converts the pixel position to a tile with 64-pixel tiles; for example, (700, 130)
            // becomes tile (10, 2).
            Point endingPoint = new Point((int)endingVector.X /64, (int)(endingVector.Y / 64));
            FillInThree(endingPoint, index);
        }

        /// <summary>
        /// Paints a square from startPoint-3 to startPoint+2 on each axis, six tiles wide, clipped
        /// to the map. For example, start (1, 10) on a 20x12 map covers x 0..3 and y 7..11.
        /// </summary>
        private void FillInThree(Point startPoint, int index)
        {
         
            int i = 0;
            int j = 0;
             i= -3;
            j = -3;
            // Start offsets are raised until they land on the map, so a point near the top or left
            // edge loses rows or columns instead of throwing.
            while (startPoint.X + i < 0)
                i++;
            while (startPoint.Y + j < 0)
                j++;
            while (i < 3 && (i + startPoint.X) < Width)
            {
                while (j < 3 && (j + startPoint.Y) < Height)
                {
                    SetCellIndex(startPoint.X + i, startPoint.Y + j, index);
                    j++;

                }
             
                // j is reset and re-clipped for each column; without this, only the first column
                // would be painted.
                j = -3;
                while (startPoint.Y + j < 0)
                    j++;
                i++;
            }
        }

        /// <summary>
        /// The same clipped fill as FillInThree with a 10x10 square, using offsets -5..4 on each
        /// axis.
        /// </summary>
        private void FillInFive(Point startPoint, int index)
        {

            int i = 0;
            int j = 0;
            i = -5;
            j = -5;
            while (startPoint.X + i < 0)
                i++;
            while (startPoint.Y + j < 0)
                j++;
            while (i < 5 && (i + startPoint.X) < Width)
            {
                while (j < 5 && (j + startPoint.Y) < Height)
                {
                    SetCellIndex(startPoint.X + i, startPoint.Y + j, index);
                    j++;

                }

                j = -5;
                while (startPoint.Y + j < 0)
                    j++;
                i++;
            }
        }

        public void SetBossFightArea()
        {
            
        }

        /// <summary>
        /// Adds a SpawnZombies event at the map's centre tile, then a blank StartDialogue, and
        /// paints a 22x12 block around the centre with the spawn's key. The value passed to the
        /// spawn setup is currentIndex + 1, taken before either add, which is the key the
        /// StartDialogue receives while currentIndex equals the count.
        /// </summary>
        public void SetMiddleSpawn(GameObject go)
        {
            Point middlePoint = new Point(Width / 2, Height / 2);
            int index = currentIndex;
            
                
                TileEngine.SpawnZombies newZombie = new TileEngine.SpawnZombies();
            newZombie.SetUpSpawnZombieForSetObject(go, currentIndex + 1);
            // Position is in tiles, not pixels; Draw multiplies it by 64.
            newZombie.Position = new Vector2(middlePoint.X, middlePoint.Y);
            this.AddEvent(newZombie);
         
            StartDialogue newStartDialogue = new StartDialogue();
            this.AddEvent(newStartDialogue);

            // Offsets run -11..10 across and -6..5 down. For example, a 30x20 map with centre (15,
            // 10) gets x 4..25 and y 4..15, clipped the same way as in FillInThree.
            int i = -11;
            int j = -6;
            while (middlePoint.X + i < 0)
                i++;
            while (middlePoint.Y + j < 0)
                j++;
            while (i < 11 && (i + middlePoint.X) < Width)
            {
                while (j < 6 && (j + middlePoint.Y) < Height)
                {
                    SetCellIndex(middlePoint.X + i, middlePoint.Y + j, index);
                    j++;
                }

                j = -6;
                while (middlePoint.Y + j < 0)
                    j++;
                i++;
            }
        }

        /// <summary>
        /// Puts a BossFight in a 22x12 area beside the end tile and paints that area with the
        /// boss's key. The end tile's quadrant picks the direction toward the map's middle. The
        /// extra shift of 3 keeps the area clear of the six-tile square that FillInThree paints
        /// around the same tile.
        /// </summary>
        public void SetEndBoss(string bossName, Vector2 endingPosition)
        {
            int index = currentIndex;
          
            BossFight newBossFight = new BossFight(bossName);
            newBossFight.SetUpBossFightForSetObject(bossName);
            Point middlePoint;
            Point endPoint = new Point((int)endingPosition.X / 64, (int)endingPosition.Y / 64);
            // Top-left quadrant, including tiles exactly on the half lines. Near the left edge (X
            // below 6) the area moves 14 right and 6 down, otherwise 11 right and 9 down. For
            // example, on a 40x20 map, end tile (2, 5) gives centre (16, 11) and an area of x
            // 5..26 and y 5..16, just past the ending square at x 0..4.
            if(endPoint.X <= Width / 2 && endPoint.Y <= Height/2)
            {
                if (endPoint.X < 6)
                {
                    middlePoint = endPoint;
                    middlePoint.X += 3;
                    middlePoint.X += 11;
                    middlePoint.Y += 6;
                }
                else
                {
                    middlePoint = endPoint;
                    middlePoint.Y += 3;
                    middlePoint.X += 11;
                    middlePoint.Y += 6;
                }
            }
            else if (endPoint.X <= Width / 2 && endPoint.Y >= Height/2)
            {
                if (endPoint.X < 6)
                {
                    middlePoint = endPoint;
                    middlePoint.X += 3;
                    middlePoint.X += 11;
                    middlePoint.Y -= 6;
                }
                else
                {
                    middlePoint = endPoint;
                    middlePoint.Y -= 3;
                    middlePoint.X += 11;
                    middlePoint.Y -= 6;

                }
            }
            else if (endPoint.X >= Width / 2 && endPoint.Y <= Height / 2)
            {
                if (endPoint.X > Width - 7)
                {
                    middlePoint = endPoint;
                    middlePoint.X -= 3;
                    middlePoint.X -= 11;
                    middlePoint.Y += 6;
                }
                else
                {
                    middlePoint = endPoint;
                    middlePoint.Y += 3;
                    middlePoint.X -= 11;
                    middlePoint.Y += 6;
                }
            }
            else 
            {
                // Lower-right: the leftward and upward shifts combined.
                if (endPoint.X > Width - 7)
                {
                    middlePoint = endPoint;
                    middlePoint.X -= 3;
                    middlePoint.X -= 11;
                    middlePoint.Y -= 6;
                }
                else
                {
                    middlePoint = endPoint;
                    middlePoint.Y -= 3;
                    middlePoint.X -= 11;
                    middlePoint.Y -= 6;
                }
            }
            
            // The boss's Position is the area's centre tile, not the end point.
            newBossFight.Position = new Vector2(middlePoint.X, middlePoint.Y);
         
            this.AddEvent(newBossFight);

            // The same clipped 22x12 fill as in SetMiddleSpawn; a centre pushed near or past an
            // edge by the shifts is handled by the start and bound checks.
            int i = -11;
            int j = -6;
            while (middlePoint.X + i < 0)
                i++;
            while (middlePoint.Y + j < 0)
                j++;
            while (i < 11 && (i + middlePoint.X) < Width)
            {
                while (j < 6 && (j + middlePoint.Y) < Height)
                {
                    SetCellIndex(middlePoint.X + i, middlePoint.Y + j, index);
                    j++;
                }

                j = -6;
                while (middlePoint.Y + j < 0)
                    j++;
                i++;
            }
        }

        /// <summary>
        /// Chains a boss, a centre spawn and a dialogue. After SetEndBoss the boss sits at key
        /// currentIndex - 1, and its NextEvent and EventToTriggerAtEnd are set to the keys the
        /// spawn and the dialogue receive next. For example, starting with 4 events, the boss is 4,
        /// the spawn is 5 and the dialogue is 6. Only the boss area is painted; the spawn and
        /// dialogue are linked through these indices, not through map cells.
        /// </summary>
        public void SetUpFinalLevelEvent(string bossName, Vector2 endingPosition, GameObject go)
        {
            SetEndBoss( bossName,  endingPosition);
            this.eventsDict[this.currentIndex - 1].NextEvent = this.currentIndex;
            this.eventsDict[this.currentIndex - 1].EventToTriggerAtEnd = this.currentIndex + 1;
            this.eventsDict[this.currentIndex - 1].TriggerAtTheEndOfEvent = true;
            Point middlePoint = new Point(Width / 2, Height / 2);
            int index = currentIndex;

            TileEngine.SpawnZombies newZombie = new TileEngine.SpawnZombies();
            newZombie.SetUpSpawnZombieEndEvent(go, currentIndex + 1);
            newZombie.Position = new Vector2(middlePoint.X, middlePoint.Y);
            this.AddEvent(newZombie);

            StartDialogue newStartDialogue = new StartDialogue();
            this.AddEvent(newStartDialogue);
           

        }

        /// <summary>
        /// Adds a distance-configured SpawnZombies at the centre tile, then a blank StartDialogue,
        /// without painting any cells. eventsDict.Count is read before AddEvent, so it equals the
        /// key the spawn itself receives.
        /// </summary>
        public void SetUpSpawnByDistance(float distance)
        {

            Point middlePoint = new Point(Width / 2, Height / 2);
            int index = currentIndex;
       

            TileEngine.SpawnZombies newZombie = new TileEngine.SpawnZombies();
            newZombie.SetUpSpawnZombieTriggeredByDistance(eventsDict.Count, distance);
            newZombie.Position = new Vector2(middlePoint.X, middlePoint.Y);
            this.AddEvent(newZombie);

            StartDialogue newStartDialogue = new StartDialogue();
            this.AddEvent(newStartDialogue);
            

        }

        /// <summary>
        /// Splits the start-to-end distance into numberOfStops + 1 equal parts and adds a
        /// distance-triggered spawn at each inner boundary, so the full distance gets none. For
        /// example, 3 stops over 400 units give spawns at 100, 200 and 300. Each stop adds two
        /// events, a spawn and a dialogue, and a count of zero or less adds nothing.
        /// </summary>
        public void SetUpStops(Vector2 startingPoint, Vector2 endingPoint, int numberOfStops)
        {
            if (!(numberOfStops > 0))
                return;
            int numberOfIntervals = numberOfStops + 1;
            float distanceTotal = Vector2.Distance(startingPoint, endingPoint);
            float interval = distanceTotal / numberOfIntervals;
            float currentDistance = interval;
            for(int i = numberOfStops; i > 0 ; --i)
            {
                SetUpSpawnByDistance(currentDistance);
                currentDistance += interval;
            }
        }

    }
}
