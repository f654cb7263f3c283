namespace FendeVel.Unity.Common.Objects
{
    /// <summary>Kind of an index, as the ODBC statistics call numbers it.</summary>
    public enum IndexType
    {
        TableStatistic = 0,
        Clustered = 1,
        Hashed = 2,
        Other = 3
    }
}
