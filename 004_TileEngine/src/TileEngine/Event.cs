/*
 * Holds the settings and run-time timers of one scripted level event and decides, frame by frame,
 * when it fires, when it hands off to a follow-up event and whether the camera stays frozen. The
 * checks CheckForTriggerByTime, CheckForTriggerByZombieNumber and CheckForTriggerByDistance report
 * when the event should fire. A RunEvent override, such as the one in SpawnZombies, does the work
 * and sets Triggered. After that, CheckForTriggeredEvent counts CurrentTime down to yield the id
 * of the next event, and CheckEventCameraFreeze counts the camera freeze down. The static helpers
 * turn a side name into a world position on an edge of the camera view, with Vector2.Zero meaning
 * no open spot was found.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TileEngine
{
    public class Event
    {
        String name;
        int id;
        /// <summary>
        /// Repeat countdown in seconds for an event that has already fired. CheckForTriggerByTime
        /// reloads it from TimeToRepeat each time it returns true.
        /// </summary>
        float currentTimeToEvent;
        bool triggered = false;

        /// <summary>
        /// Maps each prototype object to the number of copies RunEvent should place.
        /// </summary>
        public Dictionary<GameObject, int> gameObjectsToSpawn = new Dictionary<GameObject, int>();

        bool triggerByTime = false;
        /// <summary>
        /// The default of -1 is already below zero, so an event that is never given a delay fires
        /// on its first time check.
        /// </summary>
        float timeToEvent = -1; //How long until the trigger happens
        bool repeatTrigger = false; //Trigger repeats after TimeToEvent is reached
        
        int timeToRepeat = -1;   //How long to wait until the next trigger

        int endEventRepeating = -1;
        bool endEventTrigger = false;

        Vector2 position = Vector2.Zero;

        bool spawnAtSideOfScreen = false;
        string nameOfSpawnSide = ""; //Choose from Top, Bottom, Left, Right, Random, Opposite (to the middle of the zombies), or Anywhere

        String nextLevel = ""; //Name of the next level to run

        int nextEvent = -1; //The continuation of this event
        float timeToNextEvent = -1; //How long before it continues
        bool repeatNextEvent = false; //Next event keeps repeating

        bool freezeCamera = false;
        bool freezeCameraUntilDead = false;
        bool triggerAtTheEndOfEvent = false;
        float timeForFreezingCamera = 0;

        int eventTimeLength = 0; //How long the event lasts

        bool allowMultipleTriggers = false;

        bool triggerByDistanceToGoal = false;
        float triggerDistance = 0;

        /// <summary>
        /// Seconds value that is only stored here and is not read by the code in this class.
        /// </summary>
        float distanceFromGoalTriggered = -1;

        String musicFile = null;

        /// <summary>
        /// A value of -1 means the follow-up timer has not started. SpawnZombies.RunEvent loads
        /// TimeToNextEvent into it on the first run.
        /// </summary>
        float currentTime = -1; //The time counter for triggered events, and for when there is an event after this one

        public List<Talk> Talks = new List<Talk>();

        #region Get&Set
        public String Name
        {
            set { name = value; }
            get { return name; }
        }
        public int Id
        {
            set { id = value; }
            get { return id; }
        }
        public bool TriggerByTime
        {
            set { triggerByTime = value; }
            get { return triggerByTime; }
        }
        public float TimeToEvent
        {
            set { timeToEvent = value; }
            get { return timeToEvent; }
        }
        public bool RepeatTrigger
        {
            set { repeatTrigger = value; }
            get { return repeatTrigger; }
        }
        public int TimeToRepeat
        {
            set { timeToRepeat = value; }
            get { return timeToRepeat; }
        }
        public Vector2 Position
        {
            set { position = value; }
            get { return position; }
        }
        public bool SpawnAtSideOfScreen
        {
            set { spawnAtSideOfScreen = value; }
            get { return spawnAtSideOfScreen; }
        }
        public String NameOfSpawnSide
        {
            set { nameOfSpawnSide = value; }
            get { return nameOfSpawnSide; }
        }
        public String NextLevel
        {
            set { nextLevel = value; }
            get { return nextLevel; }
        }
        public int NextEvent
        {
            set { nextEvent = value; }
            get { return nextEvent; }
        }
        public float TimeToNextEvent
        {
            set { timeToNextEvent = value; }
            get { return timeToNextEvent; }
        }
        public bool RepeatNextEvent
        {
            set { repeatNextEvent = value; }
            get { return repeatNextEvent; }
        }
        public bool FreezeCamera
        {
            set { freezeCamera = value; }
            get { return freezeCamera; }
        }
        public bool TriggerAtTheEndOfEvent
        {
            set { triggerAtTheEndOfEvent = value; }
            get { return triggerAtTheEndOfEvent; }
        }
        public float TimeForFreezingCamera
        {
            set { timeForFreezingCamera = value; }
            get { return timeForFreezingCamera; }
        }
        public bool FreezeCameraUntilDead
        {
            set { freezeCameraUntilDead = value; }
            get { return freezeCameraUntilDead; }
        }
        public int EventTimeLength
        {
            set { eventTimeLength = value; }
            get { return eventTimeLength; }
        }
        public bool Triggered
        {
            set { triggered = value; }
            get { return triggered; }
        }
        public bool AllowMultipleTriggers
        {
            set { allowMultipleTriggers = value; }
            get { return allowMultipleTriggers; }
        }
        public String MusicFile
        {
            set { musicFile = value; }
            get { return musicFile; }
        }
        public float CurrentTime
        {
            set { currentTime = value; }
            get { return currentTime; }
        }
        public float CurrentTimeToEvent
        {
            set { currentTimeToEvent = value; }
            get { return currentTimeToEvent; }
        }
        public int EndEventRepeating
        {
            get { return endEventRepeating; }
            set { endEventRepeating = value; }
        }
        public bool EndEventTrigger
        {
            get { return endEventTrigger; }
            set { endEventTrigger = value; }
        }
        /// <summary>
        /// While this is set on a repeating event that has fired, CheckForTriggerByTime counts
        /// DelayedTriggerCountdown down instead of the repeat timer. It then fires one extra time
        /// and clears the flag.
        /// </summary>
        public bool DelayedTrigger
        {
            get { return delayedTrigger; }
            set { delayedTrigger = value; }
        }
        /// <summary>
        /// Id returned by CheckForTriggeredEvent once the boss in GameObj is gone and all Talks are
        /// done. A value of -1 disables this path.
        /// </summary>
        public int EventToTriggerAtEnd
        {
            get { return eventToTriggerAtEnd; }
            set { eventToTriggerAtEnd = value; }
        }
        public float DelayedTriggerCountdown
        {
            get { return delayedTriggerCountdown; }
            set { delayedTriggerCountdown = value; }
        }

        public bool TriggerByDistanceToGoal
        {
            get { return triggerByDistanceToGoal; }
            set { triggerByDistanceToGoal = value; }
        }
        public float TriggerDistance
        {
            get { return triggerDistance; }
            set { triggerDistance = value; }
        }

        GameObject gameObj = null;
        public GameObject GameObj
        {
            get { return gameObj; }
            set { gameObj = value; }
        }

        GameObject distanceFromGoalTriggeredObj = null;
        public GameObject DistanceFromGoalTriggered
        {
            get { return distanceFromGoalTriggeredObj; }
            set { distanceFromGoalTriggeredObj = value; }
        }

        #endregion

        public Event()
        {

        }

        public Event(String newname, int event_id)
        {
            name = newname;
            id = event_id;
        }

        /// <summary>
        /// The base overloads do nothing, so an event type that places nothing yields an empty map
        /// rather than null. Overrides return world positions keyed to the object to place at each
        /// one.
        /// </summary>
        public virtual void RunEvent()
        {

        }

        public virtual Dictionary<Point, GameObject> RunEvent(CollisionLayer collisionLayer)
        {
            return new Dictionary<Point, GameObject>(); ;
        }

        public virtual Dictionary<Point,GameObject> RunEvent(CollisionLayer collisionLayer, Camera camera, int screenWidth, int screenHeight, List<GameObject> humanList, List<GameObject> zombieList)
        {
            return new Dictionary<Point, GameObject>();
        }

        /// <summary>
        /// Returns the id of the event to start now, or -1. The end-of-event id takes priority and
        /// is handed out only once. Otherwise, after the event has been triggered, CurrentTime is
        /// counted down by the frame's elapsed seconds and nextEvent is returned when it reaches
        /// zero.
        /// </summary>
        public int CheckForTriggeredEvent(GameTime gameTime, int count,List<GameObject> listBosses)
        {
            if (Triggered && EventToTriggerAtEnd != -1)
            {
                if (triggerAtTheEndOfEvent)
                {
                    // The boss object must have left listBosses and no Talk entries may remain.
                    // Clearing TriggerAtTheEndOfEvent stops this branch from returning the id
                    // again on later frames.
                    if (!listBosses.Contains(GameObj) && Talks.Count <= 0)
                    {
                        TriggerAtTheEndOfEvent = false;
                        return EventToTriggerAtEnd;
                    }
                }
            }

            if (Triggered && NextEvent != -1)
            {
                // Example: with CurrentTime 0.05 and frames of about 0.0167 s, the third call
                // reaches zero and returns nextEvent.
                CurrentTime = CurrentTime - (float)gameTime.ElapsedGameTime.TotalSeconds;
                
                if (CurrentTime <= 0)
                {

                    int n = nextEvent;
                    // A repeating continuation reloads the timer, so the same id comes back every
                    // timeToNextEvent seconds. Otherwise NextEvent is cleared, so this is the only
                    // time the id is returned.
                    if (RepeatNextEvent)
                    {
                        CurrentTime = timeToNextEvent;
                        return n;
                    }
                    else
                    {
                        NextEvent = -1;

                        return n;
                    }
                }
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Returns true while the camera should stay frozen and counts TimeForFreezingCamera down
        /// on each call.
        /// </summary>
        public bool CheckEventCameraFreeze(GameTime gameTime, int count)
        {
            if (FreezeCamera)
            {
                TimeForFreezingCamera = TimeForFreezingCamera - (float)gameTime.ElapsedGameTime.TotalSeconds;

                // The freeze lifts only when the timer has run out and either count has reached
                // zero or this instance is exactly a SpawnZombies. For that type the count is
                // ignored.
                if (TimeForFreezingCamera <= 0 && ((count <= 0 || this.GetType() == typeof(SpawnZombies))))
                {
                    FreezeCamera = false;

                    return false;
                }
                return true;
            }
            return false;
        }

        bool delayedTrigger = false;
        float delayedTriggerCountdown = 0;
        int eventToTriggerAtEnd = -1;
        /// <summary>
        /// Decides whether a time-driven event fires on this frame. The branches are checked in
        /// order: a fired one-shot event never fires again, the initial delay, the repeat timer,
        /// the delayed extra trigger, and finally the countdowns. Triggered is not set here;
        /// SpawnZombies.RunEvent sets it. Until it is set, the initial-delay branch returns true on
        /// every call once TimeToEvent is below zero.
        /// </summary>
        public bool CheckForTriggerByTime(GameTime gameTime)
        {
            if (Triggered && !RepeatTrigger)
                return false;

            // The first firing seeds the repeat timer from TimeToRepeat. Example: TimeToEvent 2
            // drops by the elapsed time each frame and fires on the first call after it goes below
            // zero, not when it is exactly zero.
            if (!Triggered && TimeToEvent < 0)
            {
                CurrentTimeToEvent = TimeToRepeat;
                return true;
            }
            else if (Triggered && RepeatTrigger && CurrentTimeToEvent < 0)
            {
                // Repeat case. With TimeToRepeat 2 the event fires again on the first call after
                // about 2 s has been subtracted from CurrentTimeToEvent.
                CurrentTimeToEvent = TimeToRepeat;
                return true;
            }

            else
            {
                // While the delay countdown runs, CurrentTimeToEvent is not decremented, so the
                // repeat timer is paused for those seconds.
                if (Triggered && DelayedTrigger && DelayedTriggerCountdown > 0)
                    DelayedTriggerCountdown = DelayedTriggerCountdown - (float)gameTime.ElapsedGameTime.TotalSeconds;
                else
                {
                    // The countdown has reached zero: fire once and clear the flag so this branch
                    // is not taken again.
                    if (Triggered && DelayedTrigger)
                    {
                        DelayedTrigger = false;
                        return true;
                    }
                    if (Triggered && RepeatTrigger)
                        CurrentTimeToEvent = CurrentTimeToEvent - (float)gameTime.ElapsedGameTime.TotalSeconds;
                    else if (!Triggered)
                        TimeToEvent = TimeToEvent - (float)gameTime.ElapsedGameTime.TotalSeconds;
                    else
                        CurrentTimeToEvent = CurrentTimeToEvent - (float)gameTime.ElapsedGameTime.TotalSeconds;
                }

                return false;
            }
        }
        public bool TriggerByZombieNumber
        {
            set { triggerByZombieNumber = value; }
            get { return triggerByZombieNumber; }
        }
        public int NumberofZombiesToTrigger
        {
            set { numberofZombiesToTrigger = value; }
            get { return numberofZombiesToTrigger; }
        }

        bool triggerByZombieNumber = false;
        int numberofZombiesToTrigger = 0;

        /// <summary>
        /// Fires only for an event that has not yet been triggered, once zombieNumber has reached
        /// the threshold. With the default threshold of 0, or the -1 used by the SpawnZombies
        /// presets, any count fires immediately.
        /// </summary>
        public bool CheckForTriggerByZombieNumber(int zombieNumber)
        {
            if (Triggered)
                return false;
            else if (!Triggered)
            {
                if (NumberofZombiesToTrigger <= zombieNumber)
                {
                    return true;
                }
            }
            return false;
        }

        #region SpawnPositionFunctions

        /// <summary>
        /// Converts a side name into a world position, with camera.Position as the top-left of the
        /// view. Example: for an 800x600 screen and camera at (100,50), Top is (500,50), Bottom is
        /// (500,650), Right is (900,350) and Left is (100,350). A side name not listed below
        /// returns Vector2.Zero.
        /// </summary>
        public static Vector2 FindSpawnPositionAtSide(String sideName, Camera camera, int screenWidth, int screenHeight, CollisionLayer collisionLayer, List<GameObject> zombieList,Vector2 startPosition)
        {
            Vector2 pos = Vector2.Zero;
            if (sideName == "Top")
            {
                pos = new Vector2(screenWidth / 2 + camera.Position.X, 0 + camera.Position.Y);
                // The fixed sides return a point only if its cell has index 0 in the collision
                // layer. Otherwise they return Vector2.Zero to mean nothing was found.
                if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(pos)) == 0)
                    return pos;
                else
                    return Vector2.Zero;
            }
            if (sideName == "Bottom")
            {
                pos = new Vector2(screenWidth / 2 + camera.Position.X, screenHeight + camera.Position.Y);
                if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(pos)) == 0)
                    return pos;
                else
                    return Vector2.Zero;
            }
            if (sideName == "Right")
            {
                pos = new Vector2(screenWidth + camera.Position.X, screenHeight / 2 + camera.Position.Y);
                if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(pos)) == 0)
                    return pos;
                else
                    return Vector2.Zero;
            }
            if (sideName == "Left")
            {
                pos = new Vector2(0 + camera.Position.X, screenHeight / 2 + camera.Position.Y);
                if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(pos)) == 0)
                    return pos;
                else
                    return Vector2.Zero;
            }
            if (sideName == "Random")
            {
                // Makes up to ten random edge picks and returns the first one whose cell is open.
                // If all ten are blocked it returns Vector2.Zero.
                for (int i = 0; i < 10; i++)
                {

                    int whichSide = RandomFunctions.RandomInt(0, 3);

                    if (whichSide == 0) //Top
                        pos = new Vector2(screenWidth / 2 + camera.Position.X, 0 + camera.Position.Y);
                    else if (whichSide == 1) //Bottom
                        pos = new Vector2(screenWidth / 2 + camera.Position.X, screenHeight + camera.Position.Y);
                    else if (whichSide == 2) //Right
                        pos = new Vector2(screenWidth + camera.Position.X, screenHeight / 2 + camera.Position.Y);
                    else if (whichSide == 3) //Left
                        pos = new Vector2(0 + camera.Position.X, screenHeight / 2 + camera.Position.Y);

                    if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(pos)) == 0)
                        return pos;
                }
                return Vector2.Zero;
            }
            // Picks a random point in the visible area and snaps it to the top-left of its cell by
            // converting to a cell and multiplying by 32. No collision check is made here.
            if (sideName == "Anywhere")
            {
                int xpos = RandomFunctions.RandomInt((int)camera.Position.X, (int)camera.Position.X + screenWidth);
                int ypos = RandomFunctions.RandomInt((int)camera.Position.Y, (int)camera.Position.Y + screenHeight);

                Point pt = Engine.ConvertPositionToCell(new Vector2(xpos, ypos));

                return new Vector2(pt.X * 32, pt.Y * 32);
            }

            if (sideName == "Opposite")
            {
                // The reference point is the centre of the passed group. When it is Vector2.Zero,
                // the random edge search is used instead.
                Vector2 middleOfGroup = GameObject.FindCenter(zombieList);
                if (middleOfGroup == Vector2.Zero)
                {
                    for (int i = 0; i < 10; i++)
                    {

                        int whichSide = RandomFunctions.RandomInt(0, 3);

                        if (whichSide == 0) //Top
                            pos = new Vector2(screenWidth / 2 + camera.Position.X, 0 + camera.Position.Y);
                        else if (whichSide == 1) //Bottom
                            pos = new Vector2(screenWidth / 2 + camera.Position.X, screenHeight + camera.Position.Y);
                        else if (whichSide == 2) //Right
                            pos = new Vector2(screenWidth + camera.Position.X, screenHeight / 2 + camera.Position.Y);
                        else if (whichSide == 3) //Left
                            pos = new Vector2(0 + camera.Position.X, screenHeight / 2 + camera.Position.Y);

                        // If all ten tries are blocked, the loop ends and the last blocked
                        // candidate falls through to the final return, not Vector2.Zero.
                        if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(pos)) == 0)
                            return pos;
                    }
                }
                else
                {
                    pos = FindClosestSide(camera, screenWidth, screenHeight, collisionLayer, middleOfGroup, startPosition);
                    return pos;
                }
            }
            return pos;
        }

        /// <summary>
        /// Despite the name, keeps the open edge point farthest from centerOfZombies. The first
        /// open side in the order Top, Bottom, Left, Right becomes the starting best. Each later
        /// open side replaces it only when strictly farther. startPosition is excluded, so a second
        /// call can avoid the side already chosen.
        /// </summary>
        static private Vector2 FindClosestSide(Camera camera, int screenWidth, int screenHeight, CollisionLayer collisionLayer, Vector2 centerOfZombies,Vector2 startPosition)
        {
            Vector2 posTop = new Vector2(screenWidth / 2 + camera.Position.X, 0 + camera.Position.Y);
            Vector2 posBottom = new Vector2(screenWidth / 2 + camera.Position.X, screenHeight + camera.Position.Y);
            Vector2 posLeft = new Vector2(0 + camera.Position.X, screenHeight / 2 + camera.Position.Y);
            Vector2 posRight = new Vector2(screenWidth + camera.Position.X, screenHeight / 2 + camera.Position.Y);

            Vector2 bestPosition = Vector2.Zero;

            if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(posTop)) == 0 && posTop != startPosition)
            {
                bestPosition = posTop;

                if (Vector2.Distance(bestPosition, centerOfZombies) < Vector2.Distance(posBottom, centerOfZombies) &&
                    collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(posBottom)) == 0 && posBottom != startPosition)
                    bestPosition = posBottom;

                if (Vector2.Distance(bestPosition, centerOfZombies) < Vector2.Distance(posLeft, centerOfZombies) &&
                    collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(posLeft)) == 0 && posLeft != startPosition)
                    bestPosition = posLeft;

                if (Vector2.Distance(bestPosition, centerOfZombies) < Vector2.Distance(posRight, centerOfZombies) &&
                    collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(posRight)) == 0 && posRight != startPosition)
                    bestPosition = posRight;
            }


            else  if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(posBottom)) == 0 && posBottom != startPosition)
            {
                bestPosition = posBottom;

                if (Vector2.Distance(bestPosition, centerOfZombies) < Vector2.Distance(posLeft, centerOfZombies) &&
                    collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(posLeft)) == 0 && posLeft != startPosition)
                    bestPosition = posLeft;

                if (Vector2.Distance(bestPosition, centerOfZombies) < Vector2.Distance(posRight, centerOfZombies) &&
                    collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(posRight)) == 0 && posRight != startPosition)
                    bestPosition = posRight;
            }
            else if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(posLeft)) == 0 && posLeft != startPosition)
            {
                bestPosition = posLeft;

                if (Vector2.Distance(bestPosition, centerOfZombies) < Vector2.Distance(posRight, centerOfZombies) &&
                    collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(posRight)) == 0 && posRight != startPosition)
                    bestPosition = posRight;
            }

            else if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(posRight)) == 0 && posRight != startPosition)
            {
                bestPosition = posRight;
            }

            // Vector2.Zero here means every side was blocked or equal to startPosition.
            return bestPosition;
        }

        #endregion

        //Trigger when distance is within a certain amount
        public bool CheckForTriggerByDistance(GameTime gameTime, List<MainCharacter> players, Vector2 cameraPosition, Vector2 middleOfScreen, Vector2 endingVector)
        {
            // The first player closer than TriggerDistance to endingVector fires the event.
            foreach (MainCharacter mc in players)
            {
                float distance = Vector2.Distance(mc.AnimatedSprite.Position, endingVector);
                if (distance < TriggerDistance)
                {
                    // Clearing the flag turns off distance triggering for this event after it
                    // fires once.
                    TriggerByDistanceToGoal = false;

                    // Scales both vectors by 1/64. Example: camera (640,320) and middle (400,300)
                    // give (16.25, 9.6875). SpawnZombies.RunEvent then truncates this to cell
                    // (16,9) when not spawning at a side.
                    Position = cameraPosition / 64f + middleOfScreen / 64f;
                    return true;
                }
            }
            return false;
        }
    }
}
