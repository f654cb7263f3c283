/*
 * View for a limited unsigned integer property. When the Limited box becomes checked and the model
 * is editable, focus moves to the spinner so a limit can be typed at once.
 */
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.IntLimitedView
{
    public partial class IntLimitedView : PropertyItemViewBase
    {
        public IntLimitedView(IntLimitedViewPM pm)
            : base(pm)
        {
            InitializeComponent();
            Limited.Checked += Limited_Checked;
        }

        private void Limited_Checked(object sender, RoutedEventArgs e)
        {
            if (Limited.IsChecked.Value && pm.IsEditable)
            {
                Spinner.Focus();
            }
        }
    }
}
