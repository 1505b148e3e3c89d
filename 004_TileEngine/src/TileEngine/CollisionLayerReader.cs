/*
 * Builds a CollisionLayer from content data read in this order: height, then width, then one cell
 * index per cell.
 */
using Microsoft.Xna.Framework.Content;

namespace TileEngine
{
    public class CollisionLayerReader : ContentTypeReader<CollisionLayer>
    {
        protected override CollisionLayer Read(ContentReader input, CollisionLayer existingInstance)
        {
            int height = input.ReadInt32();
            int width = input.ReadInt32();
            CollisionLayer collisionLayer = new CollisionLayer(width, height);

            // Rows are the outer loop and columns the inner one, so the indexes must be stored row
            // by row.
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                    collisionLayer.SetCellIndex(x, y, input.ReadInt32());
            }

            return collisionLayer;
        }
    }
}
