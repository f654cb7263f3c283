/*
 * Lays out three content slots in a grid. The command slot spans the auto-height top row, and the
 * bottom row is split between the cluster slot and the entries slot. Callers fill the slots
 * through write-only properties and can collapse the cluster column through HideCluster. When the
 * control loads, it raises HwndSetted with its hosting HwndSource, but only if it sits in a Win32
 * window and a handler is attached at that moment.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.SchemeStandardsView
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;

    /// <summary>
    /// The scheme's standards tab: the command bar on top, the cluster data beside the scheme entries
    /// (the cluster can be hidden). Once shown in a window it hands over the window's handle.
    /// </summary>
    public class SchemeStandardsView : UserControl, ISchemeStandardsView
    {
        private readonly ContentControl commands = new ContentControl();
        private readonly ContentControl cluster = new ContentControl();
        private readonly ContentControl entries = new ContentControl();
        /// <summary>
        /// Kept as a field so HideCluster can change its width. It starts at the default of one
        /// star, sharing the row evenly with the entries column.
        /// </summary>
        private readonly ColumnDefinition clusterColumn = new ColumnDefinition();

        public SchemeStandardsView()
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(clusterColumn);
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            // Commands stays in row 0, column 0 and spans both columns. Cluster and entries sit in
            // row 1, in columns 0 and 1.
            Grid.SetColumnSpan(commands, 2);
            Grid.SetRow(cluster, 1);
            Grid.SetRow(entries, 1);
            Grid.SetColumn(entries, 1);
            grid.Children.Add(commands);
            grid.Children.Add(cluster);
            grid.Children.Add(entries);
            Content = grid;
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var source = PresentationSource.FromVisual(this) as HwndSource;
            // The handler is copied to a local so the null check and the call see the same
            // delegate.
            var handler = HwndSetted;
            if (source != null && handler != null) handler(source);
        }

        public object ClusterDataView
        {
            set { cluster.Content = value; }
        }

        public object EntriesView
        {
            set { entries.Content = value; }
        }

        public object Commands
        {
            set { commands.Content = value; }
        }

        public void HideCluster(bool isHide)
        {
            cluster.Visibility = isHide ? Visibility.Collapsed : Visibility.Visible;
            // Zeroing the column as well as collapsing the slot gives the entries the full width.
            // Restoring uses one star, the same as the column's starting width.
            clusterColumn.Width = isHide ? new GridLength(0) : new GridLength(1, GridUnitType.Star);
        }

        public event HwndSettedEventHandler HwndSetted;
    }
}
