using System.Collections.ObjectModel;
using System.Windows.Media;

namespace FendeVel.Unity.Common.PresentationModels.Tree
{
    /// <summary>
    /// A node of a tree view: its label, icon, parent and children, whether it is expanded, selected or checked.
    /// Children are loaded when the node is first expanded.
    /// </summary>
    public interface ITreeViewItemPM
    {
        string ID { get; set; }

        string Name { get; set; }

        ImageSource Icon { get; set; }

        ITreeViewItemPM Parent { get; }

        ITreeViewPM TreeModel { get; }

        ObservableCollection<ITreeViewItemPM> Children { get; }

        bool IsExpanded { get; set; }

        bool IsSelected { get; set; }

        bool? IsChecked { get; set; }

        bool IsEditable { get; set; }

        /// <summary>True once the children have been loaded.</summary>
        bool IsPopulated { get; }

        /// <summary>Loads the children now (if not yet loaded) and expands the node.</summary>
        void ExpandAndWait();

        /// <summary>Forgets the loaded children; the next expansion loads them again.</summary>
        void Reset();
    }
}
