/*
 * Code-behind for the optimization parameters dialog content, which
 * OptimizationParaDialogPresenter binds to its view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.OptimizationParamView
{
    /// <summary>
    /// OptimizationParaDialogView.xaml
    /// </summary>
    public partial class OptimizationParaDialogView : UserControl
    {
        public OptimizationParaDialogView()
        {
            InitializeComponent();
        }
    }
}
