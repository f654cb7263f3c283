using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FendeVel.Unity.DatabaseConnection.Views.SelectTables
{
    /// <summary>
    /// Interaction logic for SelectTablesView.xaml
    /// </summary>
    public partial class SelectTablesView : UserControl, ISelectTablesView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectTablesView"/> class.
        /// </summary>
        public SelectTablesView()
        {
            InitializeComponent();
        } //  End constructor

        #region ISelectTableView Members

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        public object Model
        {
            // The model is the DataContext, so bindings in the XAML resolve against whatever is
            // assigned here.
            get
            {
                return DataContext;
            }

            set
            {
                DataContext = value;
            } //  End set
        } //  End property

        /// <summary>
        /// Gets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public object SelectedItem
        {
            get
            {
                return _tree.SelectedItem;
            } //  End get
        } //  End property

        #endregion

        #region IView Members

        /// <summary>
        /// Occurs when the selection changes.
        /// </summary>
        public event SelectionEventHandler SelectionChanged;

        /// <summary>
        /// Occurs when user makes a selection in the view.
        /// </summary>
        public event DefaultActionEventHandler DefaultAction;
        #endregion

        /// <summary>
        /// Handles the MouseDown event of the _filterDescription control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void _filterDescription_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the filter text only raises FilterClicked; the presenter decides what
            // happens next.
            if (this.FilterClicked != null)
            {
                this.FilterClicked(this, EventArgs.Empty);
            }
        }

        #region Internal Members
        /// <summary>
        /// Handles the SelectedItemChanged event of the tree control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedPropertyChangedEventArgs&lt;System.Object&gt;"/> instance containing the event data.</param>
        private void _tree_SelectedItemChanged(object sender,
            RoutedPropertyChangedEventArgs<object> e)
        {
            // Raised for every change, including when the selection is cleared, so handlers must
            // accept a null SelectedItem.
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this,
                    new SelectionEventArgs(SelectedItem));
            } //  End if
        } //  End method

        /// <summary>
        /// Handles the MouseDoubleClick event of the _tree control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void _tree_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click anywhere in the tree raises this with the current selection, which
            // may be null or a non-leaf node.
            if (this.DefaultAction != null)
            {
                this.DefaultAction(this,
                    new DefaultActionEventArgs(SelectedItem));
            } //  End if
        }
        #endregion



        #region ISelectTablesView Members

        /// <summary>
        /// Occurs when the filter button is clicked.
        /// </summary>
        public event EventHandler FilterClicked;

        #endregion
    } //  End class
} //  End namespace
