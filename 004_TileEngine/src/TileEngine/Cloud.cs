/*
 * Cloud spawns 500 pixels off a random side of the screen at a random height, then drifts
 * horizontally by its own small speed on each update until isOut reports it has passed 500 pixels
 * beyond either edge. randomizeLocation moves an existing cloud to a random X inside the screen
 * width.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace TileEngine
{
    class Cloud
    {
        Vector2 Location;
        float speed;
        bool isMoveRight;
        int type;

        public Cloud()
        {
            isMoveRight = Convert.ToBoolean(Global.myRandom.Next() % 2);
            // Next() % 15 gives 0..14, plus 5 gives 5..19, and dividing by 100 gives 0.05 to 0.19
            // pixels per update.
            speed = (((Global.myRandom.Next() % 15) + 5) / 100f);
            // The value 0..14 selects the cloud texture that draw uses from Textures.cloud.
            type = Global.myRandom.Next() % 15;
            if (isMoveRight == true)
                Location = new Vector2(-500, (Global.myRandom.Next() % Camera.screenDimension.Y));
            if (isMoveRight == false)
                Location = new Vector2(Camera.screenDimension.X + 500f, (Global.myRandom.Next() % Camera.screenDimension.Y));
        }

        public void update()
        {
            if (isMoveRight == true)
                Location.X += speed;
            else Location.X -= speed;
        }

        public void randomizeLocation()
        {
            Location.X = (Global.myRandom.Next() % Camera.screenDimension.X);
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Textures.cloud[type], Location, Color.White);
        }

        public bool isOut()
        {
            // A new cloud sits at exactly -500 or width + 500, and the tests are strict, so it is
            // not counted as out on the frame it spawns.
            if (Location.X < -500)
                return true;
            if (Location.X > Camera.screenDimension.X + 500)
                return true;
            return false;
        }
    }
}
