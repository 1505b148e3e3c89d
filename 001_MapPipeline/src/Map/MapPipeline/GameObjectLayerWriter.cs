/*
 * Writes a GameObjectLayerContent as the layer's height, width and row-by-row cell indexes, then
 * the number of game objects and, for each one, its type name, name and list index. GetRuntimeType
 * declares that this content loads as a GameObjectLayer through GameObjectLayerReader.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using TileEngine;


namespace GameContent
{
    [ContentTypeWriter]
    public class GameObjectLayerWriter : ContentTypeWriter<GameObjectLayerContent>
    {


        protected override void Write(ContentWriter output, GameObjectLayerContent value)
        {
            output.Write(value.Layer.Height);
            output.Write(value.Layer.Width);
            for (int y = 0; y < value.Layer.Height; y++)
                for (int x = 0; x < value.Layer.Width; x++)
                    output.Write(value.Layer.GetCellIndex(x, y));

            // Types.Count bounds both lists; the importer adds to Types and Names together, so the
            // two have the same length.
            output.Write(value.Types.Count);
            for (int i = 0; i < value.Types.Count; i++)
            {
                output.Write(value.Types[i]);
                output.Write(value.Names[i]);
                // The index is the object's place in the file's AnimatedSprites section, starting
                // at 0.
                output.Write(i);
            }
        }

        /// <summary>
        /// This override is needed because the type written here differs from the GameObjectLayer
        /// that is loaded at runtime.
        /// </summary>
        public override string GetRuntimeType(TargetPlatform targetPlatform)
        {
            return typeof(GameObjectLayer).AssemblyQualifiedName;
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return typeof(GameObjectLayerReader).AssemblyQualifiedName;
        }
    }
}
