using FendeVel.Unity.PFDDiagram.Shapes;

namespace FendeVel.Unity.PFDDiagram.ColorChooserView
{
    /// <summary>Lets the user pick one of the node colours; the default colour is offered as well.</summary>
    public interface IColorChooserPresenter
    {
        object View { get; }

        BackgroundNodeColor DefaultColor { get; set; }

        BackgroundNodeColor SelectedColor { get; set; }
    }
}
