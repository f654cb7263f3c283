using System.Windows;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.DataAccess;
using FendeVel.Framework.Logging;
using Microsoft.Practices.Composite.Events;

namespace FendeVel.Unity.DatabaseConnection.Views
{
    /// <summary>
    /// The presenter for the DatabaseConnectionPanel
    /// </summary>
    internal class DatabaseConnectionSummaryPortletPresenter
        : IEntityDetailsPresenter, IViewPresenter
    {
        /// <summary>
        /// The first text from the View
        /// </summary>
        protected string Text1 { get; set; }

        #region Constructor and Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view">A view instance</param>
        public DatabaseConnectionSummaryPortletPresenter(IDatabaseConnectionPortletView view)
        {
            // The view is fixed at construction. Header is never assigned, so it stays null.
            this.View = view;
        }

        #endregion

        #region IEntityDetailsPresenter Members

        /// <summary>
        /// See IEntityDetailsPresenter
        /// </summary>
        public object Header { get; private set; }

        #endregion

        #region IViewPresenter Members

        /// <summary>
        /// See IViewPresenter
        /// </summary>
        public object View { get; private set; }

        #endregion
    }
}
