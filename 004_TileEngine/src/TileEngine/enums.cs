/*
 * Alignment values for placing something horizontally and vertically; a combined value is one
 * horizontal value added to one vertical value.
 */
using System;

namespace TileEngine
{
    [FlagsAttribute]
    public enum Alignment
    {
        Left = 0,
        Right = 1,
        HorizontalCenter = 2,
        /// <summary>
        /// Top and Left are both 0, so TopLeft is 0 and so is the Alignment default.
        /// </summary>
        Top = 0,
        Bottom = 4,
        VerticalCenter = 8,
        TopLeft = Top + Left,
        TopRight = Top + Right,
        TopCenter = Top + HorizontalCenter,
        BottomLeft = Bottom + Left,
        BottomRight = Bottom + Right,
        BottomCenter = Bottom + HorizontalCenter,
        CenterLeft = VerticalCenter + Left,
        CenterRight = VerticalCenter + Right,
        Center = VerticalCenter + HorizontalCenter
    }
}
