using System.Collections.ObjectModel;

namespace FendeVel.Unity.Common.PresentationModels.TreeGrid
{
    /// <summary>
    /// The model of a tree grid: the root rows, and the rows the grid shows (every root row, and the child rows of
    /// each expanded row right beneath it).
    /// </summary>
    public interface ITreeGridPM
    {
        ObservableCollection<ITreeGridItemPM> RootItems { get; }

        ObservableCollection<ITreeGridItemPM> VisibleItems { get; }
    }
}
