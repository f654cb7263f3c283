using System.Windows;
using System.Windows.Media;

namespace FendeVel.Unity.Common.Miscellaneous
{
    public static class VisualDescendantExtensions
    {
        /// <summary>The first element of type T below this one in the visual tree, searched depth first; null when there is none.</summary>
        public static T FindVisualDescendent<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null || !(element is Visual || element is System.Windows.Media.Media3D.Visual3D)) return null;
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                var found = child as T ?? FindVisualDescendent<T>(child);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>The first element of type T below this one in the logical tree, searched depth first; null when there is none.</summary>
        public static T FindLogicalDescendent<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null) return null;
            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                var dependencyChild = child as DependencyObject;
                if (dependencyChild == null) continue;
                var found = dependencyChild as T ?? FindLogicalDescendent<T>(dependencyChild);
                if (found != null) return found;
            }
            // A cell's content is in its visual tree, so fall back to the visual tree.
            return FindVisualDescendent<T>(element);
        }
    
        /// <summary>The nearest element of type T above this one in the logical tree (the visual tree where there is no logical parent); null when there is none.</summary>
        public static T FindLogicalAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject current = element == null ? null : (LogicalTreeHelper.GetParent(element) ?? (element is Visual ? VisualTreeHelper.GetParent(element) : null));
            while (current != null)
            {
                var found = current as T;
                if (found != null) return found;
                current = LogicalTreeHelper.GetParent(current) ?? (current is Visual ? VisualTreeHelper.GetParent(current) : null);
            }
            return null;
        }
    }
}
