using System;
using FendeVel.Unity.PFDDiagram.Shapes;

namespace FendeVel.Unity.PFDDiagram.ColorChooserView
{
    /// <summary>Shows the node colours, marks the selected and the default one, and tells which one is picked.</summary>
    public interface IColorChooserView
    {
        BackgroundNodeColor DefaultColor { set; }

        BackgroundNodeColor SelectedColor { set; }

        event EventHandler<ColorPickedEventArgs> ColorPicked;
    }
}
