// Stand-in for Prism 2's region adapters: binds a control that names a region to that region of the nearest
// region manager above it. A Selector (tab control) lists the views and shows the active one, another
// ItemsControl lists all views, a ContentControl shows the one active view.
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Microsoft.Practices.Composite.Regions;

namespace Microsoft.Practices.Composite.Presentation.Regions
{
    internal static class RegionHost
    {
        private static readonly DependencyProperty AttachedRegionProperty = DependencyProperty.RegisterAttached(
            "AttachedRegion", typeof(IRegion), typeof(RegionHost), new PropertyMetadata(null));

        public static void Attach(DependencyObject target)
        {
            if (TryAttach(target)) return;
            var element = target as FrameworkElement;
            if (element == null) return;
            RoutedEventHandler onLoaded = null;
            onLoaded = (s, e) =>
            {
                if (TryAttach(target)) element.Loaded -= onLoaded;
            };
            element.Loaded += onLoaded;
        }

        private static bool TryAttach(DependencyObject target)
        {
            if (target.GetValue(AttachedRegionProperty) != null) return true;
            string name = RegionManager.GetRegionName(target);
            if (string.IsNullOrEmpty(name)) return true;
            IRegionManager manager = FindRegionManager(target);
            if (manager == null) return false;
            // Controls that name the same region under one manager share a single region object
            // here. In Prism, each control's region is registered with the manager, and
            // registering a name that is already there throws.
            IRegion region = manager.Regions[name];
            target.SetValue(AttachedRegionProperty, region);
            Bind(target, region);
            return true;
        }

        private static IRegionManager FindRegionManager(DependencyObject element)
        {
            for (DependencyObject current = element; current != null; current = Parent(current))
            {
                IRegionManager manager = RegionManager.GetRegionManager(current);
                if (manager != null) return manager;
            }
            return null;
        }

        private static DependencyObject Parent(DependencyObject element)
        {
            DependencyObject parent = LogicalTreeHelper.GetParent(element);
            if (parent == null && (element is Visual || element is System.Windows.Media.Media3D.Visual3D))
                parent = VisualTreeHelper.GetParent(element);
            return parent;
        }

        private static void Bind(DependencyObject target, IRegion region)
        {
            var plain = region as Region;
            var selector = target as Selector;
            if (selector != null)
            {
                if (plain != null) plain.SingleActive = true;
                selector.ItemsSource = region.Views;
                selector.SelectedItem = region.ActiveViews.FirstOrDefault();
                selector.SelectionChanged += (s, e) =>
                {
                    if (e.OriginalSource != selector) return;
                    foreach (object view in e.RemovedItems)
                        if (region.Views.Contains(view) && region.ActiveViews.Contains(view)) region.Deactivate(view);
                    foreach (object view in e.AddedItems)
                        if (region.Views.Contains(view)) region.Activate(view);
                };
                region.ActiveViews.CollectionChanged += (s, e) =>
                {
                    object active = region.ActiveViews.FirstOrDefault();
                    if (active != null && selector.SelectedItem != active) selector.SelectedItem = active;
                };
                ActivateFirstWhenNoneActive(region);
                return;
            }
            var items = target as ItemsControl;
            if (items != null)
            {
                items.ItemsSource = region.Views;
                foreach (object view in region.Views.ToList()) region.Activate(view);
                region.Views.CollectionChanged += (s, e) =>
                {
                    if (e.Action == NotifyCollectionChangedAction.Add)
                        foreach (object view in e.NewItems) region.Activate(view);
                };
                return;
            }
            var content = target as ContentControl;
            if (content != null)
            {
                if (plain != null) plain.SingleActive = true;
                content.Content = region.ActiveViews.FirstOrDefault();
                region.ActiveViews.CollectionChanged += (s, e) => content.Content = region.ActiveViews.FirstOrDefault();
                ActivateFirstWhenNoneActive(region);
            }
        }

        private static void ActivateFirstWhenNoneActive(IRegion region)
        {
            NotifyCollectionChangedEventHandler check = (s, e) =>
            {
                if (!region.ActiveViews.Any() && region.Views.Any()) region.Activate(region.Views.First());
            };
            region.Views.CollectionChanged += check;
            check(null, null);
        }
    }
}
