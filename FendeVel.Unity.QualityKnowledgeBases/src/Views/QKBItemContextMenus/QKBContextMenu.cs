namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBItemContextMenus
{
    /// <summary>
    /// Context menu of a QKB node: open, close, reload and save it; edit, remove or make it active; export and
    /// import definitions; help.
    /// </summary>
    public class QKBContextMenu : QKBItemContextMenu
    {
        public QKBContextMenu()
            : base("OpenQualityKnowledgeBase", "CloseQualityKnowledgeBase", "ReloadQualityKnowledgeBase", "SaveQualityKnowledgeBase", null,
                   "EditQualityKnowledgeBase", "RemoveQualityKnowledgeBase", null,
                   "MakeActiveQualityKnowledgeBase", null,
                   "ExportDefinitions", "ImportDefinitions", null, "Help")
        {
        }
    }
}
