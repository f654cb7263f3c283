/*
 * Toolbar for an EditInPlaceDataGrid that re-raises its button clicks as events for a host view
 * and enables the delete and move buttons to match the grid's selection. Assigning the Grid
 * dependency property subscribes to the grid's SelectionChanged and Loaded events. Button state is
 * recomputed from SelectedIndex and the item count on load, on each selection change, and after
 * each move. The add button is not touched by this state logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FendeVel.Unity.CustomizeEditors.Controls;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls
{
    /// <summary>
    /// Interaction logic for GridToolbar.xaml
    /// </summary>
    public partial class GridToolbar : UserControl
    {
        /// <summary>
        /// The change callback makes assigning Grid, in XAML or in code, the step that wires the
        /// toolbar to a grid.
        /// </summary>
        public static readonly DependencyProperty GridProperty =
              DependencyProperty.Register("Grid", typeof(EditInPlaceDataGrid), typeof(GridToolbar), new PropertyMetadata(new PropertyChangedCallback(OnGridChangedCallback)));
        private EditInPlaceDataGrid grid;
        /// <summary>
        /// Caches the new grid in the field and subscribes Grid_SelectionChanged and grid_Loaded,
        /// so the buttons follow that grid from then on.
        /// </summary>
        private static void OnGridChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            (obj as GridToolbar).grid = e.NewValue as EditInPlaceDataGrid;
            (obj as GridToolbar).grid.SelectionChanged += new SelectionChangedEventHandler((obj as GridToolbar).Grid_SelectionChanged);
            (obj as GridToolbar).grid.Loaded += new RoutedEventHandler((obj as GridToolbar).grid_Loaded);
        }
             
        public EditInPlaceDataGrid Grid
        {
            get { return (EditInPlaceDataGrid)GetValue(GridProperty); }
            set { SetValue(GridProperty, value); }
        }
        public GridToolbar()
        {
            InitializeComponent();
        }
        /// <summary>
        /// A selection can exist before any SelectionChanged fires, so button state is computed
        /// once the grid has loaded. The null event args are never read.
        /// </summary>
        private void grid_Loaded(object sender, RoutedEventArgs e)
        {
            this.Grid_SelectionChanged(sender, null);
        }
        /// <summary>
        /// Delete is enabled for any selection, move up is disabled on the first row, and move down
        /// is disabled on the last. With 3 rows and index 2 selected, delete and up are on and down
        /// is off. With a single row, both moves are off. Neither argument is read, which is why
        /// the callers pass null.
        /// </summary>
        private void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.Grid.SelectedItem != null && this.Grid.SelectedIndex >= 0)
            {
                this.btnDelete.IsEnabled = true;
                if (this.Grid.SelectedIndex == 0)
                {
                    this.btnMoveUp.IsEnabled = false;
                }
                else
                {
                    this.btnMoveUp.IsEnabled = true;
                }
                if (this.Grid.SelectedIndex == this.Grid.Items.Count - 1)
                {
                    this.btnMoveDown.IsEnabled = false;
                }
                else
                {
                    this.btnMoveDown.IsEnabled = true;
                }
            }
            else
            {
                this.btnDelete.IsEnabled = false;
                this.btnMoveUp.IsEnabled = false;
                this.btnMoveDown.IsEnabled = false;
            }
        }
        public event RoutedEventHandler ClickAddButton;
        public event RoutedEventHandler ClickMoveUpButton;
        public event RoutedEventHandler ClickMoveDownButton;
        public event RoutedEventHandler ClickDeleteButton;
        public event System.Windows.Input.MouseButtonEventHandler PreviewClickDeleteButton;
        /// <summary>
        /// Each OnX handler only forwards the click to subscribers, so with no subscribers the
        /// click does nothing.
        /// </summary>
        private void OnAdd(object sender, RoutedEventArgs e)
        {
            if (this.ClickAddButton != null)
            {
                this.ClickAddButton(sender, e);
            }
        }
        private void OnDelete(object sender, RoutedEventArgs e)
        {
            if (this.ClickDeleteButton != null)
            {
                this.ClickDeleteButton(sender, e);
            }
        }
        private void OnMoveUp(object sender, RoutedEventArgs e)
        {
              if (this.ClickMoveUpButton != null)
            {
                this.ClickMoveUpButton(sender, e);
            }
            // State is recomputed after the host's handler has run, so the buttons match the
            // selection as it stands after the move. For example, a row that is now at index 0
            // disables move up.
            Grid_SelectionChanged(null, null);
        }
        private void OnMoveDown(object sender, RoutedEventArgs e)
        {
             if (this.ClickMoveDownButton != null)
            {
                this.ClickMoveDownButton(sender, e);
            }
            Grid_SelectionChanged(null, null);
        }
        /// <summary>
        /// In WPF the preview mouse-down fires before the button's Click, so a host can act before
        /// ClickDeleteButton is raised.
        /// </summary>
        private void OnDeletePreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.PreviewClickDeleteButton != null)
            {
                this.PreviewClickDeleteButton(sender, e);
            }
        }
    }
}
