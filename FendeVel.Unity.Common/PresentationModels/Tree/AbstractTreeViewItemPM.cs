/*
 * Keeps each node's children in one observable collection that the tree binds to. Populate fills
 * it once from LoadChildren and CreateChildPM, sorted by the tree model's sorter, and Reset
 * empties it so the next expansion loads again. The populated flag is the state shared by
 * IsExpanded, Populate and Reset, and a failed load clears it so the node can try again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace FendeVel.Unity.Common.PresentationModels.Tree
{
    /// <summary>
    /// Base of the tree nodes whose children are built from items of type T: <see cref="LoadChildren"/> gives the
    /// items, <see cref="CreateChildPM"/> a node for each (null skips it). Children load when the node is first
    /// expanded; a node that loads lazily shows a placeholder child until then, so the tree offers to expand it.
    /// An error while loading goes to the nearest <see cref="ITreePopulateExceptionHandler"/> (the node, its
    /// ancestors, then the tree model); unhandled, it is thrown on.
    /// </summary>
    public abstract class AbstractTreeViewItemPM<T> : ITreeViewItemPM, INotifyPropertyChanged
    {
        /// <summary>
        /// The same instance for the node's lifetime: Populate and Reset clear and refill it rather
        /// than replace it, so bindings to Children stay valid.
        /// </summary>
        private readonly ObservableCollection<ITreeViewItemPM> children = new ObservableCollection<ITreeViewItemPM>();
        /// <summary>
        /// Fixed at construction; decides whether Reset puts the placeholder back.
        /// </summary>
        private readonly bool lazyLoadChildren;
        /// <summary>
        /// True once a load has been tried and did not fail; read by IsExpanded and Populate,
        /// cleared by Reset and by a failed load.
        /// </summary>
        private bool populated;
        private bool isExpanded;
        private bool isSelected;
        private bool? isChecked;
        private bool isEditable;
        private string name;
        private string id;
        private ImageSource icon;

        /// <summary>
        /// With no tree model or parent, children stay unsorted, only this node can handle load
        /// errors, and no placeholder is shown.
        /// </summary>
        protected AbstractTreeViewItemPM()
            : this(null, null, false)
        {
        }

        protected AbstractTreeViewItemPM(ITreeViewPM treeModel, ITreeViewItemPM parent)
            : this(treeModel, parent, false)
        {
        }

        protected AbstractTreeViewItemPM(ITreeViewPM treeModel, ITreeViewItemPM parent, bool lazyLoadChildren)
        {
            TreeModel = treeModel;
            Parent = parent;
            this.lazyLoadChildren = lazyLoadChildren;
            // The placeholder goes away when Populate clears the collection on the first
            // expansion.
            if (lazyLoadChildren) children.Add(Placeholder.Instance);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ITreeViewPM TreeModel { get; protected set; }

        public ITreeViewItemPM Parent { get; protected set; }

        public ObservableCollection<ITreeViewItemPM> Children
        {
            get { return children; }
        }

        public virtual string ID
        {
            get { return id; }
            set { id = value; FirePropertyChanged("ID"); }
        }

        public virtual string Name
        {
            get { return name; }
            set { name = value; FirePropertyChanged("Name"); }
        }

        public virtual ImageSource Icon
        {
            get { return icon; }
            set { icon = value; FirePropertyChanged("Icon"); }
        }

        public bool IsPopulated
        {
            get { return populated; }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                // Loading comes before the equality check, so setting true on a node already
                // expanded but not populated (after a failure or Reset) loads again; if Populate
                // throws unhandled, IsExpanded keeps its old value.
                if (value && !populated) Populate();
                if (isExpanded == value) return;
                isExpanded = value;
                FirePropertyChanged("IsExpanded");
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected == value) return;
                isSelected = value;
                FirePropertyChanged("IsSelected");
            }
        }

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                FirePropertyChanged("IsChecked");
            }
        }

        public bool IsEditable
        {
            get { return isEditable; }
            set { isEditable = value; FirePropertyChanged("IsEditable"); }
        }

        /// <summary>
        /// Loads synchronously through IsExpanded, so the children are in place on return unless
        /// loading failed and was handled.
        /// </summary>
        public void ExpandAndWait()
        {
            IsExpanded = true;
        }

        /// <summary>
        /// Leaves IsExpanded alone: an expanded node shows no children until IsExpanded is set true
        /// again, which reloads because populated is now false.
        /// </summary>
        public void Reset()
        {
            populated = false;
            children.Clear();
            // The placeholder comes back only if the node still allows children.
            if (lazyLoadChildren && AllowsChildren()) children.Add(Placeholder.Instance);
        }

        public override string ToString()
        {
            // Falls back to the type name when Name is null.
            return Name ?? base.ToString();
        }

        /// <summary>
        /// Overriding to false makes Populate load nothing and Reset add no placeholder.
        /// </summary>
        protected virtual bool AllowsChildren()
        {
            return true;
        }

        protected abstract IEnumerable<T> LoadChildren();

        protected abstract ITreeViewItemPM CreateChildPM(T child);

        protected void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            FirePropertyChanged(propertyName);
        }

        /// <summary>Loads the children unless they are loaded already.</summary>
        protected void Populate()
        {
            // A second expansion or ExpandAndWait after a successful load does nothing.
            if (populated) return;
            // Clearing first removes the placeholder.
            children.Clear();
            // Set before loading, so a load that expands this same node again returns at once
            // instead of recursing.
            populated = true;
            // A node that refuses children ends empty but counts as populated.
            if (!AllowsChildren()) return;
            try
            {
                IEnumerable<T> items = LoadChildren();
                // A null result leaves the node empty and populated, the same as an empty list.
                if (items == null) return;
                var loaded = new List<ITreeViewItemPM>();
                foreach (T item in items)
                {
                    ITreeViewItemPM child = CreateChildPM(item);
                    if (child != null) loaded.Add(child);
                }
                // Children are built and sorted as a batch before any is added, so the collection
                // sees one add per child in final order; names "b" and "A" under the default name
                // sorter go in as "A" then "b". List.Sort is not stable, so equal names may swap.
                IComparer<ITreeViewItemPM> sorter = TreeModel == null ? null : TreeModel.Sorter;
                if (sorter != null) loaded.Sort(sorter);
                foreach (ITreeViewItemPM child in loaded) children.Add(child);
            }
            catch (Exception e)
            {
                // Errors from LoadChildren, CreateChildPM or the sort leave the collection empty,
                // because nothing is added until every child is built.
                populated = false;
                // A bare throw keeps the original stack trace.
                if (!HandlePopulateException(e)) throw;
            }
        }

        private bool HandlePopulateException(Exception e)
        {
            // Handlers are gathered nearest first; the first callback returning true ends the
            // search, and a handler whose callback is null is passed over.
            var handlers = new List<ITreePopulateExceptionHandler>();
            for (ITreeViewItemPM node = this; node != null; node = node.Parent)
            {
                var handler = node as ITreePopulateExceptionHandler;
                if (handler != null) handlers.Add(handler);
            }
            var treeHandler = TreeModel as ITreePopulateExceptionHandler;
            if (treeHandler != null) handlers.Add(treeHandler);
            foreach (ITreePopulateExceptionHandler handler in handlers)
            {
                PopulateExceptionCallbackDelegate callback = handler.PopulateExceptionCallback;
                // The failing node is passed rather than the handler's node, so an ancestor's
                // callback can tell which descendant failed.
                if (callback != null && callback(e, this)) return true;
            }
            return false;
        }

        /// <summary>The child a lazily loading node shows before it is expanded.</summary>
        private sealed class Placeholder : ITreeViewItemPM
        {
            /// <summary>
            /// One instance is shared by every lazily loading node; its Parent and TreeModel are
            /// null and it reports itself populated, so expanding it loads nothing.
            /// </summary>
            public static readonly Placeholder Instance = new Placeholder();

            public string ID { get; set; }

            public string Name { get; set; }

            public ImageSource Icon { get; set; }

            public ITreeViewItemPM Parent
            {
                get { return null; }
            }

            public ITreeViewPM TreeModel
            {
                get { return null; }
            }

            public ObservableCollection<ITreeViewItemPM> Children
            {
                // A new empty collection on each read, so anything added to it is lost.
                get { return new ObservableCollection<ITreeViewItemPM>(); }
            }

            public bool IsExpanded { get; set; }

            public bool IsSelected { get; set; }

            public bool? IsChecked { get; set; }

            public bool IsEditable { get; set; }

            public bool IsPopulated
            {
                get { return true; }
            }

            public void ExpandAndWait()
            {
            }

            public void Reset()
            {
            }
        }
    }
}
