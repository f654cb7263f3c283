namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBItemContextMenus
{
    /// <summary>
    /// Context menu of the tree's root node: register a QKB, help.
    /// </summary>
    public class RootContextMenu : QKBItemContextMenu
    {
        public RootContextMenu()
            : base("AddQualityKnowledgeBase", null, "Help")
        {
        }
    }
}
