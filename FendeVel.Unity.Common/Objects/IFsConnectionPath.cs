namespace FendeVel.Unity.Common.Objects
{
    /// <summary>The parts of a path to a database object.</summary>
    public interface IFsConnectionPath
    {
        DbObjectType ObjType { get; set; }
        string HubName { get; set; }
        string DsnName { get; set; }
        string DsnType { get; set; }
        string Catalog { get; set; }
        string Schema { get; set; }
        string Table { get; set; }
    }
}
