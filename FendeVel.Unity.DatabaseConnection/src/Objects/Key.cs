using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Objects
{
    /// <summary>
    /// Bindable key linking a table that holds the primary key with a table that holds the foreign
    /// key, along with the columns on each side.
    /// </summary>
    public class Key : IKey
    {
        #region Constructors
        public Key() {}

        /// <summary>
        /// Public contsructor
        /// </summary>
        /// <param name="typeOfKey"></param> type of key FK or PK
        /// <param name="pkTable"></param> the Table which contains the PK
        /// <param name="lPKCols"></param> PKColumns
        /// <param name="fkTable"></param> The table which contains the FK
        /// <param name="lFKCols"></param> FKColumns
        public Key(KeyTypeConstants typeOfKey, ITable pkTable, IList<IColumn> lPKCols, 
            ITable fkTable, IList<IColumn> lFKCols)
        {
            // Lists are stored by reference without any check. The PK and FK column lists are
            // expected to line up pair by pair, but nothing here enforces that.
            _lPrimaryTableColumns = lPKCols;
            _lSecondaryTableColumns = lFKCols;
            _primaryTable = pkTable;
            _secondaryTable = fkTable;
            _typeOfKey = typeOfKey;
        }

        #endregion Constructors

        #region private variable fields and notify attribute changed methods
        /// <summary>
        /// Name is left null by the constructors and has to be set separately.
        /// </summary>
        private string _name;
        /// <summary>
        /// Gets or sets the Key's Name.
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

        private ITable _primaryTable;
        /// <summary>
        /// Gets or sets the primary table.
        /// </summary>
        public ITable PrimaryTable
        {
            get
            {
                return _primaryTable;
            }
            set
            {
                if (_primaryTable == value) return;
                _primaryTable = value;
                NotifyPropertyChanged("PrimaryTable");
            }
        }

        private ITable _secondaryTable;
        /// <summary>
        /// Gets or sets the secondary table.
        /// </summary>
        public ITable SecondaryTable
        {
            get
            {
                return _secondaryTable;
            }
            set
            {
                if (_secondaryTable == value) return;
                _secondaryTable = value;
                NotifyPropertyChanged("SecondaryTable");
            }
        }

        private IList<IColumn> _lPrimaryTableColumns;
        /// <summary>
        /// Gets or sets the primary table columns.
        /// </summary>
        public IList<IColumn> PrimaryTableColumns
        {
            get
            {
                return _lPrimaryTableColumns;
            }
            set
            {
                if (_lPrimaryTableColumns == value) return;
                _lPrimaryTableColumns = value;
                NotifyPropertyChanged("PrimaryTableColumns");
            }
        }

        private IList<IColumn> _lSecondaryTableColumns;
        /// <summary>
        /// Gets or sets the secondary table columns.
        /// </summary>
        public IList<IColumn> SecondaryTableColumns
        {
            get
            {
                return _lSecondaryTableColumns;
            }
            set
            {
                if (_lSecondaryTableColumns == value) return;
                _lSecondaryTableColumns = value;
                NotifyPropertyChanged("SecondaryTableColumns");
            }
        }

        private KeyTypeConstants _typeOfKey;
        /// <summary>
        /// Gets or sets the type of key.
        /// </summary>
        public KeyTypeConstants TypeOfKey
        {
            get
            {
                return _typeOfKey;
            }
            set
            {
                if (_typeOfKey == value) return;
                _typeOfKey = value;
                NotifyPropertyChanged("TypeOfKey");
            }
        }

        /// <summary>
        /// Returns the type of Entity
        /// </summary>
        public string Type
        {
            // The text comes from the KeyTypeConstants member name.
            get { return TypeOfKey.ToString(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// Gets the ID of the entitiy.
        /// </summary>
        public string ID
        {
            // Always the constant "Key", shared by every key, so it does not identify one.
            get { return "Key"; }
        }
    }
}
