using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Unity.Common.Objects;


namespace FendeVel.Unity.DatabaseConnection.Objects
{
    /// <summary>
    /// Bindable column metadata. Every setter returns early when the new value equals the old one,
    /// so PropertyChanged fires only on a real change.
    /// </summary>
    public class Column : IColumn
    {
        #region Constructors
        /// <summary>
        /// Empty constructor
        /// </summary>
        public Column() {}

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="column"></param>
        public Column(IColumn column)
            : this(column.Table, column.Name, column.Description, column.DataType,
                   column.DataTypeName, column.Length, column.DecimalDigits, column.Nullable)
            {
                _primaryKey = column.PrimaryKey;
                _foreignKey = column.ForeignKey;
                _indexed = column.Indexed;
                _indexes = column.Indexes != null ? new List<IIndex>(column.Indexes) : new List<IIndex>();
                _keys = column.Keys != null ? new List<IKey>(column.Keys) : new List<IKey>();
            }

        /// <summary>
        /// Initializes a new instance of the <see cref="Column"/> class.
        /// </summary>
        /// <param name="table">table name </param>
        /// <param name="name">column name</param>
        /// <param name="description">desc.</param>
        /// <param name="dataType">data type</param>
        /// <param name="length">The length.</param>
        public Column(ITable table, string name, string description, DataType dataType, int length)
            : this(table, name, description, dataType, string.Empty, length, 0, string.Empty)
        {
            
        }

        /// <summary>
        /// Stores the fields directly rather than through the properties, so no PropertyChanged is
        /// raised while the object is being built. PrimaryKey, ForeignKey and Indexed start false,
        /// and Indexes and Keys start as empty lists.
        /// </summary>
        public Column(ITable table, string name, string description, DataType dataType, string dataTypeName, 
                      int length, int decimalDigits, string nullable)
        {
            _table = table;
            _name = name;
            _desc = description;
            _dataType = dataType;
            _dataTypeName = dataTypeName;
            _length = length;
            _decimalDigits = decimalDigits;
            _nullable = nullable;
        }
        #endregion  Constructors

        #region private variable filed and notify attribute change methods
        private string _name;
        /// <summary>
        /// Gets or sets the column name
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Strings compare by value here, so assigning an equal string raises no
                // notification.
                if (_name == value) return;
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }

        private ITable _table;
        /// <summary>
        /// Gets or sets the name of the corresponding table of the column is belonged to
        /// </summary>
        public ITable Table
        {
            get
            {
                return _table;
            }
            set
            {
                // Reference comparison: a different ITable instance for the same table still
                // raises a change.
                if (_table == value) return;
                _table = value;
                NotifyPropertyChanged("Table");
            }
        }

        private string _desc;
        /// <summary>
        /// Gets or sets the column description.
        /// </summary>
        public string Description
        {
            get
            {
                return _desc;
            }
            set
            {
                if (_desc == value) return;
                _desc = value;
                NotifyPropertyChanged("Description");
            }
        }

        private DataType _dataType;
        /// <summary>
        /// Data type of column
        /// </summary>
        public DataType DataType
        {
            get
            {
                return _dataType;
            }
            set
            {
                if (_dataType == value) return;
                _dataType = value;
                NotifyPropertyChanged("DataType");
            }
        }

        private int _length;
        /// <summary>
        /// The length must be an int type
        /// </summary>
        public int Length
        {
            get
            {
                return _length;
            }
            set
            {
                if (_length == value) return;
                _length = value;
                NotifyPropertyChanged("Length");
            }
        }

        private bool _primaryKey;
        /// <summary>
        /// Indicates whether the column is a primary key col.
        /// </summary>
        public bool PrimaryKey
        {
            get
            {
                return _primaryKey;
            }
            set
            {
                if (_primaryKey == value) return;
                _primaryKey = value;
                NotifyPropertyChanged("PrimaryKey");
            }
        }

        private bool _foreignKey;
        /// <summary>
        /// indicates whether the column is a Foreign key col.
        /// </summary>
        public bool ForeignKey
        {
            get
            {
                return _foreignKey;
            }
            set
            {
                if (_foreignKey == value) return;
                _foreignKey = value;
                NotifyPropertyChanged("ForeignKey");
            }
        }

        private bool _indexed;
        /// <summary>
        /// indicates whether the column is indexed
        /// </summary>
        public bool Indexed
        {
            get
            {
                return _indexed;
            }
            set
            {
                if (_indexed == value) return;
                _indexed = value;
                NotifyPropertyChanged("Indexed");
            }
        }

        private IList<IIndex> _indexes = new List<IIndex>();
        /// <summary>
        /// Gets or sets the indexes the column is associated to.
        /// </summary>
        public IList<IIndex> Indexes
        {
            get
            {
                return _indexes;
            }
            set
            {
                // Replacing the list raises "Indexes", but adding or removing items in the current
                // list raises nothing.
                if (_indexes == value) return;
                _indexes = value;
                NotifyPropertyChanged("Indexes");
            }
        }

        private IList<IKey> _keys = new List<IKey>();
        /// <summary>
        /// Gets or sets the keys the column is associated to.
        /// </summary>
        public IList<IKey> Keys
        {
            get
            {
                return _keys;
            }
            set
            {
                // Like Indexes, only a whole new list notifies; changes made inside the list do
                // not.
                if (_keys == value) return;
                _keys = value;
                NotifyPropertyChanged("Keys");
            }
        }

        private string _dataTypeName;
        /// <summary>
        /// Gets or sets the name of the data type.
        /// </summary>
        public string DataTypeName
        {
            get
            {
                return _dataTypeName;
            }
            set
            {
                if(_dataTypeName == value) return;
                _dataTypeName = value;
                NotifyPropertyChanged("DataTypeName");
            }
        }

        private int _decimalDigits;
        /// <summary>
        /// Gets or sets the decimal digits.
        /// </summary>
        public int DecimalDigits
        {
            get
            {
                return _decimalDigits;
            }
            set
            {
                if (_decimalDigits == value) return;
                _decimalDigits = value;
                NotifyPropertyChanged("DecimalDigits");
            }
        }

        private string _nullable;
        /// <summary>
        /// Gets or sets the nullable.
        /// </summary>
        public string Nullable
        {
            get
            {
                return _nullable;
            }
            set
            {
                if (_nullable == value) return;
                _nullable =  value;
                NotifyPropertyChanged("Nullable");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The property name passed in must match the property exactly, or bound views will not
        /// refresh.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion


        /// <summary>
        /// Gets the value to populate the "TableRelationshipPanel" ColumnTable "Type" column
        /// </summary>
        public string Type
        {
            get { return DataType.ToString(); }
        }

        /// <summary>
        /// Gets the value to populate the "TableRelationshipPanel" ColumnTable "ID" column
        /// </summary>
        public string ID
        {
            // Throws a NullReferenceException when Table is null, which is the case after the
            // empty constructor. With table "ORDERS" and column "ID" it gives "ORDERS.ID".
            get { return Table.Name + "." + Name; }
        }
    }
}
