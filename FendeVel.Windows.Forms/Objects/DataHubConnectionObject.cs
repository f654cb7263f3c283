using FendeVel.Unity.Common.Objects;

namespace FendeVel.Windows.Forms.Objects
{
    /// <summary>
    /// A connection reached through a federation server: the server's DSN (DataHubDsnName), the federation
    /// server it belongs to (DataHubID), the connect string that opens it, and its SYSCAT DSN.
    /// </summary>
    public class DataHubConnectionObject : DatabaseConnectionObject
    {
        public DataHubConnectionObject(string name, DatabaseConnectionDetailTypes dbDACType, DatabaseConnectionDetailTypes dbConnectionDetailColType,
            int dataHubID, string dataHubDsnName, string connectString, string savedCredentials, string description, IDatabaseFilterObject filter, string domain)
            : base(name, dbDACType, dbConnectionDetailColType, savedCredentials, description, "", filter)
        {
            DataHubID = dataHubID;
            DataHubDsnName = dataHubDsnName;
            ConnectString = connectString;
            Domain = domain;
        }

        public int DataHubID { get; set; }
        public string DataHubDsnName { get; set; }
        public string ConnectString { get; set; }
        public string SysCatDsn { get; set; }
    }
}
