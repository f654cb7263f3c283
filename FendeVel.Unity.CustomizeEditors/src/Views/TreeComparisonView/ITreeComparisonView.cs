/*
 * Declares a presenter that is given a list of tree models, left and right indexes, a header text
 * and a refresh call. It also declares a view that takes the model and a list of TreeDiffInfo
 * entries, and that can also be refreshed.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.TreeComparisonView
{
    using FendeVel.Unity.Common.PresentationModels;
    using System.Collections.Generic;
    using FendeVel.Unity.Common.PresentationModels.Tree;

    public interface ITreeComparisonPresenter
    {
        void InitAvailableTreeViewPMList(IList<ITreeViewPM> list);
        int LeftTreePMIndex { set; }
        int RightTreePMIndex { set; }
        string CompareHeader { set; }

        void Refresh();
        object View { get; }
    }
    public interface ITreeComparisonView
    {
        object Model { set; }
        IList<TreeDiffInfo> DiffModel { set; }
        void Refresh();
    }

}
