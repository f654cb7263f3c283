/*
 * Code-behind for a tree control that shows the folders of one server. Model reads and writes the
 * DataContext. When the tree's selection changes, this class raises SelectionChanged with the
 * newly selected item. SelectedItems always returns a one-element list that holds the tree's
 * current SelectedItem. TransportPresenter reads element 0 of that list to track the selected
 * folder.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Controls.Tree;


namespace FendeVel.Unity.IntegrationServers.Views.TransportView
{
    /// <summary>
    /// Interaction logic for SingleServerTreeView.xaml
    /// </summary>
    public partial class SingleServerTreeView: UserControl, ISingleServerTreeView
    {
        #region Constructors

        public SingleServerTreeView()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public object Model
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }

        public bool FocusContents()
        {
            // Returns whether the tree took focus; TransportPresenter.FindInTree calls this after
            // selecting a found node.
            return this.serverTree.Focus();
        }

        #region ISelectionProvider Members

        public event SelectionEventHandler SelectionChanged;

        public IList SelectedItems
        {
            get
            {
                // Count is always 1, even when nothing is selected; in that case the single entry
                // is null.
                var selectedItems = new List<object>(1);
                selectedItems.Add(this.serverTree.SelectedItem);
                return selectedItems;
            }
            set { }
        }

        #endregion
        #endregion

        #region Methods

        private void serverTree_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            // Raises the event only when there is a subscriber. It passes the tree's current
            // SelectedItem rather than the value in the event args.
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new SelectionEventArgs(this.serverTree.SelectedItem));
            }
        }

        #endregion
    }
}
