using FendeVel.Unity.Common.PresentationModels.Tree;

namespace FendeVel.Unity.Common.Navigation
{
    /// <summary>A root node of the navigation tree's data section, registered by a module under its name.</summary>
    public interface IDataItem : ITreeViewItemPM
    {
    }
}
