/*
 * Properties tab for an entity's details view. IEntityDetailsTabPresenter is met by the control
 * itself: View returns this and Header returns a resource string. The layout is declared entirely
 * in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Presenters;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.DataAccess;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using FendeVel.Unity.DatabaseConnection.Properties;

namespace FendeVel.Unity.DatabaseConnection.Views
{
    /// <summary>
    /// Interaction logic for DatabaseConnectionPropertiesTab.xaml
    /// </summary>
    public partial class DatabaseConnectionPropertiesTab
        : UserControl, IEntityDetailsTabPresenter
    {
        /// <summary>
        /// CONSTRUCTOR: default
        /// </summary>
        public DatabaseConnectionPropertiesTab()
        {
            // Loads the XAML layout; the tab has no visible content before this call.
            InitializeComponent();
        }

        #region IEntityDetailsTabPresenter Members

        /// <summary>
        /// The View
        /// </summary>
        public object View
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// The TitleBar Header
        /// </summary>
        public object Header
        {
            get
            {
                // Taking the title from Properties.Resources lets it follow the resource culture
                // instead of fixed text.
                return Properties.Resources.DatabaseConnectionPropertiesTabTitle;
            }
        }

        #endregion
    }
}
