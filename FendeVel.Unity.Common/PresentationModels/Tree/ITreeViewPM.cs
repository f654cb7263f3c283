using System.Collections.Generic;

namespace FendeVel.Unity.Common.PresentationModels.Tree
{
    /// <summary>
    /// The model of a tree view: its root nodes.
    /// </summary>
    public interface ITreeViewPM
    {
        IList<ITreeViewItemPM> RootItems { get; }

        /// <summary>Orders the children of each node as they load; null keeps the order they come in.</summary>
        IComparer<ITreeViewItemPM> Sorter { get; set; }

        /// <summary>Loads the root nodes again.</summary>
        void Refresh();
    }
}
