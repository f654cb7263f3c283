/*
 * Shows a boolean group property: its presentation model becomes the DataContext, and assigning an
 * item fills SubRegion with a nested container view holding one entry per child property. Dispose
 * releases that nested view first, then detaches the DataContext and disposes the model.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.BooleanGroup
{
    /// <summary>
    /// PropertyItemView for UBooleanGroup
    /// </summary>
    public partial class BooleanGroupView
        : UserControl, IPropertyItemView
    {
        /// <summary>
        /// Kept only to build the nested container view when an item is assigned.
        /// </summary>
        private IUnityContainer container;
        private BooleanGroupViewPM pm;

        public BooleanGroupView(IUnityContainer container, BooleanGroupViewPM pm)
        {
            this.container = container;
            this.pm = pm;
            InitializeComponent();
            DataContext = pm;
        }

        public IPropertyItem Item
        {
            set
            {
                pm.Item = value;
                // The cast throws if the item is not a boolean group item, and by then the model
                // has already received it.
                IList<IPropertyItem> items = ((PropertyItems.IPropertyBooleanGroupItem)value).Properties;
                // With no child list, SubRegion keeps whatever content it already had.
                if (items != null)
                {
                    IPropertyItemContainerView view = new PropertyItemContainerView(container);
                    foreach (var item in items)
                    {
                        view.AddItem(item);
                    }
                    SubRegion.Content = view;
                }
            }
        }

        public void Dispose()
        {
            if (SubRegion.Content != null && SubRegion.Content is System.IDisposable)
            {
                ((System.IDisposable)SubRegion.Content).Dispose();
            }
            DataContext = null;
            pm.Dispose();
        }
    }
}
