/*
 * Holds one line of dialogue as an immutable speaker name and text pair, both set by the
 * constructor and read-only afterwards.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class Talk
    {
        string name;
        string text;

        public string Name
        {
            get { return name; }
        }
        public string Text
        {
            get { return text; }
        }

        public Talk(string name, string text)
        {
            this.name = name;
            this.text = text;
        }
    }

    
}
