using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Utils {
    /// <summary>
    /// Modify DataContext of DataGrid sometimes does not work as we expected, at this time, we have add this helper to make sure
    /// DataGrid and DataGridColumn has the same DataContext
    /// </summary>
    public class DataGridContextHelper {
        /// <summary>
        /// Runs once per AppDomain, before the first use of the type. The metadata override must
        /// happen before any DataGrid reads DataContext.
        /// </summary>
        static DataGridContextHelper() {
            // make DataGridColumns Inherit the DataContext from it's DataGrid
            FrameworkElement.DataContextProperty.AddOwner(typeof(DataGridColumn));

            // Copy the inherited DataContext from the DataGrid to its DataGridColumn by using a property changed handle
            FrameworkElement.DataContextProperty.OverrideMetadata(typeof(DataGrid),
                                                                  new FrameworkPropertyMetadata(default(DataGrid),
                                                                                                FrameworkPropertyMetadataOptions.Inherits,
                                                                                                OnDataContextChanged));
        }

        /// <summary>
        /// Columns are not in the visual tree, so they do not inherit DataContext. Each change is
        /// pushed to every current column. Columns added later get the value only on the next
        /// change.
        /// </summary>
        public static void OnDataContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var d1 = d as DataGrid;
            if (d1 != null)
                foreach (DataGridColumn col in d1.Columns)
                    col.SetValue(FrameworkElement.DataContextProperty, e.NewValue);
        }
    }
}
