/*
 * Holds the editable definition of one integration server connection: address, port, domain,
 * security and version details. Setters raise PropertyChanged only when the stored value actually
 * changes. Each instance gets a fresh GUID as its ID at construction, separate from the freely set
 * SvcID. As an IDMSEntity it reports the fixed type DMSServer, a null container type and no WSDL.
 * Because of that, Run, CreateJobWSDL and CopyWSDLTo do nothing with it, while RetryLogin reads
 * its Security, Domain and token flag to decide how to reconnect.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

using Microsoft.Practices.Unity;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    public class DMSDefinition : IISEntity, IDMSEntity
    {
        /// <summary>
        /// The icon service is resolved once here, so the container must be able to supply
        /// IIconService when the definition is built.
        /// </summary>
        public DMSDefinition(IUnityContainer container)
        {
            _container = container;
            _iconSvc = container.Resolve<IIconService>();
            // A new GUID per instance, so two definitions of the same server have different IDs.
            ID = Guid.NewGuid().ToString();
        }

        IIconService _iconSvc;

        IUnityContainer _container;

        #region IDMSEntity Members

        public string Type
        {
            // A constant, so every server definition reports the same type string.
            get { return "DMSServer"; }
        }

        string _id;
        /// <summary>
        /// Kept apart from ID: ID is generated locally and read-only from outside, while SvcID can
        /// be set freely and raises no change notification.
        /// </summary>
        public string SvcID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string ID { get; private set; }

        string _name;
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                // Each notifying setter returns early on an equal value, so assigning the same
                // name twice raises PropertyChanged only once.
                if (_name == value) return;
                _name = value;
                FirePropertyChanged("Name");
            }
        }


        string _path;
        /// <summary>
        /// path to the server 
        /// </summary>
        public string Path
        {
            get { return _path; }
            set
            {
                if (_path == value) return;
                _path = value;
                FirePropertyChanged("Path");
            }
        }

        string _server;
        /// <summary>
        /// the name of the server we will connect to
        /// </summary>
        public string Server
        {
            get { return _server; }
            set
            {
                if (_server == value) return;
                _server = value;
                FirePropertyChanged("Server");
            }
        }

        int _port;
        /// <summary>
        /// the port of the server we will connect to
        /// </summary>
        public int Port
        {
            get { return _port; }
            set
            {
                if (_port == value) return;
                _port = value;
                FirePropertyChanged("Port");
            }
        }

        string _domain;
        public string Domain
        {
            get { return _domain; }
            set
            {
                if (_domain == value) return;
                _domain = value;
                FirePropertyChanged("Domain");
            }
        }

        string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description == value) return;
                _description = value;
                FirePropertyChanged("Description");
            }
        }

        bool _requiresGARRETRAToken;
        public bool RequiresGARRETRAToken
        {
            get { return _requiresGARRETRAToken; }
            set
            {
                if (_requiresGARRETRAToken == value) return;
                _requiresGARRETRAToken = value;
                FirePropertyChanged("RequiresGARRETRAToken");
            }
        }

        /// <summary>
        /// Unlike the other settable properties, IsDefault raises no change notification.
        /// </summary>
        public bool IsDefault { get; set; }

        ImageSource _icon;
        public ImageSource Icon
        {
            get
            {
                // The getter always asks the icon service for the same image path, whatever was
                // assigned.
                return _iconSvc.GetIcon("Navigation/IntegrationServer16.png");
            }
            set
            {
                _icon = value;
            }
        }

        #endregion

        #region " INotifyPropertyChanged "

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            // The handler is read when the event is raised; with no subscribers nothing happens.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        string _version;
        public string Version
        {
            get { return _version; }
            set
            {
                if (_version == value) return;
                _version = value;
                FirePropertyChanged("Version");
            }
        }
        
        string _productVersion;
        public string ProductVersion
        {
            get { return _productVersion; }
            set
            {
                if (_productVersion == value) return;
                _productVersion = value;
                FirePropertyChanged("ProductVersion");
            }
        }
        
        string _security;
        /// <summary>
        /// RetryLogin treats a non-null value as a sign that credentials were used and clears them
        /// before reconnecting.
        /// </summary>
        public string Security 
        {
            get { return _security; }
            set
            {
                if (_security == value) return;
                _security = value;
                FirePropertyChanged("Security");
            }
        }
        
        bool _validServer;
        public bool ValidServer 
        {
            get { return _validServer; }
            set
            {
                if (_validServer == value) return;
                _validServer = value;
                FirePropertyChanged("ValidServer");
            }
        }
        
        bool? _requiresUserNamePassword;
        /// <summary>
        /// Nullable; the lifted comparison treats two nulls as equal, so assigning null again
        /// raises nothing, while going from null to false does notify.
        /// </summary>
        public bool? RequiresUserNamePassword 
        { 
            get { return _requiresUserNamePassword; }
            set
            {
                if (_requiresUserNamePassword == value) return;
                _requiresUserNamePassword = value;
                FirePropertyChanged("RequiresUserNamePassword");
            }
        }

        public string ContainerType
        {
            // Null, so the container-type checks in Run, CreateJobWSDL and CopyWSDLTo match none
            // of their cases.
            get { return null; }
        }
        public bool IsWSDLCreated
        {
            get { return false; }
        }
    }
}
