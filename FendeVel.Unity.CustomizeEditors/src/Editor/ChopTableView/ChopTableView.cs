namespace FendeVel.Unity.CustomizeEditors.Editor.ChopTableView
{
    using System.Windows.Controls;

    /// <summary>
    /// The ChopTable file view: an empty panel, like the other in-app library views (library files are
    /// edited in their external editors).
    /// </summary>
    public class ChopTableView : UserControl, IChopTableView
    {
    }
}
