/*
 * Code-behind for a view derived from PropertyItemViewBase; the constructor passes its
 * FuzzinessViewPM to the base constructor, which runs before the XAML is loaded.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.FuzzinessView
{
    /// <summary>
    /// FuzzinessView.xaml 的交互逻辑
    /// </summary>
    public partial class FuzzinessView : PropertyItemViewBase
    {
        public FuzzinessView(FuzzinessViewPM pm)
            : base(pm)
        {
            InitializeComponent();
        }
    }
}
