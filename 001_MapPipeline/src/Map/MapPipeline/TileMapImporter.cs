/*
 * Imports a .tilemap file. The TileMap's starting point, tileset, level type and special
 * attributes are read from the file into content.TileMap. The collision, tile, game-object and
 * event layers and the tileset image become ExternalReferences, which TileMapProcessor then builds
 * as separate assets.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using TileEngine;


namespace GameContent
{
    [ContentImporter(".tilemap", DisplayName = "TileMap Importer", DefaultProcessor = "TileMapProcessor")]
    public class TileMapImporter : ContentImporter<TileMapContent>
    {
        public override TileMapContent Import(string filename, ContentImporterContext context)
        {
            TileMapContent content = new TileMapContent();
            // References made against this identity resolve their relative file names from the
            // .tilemap file's location.
            ContentIdentity identity = new ContentIdentity(filename);
            TileMap tileMap = content.TileMap;

            tileMap.GetStartingPointFromFile(filename);
            // This must run before the tileset reference below, which takes its file name from
            // tileMap.tileset.
            tileMap.GetTilesetFromFile(filename);
            tileMap.GetTypeOfLevelFromFile(filename);
            tileMap.GetSpecialMapAttributesFromFile(filename);

            content.CollisionLayer = new ExternalReference<CollisionLayer>(tileMap.GetCollisionLayerName(filename), identity);
            // Tile layers are referenced in order 0 to numLayers - 1; a count of zero leaves
            // Layers empty.
            int numLayers = tileMap.GetNumberOfLayersFromFile(filename);
            for (int i = 0; i < numLayers; i++)
                content.Layers.Add(new ExternalReference<TileLayer>(tileMap.GetTileLayerName(filename, i), identity));
            content.GameObjectLayer = new ExternalReference<GameObjectLayerContent>(tileMap.GetGameObjectLayerName(filename), identity);
            content.EventLayer = new ExternalReference<EventLayer>(tileMap.GetEventsLayerName(filename), identity);
            content.Tileset = new ExternalReference<TextureContent>(tileMap.tileset.Filename, identity);

            return content;
        }
    }
}
