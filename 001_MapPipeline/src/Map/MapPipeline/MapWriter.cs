/*
 * Serializes a Map into compiled XNA content, writing its header fields and then three int-array
 * layers, and names MapReader as the runtime type that reads them back.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework;
using GameLib;


namespace GameContent
{
    [ContentTypeWriter]
    public class MapWriter : ContentTypeWriter<Map>
    {
        

        /// <summary>
        /// Fields are written without tags, so the reader must consume them in exactly this order.
        /// </summary>
        protected override void Write(ContentWriter output, Map value)
        {
            output.Write(value.Name);
            output.Write(value.Size);
            output.Write(value.TileSize);
            output.Write(value.TextureType);
            output.WriteObject<int[]>(value.BackgroundLayer);
            output.WriteObject<int[]>(value.BaseLayer);
            output.WriteObject<int[]>(value.ForegroundLayer);
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            // The assembly-qualified name lets the runtime locate the reader type.
            return typeof(MapReader).AssemblyQualifiedName;
        }
    }
}
