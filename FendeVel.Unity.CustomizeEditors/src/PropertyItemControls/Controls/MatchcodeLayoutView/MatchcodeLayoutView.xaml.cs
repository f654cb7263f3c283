/*
 * Shows a property item's view model together with a range graph. Once the view model is
 * initialized, the view rebinds its DataContext and passes the view model's RangeModel to the
 * graph.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.RangeGraphView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.MatchcodeLayoutView
{
    /// <summary>
    /// MatchcodeLayoutView.xaml
    /// </summary>
    public partial class MatchcodeLayoutView : PropertyItemViewBase
    {
        public MatchcodeLayoutView(MatchcodeLayoutViewPM pm)
            : base(pm)
        {
            InitializeComponent();
        }

        protected override void InitPM()
        {
            base.InitPM();
            // Clearing DataContext first means the next assignment counts as a change even if it
            // is the same object, so WPF re-evaluates every binding.
            this.DataContext = null;
            this.DataContext = this.pm;
            // The graph is given its source in code rather than through a binding.
            this.graph.ItemSource = ((MatchcodeLayoutViewPM)this.pm).RangeModel;
        }
    }
}
