/*
 * Holds one map cell's texture and collision kind; Map gives Body and Geom only to impassable
 * tiles, and draws only tiles that have a Body.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;

namespace GameLib
{
    public class Tile
    {
        /// <summary>
        /// Null for base-layer cells of type 0.
        /// </summary>
        private Texture2D texture;
        public Texture2D Texture { get { return texture; } }
        public TileCollision Collision;
        public Body Body;
        public Geom Geom;
        public Vector2 Position;

        public Tile(Texture2D texture, TileCollision tileCollision)
        {
            this.texture = texture;
            Collision = tileCollision;
        }
    }
}
