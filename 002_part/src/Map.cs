using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;

namespace GameLib
{
    public class Map
    {
        public string Name;
        public Vector2 Size;
        public Vector2 TileSize;
        public string TextureType;
        public int[] BackgroundLayer, BaseLayer, ForegroundLayer;
        private Tile[] Tiles;
        private ContentManager Content;

        public void Load(ref Game game, ref PhysicsSimulator physicsSimulator)
        {
            Content = game.Content;
            Tiles = new Tile[(int)(Size.X * Size.Y)];
            for (int i = 0; i < Tiles.Length; i++)
            {
                Tiles[i] = LoadTile(ref game, BaseLayer[i]);
            }
            LoadBaseLayer(ref physicsSimulator);
        }

        private void LoadBackgroundLayer(ref PhysicsSimulator physicsSimulator)
        {

        }

        private void LoadBaseLayer(ref PhysicsSimulator physicsSimulator)
        {
            int m = 0;
            for (int y = 0; y < Size.Y; y++)
            {
                for (int x = 0; x < Size.X; x++)
                {
                    if (Tiles[m].Collision == TileCollision.Impassable)
                    {
                        Tiles[m].Body = BodyFactory.Instance.CreateRectangleBody(physicsSimulator, TileSize.X, TileSize.Y, 1.0f);
                        Tiles[m].Body.Position = new Vector2(x * TileSize.X, y * TileSize.Y);
                        Tiles[m].Body.IsStatic = true;
                        Tiles[m].Geom = GeomFactory.Instance.CreateRectangleGeom(physicsSimulator, Tiles[m].Body, TileSize.X, TileSize.Y);
                    }
                    m++;
                }
            }
        }

        private void LoadForegroundLayer()
        {

        }

        public void Draw(ref SpriteBatch spriteBatch)
        {
            DrawBaseLayer(ref spriteBatch);
        }

        private void DrawBackgroundLayer(ref SpriteBatch spriteBatch)
        {

        }

        private void DrawBaseLayer(ref SpriteBatch spriteBatch)
        {
            int m = 0;
            for (int y = 0; y < Size.Y; y++)
            {
                for (int x = 0; x < Size.X; x++)
                {
                    if (Tiles[m].Body != null)
                    {
                        spriteBatch.Draw(Tiles[m].Texture, new Vector2(Tiles[m].Body.Position.X, Tiles[m].Body.Position.Y), null, Color.White, Tiles[m].Body.Rotation, new Vector2(TileSize.X / 2, TileSize.Y / 2), 1.0f, SpriteEffects.None, 0.0f);
                    }
                    m++;
                }
            }
        }

        private void DrawForegroundLayer(ref SpriteBatch spriteBatch)
        { 

        }

        private Tile LoadTile(ref Game game, string name, TileCollision tileCollision)
        {
            // Load the tile texture from the Content directory.
            // We rely on the Content ContentManager to remember the texture
            // because it will be used at several points in the game.
            Texture2D texture;
            texture = game.Content.Load<Texture2D>("Textures\\tiles\\" + name);
            return new Tile(texture, tileCollision);
        }

        private Tile LoadTile(ref Game game, int tilesType)
        {
            switch (tilesType)
            {
                case 0:
                    return new Tile(null, TileCollision.Passable);
                default:
                    try
                    {
                        return LoadTile(ref game, "sand_tiles_0" + tilesType, TileCollision.Impassable);
                    }
                    catch (ContentLoadException)
                    {
                        throw new NotSupportedException("Tile type not found!");
                    }
            }
        }
    }

    public enum TileCollision
    {
        /// <summary>
        /// A passable tile is one which does not hinder player motion at all.
        /// </summary>
        Passable = 0,

        /// <summary>
        /// An impassable tile is one which does not allow the player to move through
        /// it at all. It is completely solid.
        /// </summary>
        Impassable = 1,

        /// <summary>
        /// A platform tile is one which behaves like a passable tile except when the
        /// player is above it. A player can jump up through a platform tile, but will
        /// land on it when they fall. These tiles may not be horizontally adjacent.
        /// </summary>
        Platform = 2,
    }
}
