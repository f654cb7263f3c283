using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Repository;
using FendeVel.Unity.Serializer;
using SimpleXmlSerializer = System.Xml.Serialization.XmlSerializer;

namespace FendeVel.Unity.DatabaseConnection.Objects
{
    /// <summary>
    /// Table metadata. Columns, keys, indexes and linked tables stay null until something assigns
    /// them, for example the table service during Refresh.
    /// </summary>
    public class Table : AbstractSerializable, ITable
    {
        #region Constructors
        // Constructor
        public Table(string name, ITableService tableService, IDatabaseConnection dbase, 
            string description, string tableType, string dbQuoteCharacter) 
        {
            _tableSVC = tableService;
            Name = name;
            Database = dbase;
            // Never read or changed anywhere else in this class.
            _fPopulated = false;
            Description = description;
            TableType = tableType;
            DbQuoteCharacter = dbQuoteCharacter;
        }
        #endregion Constructors

        #region private memeber fields

        /* ==============================================================
           Note: Table class is tightly related to tableService class
           Every time add any feature to either class, 
           please make sure the memeber copy in
           ValidateAndCopy() in dfTableService.cs doesn't need to change
           ============================================================== */
        private ITableService _tableSVC;

        private bool _bIsCached;

        private IList<IColumn> _lColumns;
        private bool _fPopulated;
        private IList<IKey> _lUniqueKeys;
        private IList<IKey> _lAssociatedForeignKeys;
        private IList<IKey> _lForeignKeys;
        private IKey _primaryKey;
        private IList<IIndex> _lIndexes;
        private IList<ITable> _lLinkedTables;

        #endregion

        #region Properies

        /// <summary>
        /// Gets or sets the database.
        /// </summary>
        /// <value>The database.</value>
        public IDatabaseConnection Database { get; set; }

        /// <summary>
        /// Gets or sets the schema.
        /// </summary>
        /// <value>The schema.</value>
        public IDatabaseContainer Schema { get; set; }

        /// <summary>
        /// Gets or sets whether the table can be updated.
        /// </summary>
        /// <value>If this table can be updated, then it's set to True. Otherwise it's set to False</value>
        public bool IsUpdateTarget { get; set; }

        /// <summary>
        /// Gets the name of the schema.
        /// </summary>
        /// <value>The name of the schema.</value>
        public string SchemaName
        {
            get
            {
                // Gives an empty string rather than null when there is no schema, so callers can
                // pass it straight through.
                if (Schema != null)
                {
                    return Schema.Name;
                }
                else
                {
                    return "";
                }

            }
        }

	    /// <summary>
        /// Gets or sets the collection of columns in the SQL select clause.
	    /// </summary>
        public IList<IColumn> Columns
        {
            get { return _lColumns; }
            set { _lColumns = value; }
        }

        /// <summary>
        /// Gets or sets the list of tables associated with this table.
        /// </summary>
        public IList<ITable> LinkedTables
        {
            get { return _lLinkedTables; }
            set { _lLinkedTables = value; }
        }

        /// <summary>
        /// Gets or sets the collection of foreign keys.
        /// </summary>
        public IList<IKey> ForeignKeys
        {
            get { return _lForeignKeys; }
            set { _lForeignKeys = value; }
        }

        /// <summary>
        /// Gets or sets the list of associated foreign keys.
        /// </summary>
        public IList<IKey> AssociatedForeignKeys
        {
            get { return _lAssociatedForeignKeys; }
            set { _lAssociatedForeignKeys = value; }
        }

        /// <summary>
        /// Gets or sets the list of unqiue keys.
        /// </summary>
        public IList<IKey> UniqueKeys
        {
            get { return _lUniqueKeys; }
            set { _lUniqueKeys = value; }
        }

        /// <summary>
        /// Gets or sets the primary key.
        /// </summary>
        public IKey PrimaryKey
        {
            get { return _primaryKey; }
            set { _primaryKey = value; }
        }

        /// <summary>
        /// Gets or sets the list of indexes.
        /// </summary>
        public IList<IIndex> Indexes
        {
            get { return _lIndexes; }
            set { _lIndexes = value; }
        }

        /// <summary>
        /// Does nothing when no table service was supplied. Otherwise the service fills this table
        /// in place.
        /// </summary>
        public void Refresh()
        {
            if (_tableSVC == null) return;
            _tableSVC.Refresh(this);
        }


        public bool Cached
        {
            get { return _bIsCached; }
            set { _bIsCached = value; }
        }

        /// <summary>
        /// Gets or sets the desc.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the type of the table.
        /// </summary>
        public string TableType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is table profiled].
        /// </summary>
        /// <value>If set to <c>true</c> if [is table profiled]; <c>false</c> otherwise.</value>
        public bool TableProfiled { get; set; }

        /// <summary>
        /// Gets or sets the db quote char.
        /// </summary>
        public string DbQuoteCharacter { get; set; }
        
        /// <summary>
        /// Gets the type of the entity.
        /// </summary>
        public string Type
        {
            get { return "Table"; }
        }

        /// <summary>
        /// Gets or sets the data URI.
        /// </summary>
        /// <value>The data URI object.</value>
        public IDataURI PathURI
        {
            get { return pathURI; }
            // Throws a NullReferenceException when set to null. Every assignment also overwrites
            // ID with the URI text.
            set
            {
                pathURI = value;
                ID = pathURI.ToString();
            }
        }

        private IDataURI pathURI;

        /// <summary>
        /// Holds whatever was assigned last, either directly or through PathURI.
        /// </summary>
        public string ID { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }

    public class Types
    {
 	    public enum TableTypeFilter
        {
            TABLE,
            VIEW,
            ALIAS,
            SYNONYM
        };

        public enum DbSaveType
        {

            SYSTEM,
            USER
        }
    };
}
