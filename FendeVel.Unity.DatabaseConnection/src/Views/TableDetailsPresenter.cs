/*
 * Minimal details presenter that exposes a table details view as its View, subscribes to that
 * view's DefaultAction event and keeps the event aggregator.
 */
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views;
using Microsoft.Practices.Composite.Events;

namespace FendeVel.Unity.DatabaseConnection.Views
{
    public class TableDetailsPresenter : IEntityDetailsPresenter, IViewPresenter
    {
        private IEventAggregator aggregator;
        
        public TableDetailsPresenter(IEntity folder, ITableDetailsView view, IEventAggregator aggregator)
        {
            view.DefaultAction += DefaultActionHandler;
            View = view;
            this.aggregator = aggregator;
        }

        void DefaultActionHandler(object source, DefaultActionEventArgs e)
        {
        }

        /// <summary>
        /// Set once in the constructor to the view passed in.
        /// </summary>
        public object View
        {
            get;
            private set;
        }
    }
}
