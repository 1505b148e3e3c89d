using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace TileEngine
{
	public class EventLayerReader : ContentTypeReader<EventLayer>
	{
		/// <summary>
		/// Fields are read in a fixed order that must match the writer exactly. Adding, removing or
		/// reordering one shifts every later read.
		/// </summary>
		protected override EventLayer Read(ContentReader input, EventLayer existingInstance)
		{
			// Height comes before width, and cells follow row by row.
			int height = input.ReadInt32();
			int width = input.ReadInt32();
			EventLayer eventLayer = new EventLayer(width, height);
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
					eventLayer.SetCellIndex(x,y,input.ReadInt32());
			}
			
			int total = input.ReadInt32();
			for (int i = 0; i < total; i++)
			{
				String eventType = input.ReadString();
				
				Event newEvent = ListofEvents.CheckType(eventType);
                
                newEvent.Id = input.ReadInt32();
				newEvent.Name = input.ReadString();
                newEvent.TriggerByTime = input.ReadBoolean();
				// Timer values are stored as integers, so these float times arrive as whole
				// seconds.
				newEvent.TimeToEvent = input.ReadInt32();
                newEvent.RepeatTrigger = input.ReadBoolean();
                newEvent.TimeToRepeat = input.ReadInt32();

                newEvent.SpawnAtSideOfScreen = input.ReadBoolean();
                newEvent.NameOfSpawnSide = input.ReadString();
                newEvent.NextLevel = input.ReadString();
                newEvent.FreezeCamera = input.ReadBoolean();
                newEvent.FreezeCameraUntilDead = input.ReadBoolean();
                newEvent.TimeForFreezingCamera = input.ReadInt32();
                newEvent.NextEvent = input.ReadInt32();
                newEvent.TimeToNextEvent = input.ReadInt32();
                newEvent.EventTimeLength = input.ReadInt32();
                newEvent.AllowMultipleTriggers = input.ReadBoolean();
                newEvent.RepeatNextEvent = input.ReadBoolean();
                newEvent.TriggerAtTheEndOfEvent = input.ReadBoolean();

                newEvent.TriggerByZombieNumber = input.ReadBoolean();
                newEvent.NumberofZombiesToTrigger = input.ReadInt32();

                newEvent.EndEventTrigger = input.ReadBoolean();
                newEvent.EndEventRepeating = input.ReadInt32();

                newEvent.MusicFile = input.ReadString();

				newEvent.Position = input.ReadObject<Vector2>();

                // Each spawn entry is a type name followed by a count.
                int gameObjectTypeCount = input.ReadInt32();
                for (int j = 0; j < gameObjectTypeCount; j++)
                {
                    String gameObjectType = input.ReadString();
                    int num = input.ReadInt32();

                    GameObject gameObject = new GameObject();

                    gameObject = ListofGameObjects.CheckType(gameObjectType);

                    newEvent.gameObjectsToSpawn.Add(gameObject,num);
                }

                // Talks are stored as a count, then name and text pairs, and keep their file
                // order.
                int talksCount = input.ReadInt32();
                for (int j = 0; j < talksCount; j++)
                {
                    String characterName = input.ReadString();
                    String description = input.ReadString();

                    Talk talk = new Talk(characterName, description);
                    
                    newEvent.Talks.Add(talk);
                }

				// Each event is stored under its Id.
				eventLayer.eventsDict.Add(newEvent.Id, newEvent);
            }

			return eventLayer;
		}
	}
}
