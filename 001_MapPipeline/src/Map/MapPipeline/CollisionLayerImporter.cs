/*
 * Imports a .collisionlayer file by handing its path to CollisionLayer.FromFile; the default
 * pass-through processor leaves the layer as it is.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using TileEngine;


namespace GameContent
{
    [ContentImporter(".collisionlayer", DisplayName = "CollisionLayer Importer", DefaultProcessor = "PassThroughProcessor")]
    public class CollisionLayerImporter : ContentImporter<CollisionLayer>
    {
        public override CollisionLayer Import(string filename, ContentImporterContext context)
        {
            return CollisionLayer.FromFile(filename);
        }
    }
}
