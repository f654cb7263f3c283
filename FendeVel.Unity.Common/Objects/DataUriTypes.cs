namespace FendeVel.Unity.Common.Objects
{
    /// <summary>Level of a data URI.</summary>
    public enum DataUriTypes
    {
        Unknown,
        DataRoot,
        DataHub,
        Dsn,
        Catalog,
        Schema,
        Table,
        Column
    }
}
