/*
 * An Event whose second constructor stores the given list of Talk entries in the inherited Talks.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace TileEngine
{
    public class StartDialogue : Event
    {
        public StartDialogue()
            : base()
        {
        }

        public StartDialogue(List<Talk> talks)
            : this()
        {
            Talks = talks;
        }
    }
}
