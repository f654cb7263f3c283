/*
 * Code-behind for the double editor: the base takes the PM, then InitializeComponent loads the
 * XAML.
 */
namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.DoubleView
{
    public partial class DoubleView : PropertyItemViewBase
    {
        public DoubleView(DoubleViewPM pm)
            : base(pm)
        {
            this.InitializeComponent();
        }
    }
}
