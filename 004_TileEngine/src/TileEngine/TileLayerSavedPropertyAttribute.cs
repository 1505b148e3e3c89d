using System;

namespace TileEngine
{
    /// <summary>
    /// An attribute used to tag TileLayer properties
    /// that should be serialized at save-time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TileLayerSavedPropertyAttribute : Attribute
    {
        /// <summary>
        /// Takes no arguments, so the attribute's presence alone marks the property.
        /// </summary>
        public TileLayerSavedPropertyAttribute()
        {
            
        }
    }

}
