/*
 * Serializes a TileLayer for TileLayerReader in three sections. First come the height, width and
 * cell indexes row by row. Then the tileTextures rectangles, each with its index. Last, each
 * public property marked with TileLayerSavedPropertyAttribute as a name and a string value.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using Microsoft.Xna.Framework;
using TileEngine;


namespace GameContent
{
    [ContentTypeWriter]
    public class TileLayerWriter : ContentTypeWriter<TileLayer>
    {


        protected override void Write(ContentWriter output, TileLayer value)
        {
            output.Write(value.Height);
            output.Write(value.Width);
            for (int y = 0; y < value.Height; y++)
                for (int x = 0; x < value.Width; x++)
                    output.Write(value.GetCellIndex(x, y));

            // Each rectangle is followed by its index i, so the first entry is its rectangle and
            // then 0.
            output.Write(value.tileTextures.Count);
            for (int i = 0; i < value.tileTextures.Count; i++)
            {
                output.WriteObject<Rectangle>(value.tileTextures[i]);
                output.Write(i);
            }

            // the properties marked to be saved, by name and value
            List<PropertyInfo> savedProperties = new List<PropertyInfo>();
            // GetProperties returns properties in no fixed order, and each value is written beside
            // its property's name.
            foreach (PropertyInfo prop in typeof(TileLayer).GetProperties())
                if (prop.IsDefined(typeof(TileLayerSavedPropertyAttribute), false))
                    savedProperties.Add(prop);
            output.Write(savedProperties.Count);
            foreach (PropertyInfo prop in savedProperties)
            {
                output.Write(prop.Name);
                // Values become text through ToString, so a float 0.5 is written as "0.5" or "0,5"
                // depending on the current culture. A null property value throws
                // NullReferenceException.
                output.Write(prop.GetValue(value, null).ToString());
            }
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return typeof(TileLayerReader).AssemblyQualifiedName;
        }
    }
}
