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
    }
}
