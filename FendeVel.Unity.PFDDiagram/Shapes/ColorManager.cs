/*
 * Maps each BackgroundNodeColor to a Color in a static table and turns that colour into a brush on
 * demand. GetBrushFor builds a fresh LinearGradientBrush on every call, so no two callers get the
 * same brush instance.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace FendeVel.Unity.PFDDiagram.Shapes
{
    /// <summary>
    /// Paints diagram nodes: each named colour is a vertical gradient from white to the colour
    /// itself, so the last gradient stop is the colour the node stands for.
    /// </summary>
    public static class ColorManager
    {
        /// <summary>
        /// Holds one entry per enum value. A value missing from this table would make GetBrushFor
        /// throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<BackgroundNodeColor, Color> colors = new Dictionary<BackgroundNodeColor, Color>
        {
            { BackgroundNodeColor.PFD_NONAME, Color.FromRgb(0xFF, 0xFF, 0xFF) },
            { BackgroundNodeColor.PFD_YELLOW, Color.FromRgb(0xFF, 0xF2, 0x8C) },
            { BackgroundNodeColor.PFD_ORANGE, Color.FromRgb(0xFF, 0xC0, 0x70) },
            { BackgroundNodeColor.PFD_RED, Color.FromRgb(0xF0, 0x80, 0x80) },
            { BackgroundNodeColor.PFD_PINK, Color.FromRgb(0xF8, 0xB8, 0xD8) },
            { BackgroundNodeColor.PFD_PURPLE, Color.FromRgb(0xC8, 0xA8, 0xE8) },
            { BackgroundNodeColor.PFD_BLUE, Color.FromRgb(0x98, 0xB8, 0xF0) },
            { BackgroundNodeColor.PFD_CYAN, Color.FromRgb(0xA0, 0xE0, 0xF0) },
            { BackgroundNodeColor.PFD_GREEN, Color.FromRgb(0xA8, 0xE0, 0xA0) },
            { BackgroundNodeColor.PFD_GRAY, Color.FromRgb(0xD0, 0xD0, 0xD0) },
        };

        public static Brush GetBrushFor(BackgroundNodeColor color)
        {
            // The start point (0,0) and end point (0,1) are relative to the painted area, so the
            // gradient runs top to bottom over the full height whatever the node's size.
            var brush = new LinearGradientBrush { StartPoint = new Point(0, 0), EndPoint = new Point(0, 1) };
            brush.GradientStops.Add(new GradientStop(Colors.White, 0));
            brush.GradientStops.Add(new GradientStop(colors[color], 1));
            return brush;
        }
    }
}
