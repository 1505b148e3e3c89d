/*
 * Imports a .tilelayer file through TileLayer.FromFile. The texture rectangles it returns by out
 * parameter are dropped here; TileLayerWriter takes its rectangles from the layer's tileTextures
 * instead.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework;
using TileEngine;


namespace GameContent
{
    [ContentImporter(".tilelayer", DisplayName = "TileLayer Importer", DefaultProcessor = "PassThroughProcessor")]
    public class TileLayerImporter : ContentImporter<TileLayer>
    {
        public override TileLayer Import(string filename, ContentImporterContext context)
        {
            Rectangle[] textureRects;
            return TileLayer.FromFile(filename, out textureRects);
        }
    }
}
