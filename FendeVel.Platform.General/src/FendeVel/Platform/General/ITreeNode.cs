/*
 * Contract for one tree node wrapping an item in Tag, linked to its parent and model. It carries
 * expansion and selection state and add, update, remove and lookup operations keyed by item. The
 * Deep variants search descendants as well as direct children.
 */
namespace FendeVel.Platform.General
{
    public interface ITreeNode<T>
    {
        ITreeModel<T> Model { get; set; }

        ITreeNode<T> Parent{ get; set; }
        ITreeNode<T> Root { get; }
        T Tag { get; set; }
        void InitNode();

        bool IsSelected {get; set;}
        bool IsExpanded { get; set; }

        void Clear();
        void Refresh();
        void Update(T item);
        void Remove(T item);
        void Add(T item);

        bool Select(T item);
        bool Contains(T item);
        bool DeepContains(T item);
        bool DeepSelect(T item);

        ITreeNode<T> CreateChild(T item);
    }
}
