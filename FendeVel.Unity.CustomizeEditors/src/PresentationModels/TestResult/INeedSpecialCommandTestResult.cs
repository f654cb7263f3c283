namespace FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult
{
    /// <summary>
    /// Indicate the view port that need to new a command.
    /// For the case that the command will no response after deleting By the other node has deleted.
    /// </summary>
    public interface INeedSpecialCommandTestResult
    {
        /// <summary>
        /// Recreates commands whose handlers were lost when another node was deleted.
        /// </summary>
        void ReactiveCommands();
        void ExcuteComparePatternTreeCommand();
        void CloseComparePatternTreeDialog();
    }
}
