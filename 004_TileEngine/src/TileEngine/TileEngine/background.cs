/*
 * Keeps a changing set of clouds and draws a sun or moon that crosses the screen as world time
 * advances. A caller must run update once per frame to drop clouds that have left the screen, add
 * at most one new cloud, and move every cloud, then run draw. Both methods read shared state from
 * Global, and draw also reads the current world's clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine;

namespace TileEngine
{
    class Background
    {
        /// <summary>
        /// Draw order follows list order, so clouds later in the list are painted over earlier
        /// ones.
        /// </summary>
        List<Cloud> clouds=new List<Cloud>();
        /// <summary>
        /// Cap checked in update only, so a constructor can start with more clouds than this.
        /// </summary>
        public int cloudMax=50;
        public Background()
        {
            // Initial clouds are scattered by randomizeLocation, unlike clouds added later in
            // update.
            for (int i = 0; i < 30; i++)
            {
                clouds.Add(new Cloud());
                clouds.Last().randomizeLocation();
            }
        }
        public Background(int startingCloud)
        {
            for (int i = 0; i < startingCloud; i++)
            {
                clouds.Add(new Cloud());
                clouds.Last().randomizeLocation();
            }
        }

        public void update()
        {
            // Walking backwards keeps RemoveAt from shifting clouds that have not been checked
            // yet.
            for(int i=clouds.Count-1; i>-1;i--)
            {
                if (clouds[i].isOut())
                    clouds.RemoveAt(i);
            }
            if (clouds.Count < cloudMax)
            {
                // Next() is never negative, so the index falls in 0..Count, which lets the new
                // cloud land at any depth, including the end.
                clouds.Insert(Global.myRandom.Next() % (clouds.Count + 1), new Cloud());
            }
            for (int i = 0; i < clouds.Count; i++)
            {
                clouds[i].update();
            }
        }


        public void draw(SpriteBatch spriteBatch)
        {
            int actualTime = Global.currentWorld.gameTime;
            int totalTime = Global.gameTime;
            // Each half of Global.gameTime moves x from -500 to the screen width; with a half of
            // 600000, time 300000 and width 1280, x is 300000*1780/600000-500 = 390.
            Vector2 sunLocation = new Vector2(actualTime % (totalTime / 2) * (Camera.screenDimension.X + 500f) / (totalTime / 2) - 500f, Camera.screenDimension.Y / 10f);
            // First half of the cycle shows the sun, second half the moon, both on the same path.
            if (Global.currentWorld.gameTime < Global.gameTime / 2)
                spriteBatch.Draw(Textures.sun, sunLocation, Color.White);
            else
                spriteBatch.Draw(Textures.moon, sunLocation, Color.White);

            for (int i = 0; i < clouds.Count; i++)
            {
                clouds[i].draw(spriteBatch);
            }
        }
    }
}
