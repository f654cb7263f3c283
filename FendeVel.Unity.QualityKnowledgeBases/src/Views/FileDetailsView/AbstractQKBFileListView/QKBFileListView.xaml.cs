/*
 * Code-behind for a data grid of files with a toolbar, find pane and progress region. It points
 * each region's DataContext at the command or model object the presenter supplies. It also turns
 * grid double-clicks, selection changes and becoming visible into its own events. A selection
 * passed in is applied to the grid and then scrolled into view.
 */
using System;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Input;
using FendeVel.Unity.Common.Miscellaneous;
using System.Threading;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.AbstractQKBFileListView {
    /// <summary>
    /// Interaction logic for QKBFileListView.xaml
    /// </summary>
    public partial class QKBFileListView : UserControl, IQKBFileListView {
        public QKBFileListView() {
            InitializeComponent();
            // Binding Delete to NotACommand stops the grid's built-in row deletion on that key.
            fileList.InputBindings.Add(new KeyBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.Delete)));
            DataGridHelper.ApplySystemCulture(fileList);
        }

        // IViewPresenter
        public object Commands {
            set {
                // Menu items of FileListToolBar accept commands defined in IQKBCommands
                toolbar.DataContext = value;
                // Menu items of fileList context menu accept commands defined in IQKBCommands
                GridContextMenu.DataContext = value;
            }
        }
        // IViewPresenter
        public object Model {
            set {
                // First Row of FileListToolBar
                countRegion.DataContext = value;
                // Middle Row of FileDetailsToolBar
                GridContainer.DataContext = value;
                // Progress Bar Panel
                pbContainer.DataContext = value;
            }
        }
        public object ProgressBarView {
            set {
                PBarRegion.Content = value;
            }
        }
        public DataGrid Grid { get { return fileList; } }
        // IQKBFileListView
        public object FindPane {
            set {
                FindPaneRegion.Content = value;
            }
        }

        // IQKBDetailSubView
        public event EventHandler DoubleClickOnRow;
        public event EventHandler Loaded;
        public event SelectionEventHandler SelectionChanged;
        public IList SelectedItems {
            get { return fileList.SelectedItems; }
            // Only the first item of the given list is selected, and a null or empty list clears
            // the selection. Scrolling is queued at Render priority and runs only while the grid
            // is visible, after the layout is updated.
            set { if (value != null && value.Count > 0) { 
                    fileList.SelectedItem = value[0];
                    if (fileList.SelectedItem != null && fileList.IsVisible)
                        System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render,
                            new ThreadStart(() => {
                                fileList.UpdateLayout();
                                fileList.ScrollIntoView(fileList.SelectedItem);
                            }));
                } else
                    fileList.SelectedItem = null;
            }
        }
        private void OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (DoubleClickOnRow != null) {
                DoubleClickOnRow(sender, e);
            }
        }
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (SelectionChanged != null) {
                SelectionChanged(this, new SelectionEventArgs(SelectedItems));
            }
        }
        /// <summary>
        /// Loaded is raised only when the changed boolean property turns true while this control's
        /// Visibility is Visible. A false value, or a control that is hidden or collapsed, raises
        /// nothing.
        /// </summary>
        private void OnLoaded(object sender, System.Windows.DependencyPropertyChangedEventArgs e) {
            if (Loaded != null && Visibility == System.Windows.Visibility.Visible && (bool)e.NewValue) {
                Loaded(this, null);
            }
        }
    }
}
