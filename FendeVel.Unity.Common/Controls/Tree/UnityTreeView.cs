using System.Windows.Controls;

namespace FendeVel.Unity.Common.Controls.Tree
{
    /// <summary>
    /// The studio's tree view control.
    /// </summary>
    public class UnityTreeView : TreeView
    {
    }
}
