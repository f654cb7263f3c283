/*
 * Code-behind for the single boolean property view: it passes its presentation model to the shared
 * base view and loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.Utils.AttachedProperties;
using FendeVel.Unity.Common.PresentationControls;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.BooleanView
{
    /// <summary>
    /// PropertyItemView for IPropertyBoolean
    /// </summary>
    public partial class BooleanView : PropertyItemViewBase
    {
        public BooleanView(BooleanViewPM pm)
            :base(pm)
        {
            InitializeComponent();
        }
    }
}
