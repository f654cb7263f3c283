/*
 * Report tab for an entity's details view. As with the notes and properties tabs, it is its own
 * presenter: View returns the control and Header returns a resource string. Any report content
 * lives in the XAML.
 */
using System.Windows.Controls;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.Common.Presenters;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Database;
using FendeVel.Unity.DataAccess;
using FendeVel.Framework.Logging;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.DatabaseConnection.Views
{
    /// <summary>
    /// Interaction logic for DatabaseConnectionReportTab.xaml
    /// </summary>
    public partial class DatabaseConnectionReportTab
        : UserControl, IEntityDetailsTabPresenter
    {
        #region Constructor and Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public DatabaseConnectionReportTab()
        {
            // Creates the controls declared in the XAML for this tab.
            InitializeComponent();
        }

        #endregion

        #region IEntityDetailsTabPresenter Members

        /// <summary>
        /// See IEntityDetailsTabPresenter
        /// </summary>
        public object View
        {
            get
            {
                // The caller receives the control itself as the view to place in the tab.
                return this;
            }
        }

        /// <summary>
        /// See IEntityDetailsTabPresenter
        /// </summary>
        public object Header
        {
            get
            {
                return Properties.Resources.DatabaseConnectionReportTabTitle;
            }
        }

        #endregion
    }
}
