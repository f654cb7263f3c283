/*
 * Code-behind for a tree of locale check boxes bound to QKBLocaleSelectionItemPM nodes. On load,
 * and whenever a box is checked, Show walks a node's subtree and expands each tree item that has a
 * checked locale beneath it, so checked choices become visible. Tree items may not exist yet, so
 * GetTreeViewItem finds the container for a data item by expanding, templating and generating
 * containers level by level. It collapses again any branch that was closed before and did not hold
 * the item. A key handler lets the space bar toggle the check box of the selected item.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.Common.Controls.Commands;
using FendeVel.Unity.Common.Controls.Tree;

namespace FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews
{
    /// <summary>
    /// Interaction logic for QKBLocaleSelectionView.xaml
    /// </summary>
    public partial class QKBLocaleSelectionView : UserControl
    {
        public QKBLocaleSelectionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Show starts from the checked item's own node, so it expands that item and those of its
        /// descendants that lead to checked locales, but not its ancestors.
        /// </summary>
        private void OnLocaleChecked(object sender, RoutedEventArgs e)
        {
            CheckBox checkbox = (CheckBox)sender;
            QKBLocaleSelectionItemPM pm = (QKBLocaleSelectionItemPM)checkbox.DataContext;
            Show(pm);
        }

        #region enable-space-checking

        /// <summary>
        /// Space toggles the check box inside the item's template. The event is marked handled only
        /// when a toggle happens, so a missing or disabled box leaves the key to the tree.
        /// </summary>
        private void TreeViewItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Space) return;
            TreeViewItem currentItem = sender as TreeViewItem;
            if (!currentItem.IsSelected) return;  // during the load, TreeView will get spacebar key even if the item is not focused

            ContentPresenter item = FindVisualChild<ContentPresenter>(currentItem);
            // The check box is part of the data template, so FindName has to be given the
            // ContentPresenter that applied the template.
            CheckBox checkbox = (CheckBox)item.ContentTemplate.FindName("localeCheckBox", item);
            if (checkbox != null && checkbox.IsEnabled)
            {
                // IsChecked is a nullable bool, and negating null yields null, so a box in the
                // indeterminate state is not changed by space.
                checkbox.IsChecked = !checkbox.IsChecked;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree for the first descendant of the requested type,
        /// testing each child before descending into it. obj itself is never returned, and null
        /// means no such descendant exists.
        /// </summary>
        private childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }
        #endregion
        /// <summary>
        /// Runs Show on every root so that locales already checked when the view appears are
        /// expanded into view.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            foreach (QKBLocaleSelectionItemPM pm in localeTree.Items)
            {
                Show(pm);
            }
        }

        /// <summary>
        /// Returns true when pm or any of its descendants is checked. The |= does not
        /// short-circuit, so every child is visited and every branch holding checked locales gets
        /// expanded. For A(B, C) with only C checked, Show(C) returns true, A is expanded, and
        /// Show(A) returns true. A checked node with no checked descendants is not expanded itself.
        /// </summary>
        private bool Show(QKBLocaleSelectionItemPM pm)
        {
            bool ret = false;
            bool childIsChecked = false;
            TreeViewItem treeViewItem = null;
            if (pm == null) return ret;
            ret = pm.IsLocaleChecked;
            foreach (QKBLocaleSelectionItemPM child in pm.Children)
            {
                childIsChecked |= Show(child);
            }
            if (childIsChecked)
            {
                // Each lookup starts again from the tree root, so every node that needs expanding
                // triggers a search from the top.
                treeViewItem = GetTreeViewItem(localeTree, pm);
                if (treeViewItem != null)
                {
                    if (treeViewItem.IsExpanded == false)
                        treeViewItem.IsExpanded = true;
                }
            }
            return ret | childIsChecked;
        }

        /// <summary>
        /// Exposes the protected BringIndexIntoView so GetTreeViewItem can force a virtualized
        /// child container to be generated.
        /// </summary>
        private class MyVirtualizingStackPanel : VirtualizingStackPanel
        {
            public void BringIntoView(int index)
            {
                this.BringIndexIntoView(index);
            }
        }

        /// <summary>
        /// Recursively finds the TreeViewItem whose DataContext is item, expanding containers on
        /// the way down. Returns null when item is not under container.
        /// </summary>
        TreeViewItem GetTreeViewItem(ItemsControl container, object item)
        {
            if (container != null)
            {
                if (container.DataContext == item)
                {
                    return container as TreeViewItem;
                }

                // Expand the current container
              if (container is TreeViewItem && !((TreeViewItem)container).IsExpanded)
                {
                    // SetValue is used because container is typed as ItemsControl. Only
                    // TreeViewItems are expanded here, since the TreeView root has no expanded
                    // state.
                    container.SetValue(TreeViewItem.IsExpandedProperty, true);
                }

                // Try to generate the ItemsPresenter and the ItemsPanel.
                // by calling ApplyTemplate.  Note that in the
                // virtualizing case even if the item is marked
                // expanded we still need to do this step in order to
                // regenerate the visuals because they may have been virtualized away.

                container.ApplyTemplate();
                ItemsPresenter itemsPresenter =
                            (ItemsPresenter)container.Template.FindName("ItemsHost", container);
                if (itemsPresenter != null)
                {
                    itemsPresenter.ApplyTemplate();
                }
                else
                {
                    // The Tree template has not named the ItemsPresenter,
                    // so walk the descendents and find the child.
                    itemsPresenter = FindVisualChild<ItemsPresenter>(container);
                    if (itemsPresenter == null)
                    {
                        container.UpdateLayout();
                        itemsPresenter = FindVisualChild<ItemsPresenter>(container);
                    }
                }

                // The items panel is taken as the presenter's first visual child, which exists
                // only after the template steps above have run.
                Panel itemsHostPanel = (Panel)VisualTreeHelper.GetChild(itemsPresenter, 0);


                // Ensure that the generator for this panel has been created.
                UIElementCollection children = itemsHostPanel.Children;

                MyVirtualizingStackPanel virtualizingPanel =
                    itemsHostPanel as MyVirtualizingStackPanel;

                // Children are searched in order, and the first branch that contains item ends the
                // search.
                for (int i = 0, count = container.Items.Count; i < count; i++)
                {
                    TreeViewItem subContainer;
                    if (virtualizingPanel != null)
                    {
                        // Bring the item into view so
                        // that the container will be generated.
                        virtualizingPanel.BringIntoView(i);
                        subContainer =
                            (TreeViewItem)container.ItemContainerGenerator.
                            ContainerFromIndex(i);
                    }
                    else
                    {
                        // Get the generated TreeViewItem
                        subContainer =
                            (TreeViewItem)container.ItemContainerGenerator.
                            ContainerFromIndex(i);

                        if (subContainer != null)
                            subContainer.BringIntoView();
                    }

                    if (subContainer != null)
                    {
                        // The state is saved before recursing, because the recursive call expands
                        // subContainer. Only branches that were closed beforehand are collapsed
                        // again, so only the path to item is newly opened.
                        bool wasExpanded = subContainer.IsExpanded;
                        // Search the next level for the object.
                        TreeViewItem resultContainer = GetTreeViewItem(subContainer, item);
                        if (resultContainer != null)
                        {
                            return resultContainer;
                        }
                        else if (!wasExpanded)
                        {
                            // The object is not under this TreeViewItem
                            // so collapse it unless it was already open.
                            subContainer.IsExpanded = false;
                        }
                    }
                }
            }

            return null;
        }
    }


}
