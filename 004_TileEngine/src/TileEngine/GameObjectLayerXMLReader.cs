/*
 * Rebuilds a GameObjectLayer from content pipeline data. The data holds height, then width, then a
 * grid of cell values row by row, then a count of object records, each with a type, a name and an
 * index. The records are sorted by index, and one game object per record is created from its type
 * string and added in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content;

namespace TileEngine
{
    public class GameObjectLayerReader : ContentTypeReader<GameObjectLayer>
    {   
        protected override GameObjectLayer Read(ContentReader input, GameObjectLayer existingInstance)
        {
            System.IO.BinaryReader binaryReader = input;
            // Height is read before width, so the writer must emit them in that order.
            int height = binaryReader.ReadInt32();
            int width = binaryReader.ReadInt32();
            GameObjectLayer layer = new GameObjectLayer(width, height);

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                    layer.SetCellIndex(x, y, binaryReader.ReadInt32());
            }
            List<TempGameObject> tempObjects = new List<TempGameObject>();
            int tempCount = binaryReader.ReadInt32();
            for (int i = 0; i < tempCount; i++)
            {
                TempGameObject t = new TempGameObject();
                t.Type = binaryReader.ReadString();
                t.Name = binaryReader.ReadString();
                t.Index = binaryReader.ReadInt32();
                tempObjects.Add(t);
            }
            // Sorting by Index makes the layer's object order independent of the order the records
            // were stored in.
            tempObjects.Sort((TempGameObject a,TempGameObject b) => { return a.Index.CompareTo(b.Index);});
            
            foreach(TempGameObject x in tempObjects)
            {
                TempGameObject t = x;
                GameObject g=ListofGameObjects.CheckType(t.Type);
                layer.AddAnimatedSprite(g);
            }
            return layer;
        }
    }
    class TempGameObject
    {
        public string Type;
        public string Name;
        public int Index;
    }
}
