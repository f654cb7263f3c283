using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>An ODBC credentials file kept on a management server: its name, path and server entity.</summary>
    public interface IOdbcSaveCredentialsInfo
    {
        string Name { get; set; }
        string Path { get; set; }
        IDMSEntity Entity { get; set; }
    }
}
