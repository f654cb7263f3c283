namespace FendeVel.Unity.Common.Objects
{
    /// <summary>The kinds of data source a new connection object is made as.</summary>
    public static class DatabaseConnectionTypes
    {
        /// <summary>A DSN of the product's own data access layer (not an ODBC DSN).</summary>
        public const DatabaseConnectionDetailTypes FendeVel = DatabaseConnectionDetailTypes.DATAHUB;
    }
}
