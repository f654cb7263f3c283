namespace FendeVel.Framework.Views.Help
{
    /// <summary>
    /// The help books of the studio; a help page is a file of one book.
    /// </summary>
    public enum HelpBooks
    {
        NotSet,
        NONE,
        Unimplemented,
        MainHelpBook,
        UNITYHELP,
        user,
        BIP,
        Codes,
        CustomEditors,
        Data,
        DataMgmtCustomize,
        DecisionStudio,
        DISHelp,
        DMCust,
        FendeVelAuthServerUG,
        IntelligenceHubGuide,
        Management_Server_Help,
        PFendeVelintegrationServerHelp,
        QKBManager,
        QualityKnowledgeBaseAdministrator,
        unity_integrationservers_ui_index
    }
}
