/*
 * Code-behind for the category multi-selection view: it hands its presentation model to the shared
 * base view and loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.Utils.AttachedProperties;
using FendeVel.Unity.Common.PresentationControls;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoryMultiSelectionView
{
    /// <summary>
    /// PropertyItemView for IPropertyItemCategoryMultiSelectionItem
    /// </summary>
    public partial class CategoryMultiSelectionView : PropertyItemViewBase
    {
        public CategoryMultiSelectionView(CategoryMultiSelectionViewPM pm)
            : base(pm)
        {
            InitializeComponent();
        }
    }
}
