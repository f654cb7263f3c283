/*
 * Keeps the selected and default node colours and mirrors each one into the view when it is set. A
 * colour the user picks in the view comes back through ColorPicked and is stored as SelectedColor,
 * which also moves the view's selection frame.
 */
using FendeVel.Unity.PFDDiagram.Shapes;

namespace FendeVel.Unity.PFDDiagram.ColorChooserView
{
    public class ColorChooserPresenter : IColorChooserPresenter
    {
        private readonly IColorChooserView view;
        private BackgroundNodeColor defaultColor;
        private BackgroundNodeColor selectedColor;

        public ColorChooserPresenter(IColorChooserView view)
        {
            this.view = view;
            view.ColorPicked += (s, e) => SelectedColor = e.Color;
        }

        public object View { get { return view; } }

        public BackgroundNodeColor DefaultColor
        {
            get { return defaultColor; }
            set { defaultColor = value; view.DefaultColor = value; }
        }

        public BackgroundNodeColor SelectedColor
        {
            get { return selectedColor; }
            set { selectedColor = value; view.SelectedColor = value; }
        }
    }
}
