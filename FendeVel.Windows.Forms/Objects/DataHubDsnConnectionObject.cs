using FendeVel.Unity.Common.Objects;

namespace FendeVel.Windows.Forms.Objects
{
    /// <summary>A DSN defined on a federation server, with its driver kind and localized name.</summary>
    public class DataHubDsnConnectionObject : DataHubConnectionObject, IDataHubDsnConnectionObject
    {
        public DataHubDsnConnectionObject(string name, DatabaseConnectionDetailTypes dbDACType, DatabaseConnectionDetailTypes dbConnectionDetailColType,
            string driverType, string localizedName, int dataHubID, string dataHubDsnName, string connectString, string savedCredentials,
            string description, IDatabaseFilterObject filter, string domain)
            : base(name, dbDACType, dbConnectionDetailColType, dataHubID, dataHubDsnName, connectString, savedCredentials, description, filter, domain)
        {
            DriverType = driverType;
            LocalizedName = localizedName;
        }

        public string DriverType { get; set; }
        public string LocalizedName { get; set; }
    }
}
