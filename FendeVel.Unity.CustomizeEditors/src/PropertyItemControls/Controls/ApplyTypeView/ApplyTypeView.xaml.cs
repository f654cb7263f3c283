/*
 * WPF view for an apply-type choice. Its constructor gives the presentation model to the base
 * view, which makes it the DataContext, and then loads the markup.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.Utils;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ApplyTypeView
{
    /// <summary>
    /// ApplyTypeView.xaml 的互動邏輯
    /// </summary>
    public partial class ApplyTypeView : PropertyItemViewBase
    {
        public ApplyTypeView(ApplyTypeViewPM pm)
            : base(pm)
        {
            InitializeComponent();
        }
    }
}
