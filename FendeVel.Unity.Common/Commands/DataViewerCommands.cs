namespace FendeVel.Unity.Common.Commands
{
    /// <summary>
    /// The commands of the data viewers (the open table windows) that their menus and tool bars may bind to;
    /// one object for the studio.
    /// </summary>
    public class DataViewerCommands : IDataViewerCommands
    {
    }
}
