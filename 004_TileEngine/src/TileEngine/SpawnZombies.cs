/*
 * An event subclass that, when run, turns its prototype-to-count table into a map of world
 * positions to the objects to place there. RunEvent picks one or two origin cells, either the
 * fixed Position or edge spots from Event.FindSpawnPositionAtSide. It scales the count by the size
 * of the opposing group and lays the spawns out in a square grid, skipping cells that are blocked
 * or already used. It sets Triggered and seeds CurrentTime so the base-class timers take over. The
 * SetUp methods reconfigure an instance in place into one of three preset behaviours.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace TileEngine
{
    public class SpawnZombies : Event
    {

        public SpawnZombies()
        {
            Position = Vector2.Zero;
        }

        public SpawnZombies(List<GameObject> gameObjects)
        {
       
        }

        public SpawnZombies(Event e)
        {
            if (e.GetType() == typeof(SpawnZombies))
            {
              
            }
        }

        public SpawnZombies(List<GameObject> gameObjects, int numberOfSpawns, int xpos, int ypos)
        {
            if (gameObjects.Count > 0)
            {
                // Integer division drops the remainder. Example: 10 spawns over 3 objects gives 3
                // each, so 9 are placed. The same object appearing twice in the list makes
                // Dictionary.Add throw. An empty list leaves both the table and Position
                // untouched.
                int numberPerObject = numberOfSpawns / gameObjects.Count;

                foreach (GameObject go in gameObjects)
                {
                    gameObjectsToSpawn.Add(go, numberPerObject);
                }
                Position = new Vector2(xpos, ypos);
            }
        }

        public override Dictionary<Point, GameObject> RunEvent(CollisionLayer collisionLayer, Camera camera, int screenWidth, int screenHeight, List<GameObject> humanList, List<GameObject> zombieList)
        {
            String typeOfObject = "";
            
            // The allegiance of the last entry in the table decides which side the whole group
            // counts as.
            foreach (var kpv in gameObjectsToSpawn)
            {
                if (kpv.Key.allegiance == "neutrals")
                    typeOfObject = "neutral";
                else if (kpv.Key.allegiance == "humans")
                    typeOfObject = "humans";
                else
                    typeOfObject = "zombies";
            }

                Point cellPosition = new Point(0,0);
            Point oppCellPosition = new Point(0, 0);
            int multiple = 1;

            if (SpawnAtSideOfScreen)
            {
                Vector2 realPos = Vector2.Zero;

                if (typeOfObject == "humans")
                    realPos = FindSpawnPositionAtSide(NameOfSpawnSide, camera, screenWidth, screenHeight, collisionLayer, zombieList, realPos);
                else
                    realPos = FindSpawnPositionAtSide(NameOfSpawnSide, camera, screenWidth, screenHeight, collisionLayer, humanList, realPos);

				// The second search passes realPos as startPosition. This only changes the result
				// for "Opposite", where it excludes the side already chosen, so spawns can come
				// from two edges.
				Vector2 oppPos;

                if (typeOfObject == "humans")
                    oppPos = FindSpawnPositionAtSide(NameOfSpawnSide, camera, screenWidth, screenHeight, collisionLayer, zombieList, realPos);
                else
					oppPos = FindSpawnPositionAtSide(NameOfSpawnSide, camera, screenWidth, screenHeight, collisionLayer, humanList, realPos);
				
              
                cellPosition = Engine.ConvertPositionToCell(realPos);
             
                oppCellPosition = Engine.ConvertPositionToCell(oppPos);
                // Spawns grow with the size of the opposing group. Example: 35 humans give a
                // multiple of 3 when spawning zombies, and groups of 10 or fewer keep a multiple
                // of 1.
                if (typeOfObject == "humans")
                {
                    if (zombieList.Count > 10)
                        multiple = zombieList.Count / 10;
                }
                if (typeOfObject == "zombies")
                {
                    if (humanList.Count > 10)
                        multiple = humanList.Count / 10;
                }
            }
            else
                cellPosition = new Point((int)Position.X, (int)Position.Y);

            Point pos = new Point();
            // Starts the follow-up timer that CheckForTriggeredEvent counts down. This is done
            // only on the first run, while it still holds the -1 marker.
            if (CurrentTime == -1)
                CurrentTime = TimeToNextEvent;

            pos = cellPosition;
            
            List<Point> tempList = new List<Point>();

            Dictionary<GameObject, int> dict = new Dictionary<GameObject, int>();
            int total = 0;

            dict = gameObjectsToSpawn;
          
            Dictionary<Point, GameObject> listOfPoints = new Dictionary<Point, GameObject>();

            foreach(var kpv in dict)
            {
                // Any neutral entry resets the multiple to 1 for the whole total.
                if (kpv.Key.allegiance == "neutrals")
                    multiple = 1;
                total = total + kpv.Value;
            }

            total = total * multiple;

			int count = 0;

			// Lays spawns out in a square grid. Example: a total of 12 gives a row size of 4. The
			// inner pass always completes, so the last pass may place up to one slot fewer than
			// the table size beyond the total.
			int rowSize = (int)Math.Ceiling(Math.Sqrt(total));
			while (count < total)
			{
				foreach (var kpv in dict)
				{
					// When a second origin exists, odd-numbered slots use it, so spawns alternate
					// between the two edges.
					if (oppCellPosition != Point.Zero && count % 2 == 1)
						pos = FindClosestOpenPosition(oppCellPosition, count, rowSize, total, tempList, collisionLayer);
					else if (oppCellPosition != Point.Zero)
						pos = FindClosestOpenPosition(cellPosition, count, rowSize, total, tempList, collisionLayer);
					else
						pos = FindClosestOpenPosition(cellPosition, count, rowSize, total, tempList, collisionLayer);

					tempList.Add(pos);

					Point finalPos = new Point(pos.X * 32, pos.Y * 32);

					// Point.Zero marks a blocked or taken slot, so that slot is skipped. Because
					// tempList rejects repeated cells, each finalPos added here is distinct.
					if (finalPos != Point.Zero)
						listOfPoints.Add(finalPos, kpv.Key);

					count++;
				}
			}



            Triggered = true;
            return listOfPoints;
        }

        /// <summary>
        /// Maps slot n to an offset from startPosition. The row is n divided by rowSize and is
        /// added to X; the column is n modulo rowSize and is added to Y. Example: with rowSize 4,
        /// slot 5 gives (start.X+1, start.Y+1). The result is Point.Zero if the cell is taken or
        /// has a nonzero collision index.
        /// </summary>
        Point FindClosestOpenPosition(Point startPosition, int numberObject, int numberEachRows, int numberTotalObjects, List<Point> takenPositions, CollisionLayer collisionLayer)
        {
            int xpos = numberObject % numberEachRows;
            int ypos = numberObject / numberEachRows;

            if (CheckIfInList(takenPositions, new Point(startPosition.X + ypos, startPosition.Y + xpos)) && collisionLayer.GetCellIndex(new Point(startPosition.X + ypos, startPosition.Y + xpos)) == 0)
            {
                return new Point(startPosition.X + ypos, startPosition.Y + xpos);
            }
            else
                return Point.Zero;
        }

        /// <summary>
        /// Returns true when the point is absent from the list.
        /// </summary>
        bool CheckIfInList(List<Point> list, Point point)
        {
            foreach (Point pt in list)
            {
                if (pt == point)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Preset: repeats every 2 s and freezes the camera for 30 s, with the follow-up event
        /// nextEvents due after 30 s. The spawn table is cleared, so the caller must fill it before
        /// a run places anything.
        /// </summary>
        public void SetUpSpawnZombieForSetObject(GameObject go, int nextEvents)
        {
            NextEvent = nextEvents;
            TimeToNextEvent = 30f;
            FreezeCamera = true;
            FreezeCameraUntilDead = true;
            TimeForFreezingCamera = 30f;
            EventTimeLength = -1;
            AllowMultipleTriggers = false;
            RepeatNextEvent = false;
            TriggerAtTheEndOfEvent = false;
            EndEventTrigger = true;
            EndEventRepeating = nextEvents;
            MusicFile = "";

            gameObjectsToSpawn.Clear();
            
            SpawnAtSideOfScreen = true;
            NameOfSpawnSide = "Random";

            TriggerByTime = false;
            TimeToEvent = -1;
            RepeatTrigger = true;
            TimeToRepeat = 2;
            TriggerByZombieNumber = false;
            NumberofZombiesToTrigger = -1;
        }

        /// <summary>
        /// Preset: a repeating one-object spawn from a random edge, with a 3 s delayed extra
        /// trigger. NextEvent ends as -1, so there is no timed continuation.
        /// </summary>
        public void SetUpSpawnZombieEndEvent(GameObject go, int nextEvents)
        {
            NextEvent = nextEvents;
            NextEvent = -1;
            TimeToNextEvent = -1;
            FreezeCamera = false;
            FreezeCameraUntilDead = false;
            TimeForFreezingCamera = -1;
            EventTimeLength = -1;
            AllowMultipleTriggers = false;
            RepeatNextEvent = false;
            TriggerAtTheEndOfEvent = false;
            EndEventTrigger = true;
            EndEventRepeating = nextEvents;
            MusicFile = "";

            gameObjectsToSpawn.Clear();
            gameObjectsToSpawn.Add(go, 1);

            SpawnAtSideOfScreen = true;
            NameOfSpawnSide = "Random";

            TriggerByTime = false;
            TimeToEvent = -1;
            RepeatTrigger = true;
            TimeToRepeat = 1;
            DelayedTrigger = true;
            DelayedTriggerCountdown = 3f;
            TriggerByZombieNumber = false;
            NumberofZombiesToTrigger = -1;
        }

        /// <summary>
        /// Preset: a one-shot spawn triggered by coming within the given distance of the goal. It
        /// freezes the camera for 30 s and continues with nextEvents after 30 s.
        /// </summary>
        public void SetUpSpawnZombieTriggeredByDistance(int nextEvents, float distance)
        {
            NextEvent = nextEvents;
            TimeToNextEvent = 30f;
            FreezeCamera = true;
            FreezeCameraUntilDead = true;
            TimeForFreezingCamera = 30f;
            EventTimeLength = -1;
            AllowMultipleTriggers = false;
            RepeatNextEvent = false;
            TriggerAtTheEndOfEvent = false;
            EndEventTrigger = true;
            EndEventRepeating = nextEvents;
            MusicFile = "";

            gameObjectsToSpawn.Clear();

            SpawnAtSideOfScreen = true;
            NameOfSpawnSide = "Random";

            TriggerByTime = false;
            TimeToEvent = -1;
            RepeatTrigger = false;
            TimeToRepeat = -1;
            TriggerByDistanceToGoal = true;
            TriggerDistance = distance;
            TriggerByZombieNumber = false;
            NumberofZombiesToTrigger = -1;
        }


    }
}
