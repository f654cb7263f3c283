/*
 * Opens or brings back a table view whenever an OpenEntityEvent carries a table or a column. A
 * column is mapped to its table. If a view for a table with the same ID is already among the
 * visuals, that view is activated; otherwise a presenter is resolved from a new child container
 * holding the table, and then shown. For a column, the column's name is then published as
 * SelectColumnEvent at background dispatcher priority, and table presenters handle it by switching
 * to their columns tab.
 */
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    public class ShowTableViewManager
    {
        #region Fields (4)

        private IVisualsManager _mgrVisuals;
        private IEventAggregator _aggregator;
        private IUnityContainer _container;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// The subscription below runs on the UI thread, keeps a strong reference to this manager,
        /// and is filtered by CanShowTableView, so only tables and columns reach ShowTableView.
        /// </summary>
        public ShowTableViewManager(IVisualsManager mgrVisuals, IEventAggregator aggregator, IUnityContainer container)
        {
            _mgrVisuals = mgrVisuals;
            _aggregator = aggregator;
            _container = container;

            //Done in order for DataTable to StayInScope with the WeakReferences associated with Composite GetEvents.
            _aggregator.GetEvent<OpenEntityEvent>().Subscribe(ShowTableView, ThreadOption.UIThread, true, CanShowTableView);
        }
        #endregion Constructors

        #region Methods (4)

        /// <summary>
        /// Logger named after this class's namespace.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);

        private bool CanShowTableView(IEntity it)
        {
            // Filter for the subscription: null and any entity other than ITable or IColumn are
            // ignored.
            if (it == null) return false;

            return (it is ITable || it is IColumn);
        }

        private void ShowTableView(IEntity it)
        {
            if (!CanShowTableView(it)) return;

            IEntity entity = it;

            //Check to see if it is column and select view to show based on type
            if (it is IColumn)
            {
                // A column opens, or reuses, the view of its owning table; `it` still holds the
                // column for the selection step.
                entity = ((IColumn)it).Table;
            }

            //Is the view already active? If so activate it and return
            foreach (IVisualPresenter vp in _mgrVisuals.Visuals)
            {
                // Views are matched by table ID. For example, opening a column of a table that is
                // already open activates that view and then queues selection of the column.
                IShowTablePresenter tp = vp as IShowTablePresenter;
                if (null != tp && (tp.Table.ID == entity.ID))
                {
                    _mgrVisuals.ActivateVisual(tp);
                    if (it is IColumn)
                    {
                        //Scroll is lost if the selection is changed too soon.
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                        new SelectColumnDelegate(SelectColumn), it.Name);
                    }
                    return;
                }
            }

            // Each view gets its own child container, so the ITable registered below is injected
            // into that view's presenter without affecting other views.
            IUnityContainer childContainer = _mgrVisuals.CreateChildContainer();

            try
            {
                // The entity is registered both as IEntity and as ITable.
                childContainer.RegisterInstance(entity);
                childContainer.RegisterInstance((ITable)entity);

                IShowTablePresenter presenter = childContainer.Resolve<IShowTablePresenter>();

                _mgrVisuals.ShowVisual(presenter);

                log.Info("Opened table view: " + entity.ID);

                //Scroll is lost if the selection is changed too soon.
                if (it is IColumn)
                {
                    // Queued at background priority so that it runs after the dispatcher's pending
                    // higher-priority work, such as layout of the new view.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                    new SelectColumnDelegate(SelectColumn), it.Name);
                }
            }
            catch (Exception ex)
            {
                // The error is logged, not rethrown, and the child container is disposed together
                // with its registrations.
                log.Error("Opening table view:", ex);

                childContainer.Dispose();
            }
        }

        private void SelectColumn(string colName)
        {
            // Broadcasts the column name to all subscribed table presenters.
            _aggregator.GetEvent<SelectColumnEvent>().Publish(colName);
        }

        /// <summary>
        /// Typed delegate that lets SelectColumn and its argument be passed to
        /// Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void SelectColumnDelegate(string colName);

        #endregion Methods
    }
}
