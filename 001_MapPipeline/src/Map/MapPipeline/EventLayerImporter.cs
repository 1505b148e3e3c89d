/*
 * Imports an .eventlayer file by passing its path to EventLayer.ProcessFile; the default
 * pass-through processor leaves the result as it is.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using TileEngine;


namespace GameContent
{
    [ContentImporter(".eventlayer", DisplayName = "EventLayer Importer", DefaultProcessor = "PassThroughProcessor")]
    public class EventLayerImporter : ContentImporter<EventLayer>
    {
        public override EventLayer Import(string filename, ContentImporterContext context)
        {
            return EventLayer.ProcessFile(filename);
        }
    }
}
