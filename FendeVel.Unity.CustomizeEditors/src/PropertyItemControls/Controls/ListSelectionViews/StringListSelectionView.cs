/*
 * Drop-down for a property chosen from a list of strings. It reuses the shared combo box and label
 * control and only aligns itself to the left of its container.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using System.Windows;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ListSelectionViews
{
    public class StringListSelectionView : ComboBoxLabelControl
    {
        public StringListSelectionView(ListSelectionViewPM<IPropertyStringListSelectionItem , string> pm)
            : base(pm)
        {
            this.HorizontalAlignment = HorizontalAlignment.Left;
        }
    }
}
