namespace FendeVel.ParseTool
{
    /// <summary>
    /// Kind of a node in the data source trees of the wizard.
    /// </summary>
    public enum ConnType
    {
        Unknown,
        DSN,
        Catalog,
        Schema,
        Table
    }
}
