using System.ComponentModel;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Repository;

namespace FendeVel.Windows.Forms.Objects
{
    /// <summary>
    /// A registered data connection as the studio lists it: name, kinds, description, icon, saved
    /// credentials ("yes"/"no"), domain and the filter of its listing.
    /// </summary>
    public class DatabaseConnectionObject : IDatabaseConnection
    {
        private string name;
        private string savedCredentials;
        private IDataURI pathURI;

        public DatabaseConnectionObject(string name, DatabaseConnectionDetailTypes dbDACType, DatabaseConnectionDetailTypes dbConnectionDetailColType,
            string savedCredentials, string description, string iconName, IDatabaseFilterObject filter)
        {
            this.name = name;
            DbDACType = dbDACType;
            DbConnectionDetailColType = dbConnectionDetailColType;
            this.savedCredentials = savedCredentials;
            Description = description;
            IconName = iconName;
            Filter = filter;
            DbType = DatabaseTypes.UNKNOWN;
            ID = name;
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (name == value) return;
                name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>The path URI text once one is set, else the name.</summary>
        public string ID { get; set; }

        /// <summary>The name of the connection's detail kind, e.g. "ODBC", "CUSTOM" or "DHUB".</summary>
        public virtual string Type
        {
            get { return DbConnectionDetailColType.ToString(); }
        }

        public DatabaseConnectionDetailTypes DbDACType { get; set; }
        public DatabaseConnectionDetailTypes DbConnectionDetailColType { get; set; }
        public DatabaseTypes DbType { get; set; }

        public string SavedCredentials
        {
            get { return savedCredentials; }
            set
            {
                if (savedCredentials == value) return;
                savedCredentials = value;
                OnPropertyChanged("SavedCredentials");
            }
        }

        public string Description { get; set; }
        public string IconName { get; set; }
        public bool IsDomainSupported { get; set; }
        public string Domain { get; set; }
        public bool ExpandFedDsn { get; set; }
        public IDatabaseFilterObject Filter { get; set; }

        public IDataURI PathURI
        {
            get { return pathURI; }
            set
            {
                pathURI = value;
                if (pathURI != null)
                    ID = pathURI.ToString();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string property)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(property));
        }
    }
}
