/*
 * Serializes an EventLayer for EventLayerReader: the grid's height, width and cell indexes row by
 * row, then the number of events. Each event follows as a fixed run of fields, its spawn list and
 * its talks. Every value is positional, so the reader has to consume them in exactly this order,
 * and a field added here needs a matching read.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using Microsoft.Xna.Framework;
using TileEngine;


namespace GameContent
{
    [ContentTypeWriter]
    public class EventLayerWriter : ContentTypeWriter<EventLayer>
    {


        protected override void Write(ContentWriter output, EventLayer value)
        {
            output.Write(value.Height);
            output.Write(value.Width);
            for (int y = 0; y < value.Height; y++)
                for (int x = 0; x < value.Width; x++)
                    output.Write(value.GetCellIndex(x, y));

            // The count comes before the records so that the reader knows how many event blocks
            // follow.
            output.Write(value.eventsDict.Count);
            foreach (KeyValuePair<int, Event> pair in value.eventsDict)
            {
                Event e = pair.Value;
                // GetType gives the runtime type, so a subclass of Event is recorded under its own
                // full name rather than as Event.
                output.Write(e.GetType().FullName);
                // the reader files each event under its Id: the key the layout's cells hold
                output.Write(pair.Key);
                // A null Name is written as an empty string, because BinaryWriter's string Write
                // throws on null.
                output.Write(e.Name ?? "");
                output.Write(e.TriggerByTime);
                // This cast, and the casts on TimeForFreezingCamera and TimeToNextEvent, write
                // four-byte ints. Any fractional part is dropped, so 2.7 becomes 2.
                output.Write((int)e.TimeToEvent);
                output.Write(e.RepeatTrigger);
                output.Write(e.TimeToRepeat);

                output.Write(e.SpawnAtSideOfScreen);
                output.Write(e.NameOfSpawnSide);
                output.Write(e.NextLevel);
                output.Write(e.FreezeCamera);
                output.Write(e.FreezeCameraUntilDead);
                output.Write((int)e.TimeForFreezingCamera);
                output.Write(e.NextEvent);
                output.Write((int)e.TimeToNextEvent);
                output.Write(e.EventTimeLength);
                output.Write(e.AllowMultipleTriggers);
                output.Write(e.RepeatNextEvent);
                output.Write(e.TriggerAtTheEndOfEvent);

                output.Write(e.TriggerByZombieNumber);
                output.Write(e.NumberofZombiesToTrigger);

                output.Write(e.EndEventTrigger);
                output.Write(e.EndEventRepeating);

                output.Write(e.MusicFile);

                // WriteObject goes through the pipeline's Vector2 type writer rather than a
                // primitive Write.
                output.WriteObject<Vector2>(e.Position);

                // Only the type name of each GameObject key is kept, with its int value; the
                // instances themselves are not written.
                output.Write(e.gameObjectsToSpawn.Count);
                foreach (KeyValuePair<GameObject, int> spawn in e.gameObjectsToSpawn)
                {
                    output.Write(spawn.Key.GetType().FullName);
                    output.Write(spawn.Value);
                }

                // Talks follow as a count, then a name and a text for each talk, in list order.
                output.Write(e.Talks.Count);
                foreach (Talk talk in e.Talks)
                {
                    output.Write(talk.Name);
                    output.Write(talk.Text);
                }
            }
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return typeof(EventLayerReader).AssemblyQualifiedName;
        }
    }
}
