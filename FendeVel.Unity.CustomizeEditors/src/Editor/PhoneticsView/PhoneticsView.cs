namespace FendeVel.Unity.CustomizeEditors.Editor.PhoneticsView
{
    using System.Windows.Controls;

    /// <summary>
    /// The Phonetics file view: an empty panel, like the other in-app library views (library files are
    /// edited in their external editors).
    /// </summary>
    public class PhoneticsView : UserControl, IPhoneticsView
    {
    }
}
