using System.Collections.Generic;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using TileEngine;


namespace GameContent
{
    // A map as its .tilemap file describes it: the TileMap's own values, and its layers and tileset as separate assets.
    public class TileMapContent
    {
        public TileMap TileMap = new TileMap();
        public ExternalReference<CollisionLayer> CollisionLayer;
        public List<ExternalReference<TileLayer>> Layers = new List<ExternalReference<TileLayer>>();
        public ExternalReference<GameObjectLayerContent> GameObjectLayer;
        public ExternalReference<EventLayer> EventLayer;
        public ExternalReference<TextureContent> Tileset;
    }
}
