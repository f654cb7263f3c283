namespace FendeVel.Unity.Repository
{
    /// <summary>
    /// The address of a database object: data hub, DSN and its type, catalog, schema, table and column.
    /// Parts that are not set read as "".
    /// </summary>
    public interface IDataURI
    {
        string Scheme { get; }
        bool IsDataHubURI { get; }
        string DataHub { get; }
        string DSN { get; }
        string DSNType { get; }
        string Catalog { get; }
        string Schema { get; }
        string Table { get; }
        string Column { get; }
    }
}
