namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBItemContextMenus
{
    /// <summary>
    /// Context menu of a locale node: open its QKB, save or reload it, export and import definitions, help.
    /// </summary>
    public class LocaleContextMenu : QKBItemContextMenu
    {
        public LocaleContextMenu()
            : base("OpenQualityKnowledgeBase", "ReloadQualityKnowledgeBase", "SaveQualityKnowledgeBase", null,
                   "ExportDefinitions", "ImportDefinitions", null, "Help")
        {
        }
    }
}
