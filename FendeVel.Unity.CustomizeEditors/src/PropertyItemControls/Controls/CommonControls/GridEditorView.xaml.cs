/*
 * Property-item view that edits a list in a data grid. Toolbar add and delete act on the grid
 * directly. Move up and move down are bounds-checked here, then handed to the presentation model
 * cast as IListEditorViewPM. Row check boxes write IsChecked into their row model inside a
 * BeginEdit/EndEdit pair, and the ignorePMChanged flag keeps OnTargetUpdated from resetting the
 * box while that write runs. GridEntity is a plain row holder with a name, description, index and
 * optional long format.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.Controls;
using System.Windows.Controls.Primitives;
using FendeVel.Unity.CustomizeEditors.Controls.TokenMapping;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls
{
    /// <summary>
    /// Interaction logic for GridEditorView.xaml
    /// </summary>
    public partial class GridEditorView : PropertyItemViewBase
    {
        /// <summary>
        /// This is true only while checkBoxCheckedOrUnchecked writes to a row model, and
        /// OnTargetUpdated returns early while it is set.
        /// </summary>
        private bool ignorePMChanged = false;
        public GridEditorView(IPropertyItemViewPM pm)
            : base(pm)
        {
            InitializeComponent();
            // The toolbar only raises these events, and the handlers below decide what each button
            // does on this grid.
            toolBar.ClickAddButton += new RoutedEventHandler(toolBar_ClickAddButton);
            toolBar.ClickDeleteButton += new RoutedEventHandler(toolBar_ClickDeleteButton);
            toolBar.ClickMoveDownButton += new RoutedEventHandler(toolBar_ClickMoveDownButton);
            toolBar.ClickMoveUpButton += new RoutedEventHandler(toolBar_ClickMoveUpButton);
        }
        
        void toolBar_ClickMoveUpButton(object sender, RoutedEventArgs e)
        {
            this.MoveItem(grid.SelectedIndex, true);
        }
        /// <summary>
        /// Index -1 means no row is selected. Moving up from index 0 gives otherIndex -1, and
        /// moving down from the last row gives otherIndex equal to Count, so both are skipped. For
        /// example, index 2 moving up asks the model to move row 2 to row 1.
        /// </summary>
        private void MoveItem(int index, bool isUp)
        {
            if (index != -1 && index < grid.Items.Count)
            {
                int otherIndex = (isUp ? index - 1 : index + 1);
                // The cast requires the view's model to implement IListEditorViewPM, otherwise it
                // throws InvalidCastException.
                if (otherIndex != -1 && otherIndex < grid.Items.Count)
                {
                    ((IListEditorViewPM)this.pm).Move(index, otherIndex);
                }
            }
        }
        void toolBar_ClickMoveDownButton(object sender, RoutedEventArgs e)
        {
            this.MoveItem(grid.SelectedIndex, false);
        }
        void toolBar_ClickDeleteButton(object sender, RoutedEventArgs e)
        {
            grid.Delete();
        }
        void toolBar_ClickAddButton(object sender, RoutedEventArgs e)
        {
            grid.AddNewRow();
        }
        /// <summary>
        /// Only check boxes whose DataContext is both an AbstractEditRowItemPM and an
        /// ICheckableItem are handled, and any other data context is ignored.
        /// </summary>
        private void checkBoxCheckedOrUnchecked(object sender, RoutedEventArgs e)
        {
            if (((CheckBox)sender).DataContext is AbstractEditRowItemPM && ((CheckBox)sender).DataContext is ICheckableItem)
            {
                AbstractEditRowItemPM pm = ((CheckBox)sender).DataContext as AbstractEditRowItemPM;

                // When the model already holds the box's value, for example right after
                // OnTargetUpdated copied the model value into the box, no second edit is opened.
                if (((ICheckableItem)pm).IsChecked == ((CheckBox)sender).IsChecked)
                    return;

                try
                {
                    ignorePMChanged = true;
                    // The model change is wrapped in BeginEdit/EndEdit, and an indeterminate box
                    // (null) is stored as false.
                    pm.BeginEdit();
                    ((ICheckableItem)pm).IsChecked = ((CheckBox)sender).IsChecked ?? false;
                }
                finally
                {
                    // The flag is cleared before EndEdit, so target updates raised while the edit
                    // commits are checked by OnTargetUpdated again.
                    ignorePMChanged = false;
                    pm.EndEdit();
                }
            }
        }

        /// <summary>
        /// When a row check box's binding target is updated from a model change made outside this
        /// view, the box is forced to the model's IsChecked value.
        /// </summary>
        private void OnTargetUpdated(object sender, DataTransferEventArgs args)
        {
            // if there is a modification of the source PM, we need to
            // check if the source and target are consistent
            if (ignorePMChanged)
                return;

            if (((CheckBox)sender).DataContext is AbstractEditRowItemPM && ((CheckBox)sender).DataContext is ICheckableItem)
            {
                AbstractEditRowItemPM pm = ((CheckBox)sender).DataContext as AbstractEditRowItemPM;

                if (((CheckBox)sender).IsChecked != ((ICheckableItem)pm).IsChecked)
                {
                    ((CheckBox)sender).IsChecked = ((ICheckableItem)pm).IsChecked;
                }
            }
        }
        /// <summary>
        /// Columns are supplied from code after construction. InsertColumn throws if index is
        /// outside 0..Count.
        /// </summary>
        public void AddColumn(DataGridColumn column)
        {
            this.grid.Columns.Add(column);
        }
        public void InsertColumn(int index, DataGridColumn item)
        {
            this.grid.Columns.Insert(index, item);
        }
    }

    /// <summary>
    /// LongFormat stays null unless the four-argument constructor is used.
    /// </summary>
    public class GridEntity
    {
        public string Name
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }
        public int Index
        {
            get;
            set;
        }
        public string LongFormat
        {
            get;
            set;
        }
        public GridEntity(string name, string description, int index)
        {
            this.Name = name;
            this.Description = description;
            this.Index = index;
        }
        public GridEntity(string name, string description, int index, string longFormat)
            : this(name, description, index)
        {
            this.LongFormat = longFormat;
        }
    }
}
