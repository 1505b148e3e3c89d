/*
 * Each ExternalReference is replaced by the one BuildAsset returns for the built file, so
 * TileMapWriter writes references to compiled assets. The layers go through PassThroughProcessor,
 * each with the importer its file extension selects. The tileset image goes through
 * TextureProcessor.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using TileEngine;


namespace GameContent
{
    // Builds the layers and the tileset a map names as assets of their own, which the map's .xnb refers to.
    [ContentProcessor(DisplayName = "TileMap Processor")]
    public class TileMapProcessor : ContentProcessor<TileMapContent, TileMapContent>
    {
        public override TileMapContent Process(TileMapContent input, ContentProcessorContext context)
        {
            input.CollisionLayer = context.BuildAsset<CollisionLayer, CollisionLayer>(input.CollisionLayer, "PassThroughProcessor");
            // Layers are replaced in place, which keeps the order the importer gave them.
            for (int i = 0; i < input.Layers.Count; i++)
                input.Layers[i] = context.BuildAsset<TileLayer, TileLayer>(input.Layers[i], "PassThroughProcessor");
            input.GameObjectLayer = context.BuildAsset<GameObjectLayerContent, GameObjectLayerContent>(input.GameObjectLayer, "PassThroughProcessor");
            input.EventLayer = context.BuildAsset<EventLayer, EventLayer>(input.EventLayer, "PassThroughProcessor");
            input.Tileset = context.BuildAsset<TextureContent, TextureContent>(input.Tileset, "TextureProcessor");
            return input;
        }
    }
}
