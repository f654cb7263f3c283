/*
 * Code-behind for the table details portlet; its model is simply its DataContext, so bindings in
 * the markup resolve against that model.
 */
using System.Windows.Controls;

using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.DatabaseConnection.Models;
using FendeVel.Unity.DatabaseConnection.Properties;

namespace FendeVel.Unity.DatabaseConnection.Views
{
    public partial class TableDetailsPortletView : UserControl, ITableDetailsPortletView
    {
        public TableDetailsPortletView()
        {
            InitializeComponent();
        }

        public ITableDetailsPortletModel Model
        {
            // The cast throws if DataContext holds anything other than an
            // ITableDetailsPortletModel.
            get { return (ITableDetailsPortletModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
