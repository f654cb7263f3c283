using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.DatabaseConnection.Objects
{
    /// <summary>
    /// Object encapsulating information to load tree items
    /// </summary>
    internal class LoadDatabaseTreeItemsObject : ILoadDatabaseTreeItems
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadDatabaseTreeItemsObject"/> class.
        /// </summary>
        public LoadDatabaseTreeItemsObject()
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadDatabaseTreeItemsObject"/> class.
        /// </summary>
        /// <param name="selectedEntity">The selected entity.</param>
        /// <param name="itemList">The item list.</param>
        public LoadDatabaseTreeItemsObject(IEntity selectedEntity, IList<IEntity> itemList)
        {
            // Stores references as given. Either value may be null.
            SelectedItem = selectedEntity;
            ItemList = itemList;
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public IEntity SelectedItem { get; set; }
        /// <summary>
        /// Gets or sets the item list.
        /// </summary>
        /// <value>The item list.</value>
        public IList<IEntity> ItemList { get; set; }
    }
}
