/*
 * Lazily loaded tree node that wraps one item in Tag and pulls its children from an ITreeModel<T>.
 * Setting Tag runs InitNode, which adds a shared placeholder child when the model says the item
 * can have children, so the node looks expandable before anything is loaded. Expanding swaps the
 * placeholder for real child nodes built by CreateChild from Model.GetChildren. Selecting a node
 * expands its ancestors and writes its Tag to Model.SelectedItem. Model must be assigned before
 * Tag, as CreateChild does, or no placeholder is added and the node never loads children.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace FendeVel.Platform.General
{
    public class TreeNode<T> : ITreeNode<T>, INotifyPropertyChanged
    {
        /// <summary>
        /// One placeholder instance is shared by every node of the same T. HasDummyNode recognises
        /// it by reference, so it must never be replaced by a copy.
        /// </summary>
        private readonly static TreeNode<T> DummyNode = new TreeNode<T>();

        private ITreeModel<T> _model;
        private ITreeNode<T> _parent;
        private T _tag;
        private bool _isExpanded;
        private bool _isSelected;
        private string _tooltip;
        /// <summary>
        /// Stays null until Children is first read. SupportsChildren treats null as a node with no
        /// child support, so Clear, Refresh and IndexOf do nothing on it.
        /// </summary>
        private ObservableCollection<ITreeNode<T>> _children;

        public ITreeModel<T> Model
        {
            get { return _model ; }
            set { _model = value; }
        }

        public ITreeNode<T> Parent
        {
            get { return _parent; }
            set { 
                _parent = value;
                Notify("Parent");
            }
        }

        public T Tag 
        { 
            get{ return _tag; }
            set
            {
                _tag = value;
                InitNode();
                // An empty property name tells binding listeners that every property may have
                // changed, since the tag, children and text all follow from Tag.
                Notify(String.Empty);
            }
        }

        /// <summary>
        /// Clear runs first so any previous subtree is released. If Model is null or rejects the
        /// tag, the node ends up with no children and shows as a leaf.
        /// </summary>
        public void InitNode()
        {
            Clear();
            if (Model != null && Model.CanHaveChildren(_tag))
            {
                Children.Add(DummyNode);
            }
        }

        #region Tree Navigation Helpers
        public ITreeNode<T> Root
        {
            // Walks the Parent links upward recursively; a node with no parent is its own root.
            get { return Parent == null ? this : Parent.Root; }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // The change check stops repeated notifications and ends the upward recursion once
                // an ancestor is already open. Opening sets the parent's IsExpanded, so the whole
                // ancestor chain opens. Collapsing keeps the loaded children.
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    if (_isExpanded)
                    {
                        if (Parent != null)
                            Parent.IsExpanded = true;
                        if (NeedsChildren)
                            LoadChildren();
                    }
                    Notify("IsExpanded");
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Selecting expands the ancestors and pushes Tag into Model.SelectedItem, so Model
                // must be set by then. Deselecting leaves the model untouched.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    if (_isSelected)
                    {
                        if (Parent != null)
                            Parent.IsExpanded = true;

                        Model.SelectedItem = Tag;
                    }
                    Notify("IsSelected");
                }
            }
        }

        /// <summary>
        /// Collapsing first matters because IsExpanded acts only on a change. Restoring true after
        /// putting the placeholder back then reloads from the model; without it a previously
        /// expanded node would keep only the placeholder.
        /// </summary>
        public void Refresh()
        {
            if (SupportsChildren)
            {
                bool originalValue = IsExpanded;
                IsExpanded = false;
                Clear();
                Children.Add(DummyNode);
                IsExpanded = originalValue;
            }
        }

        /// <summary>
        /// Descendants are cleared recursively before this collection is emptied. The placeholder
        /// itself has no children, so clearing it does nothing.
        /// </summary>
        public void Clear()
        {
            if (SupportsChildren)
            {
                    foreach (ITreeNode<T> node in Children)
                    {
                        node.Clear();
                    }
                    Children.Clear();
            }
        }

        /// <summary>
        /// True while the placeholder is still the first child, meaning children have not been
        /// loaded from the model.
        /// </summary>
        private bool NeedsChildren { get { return SupportsChildren && HasDummyNode; } }

        private bool SupportsChildren { get { return _children != null; } }

        /// <summary>
        /// Scans only direct children, and only once they are loaded, comparing each Tag with
        /// Equals. For children tagged A, B, C, looking up B gives 1; an unloaded node gives -1.
        /// </summary>
        private int IndexOf(T item)
        {
            if (SupportsChildren && !NeedsChildren)
            {
                int i = 0;
                foreach (ITreeNode<T> node in Children)
                {
                    if (node.Tag.Equals(item))
                        return i;
                    i++;
                }
            }
            return -1;
        }

        /// <summary>
        /// Searches direct loaded children only and never triggers a load.
        /// </summary>
        public bool Select(T item)
        {
            int index = IndexOf(item);
            if (index >= 0)
            {
                Children[index].IsSelected = true;
                return true;
            }
            return false;
        }

        public bool DeepSelect(T item)
        {
            if (Equals(item))
            {
                IsSelected = true;
                return true;
            }
            // Unlike Select and DeepContains, this loads unloaded children from the model as it
            // goes. A deep search can therefore populate large parts of the tree. Direct children
            // are checked before descending, and the first match wins.
            if (SupportsChildren)
            {
                if (NeedsChildren)
                    LoadChildren();

                int index = IndexOf(item);
                if (index >= 0)
                {
                    Children[index].IsSelected = true;
                    return true;
                }
                foreach (ITreeNode<T> node in Children)
                {
                    if (node.DeepSelect(item))
                        return true;
                }
            }
            return false;
        }

        public bool DeepContains(T item)
        {
            // Branches whose children are still unloaded count as not containing the item, since
            // nothing is fetched here.
            if (SupportsChildren && !NeedsChildren)
            {
                if (Contains(item))
                    return true;
                foreach (ITreeNode<T> node in Children)
                {
                    if (node.DeepContains(item))
                        return true;
                }
            }
            return false;
        }

        public bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        /// <summary>
        /// If the placeholder is still first, the new node sits after it. A later expansion's
        /// LoadChildren then clears the collection, including this node.
        /// </summary>
        public void Add(T item)
        {
            ITreeNode<T> node = CreateChild(item);
            Children.Add(node);
        }

        public virtual ITreeNode<T> CreateChild(T item)
        {
            // Builds a child of the same runtime type, so subclasses need a public parameterless
            // constructor. Model and Parent are set before Tag because the Tag setter's InitNode
            // consults Model.
            ITreeNode<T> node = (ITreeNode<T>)Activator.CreateInstance(GetType());
            node.Model = Model;
            node.Parent = this;
            node.Tag = item;
            return node;
        }

        public void Update(T item)
        {
            int index = IndexOf(item);
            if (index >= 0)
            {
                T oldItem = Children[index].Tag;
                // Casting to object compares references. The child is rebuilt only when an equal
                // but distinct object arrives, and the new node starts collapsed with a fresh
                // subtree.
                if ((object)item != (object)oldItem)
                    Children[index] = CreateChild(item); // Refresh ToString, etc
            }
        }

        public void Remove(T item)
        {
            // Nothing happens if the item is not among the loaded direct children.
            int index = IndexOf(item);
            if (index >= 0)
            {
                Children.RemoveAt(index);
            }
        }
        #endregion
        #region Properties

        public override string ToString()
        {
            // Gives the tag's own text, or "EmptyNode" when Tag is null, such as for the
            // placeholder.
            return Tag != null ? Tag.ToString() : "EmptyNode";
        }

        public string ToolTip 
        {
            get
            {
                // The tooltip is cached after the first model lookup. An empty result is asked for
                // again on every read. An explicitly set value takes priority over the model.
                if (String.IsNullOrEmpty(_tooltip))
                {
                    if (Model != null)
                        _tooltip = Model.GetToolTip(Tag);
                }

                return _tooltip;
            }
            set
            {
                _tooltip = value;
                Notify("ToolTip");
            }
        }
        #endregion
        #region Members
        private void LoadChildren()
        {
            // The guard keeps this from running twice. It replaces the placeholder with one node
            // per item the model returns for Tag.
            if (NeedsChildren)
            {
                Children.Clear();
                foreach (T child in Model.GetChildren(Tag))
                {
                    ITreeNode<T> node = CreateChild(child);
                    Children.Add(node);
                }
            }
        }

        /// <summary>
        /// Compared by reference against the shared placeholder. Reading Children here creates the
        /// collection if it was null.
        /// </summary>
        private bool HasDummyNode { get { return Children.Count > 0 && Children[0] == DummyNode; } }

        public ObservableCollection<ITreeNode<T>> Children
        {
            get
            {
                if (_children == null)
                    _children = new ObservableCollection<ITreeNode<T>>();

                return _children;
            }
            // Replacing the collection raises no change notification.
            set { _children = value; }
        }
        #endregion
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void Notify(string propertyName)
        {
            // The event is raised only when there are subscribers.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
