/*
 * Hosts a WPF tree of database items and reports its selection and default action to listeners
 * through events. The model given to it becomes the control's DataContext, which its bindings
 * resolve against. tree_SelectedItemChanged forwards the entity of a selected DatabasesItemPM, or
 * an argument-less SelectionEventArgs for any other node. Double-click and Return both raise
 * DefaultAction with that entity. DBCommands is only held here for others to read.
 */
namespace FendeVel.Unity.DatabaseConnection.Views.DatabaseTreeView
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Key = System.Windows.Input.Key; // Objects holds a Key too
    using Common;
    using Common.Commands;
    using Objects;
    using PresentationModels;
    using FendeVel.Unity.Common.Controls.Tree;
    using FendeVel.Unity.Common.Views.DatabaseConnection;
    
    /// <summary>
    /// Interaction logic for DatabaseTreeView.xaml
    /// </summary>
    public partial class DatabaseTreeView :
        UserControl, IDatabaseTreeView
    {
        public DatabaseTreeView()
        {
            InitializeComponent();
        }

        #region IDatabaseTreeView Members

        /// <summary>
        /// Write-only. The value goes straight into DataContext, so it can be read back only
        /// through DataContext and bindings, not through this property.
        /// </summary>
        public object Model
        {
            set
            {
                this.DataContext = value;
            }
        }

        #endregion

        #region ISelectionProvider Members

        /// <summary>
        /// Each read builds a new one-element list from the tree's current SelectedItem. With
        /// nothing selected, that element is null and Count is still 1.
        /// </summary>
        public System.Collections.IList SelectedItems
        {
            get
            {
                return new List<object> {this.tree.SelectedItem};
            }
            set
            {
            }
        }

        public event SelectionEventHandler SelectionChanged;

        /// <summary>
        /// A node that is not a DatabasesItemPM, including a cleared selection, still notifies
        /// listeners, with an empty SelectionEventArgs instead of an entity.
        /// </summary>
        private void tree_SelectedItemChanged(Object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            if (SelectionChanged != null)
            {
                if (tree.SelectedItem is DatabasesItemPM)
                {
                    DatabasesItemPM node = tree.SelectedItem as DatabasesItemPM;
                    SelectionChanged(this, new SelectionEventArgs(node.Entity));
                }
                else
                {
                    SelectionChanged(this, new SelectionEventArgs());
                }
            }
        }

        #endregion

        #region IDefaultActionProvider Members

        public event DefaultActionEventHandler DefaultAction;

        /// <summary>
        /// Double-click and Return do the same thing. DefaultAction is raised only when something
        /// is subscribed.
        /// </summary>
        private void tree_MouseDoubleClick(System.Object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (tree.SelectedItem is DatabasesItemPM && DefaultAction != null)
            {
                DatabasesItemPM node = tree.SelectedItem as DatabasesItemPM;
                DefaultAction(this, new DefaultActionEventArgs(node.Entity));
            }
        }

        /// <summary>
        /// PreviewKeyDown tunnels to this control before the tree handles the key. e.Handled is
        /// never set, so the tree still receives Return after DefaultAction is raised. Other keys
        /// pass through untouched.
        /// </summary>
        private void tree_PreviewKeyDown(System.Object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (tree.SelectedItem is DatabasesItemPM && DefaultAction != null)
                {
                    DatabasesItemPM node = tree.SelectedItem as DatabasesItemPM;
                    DefaultAction(this, new DefaultActionEventArgs(node.Entity));
                }
            }
        }

        #endregion

        public IDatabaseConnectionCommands DBCommands { get; set; }
    }
}
