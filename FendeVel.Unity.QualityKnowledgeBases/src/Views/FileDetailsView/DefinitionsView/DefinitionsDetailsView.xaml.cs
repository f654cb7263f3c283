/*
 * Code-behind for the definitions grid view. It hands the grid, its selection and several region
 * and data-context setters to a presenter. The command lists passed in are turned into menu items
 * under two action menus. Switching to grouping by data type hides the data type column, swaps the
 * name template and turns off sorting. Double clicks, selection changes and becoming visible are
 * passed on as the view's own events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Miscellaneous;
using System.Windows.Threading;
using System.Threading;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Controls;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.DefinitionsView
{
    /// <summary>
    /// Interaction logic for DefinitionsDetailsView.xaml
    /// </summary>
    public partial class DefinitionsDetailsView : UserControl, IDefinitionsDetailsView
    {
        #region Prop and Var
        /// <summary>
        /// Captured in the constructor from the creating thread, and used to defer scrolling until
        /// after layout.
        /// </summary>
        Dispatcher uiDispatcher;

        private bool groupDefsByDataType;
        #endregion

        #region Events
        /// <summary>
        /// Fire when a row was double-clicked.
        /// </summary>
        public event EventHandler DoubleClickOnRow;
        #endregion

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="DefinitionsDetailsView"/> class.
        /// </summary>
        public DefinitionsDetailsView()
        {
            InitializeComponent();
            defList.InputBindings.Add(new KeyBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.Delete)));

            uiDispatcher = Dispatcher.CurrentDispatcher;

            DataGridHelper.ApplySystemCulture(defList);
        } 
        #endregion

        #region IDefinitionsDetailsView Members

        /// <summary>
        /// Sets the progress bar's view.
        /// </summary>
        /// <value>The progress bar view.</value>
        public object ProgressBarView
        {
            set { PBarRegion.Content = value; }
        }

        /// <summary>
        /// Sets the commands list.
        /// </summary>
        /// <value>The commands.</value>
        public object Commands
        {
            set 
            {
                // One commands object serves as DataContext for both toolbars and the grid's
                // context menu.
                qkbToolbar.DataContext = value;
                toolbar.DataContext = value;
                GridContextMenu.DataContext = value;
            }
        }

        /// <summary>
        /// Gets the grid.
        /// </summary>
        /// <value>The grid</value>
        public DataGrid Grid
        {
            get { return defList; }
        }
        
        /// <summary>
        /// Sets the find pane.
        /// </summary>
        /// <value>The find pane</value>
        public object FindPane 
        {
            set { FindPaneRegion.Content = value; }
        }

        /// <summary>
        /// Gets the selected items.
        /// </summary>
        /// <value>The selected items.</value>
        public IList SelectedItems 
        {
            get { return defList.SelectedItems; }
            // Only the first element of the given list is selected. A null or empty list leaves
            // the current selection unchanged.
            set 
            {
                if (value != null && value.Count > 0)
                {
                    defList.SelectedItem = value[0];
                    if (null != defList.SelectedItem && defList.IsVisible)
                    {
                        // Scrolling waits for Loaded priority and calls UpdateLayout first, so the
                        // row can be brought into view. It is queued only when the item was
                        // actually selected and the grid is visible.
                        uiDispatcher.BeginInvoke(DispatcherPriority.Loaded, (ThreadStart)delegate()
                        {
                            defList.UpdateLayout();
                            defList.ScrollIntoView(defList.SelectedItem);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Sets the data type commands.
        /// </summary>
        /// <value>The data type commands.</value>
        public IList<IVisualCommand> DataTypeCommands
        {
            set
            {
                PopulateMenuItem(datatypeActionMenu, value, "BoundCheckedOverriddableMenuItemStyle");
            }
        }

        /// <summary>
        /// Sets the type commands.
        /// </summary>
        /// <value>The type commands.</value>
        public IList<IVisualCommand> TypeCommands 
        {
            set
            {
                PopulateMenuItem(typeActionMenu, value, "BoundCheckedMenuItemStyle");
            }
        }

        /// <summary>
        /// The menu is cleared first, so a null list leaves it empty. The style is looked up even
        /// then. Each command becomes a MenuItem with the command as its DataContext.
        /// </summary>
        private void PopulateMenuItem(MenuItem target, IList<IVisualCommand> value, string styleKey) 
        {
            target.Items.Clear();

            var style = FindResource(styleKey) as Style;

            if (value == null)
            {
                return;
            }

            foreach (var command in value)
            {
                target.Items.Add(new MenuItem()
                {
                    DataContext = command,
                    Style = style
                });
            }

            // The separator goes at index 1, after the first command: commands A, B, C give A,
            // separator, B, C.
            target.Items.Insert(1, new SuperSeparator());
        }
        
        /// <summary>
        /// Sets the model.
        /// </summary>
        /// <value>The model.</value>
        public object Model 
        {
            set 
            {
                // The same model object becomes DataContext for all five areas, so they bind to
                // one presentation model.
                countRegion.DataContext = value;
                GridContainer.DataContext = value;
                pbContainer.DataContext = value;
                DefTypeSelector.DataContext = value;
                DataTypeSelector.DataContext = value;
            }
        }

        /// <summary>
        /// Sets a value indicating whether [group defs by data type].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [group defs by data type]; otherwise, <c>false</c>.
        /// </value>
        public bool GroupDefsByDataType
        {
            set
            {
                // Only a real change does anything. The field starts false, so the ungrouped
                // layout is whatever the markup defines.
                if (groupDefsByDataType != value)
                {
                    groupDefsByDataType = value;

                    // Grouped mode hides the data type column, uses the group icon template for
                    // names and disables user sorting on every column; ungrouped mode reverses all
                    // three.
                    dataTypeCol.Visibility = value ?
                        Visibility.Collapsed : Visibility.Visible;
                    DataTemplate idTemplate;
                    if (value)
                    {
                        idTemplate = (DataTemplate)FindResource("QKBGroupDefinitionIconLabel");
                    }
                    else
                    {
                        idTemplate = (DataTemplate)FindResource("QKBDefinitionIconLabel");
                    }
                    nameCol.CellTemplate = idTemplate;

                    foreach (var col in defList.Columns)
                    {
                        col.CanUserSort = !value;
                    }
                }
            }
        }

        /// <summary>
        /// Fired when the view is Loaded
        /// </summary>
        public event EventHandler Loaded;

        /// <summary>
        /// Fires when selection in <b>Grid</b> changed.
        /// </summary>
        public event SelectionEventHandler SelectionChanged;
        #endregion

        #region Event Handings
        void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (DoubleClickOnRow != null)
            {
                DoubleClickOnRow(sender, e);
            }
        }

        void OnGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (null != SelectionChanged)
            {
                // Only the newly added items are reported; removals are not passed on.
                SelectionChanged(this, new SelectionEventArgs(e.AddedItems));
            }
        }

        /// <summary>
        /// Despite its name, this handles a boolean property change. It raises Loaded, with null
        /// arguments, only when the new value is true and the control's Visibility is Visible.
        /// </summary>
        void OnLoaded(object sender, DependencyPropertyChangedEventArgs e) 
        {
            if (Loaded != null && Visibility == System.Windows.Visibility.Visible &&
                (bool)e.NewValue)
            {
                Loaded(this, null);
            }
        }
        #endregion

        void OnComboBoxKeyDown(object sender, KeyEventArgs e)
        {
            var cb = sender as ComboBox;

            // Up or Down on a closed combo box opens its drop-down list.
            if (cb != null && (e.Key == Key.Up || e.Key == Key.Down)) 
            {
                if (!cb.IsDropDownOpen)
                {
                    cb.IsDropDownOpen = true;
                }
            }
        }
    }
}
