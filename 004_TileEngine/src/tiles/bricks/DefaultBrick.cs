/*
 * A brick tile base that adds only a parameterless constructor to DefaultTile.
 */
namespace TileEngine.tiles.bricks
{
    class DefaultBrick : DefaultTile
    {
        public DefaultBrick() { }
    }
}
