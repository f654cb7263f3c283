using System.Collections.Generic;
using System.Windows.Controls;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Objects;
using Microsoft.Practices.Composite.Events;

namespace FendeVel.Unity.Common.Views
{
    /// <summary>
    /// The collection menu of a list: "Add to New Collection" hands the selected entities to whoever creates
    /// collections, through the shared create event (as the table view hands tables on for a query or a profile).
    /// </summary>
    public class CollectionContextMenuPresenter : ICollectionContextMenuPresenter
    {
        /// <summary>The entity type asked for.</summary>
        public const string CollectionType = "Collection";

        private readonly IEventAggregator aggregator;
        private IList<IEntity> selectedEntities = new List<IEntity>();

        public CollectionContextMenuPresenter(IEventAggregator aggregator)
        {
            this.aggregator = aggregator;
            AddToCollection = new VisualCommand(ExecuteAddToCollection, "Add to New Collection") { IsEnabled = false };
        }

        public VisualCommand AddToCollection { get; private set; }

        /// <summary>A new menu item on each read: a list puts the menu into more than one menu.</summary>
        public MenuItem View
        {
            get { return new MenuItem { Header = AddToCollection.Text, Command = AddToCollection }; }
        }

        public object Button
        {
            get { return new Button { Content = AddToCollection.Text, Command = AddToCollection }; }
        }

        public IList<IEntity> SelectedEntities
        {
            get { return selectedEntities; }
            set
            {
                selectedEntities = value ?? new List<IEntity>();
                AddToCollection.IsEnabled = selectedEntities.Count > 0;
            }
        }

        private void ExecuteAddToCollection()
        {
            var args = new CreateInitializedEntityEventArgs
            {
                Type = CollectionType,
                Data = new List<IEntity>(selectedEntities),
                DefaultName = "New Collection"
            };
            aggregator.GetEvent<CreateInitializedEntityEvent>().Publish(args);
        }
    }
}
