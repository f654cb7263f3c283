using System.ComponentModel;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Repository;
using FendeVel.Unity.Serializer;

namespace FendeVel.Unity.DatabaseConnection.Objects
{
    /// <summary>
    /// An object type that defines a database container
    /// </summary>
    public class DatabaseContainerObject : AbstractSerializable, IDatabaseContainer
    {
        #region Fields
        private string _type;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseContainerObject"/> class.
        /// </summary>
        public DatabaseContainerObject() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseContainerObject"/> class.
        /// </summary>
        /// <param name="name">The database container name.</param>
        /// <param name="dbase">The database connection object that refers to this database container.</param>
        /// <param name="type">The database container type.</param>
        /// <param name="catalog">The database container catalog.</param>
        public DatabaseContainerObject(string name, IDatabaseConnection dbase, string type, string catalog)
        {
            // DBase is read on the next line, so a null dbase throws there.
            Name = name;
            DBase = dbase;
            _type = type;
            Catalog = catalog;
            // Example: database "DB1", type "SCHEMA", name "dbo" gives "DB1.SCHEMA.dbo". Assigning
            // PathURI later replaces this.
            ID = DBase.Name + "." + Type + "." + Name;
        }

        /// <summary>
        /// Gets or sets the name of a catalog.
        /// </summary>
        /// <value>The name of a catalog.</value>
        public string Catalog { get; set; }

        /// <summary>
        /// Gets or sets the associated database connection object.
        /// </summary>
        /// <value>The associated database connection object.</value>
        public IDatabaseConnection DBase { get; set; }

        /// <summary>
        /// Gets or sets the type of the entity.
        /// </summary>
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                // Unlike the model classes, this setter raises no PropertyChanged.
                if (_type == value) return;
                _type = value;
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the URI object.
        /// </summary>
        /// <value>The URI data object.</value>
        public IDataURI PathURI
        {
            get { return pathURI; }
            set
            {
                pathURI = value;
                ID = pathURI.ToString();
            }
        }

        private IDataURI pathURI;
        public string ID { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
