/*
 * Inline property-item view for optimization parameters. All data and commands come from the
 * OptimizationParamViewPM passed to the base class, which also opens the separate parameters
 * dialog.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.Controls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.CustomizeComboBoxAndTextBox;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Framework.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.CustomizeTextBox;
using FendeVel.Framework.Events;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.OptimizationParamView
{
    /// <summary>
    /// OptimizationParamView.xaml
    /// </summary>
    public partial class OptimizationParamView : PropertyItemViewBase
    {
        public OptimizationParamView(OptimizationParamViewPM pm)
            : base(pm)
        {
            InitializeComponent();
        }
    }
}
