/*
 * View for a signed integer property. It only builds its XAML and hands the presentation model to
 * the shared property-view base class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.IntegerView
{
    /// <summary>
    /// Interaction logic for IntegerView.xaml
    /// </summary>
    public partial class IntegerView : PropertyItemViewBase
    {
        public IntegerView(IntegerViewPM pm)
            : base(pm)
        {
            InitializeComponent();
        }
    }
}
