/*
 * Data-source contracts behind a tree view. ITreeModel<T> answers which items have children, lists
 * them, and gives a tooltip and keyed values per item. It also holds the selected item, which
 * TreeNode sets on selection. ITreeModelFull adds an observable root node collection and
 * operations to set, add, remove and clear roots.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FendeVel.Platform.General
{
    public interface ITreeModelFull<TNode, T> : ITreeModel<T> where TNode : ITreeNode<T>
    {
        ObservableCollection<TNode> RootNodes { get; }
        bool SynchTreeWithSelection();
        void Clear();
        void SetRoot(T item, bool expandRoot);
        void SetRoot(T item);
        void AddRoot(T item);
        void AddRoot(T item, bool expand);
        bool RemoveRoot(T item);
    }

    public interface ITreeModel<T>
    {
        T SelectedItem { get; set; }

        IList<T> GetChildren(T parent);

        bool CanHaveChildren(T item);

        object GetValue(T item, string valueType);

        string GetToolTip(T item);
    }
}
