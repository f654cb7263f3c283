namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    /// <summary>
    /// A Group with a used flag
    /// </summary>
    public interface IGroupWithUsedFlagPM : IGroupNodePM
    {
        /// <summary>
        /// The flag can be changed through SetUsedFlag only while CanSetUsedFlag is true.
        /// </summary>
        bool UsedFlag { get; }
        bool CanSetUsedFlag { get; set; }
        string UsedText { get; }
        void SetUsedFlag(bool useFlag);
        string NotBeingUsedMsg { get; }
    }
}
