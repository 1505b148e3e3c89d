/*
 * Rebuilds a TileMap from compiled content, reading values in a fixed sequence that has to match
 * how the data was written. The sequence is: collision layer, layer count and layers, starting
 * point, object layer, event layer, tileset texture, level type and special attributes.
 * existingInstance is ignored; a new map is returned on every load.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class TileMapReader : ContentTypeReader<TileMap>
    {
        protected override TileMap Read(ContentReader input, TileMap existingInstance)
        {
            Texture2D texture;
            TileMap tileMap = new TileMap();
            tileMap.CollisionLayer = input.ReadExternalReference<CollisionLayer>();

            // The layer count prefixes the layers; a count of zero leaves Layers empty.
            int numLayers = input.ReadInt32();
            for (int i = 0; i < numLayers; i++)
                tileMap.Layers.Add(input.ReadExternalReference<TileLayer>());
            
            tileMap.startingPoint = input.ReadObject<Microsoft.Xna.Framework.Vector2>();

            tileMap.GameObjectLayer = input.ReadExternalReference<GameObjectLayer>();

            tileMap.eventLayer = input.ReadExternalReference<EventLayer>();

            // The texture is read before the level-type string because that is the stream's order.
            // The Tileset is only built from it afterwards.
            texture = input.ReadExternalReference<Texture2D>();
            tileMap.TypeOfLevel = input.ReadString();
            Tileset tileset = new Tileset(texture);
            tileMap.tileset = tileset;

            tileMap.SpecialMapAttributes = input.ReadString();

            return tileMap;
        }
    }
}
