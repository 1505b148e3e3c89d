/*
 * Builds a Map from compiled content by reading name, grid size, tile size, texture type and the
 * three int layers in turn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace GameLib
{
    public class MapReader : ContentTypeReader<Map>
    {
        protected override Map Read(ContentReader input, Map existingInstance)
        {
            Map map = new Map();
            map.Name = input.ReadString();
            map.Size = input.ReadVector2();
            map.TileSize = input.ReadVector2();
            map.TextureType = input.ReadString();
            // Each read takes the next value in the stream, so reordering these lines would
            // misassign every later field.
            map.BackgroundLayer = input.ReadObject<int[]>();
            map.BaseLayer = input.ReadObject<int[]>();
            map.ForegroundLayer = input.ReadObject<int[]>();

            return map;
        }
    }
}
