/*
 * Stores one on-screen text message: its position, its text and a duration that every new message
 * starts at 1. The class only holds these values behind get/set properties; it draws and times
 * nothing itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace TileEngine
{
    public class OnScreenMessage
    {
        private Vector2 position;
        private float duration;
        private string content;

        public OnScreenMessage(Vector2 pos, string writing)
        {
            duration = 1f;
            position = pos;
            content = writing;
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        public float Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        public string Content
        {
            get { return content; }
            set { content = value; }
        }
    }
}
