/*
 * Hosts the editors for a list of property items in a panel. Each item becomes a view resolved
 * from the Unity container by the name the item reports as ViewType, and Clear removes and
 * disposes all entries together. Items that cannot be resolved get a placeholder, and null items
 * become thin separator lines.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FendeVel.Unity.Common;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls;
using FendeVel.Unity.CustomizeEditors.Views.PropertiesView;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls
{
    public partial class PropertyItemContainerView : UserControl, IPropertyItemContainerView
    {
        private IUnityContainer container;

        public PropertyItemContainerView(IUnityContainer container)
        {
            InitializeComponent();
            this.container = container;
            // The mock button is shown only when the debug-data service resolved at construction
            // is enabled; Collapsed also takes no layout space.
            MockBtn.Visibility = container.Resolve<IDebugData>().IsEnabled
                ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ShowMockNode(object sender, RoutedEventArgs e)
        {
            Clear();

            MockNodePM node = new MockNodePM();

            foreach (IPropertyItem item in node.PropertyItems)
            {
                AddItem(item);
            }
        }

        public void Clear()
        {
            // Children are removed from the front one at a time and disposed after removal;
            // separators are not IPropertyItemView and are only removed.
            while (wrapper.Children.Count != 0)
            {
                IPropertyItemView c = wrapper.Children[0] as IPropertyItemView;
                wrapper.Children.Remove(wrapper.Children[0]);

                if (c != null)
                {
                    c.Dispose();
                }
            }
        }

        public void AddItem(IPropertyItem item)
        {
            UIElement subView = CreateSubView(item);

            // A null item, or a resolved view that is not a UIElement, leaves subView null and
            // yields a 1-pixel gray line.
            if (subView == null)
            {
                subView = new Border
                {
                    Style = null,
                    Height = 1,
                    Background = Brushes.LightGray
                };
            }

            subView.SetValue(MarginProperty, new Thickness(2, 0, 2, 12));

            wrapper.Children.Add(subView);
        }

        private UIElement CreateSubView(IPropertyItem item)
        {
            UIElement ret = null;

            if (item != null)
            {
                try
                {
                    // The name is looked up among the container's named registrations; a missing
                    // name or a failing view constructor raises ResolutionFailedException, and the
                    // placeholder below shows the item's runtime type name instead.
                    IPropertyItemView view = container.Resolve<IPropertyItemView>(item.ViewType);
                    view.Item = item;

                    ret = view as UIElement;
                }
                catch (ResolutionFailedException)
                {
                    ret = new MockPropertyItemView(item.GetType().ToString());
                }
            }

            return ret;
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
