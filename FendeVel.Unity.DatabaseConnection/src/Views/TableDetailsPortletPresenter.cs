/*
 * Builds the table summary portlet, which always sits on the secondary side of the portlet
 * container. The constructor gives the view its model and gives the model the table and the
 * database connection service resolved from the container. It then loads the table's columns, adds
 * federation DSN details when the service reports a federation table, and refreshes the model. Any
 * exception from that loading is shown in an error message box and not rethrown, so the presenter
 * is still created.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;

using Microsoft.Practices.Unity;

using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using FendeVel.Unity.DatabaseConnection.Models;
using FendeVel.Unity.DatabaseConnection.Objects;
using FendeVel.Unity.DatabaseConnection.Properties;

namespace FendeVel.Unity.DatabaseConnection.Views
{
    public class TableDetailsPortletPresenter : IEntitySummaryPortletPresenter, IPortletPresenter, INotifyPropertyChanged
    {
        private ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);

        private IDatabaseConnectionService _dbSvc;
        private ITableDetailsPortletView _view;
        private ITableDetailsPortletModel _model;
        private IMessageBoxService _svcMessageBox;

        public PortletsContainerSide Side
        {
            get
            {
                return PortletsContainerSide.Secondary;
            }
        }

        public object Header
        {
            get;
            private set;
        }

        public object View
        {
            get;
            private set;
        }


        /// <summary>
        /// The IEntity is cast to ITable outside the try block, so any other entity type throws
        /// InvalidCastException before loading begins.
        /// </summary>
        public TableDetailsPortletPresenter(IUnityContainer container, IEntity table, ITableDetailsPortletView view, IMessageBoxService svcMessageBox, ITableDetailsPortletModel model)
        {
            this._svcMessageBox = svcMessageBox;
            Header = Properties.Resources.TableDetailsPortletViewTitle;
            View = view;
            view.Model = model;
            _view = view;
            _dbSvc = container.Resolve<IDatabaseConnectionService>();
            _model = model;
            model.DatabaseService = _dbSvc;
            model.Table = (ITable)table;

            try
            {
                _dbSvc.getTableService().GetColumns(_model.Table);
                if (_dbSvc.IsFederationTable(_model.Table))
                {
                    _dbSvc.EnhanceFederationDsnTable(_model.Table);
                }
                // The model refresh runs last, after the columns and any federation details have
                // been filled in.
                _model.Refresh();
            }
            catch (Exception e)
            {
                _svcMessageBox.Show(e.Message, Resources.ConnectionErrorMessage, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }
}
