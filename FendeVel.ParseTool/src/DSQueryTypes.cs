namespace FendeVel.ParseTool
{
    /// <summary>
    /// What the engine lists for a data set directory (ArchitectEngine.GetTableList).
    /// </summary>
    public enum DSQueryTypes
    {
        DSQueryGetTables = 0
    }
}
