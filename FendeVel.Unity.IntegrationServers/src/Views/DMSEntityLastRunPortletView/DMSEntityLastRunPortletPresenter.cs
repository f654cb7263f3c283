/*
 * Shows the most recent run of one entity in the right column of a portlet container. The
 * constructor subscribes to run-started and run-stopped events and loads the history once. Each
 * later event calls Refresh, which asks the server service for the entity's run history and passes
 * the latest run to the view as its model. Dispose removes both subscriptions.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using FendeVel.Unity.IntegrationServers.Events;
using FendeVel.Unity.IntegrationServers.Properties;
using Microsoft.Practices.Unity;
using System;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using System.Collections.Generic;
using Microsoft.Practices.Composite;
using FendeVel.Framework.Logging;
using System.Reflection;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityLastRunPortletView
{
    class DMSEntityLastRunPortletPresenter : IDMSEntityLastRunPortletPresenter
    {
        #region Members
        private IUnityContainer _container;
        private IDMSEntityLastRunPortletView _view;
        private IDMSEntity _dmsEntity;
        private IManagementServersService _serverSvc;
        private IEventAggregator _aggregator;
        private IDMSRunHistory _history;
        #endregion

        #region Constructors
        public DMSEntityLastRunPortletPresenter(IUnityContainer container, IEntity entity, IEventAggregator aggregator, IManagementServersService serverSvc, IDMSEntityLastRunPortletView view)
        {
            _container = container;
            _aggregator = aggregator;
            // ThreadOption.UIThread makes both handlers run on the UI thread, so Refresh can set
            // the view's model directly.
            _aggregator.GetEvent<RunStartedEvent>().Subscribe(this.HandleIncreaseRunCount, ThreadOption.UIThread);
            _aggregator.GetEvent<RunStoppedEvent>().Subscribe(this.HandleDecreaseRunCount, ThreadOption.UIThread);

            _dmsEntity = entity as IDMSEntity;
            _view = view;
            View = _view;
            _serverSvc = serverSvc;
            
            Refresh();

            Header = Properties.Resources.DMSEntityLastRunTitle;
        }
        #endregion

        private void HandleIncreaseRunCount(IDMSEntity source)
        {
            // Reference comparison: only a start event for this exact entity object triggers a
            // reload.
            if (source == _dmsEntity)
            {
                Refresh();
            }
        }
        /// <summary>
        /// Stop events carry a run history, not an entity, and are not filtered, so a run stopping
        /// for any entity reloads this portlet.
        /// </summary>
        private void HandleDecreaseRunCount(IDMSRunHistory source)
        {
            Refresh();
        }
        public void Refresh()
        {
            IEnumerable<IDMSRunHistory> history = _serverSvc.GetRunHistory(_dmsEntity, null);

            // With no runs, the model already on the view stays in place; nothing is cleared.
            if (history.Count() > 0)
            {
                // OrderBy is stable, so Last picks the greatest StartTime and, among equal times,
                // the item that came last in the service's order. For start times 3, 7 and 5, the
                // run with 7 is shown.
                IDMSRunHistory last = history.OrderBy(x => x.StartTime).Last() as IDMSRunHistory;
                _history = last;								 
                _view.Model = _history;
            }
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region IPortletPresenter Members
        public PortletsContainerSide Side
        {
            get
            {
                return PortletsContainerSide.Right;
            }
        }
        public object Header { get; private set; }
        public object View { get; private set; }
        #endregion
        #region IDisposable Members
        public void Dispose()
        {
            _aggregator.GetEvent<RunStartedEvent>().Unsubscribe(this.HandleIncreaseRunCount);
            _aggregator.GetEvent<RunStoppedEvent>().Unsubscribe(this.HandleDecreaseRunCount);
        }
        #endregion
    }
}
