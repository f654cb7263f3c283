/*
 * Displays the saved-credentials list and reports selection and double-click to its presenter
 * through SelectionChanged and ConnectionClicked. The presenter sets the data context and the item
 * source through write-only properties.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    /// <summary>
    /// Interaction logic for ManageOdbcCredentialsView.xaml
    /// </summary>
    public partial class ManageOdbcCredentialsView : UserControl, IManageOdbcCredentialsView, ISelectionProvider
    {
	    private IList _selectedItems;
	    private IOdbcSaveCredentialsInfo _selectedItem;

        public ManageOdbcCredentialsView()
        {
            InitializeComponent();
        }

	    #region ISelectionProvider Members

	    public event SelectionEventHandler SelectionChanged;

	    public IList SelectedItems
	    {
		    // The getter reads the list control's live selection, while the setter stores into a
		    // separate field, so a value assigned here is not what later reads return.
		    get { return outputFields.SelectedItems; }
		    set { _selectedItems = value; }
	    }

	    public IOdbcSaveCredentialsInfo SelectedItem
	    {
		    get { return _selectedItem; }
		    set { _selectedItem = value; }
	    }

	    #endregion
	    private void _connectionsTable_SelectionChanged(object sender, SelectionChangedEventArgs e)
	    {
		    SelectedItems = e.AddedItems;
		    // Count and the index below therefore use the control's current selection. When
		    // nothing is selected, the method returns without raising SelectionChanged.
		    if (SelectedItems.Count == 0)
		    {
			    return;
		    }

		    var okConn = SelectedItems[0] as IOdbcSaveCredentialsInfo;
		    if (okConn != null)
		    {
				if (SelectionChanged != null)
					SelectionChanged(this, new SelectionEventArgs(SelectedItems));
			    // SelectedItem is set after the event is raised; once it is non-null, a
			    // double-click raises ConnectionClicked.
			    SelectedItem = okConn;
		    }
	    }



	    private void outputFields_MouseDoubleClick(object sender, MouseButtonEventArgs e)
	    {
		    if (SelectedItem != null)
		    {
			    if (ConnectionClicked != null)
				    ConnectionClicked(this, new DefaultActionEventArgs(outputFields.SelectedItems));
		    }
	    }

        #region IRSSConnectionsDialogView Members

	    public IManageOdbcCredentialsPresenter Model
	    {
		    set
		    {
			    DataContext = value;
		    }
	    }

	    public Collection<IOdbcSaveCredentialsInfo> OdbcSavedConnections
	    {
		    // Each reload passes a new collection, which replaces the items source outright.
		    set { outputFields.ItemsSource = value; }
	    }
	    public event DefaultActionEventHandler ConnectionClicked;

	    #endregion
    }
}
