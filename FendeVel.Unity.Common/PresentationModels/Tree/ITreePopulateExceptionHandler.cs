namespace FendeVel.Unity.Common.PresentationModels.Tree
{
    /// <summary>
    /// A node or tree model that handles the errors raised while the children of the nodes below it load.
    /// </summary>
    public interface ITreePopulateExceptionHandler
    {
        PopulateExceptionCallbackDelegate PopulateExceptionCallback { get; set; }
    }
}
