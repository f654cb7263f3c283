using System.Collections.ObjectModel;

namespace FendeVel.Unity.Common.PresentationModels.TreeGrid
{
    /// <summary>
    /// A row of a tree grid: a node that may be expanded to show its child rows beneath it, indented by level.
    /// </summary>
    public interface ITreeGridItemPM
    {
        string ID { get; }

        string Name { get; }

        ITreeGridItemPM Parent { get; }

        /// <summary>Depth of the row: 0 for a root row.</summary>
        int Level { get; }

        bool IsExpanded { get; set; }

        bool IsExpandable { get; }

        bool IsPopulated { get; }

        ObservableCollection<ITreeGridItemPM> ChildPMs { get; }
    }
}
