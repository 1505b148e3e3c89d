/*
 * Loads a TileLayer from compiled content in a fixed order: dimensions, cell indices, tileset
 * rectangles with their indices, then named properties. Each value is read by position, so the
 * stream has to follow this order exactly. TempTexture holds a tileset rectangle with its index
 * while the list is sorted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace TileEngine
{
    public class TileLayerReader : ContentTypeReader<TileLayer>
    {
        protected override TileLayer Read(ContentReader input,TileLayer existingInstance )
        {
            // Read layer height & width
            int height = input.ReadInt32();
            // Height is read before width, but the TileLayer constructor takes width first.
            int width = input.ReadInt32();
            TileLayer layer = new TileLayer(width,height );

            // Read tiles
            for (int y = 0; y < height; y++)
            {
                // Cells are row-major, so a layer 3 wide and 2 high reads six ints in the order
                // (0,0), (1,0), (2,0), (0,1), (1,1), (2,1).
                for (int x = 0; x < width; x++)
                {
                    layer.SetCellIndex(x, y, input.ReadInt32());
                }
            }

            // Read tilesets
            List<TempTexture> tempList = new List<TempTexture>();
            int numTextures = input.ReadInt32();
            TempTexture tempTexture;
            for (int tilesets = 0; tilesets < numTextures; tilesets++)
            {
                tempTexture = new TempTexture();
                tempTexture.textureRect = input.ReadObject<Rectangle>();
                tempTexture.Index = input.ReadInt32();
                tempList.Add(tempTexture);
            }

            // We must add tilesets in order to the layer, so we sort first
            tempList.Sort((TempTexture a, TempTexture b) => { return a.Index.CompareTo(b.Index); });

            foreach (TempTexture t in tempList)
            {
                tempTexture = t;
                layer.AddTexture(tempTexture.textureRect);
            }

            // Read properties
            int numProperties = input.ReadInt32();

            // Each property is a name and a string value, and the name has to match a public
            // TileLayer property. The value is parsed as float, int or double using the current
            // culture's number format, or used as is for string. Any other property type is given
            // null.
            for (int p = 0; p < numProperties; p++)
            {
                string name = input.ReadString();
                string stringValue = input.ReadString();

                PropertyInfo prop = typeof(TileLayer).GetProperty(name);
                object value = null;

                if (prop.PropertyType == typeof(float))
                    value = float.Parse(stringValue);
                else if (prop.PropertyType == typeof(int))
                    value = int.Parse(stringValue);
                else if (prop.PropertyType == typeof(double))
                    value = double.Parse(stringValue);
                else if (prop.PropertyType == typeof(string))
                    value = stringValue;

                prop.SetValue(layer, value, null);
            }
            return layer;
        }


        
        
    }
    /// <summary>
    /// Holds one tileset's source rectangle and its sort index while the layer is read.
    /// </summary>
    class TempTexture
    {
        public Rectangle textureRect;
        public int Index;
    }
}
