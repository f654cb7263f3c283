using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Objects
{
    /// <summary>
    /// Bindable index metadata. Setters notify only when the value actually changes.
    /// </summary>
    public class Index : IIndex
    {
        #region Constructors
        /// <summary>
        /// Empty constructor
        /// </summary>
        public Index() {}

        /// <summary>
        /// Initializes a new instance of the <see cref="Index"/> class.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="table"></param>
        /// <param name="columns"></param>
        public Index(string name, ITable table, IList<IColumn> columns)
        {
            // Columns and Table are set through their fields, so only the Name assignment below
            // can raise PropertyChanged, and nothing listens yet during construction.
            _columns = columns;
            _table = table;
            Name = name;
        }

        #endregion Constructors

        #region private variable field and notify attribute change methods
        private string _name;
        /// <summary>
        /// Gets or sets the index name.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name == value) return;
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }

        private ITable _table;
        /// <summary>
        /// Gets or sets the name of the corresponding column the index applieds to.
        /// </summary>
        public ITable Table
        {
            get
            {
                return _table;
            }
            set
            {
                if (_table == value) return;
                _table = value;
                NotifyPropertyChanged("Table");
            }
        }

        private IList<IColumn> _columns;
        /// <summary>
        /// Gets or sets the list of columns the index applies to.
        /// </summary>
        public IList<IColumn> Columns
        {
            get
            {
                return _columns;
            }
            set
            {
                // This is a reference check: replacing the list notifies, but changing its items
                // does not.
                if (_columns == value) return;
                _columns = value;
                NotifyPropertyChanged("Columns");
            }
        }

        private string _qualifier;
        /// <summary>
        /// Gets or sets the qualifier.
        /// </summary>
        public string Qualifier
        {
            get
            {
                return _qualifier;
            }
            set
            {
                if (_qualifier == value) return;
                _qualifier = value;
                NotifyPropertyChanged("Qualifier");
            }
        }

        private bool _isUnique;
        /// <summary>
        /// Gets or sets a value indicating whether this index applies to a unique value
        /// </summary>
        public bool IsUnique
        {
            get
            {
                return _isUnique;
            }
            set
            {
                if (_isUnique == value) return;
                _isUnique = value;
                NotifyPropertyChanged("IsUnique");
            }
        }

        private IndexType _indexType;
        /// <summary>
        /// Gets or sets the type of the index.
        /// </summary>
        public IndexType TypeOfIndex
        {
            get
            {
                return _indexType;
            }
            set
            {
                if (_indexType == value) return;
                _indexType = value;
                NotifyPropertyChanged("TypeOfIndex");
            }
        }

        private string _sortSequence;
        /// <summary>
        /// Gets or sets the sort sequence.
        /// </summary>
        public string SortSequence
        {
            get
            {
                return _sortSequence;
            }
            set
            {
                if (_sortSequence == value) return;
                _sortSequence = value;
                NotifyPropertyChanged("SortSequence");
            }
        }

        private string _filterCondition;
        /// <summary>
        /// Gets or sets the filter condition.
        /// </summary>
        public string FilterCondition
        {
            get
            {
                return _filterCondition;
            }
            set
            {
                if (_filterCondition == value) return;
                _filterCondition = value;
                NotifyPropertyChanged("FilterCondition");
            }
        }

        /// <summary>
        /// Returns the type of Entity
        /// </summary>
        public string Type
        {
            // The text depends on the IndexType member names, so renaming an enum member changes
            // what is displayed.
            get { return TypeOfIndex.ToString(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        
        /// <summary>
        /// Gets the ID of the entity.
        /// </summary>
        public string ID
        {
            // Always the constant "Index", the same for every index, so it cannot tell two indexes
            // apart.
            get { return "Index"; }
        }
    }
}
