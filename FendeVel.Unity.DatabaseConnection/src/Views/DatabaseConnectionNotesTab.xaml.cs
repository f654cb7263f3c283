/*
 * Notes tab for an entity's details view. The control acts as both presenter and view: View
 * returns the control itself and Header returns a string from the resource file. All of its
 * content comes from the XAML that InitializeComponent loads.
 */
using FendeVel.Unity.DatabaseConnection.Properties;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.Presenters;
using FendeVel.Unity.Common.Views;
using FendeVel.Framework.Logging;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.DatabaseConnection.Views
{
    /// <summary>
    /// Interaction logic for DatabaseConnectionNotesTab.xaml
    /// </summary>
    public partial class DatabaseConnectionNotesTab
        : UserControl, IEntityDetailsTabPresenter
    {
        #region Constructor and Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public DatabaseConnectionNotesTab()
        {
            // Builds the controls declared in the XAML; until this runs the tab is empty.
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
                // The host puts this same instance into the UI, so there is no separate view
                // object.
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
                return Properties.Resources.DatabaseConnectionNotesTabTitle;
            }
        }

        #endregion

    }
}
