/*
 * Defines an event that, when run, yields the pixel position for a boss spawn on a 32-pixel grid.
 * The cell is either found at a screen side from the camera and collision layer, or is the event's
 * stored Position taken as a cell. RunEvent marks the event triggered and returns a single-entry
 * map from that pixel position to a new GameObject. SetUpBossFightForSetObject sets the event to
 * freeze the camera until the boss dies, and turns off the time, zombie-count and end-of-event
 * triggers.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class BossFight : Event
    {
        public BossFight()
            : base()
        {
            Position = Vector2.Zero;
        }
        public BossFight(string bossname)
            : base()
        {
            Name = bossname;
        }
        public override Dictionary<Point, GameObject> RunEvent(CollisionLayer collisionLayer, Camera camera, int screenWidth, int screenHeight, List<GameObject> humanList, List<GameObject> zombieList)
        {
            Point b = Point.Zero;
            if (SpawnAtSideOfScreen)
            {
                Vector2 m = Vector2.Zero;
                m = FindSpawnPositionAtSide(NameOfSpawnSide, camera, screenWidth, screenHeight, collisionLayer, zombieList, m);
                b = Engine.ConvertPositionToCell(m);
            }
            else
            {
                // Here Position holds a cell, not pixels, and is truncated, so (3.7, 5) becomes
                // cell (3, 5).
                b=new Point((int)Position.X, (int)Position.Y);
            }
            Point n;
            n=new Point();
            

            // A CurrentTime of -1 is replaced by TimeToNextEvent before the event reports itself
            // triggered.
            if (CurrentTime == -1)
                CurrentTime = TimeToNextEvent;
            n = b;
            Dictionary<Point, GameObject> finalDict = new Dictionary<Point, GameObject>();
            // Converts the cell to pixels: cell (3, 5) gives the key (96, 160).
            Point position = new Point(n.X * 32, n.Y * 32);
            finalDict.Add(position, new GameObject());
            Triggered = true;
            return finalDict;
        }
        public void SetUpBossFightForSetObject(string bossesname)
        {
            NextEvent = -1;
            TimeToNextEvent = -1;
            FreezeCamera = true;
            FreezeCameraUntilDead = true;
            TimeForFreezingCamera = 15;
            RepeatNextEvent = false;
            Name = bossesname;

            TriggerAtTheEndOfEvent = false;
            EndEventTrigger = false;
            EndEventRepeating = -1;

            MusicFile = "";
            TriggerByTime = false;
            TimeToEvent = -1;
            RepeatTrigger = false;
            TimeToRepeat = -1;
            TriggerByZombieNumber = false;
            NumberofZombiesToTrigger = -1;
        }
    }
}
