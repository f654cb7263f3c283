namespace FendeVel.Unity.CustomizeEditors.Editor.ChopTableView
{
    /// <summary>The view of a ChopTable file shown in its editor's region.</summary>
    public interface IChopTableView
    {
    }
}
