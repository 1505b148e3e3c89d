/*
 * Imports a .gameobjectlayer file in two passes. GameObjectLayer.FromFile builds the cell grid,
 * then a plain-text scan of the same file collects each game object's type and name into the two
 * parallel lists, in file order. That order becomes the index GameObjectLayerWriter writes beside
 * each pair.
 */
using System.IO;
using Microsoft.Xna.Framework.Content.Pipeline;
using TileEngine;


namespace GameContent
{
    [ContentImporter(".gameobjectlayer", DisplayName = "GameObjectLayer Importer", DefaultProcessor = "PassThroughProcessor")]
    public class GameObjectLayerImporter : ContentImporter<GameObjectLayerContent>
    {
        public override GameObjectLayerContent Import(string filename, ContentImporterContext context)
        {
            GameObjectLayerContent content = new GameObjectLayerContent();
            content.Layer = GameObjectLayer.FromFile(filename);

            // GameObjectLayer.FromFile reads the layout only: the game objects are the lines of
            // its AnimatedSprites section, <AnimatedSprite type="TileEngine.CommonZombie" name="..." />
            using (StreamReader reader = new StreamReader(filename))
            {
                // The opening tag's line sets this flag and the closing tag's line clears it;
                // neither tag line is parsed as a game object.
                bool animationLine = false;
                while (!reader.EndOfStream)
                {
                    // Trimming makes indented blank lines length 0, so they are skipped.
                    string line = reader.ReadLine().Trim();
                    if (line.Contains("<AnimatedSprites>"))
                        animationLine = true;
                    else if (line.Contains("</AnimatedSprites>"))
                        animationLine = false;
                    else if (animationLine && line.Length > 0)
                    {
                        // Splitting on quotes puts attribute values at odd positions. For type="A"
                        // name="B" the pieces are the text before A, A, the text between, B and
                        // the rest, so type must come first. A line with fewer than two quoted
                        // values throws IndexOutOfRangeException and fails the import.
                        string[] pieces = line.Split('"');
                        content.Types.Add(pieces[1]);
                        content.Names.Add(pieces[3]);
                    }
                }
            }
            return content;
        }
    }
}
