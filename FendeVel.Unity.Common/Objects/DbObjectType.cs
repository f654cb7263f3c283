namespace FendeVel.Unity.Common.Objects
{
    /// <summary>Level of a database object in a connection path.</summary>
    public enum DbObjectType
    {
        Unknown,
        DataHub,
        DSN,
        Dsn,
        DataSource,
        Catalog,
        Schema,
        Table,
        TABLE
    }
}
