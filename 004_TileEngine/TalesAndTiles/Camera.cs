/*
 * Holds the view as static state: setScreenParameters records the screen size and the tiles across
 * and down, and setCenter sets Location, the top-left corner.
 */
using Microsoft.Xna.Framework;

namespace TileEngine
{
    static class Camera
    {
        public static Vector2 Location;
        public static Vector2 screenDimension;
        public static Vector2 tilesOnScreen;

        public static void setScreenParameters(int width, int height)
        {
            screenDimension = new Vector2(width, height);
            tilesOnScreen = new Vector2(width / Global.tileSize.X, height / Global.tileSize.Y);
        }

        public static void setCenter(Vector2 center)
        {
            // setScreenParameters must run first, or screenDimension is zero and Location equals
            // center. For example, a 1280x720 screen centred on (1000, 600) gives (360, 240).
            Location = center - screenDimension / 2;
        }
    }
}
