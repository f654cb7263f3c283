using System.Windows;
using System.Windows.Media;

namespace FendeVel.Unity.Common.Miscellaneous
{
    /// <summary>
    /// Walks up the visual tree of an element.
    /// </summary>
    public static class DependencyObjectExtensions
    {
        /// <summary>The nearest ancestor of type T above the element in the visual tree, or null.</summary>
        public static T FindVisualAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject current = element == null ? null : Parent(element);
            while (current != null)
            {
                var found = current as T;
                if (found != null) return found;
                current = Parent(current);
            }
            return null;
        }

        private static DependencyObject Parent(DependencyObject element)
        {
            if (element is Visual || element is System.Windows.Media.Media3D.Visual3D) return VisualTreeHelper.GetParent(element);
            var content = element as FrameworkContentElement;
            return content == null ? null : content.Parent;
        }
    }
}
