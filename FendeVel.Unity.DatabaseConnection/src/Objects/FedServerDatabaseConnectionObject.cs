using System;
using System.Xml.Serialization;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Serializer;
using FendeVel.Windows.Forms.Objects;

namespace FendeVel.Unity.DatabaseConnection.Objects
{
    /// <summary>
    /// An object to store information about a Fedserver connection
    /// </summary>
    [Serializable]
    public class FedServerDatabaseConnectionObject : DatabaseConnectionObject, IFedServerDatabaseConnectionObject
    {
        /// <summary>
        /// Default driver value
        /// </summary>
        public const string DEFAULT_DRIVER = "REMTS";
        /// <summary>
        /// Default protocol value
        /// </summary>
        public const string DEFAULT_PROTOCOL = "BRIDGE";
        /// <summary>
        /// Default connection options
        /// </summary>
        public const string DEFAULT_CONOPTS = "(DRIVER=SYSCAT)";

        /// <summary>
        /// Server name key name
        /// </summary>
        public const string DFXSERVER_KEY_NAME = "DFXSERVER";
        /// <summary>
        /// Compress key name
        /// </summary>
        public const string COMPRESS_KEY_NAME = "COMPRESS";
        /// <summary>
        /// Driver key name
        /// </summary>
        public const string DRIVER_KEY_NAME = "DRIVER";
        /// <summary>
        /// Protocol key name
        /// </summary>
        public const string PROTOCOL_KEY_NAME = "PROTOCOL";
        /// <summary>
        /// Connection options key name
        /// </summary>
        public const string CONOPTS_KEY_NAME = "CONOPTS";

        /// <summary>
        /// Initializes a new instance of the <see cref="FedServerDatabaseConnectionObject"/> class.
        /// </summary>
        public FedServerDatabaseConnectionObject(string name, DatabaseConnectionDetailTypes dbDACType, DatabaseConnectionDetailTypes dbConnectionDetailType, string savedCredentials,
            string description, string iconName, IDatabaseFilterObject filter) : base(name, dbDACType, dbConnectionDetailType, savedCredentials, description, iconName, filter)
        {
            // Defaults set here end up in createAttributesConnectionString unless a caller
            // overwrites them afterwards.
            Driver = DEFAULT_DRIVER;
            Protocol = DEFAULT_PROTOCOL;
            Conopts = DEFAULT_CONOPTS;
        }

        /// <summary>
        /// Port number
        /// </summary>
        public int Port { get; set; }
        /// <summary>
        /// Server - LAN IP number
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Database connection compression type value
        /// </summary>
        public int CompressionType { get; set; }

        /// <summary>
        /// Protocol driver
        /// </summary>
        public string Protocol { get; set; }
        /// <summary>
        /// Client driver
        /// </summary>
        public string Driver { get; set; }
        /// <summary>
        /// Connection options
        /// </summary>
        public string Conopts { get; set; }

        /// <summary>
        /// Keys always come in a fixed order, separated by ";" with no trailing separator. Name,
        /// Driver, Protocol and Conopts are inserted as-is, and a null value gives an empty value
        /// after "=". With defaults, a connection named "S1" and CompressionType 0 yields
        /// "DFXSERVER=S1;COMPRESS=0;DRIVER=REMTS;PROTOCOL=BRIDGE;CONOPTS=(DRIVER=SYSCAT)". Port and
        /// Server are not part of the string.
        /// </summary>
        public string createAttributesConnectionString()
        {
            return createKeyValuePairString(DFXSERVER_KEY_NAME, Name) + ";" +
                   createKeyValuePairString(COMPRESS_KEY_NAME, CompressionType) + ";" +
                   createKeyValuePairString(DRIVER_KEY_NAME, Driver) + ";" +
                   createKeyValuePairString(PROTOCOL_KEY_NAME, Protocol) + ";" +
                   createKeyValuePairString(CONOPTS_KEY_NAME, Conopts);
        }

        /// <summary>
        /// The value is turned into text through string concatenation, so an int such as 0 becomes
        /// "0" and null becomes "".
        /// </summary>
        private static string createKeyValuePairString<T>(string key, T value)
        {
            return key + "=" + value;
        }
    }
}
