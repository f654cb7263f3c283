namespace FendeVel.ParseTool
{
    /// <summary>
    /// Kind of a data source in the engine's data source list (DSNInfo.type): an ODBC DSN, or a file
    /// (csv, spreadsheet) reached through a driver.
    /// </summary>
    public enum DataSourceTypes
    {
        DSN = 1,
        FileBased = 6
    }
}
