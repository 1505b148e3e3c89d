/*
 * Writes a TileMapContent that loads as a TileMap through TileMapReader. It writes the collision
 * reference, the tile layer count and references, the starting point, the game-object, event and
 * tileset references, then the level type and special attributes. WriteExternalReference stores
 * the path of each built asset, which the reader loads as an asset of its own.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework;
using TileEngine;


namespace GameContent
{
    [ContentTypeWriter]
    public class TileMapWriter : ContentTypeWriter<TileMapContent>
    {


        protected override void Write(ContentWriter output, TileMapContent value)
        {
            output.WriteExternalReference(value.CollisionLayer);
            // The count tells the reader how many layer references follow, in Layers order.
            output.Write(value.Layers.Count);
            foreach (ExternalReference<TileLayer> layer in value.Layers)
                output.WriteExternalReference(layer);
            // The starting point sits between the tile layers and the game-object layer, and the
            // reader must expect it there.
            output.WriteObject<Vector2>(value.TileMap.startingPoint);
            output.WriteExternalReference(value.GameObjectLayer);
            output.WriteExternalReference(value.EventLayer);
            output.WriteExternalReference(value.Tileset);
            output.Write(value.TileMap.TypeOfLevel);
            output.Write(value.TileMap.SpecialMapAttributes);
        }

        /// <summary>
        /// This override is needed because the type written here, TileMapContent, differs from the
        /// TileMap the game receives.
        /// </summary>
        public override string GetRuntimeType(TargetPlatform targetPlatform)
        {
            return typeof(TileMap).AssemblyQualifiedName;
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return typeof(TileMapReader).AssemblyQualifiedName;
        }
    }
}
