/*
 * Carries the colour the user picked in the colour chooser to ColorPicked handlers.
 */
using System;
using FendeVel.Unity.PFDDiagram.Shapes;

namespace FendeVel.Unity.PFDDiagram.ColorChooserView
{
    public class ColorPickedEventArgs : EventArgs
    {
        public ColorPickedEventArgs(BackgroundNodeColor color) { Color = color; }

        public BackgroundNodeColor Color { get; private set; }
    }
}
