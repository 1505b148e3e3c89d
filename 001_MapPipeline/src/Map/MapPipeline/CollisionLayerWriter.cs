/*
 * Serializes a CollisionLayer as its height, then its width, then each cell's index row by row. It
 * names CollisionLayerReader, which must read them back in that order.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using TileEngine;


namespace GameContent
{
    [ContentTypeWriter]
    public class CollisionLayerWriter : ContentTypeWriter<CollisionLayer>
    {


        protected override void Write(ContentWriter output, CollisionLayer value)
        {
            output.Write(value.Height);
            output.Write(value.Width);
            // Rows form the outer loop, so a layer 3 wide and 2 high writes 2, 3, then cells
            // (0,0), (1,0), (2,0), (0,1), (1,1), (2,1).
            for (int y = 0; y < value.Height; y++)
                for (int x = 0; x < value.Width; x++)
                    output.Write(value.GetCellIndex(x, y));
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return typeof(CollisionLayerReader).AssemblyQualifiedName;
        }
    }
}
