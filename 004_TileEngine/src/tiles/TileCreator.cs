/*
 * Generic factory that creates a tile of type T and sets its coordinates in one step.
 */
namespace TileEngine.tiles
{
    class TileCreator
    {
        public static Itile create<T>(int x,int y) where T :Itile,new()
        {
            Itile t = new T() as Itile;
            t.setCoord(x, y);
            return t;
        }
    }
}
