namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    /// <summary>
    /// A group that stands for one token branch of the definition; test results of the nodes inside
    /// it are titled with the token's name.
    /// </summary>
    public interface IGroupTokenBranchNodePM : IGroupNodePM
    {
    }
}
