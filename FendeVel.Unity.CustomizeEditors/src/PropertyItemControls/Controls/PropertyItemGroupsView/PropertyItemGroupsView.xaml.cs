/*
 * Shows a grouped property item as a set of tabs. Assigning an item that implements
 * IPropertyItemGroups adds one tab per group. Each tab holds a PropertyItemContainerView filled
 * with that group's properties. Dispose walks the tabs and disposes each of these child views.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.PropertyItemGroupsView
{
    /// <summary>
    /// PropertyItemGroupsView.xaml
    /// </summary>
    public partial class PropertyItemGroupsView : System.Windows.Controls.UserControl, IPropertyItemView
    {
        private IUnityContainer container;

        public PropertyItemGroupsView(IUnityContainer container)
        {
            this.container = container;
            InitializeComponent();
        }

        public IPropertyItem Item
        {
            set
            {
                // Any other item type, or a null Groups list, adds no tabs.
                IPropertyItemGroups groupsItems;
                groupsItems = value as IPropertyItemGroups;

                if (groupsItems != null && groupsItems.Groups != null)
                {
                    // FindResource throws if the style key is not found in the application's
                    // resources.
                    Style tabItemStyle = Application.Current.FindResource("TertiaryTabItemStyle") as Style;
                    
                    // New tabs are appended after any existing ones, and existing tabs are not
                    // removed.
                    foreach (IPropertyItemGroup group in groupsItems.Groups)
                    {
                        //set up tab item
                        TabItem tabItem = new TabItem();
                        tabItem.Header = group.Label;
                        tabItem.Style = tabItemStyle;

                        //create group property item view
                        PropertyItemContainerView childView = new PropertyItemContainerView(this.container);

                        //Add child property item view to IPropertyItemContainerView
                        if (group.Properties != null)
                        {
                            foreach (IPropertyItem item in group.Properties)
                            {
                                childView.AddItem(item);
                            }
                        }

                        //add content to TabItem, then add TabItem to containiner.
                        tabItem.Content = childView;
                        this.tabs.Items.Add(tabItem);
                    }
                }
            }
        }

        public void Dispose()
        {
            if (this.tabs != null && this.tabs.Items.Count>0)
            {
                // Every tab's content is assumed to be a container view, which the Item setter
                // guarantees for tabs it adds.
                foreach (object obj in this.tabs.Items)
                {
                    IPropertyItemContainerView view = (obj as TabItem).Content as IPropertyItemContainerView;
                    view.Dispose();
                }
            }
        }
    }
}
