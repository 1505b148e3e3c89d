/*
 * Builds a fresh event from a type-name string. CheckType resolves the name with Type.GetType and
 * returns a new SpawnZombies, ChangeLevel, BossFight or StartDialogue, or a plain Event for
 * anything else. Type.GetType needs a namespace-qualified name such as "TileEngine.BossFight"; a
 * name it cannot resolve yields null, which matches nothing and so gives a plain Event.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class ListofEvents
    {
        public static Event CheckType(string type)
        {
            if (System.Type.GetType(type) == typeof(SpawnZombies))
            {
                SpawnZombies sz = new SpawnZombies();
                return sz;
            }
            else if (System.Type.GetType(type) == typeof(ChangeLevel))
            {
                ChangeLevel sz = new ChangeLevel();
                return sz;
            }
            else if (System.Type.GetType(type) == typeof(BossFight))
            {
                BossFight sz = new BossFight();
                return sz;
            }
            else if (System.Type.GetType(type) == typeof(StartDialogue))
            {
                StartDialogue sz = new StartDialogue();
                return sz;
            }
            else
            {
                Event sz = new Event();
                return sz;
            }
        }
    }
}
