namespace FendeVel.ParseTool
{
    /// <summary>
    /// Where the wizard reads the sample data from.
    /// </summary>
    public enum DataSourceType
    {
        DSN,
        /// <summary>The input type page stores a table of a DSN as DSN; the frequency count reads it as Table.</summary>
        Table = DSN,
        Query,
        TextFile,
        FixedWidthFile,
        DataSet,
        DataSetQuery,
        ProfileReport
    }
}
