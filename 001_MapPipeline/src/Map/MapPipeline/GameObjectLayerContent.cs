using System.Collections.Generic;
using TileEngine;


namespace GameContent
{
    // A GameObjectLayer with the types and names of the game objects its cells index.
    public class GameObjectLayerContent
    {
        public GameObjectLayer Layer;
        public List<string> Types = new List<string>();
        public List<string> Names = new List<string>();
    }
}
