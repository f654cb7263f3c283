namespace FendeVel.Unity.Common.Objects
{
    /// <summary>A federation server connection kept as a server definition.</summary>
    public interface IFedServerDatabaseConnectionObject : IDatabaseConnection
    {
        int Port { get; set; }
        string Server { get; set; }
        int CompressionType { get; set; }
        string Protocol { get; set; }
        string Driver { get; set; }
        string Conopts { get; set; }
        string createAttributesConnectionString();
    }
}
