using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace FendeVel.Unity.Common.PresentationModels.Tree
{
    /// <summary>
    /// Base of the tree view models. The root nodes are loaded by <see cref="LoadRootItems"/> when first asked
    /// for, and again on <see cref="Refresh"/>. Errors while nodes load their children go to
    /// <see cref="PopulateExceptionCallback"/>. Renaming is refused unless a tree allows it.
    /// </summary>
    public abstract class AbstractTreeViewPM : ITreeViewPM, IRenameHandler, INotifyPropertyChanged
    {
        private readonly ObservableCollection<ITreeViewItemPM> rootItems = new ObservableCollection<ITreeViewItemPM>();
        private bool rootItemsLoaded;

        public ObservableCollection<ITreeViewItemPM> RootItems
        {
            get
            {
                if (!rootItemsLoaded)
                {
                    rootItemsLoaded = true;
                    LoadRootItems();
                }
                return rootItems;
            }
        }

        IList<ITreeViewItemPM> ITreeViewPM.RootItems
        {
            get { return RootItems; }
        }

        /// <summary>Orders the children of each node as they load: by name unless set otherwise; null keeps the order.</summary>
        public IComparer<ITreeViewItemPM> Sorter { get; set; } = new NameSorter();

        /// <summary>Handles errors raised while nodes of this tree load their children.</summary>
        public PopulateExceptionCallbackDelegate PopulateExceptionCallback { get; set; }

        public virtual string Label
        {
            get { return string.Empty; }
        }

        /// <summary>Releases what the tree holds; nothing by default.</summary>
        public virtual void Dispose()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void Refresh()
        {
            rootItemsLoaded = true;
            rootItems.Clear();
            LoadRootItems();
        }

        /// <summary>
        /// Finds the node with the given ID: the chain of parent IDs (<see cref="GetParentID"/>) leads from a root
        /// node down to it, loading the children of each node on the way.
        /// </summary>
        /// <summary>Decides which entities a tree shows; null shows all.</summary>
        public Predicate<object> Filter { get; set; }

        /// <summary>Every loaded node whose ID is id, without loading more of the tree.</summary>
        public IList<ITreeViewItemPM> FindItems(string id)
        {
            var found = new List<ITreeViewItemPM>();
            CollectItems(RootItems, id, found);
            return found;
        }

        private static void CollectItems(IEnumerable<ITreeViewItemPM> items, string id, List<ITreeViewItemPM> found)
        {
            foreach (ITreeViewItemPM item in items)
            {
                if (item.ID == id) found.Add(item);
                if (item.IsPopulated) CollectItems(item.Children, id, found);
            }
        }

        /// <summary>Finds the node with the given ID (see <see cref="FindItem"/>) and expands the nodes above it, so it shows.</summary>
        public ITreeViewItemPM ExpandToItem(string id)
        {
            ITreeViewItemPM item = FindItem(id);
            for (ITreeViewItemPM parent = item == null ? null : item.Parent; parent != null; parent = parent.Parent)
                parent.IsExpanded = true;
            return item;
        }

        public ITreeViewItemPM FindItem(string id)
        {
            var path = new List<string>();
            for (string current = id; current != null; current = GetParentID(current)) path.Insert(0, current);
            IEnumerable<ITreeViewItemPM> level = RootItems;
            ITreeViewItemPM found = null;
            foreach (string step in path)
            {
                found = level.FirstOrDefault(item => item.ID == step);
                if (found == null) return null;
                if (step != id)
                {
                    found.ExpandAndWait();
                    level = found.Children;
                }
            }
            return found;
        }

        public virtual bool IsNameValidSimple(object objectToRename, string newName, out string reasonInvalid)
        {
            reasonInvalid = null;
            return !string.IsNullOrEmpty(newName);
        }

        public virtual bool IsNameValidComplex(object objectToRename, string newName, out string reasonInvalid)
        {
            return IsNameValidSimple(objectToRename, newName, out reasonInvalid);
        }

        public virtual bool Rename(object objectToRename, string newName, out string reasonFailed)
        {
            reasonFailed = "This item cannot be renamed.";
            return false;
        }

        protected abstract void LoadRootItems();

        /// <summary>The ID of the parent of the node with the given ID, or null for a root node.</summary>
        protected virtual string GetParentID(string id)
        {
            return null;
        }

        /// <summary>Orders nodes by name, ignoring case.</summary>
        private sealed class NameSorter : IComparer<ITreeViewItemPM>
        {
            public int Compare(ITreeViewItemPM x, ITreeViewItemPM y)
            {
                return string.Compare(x == null ? null : x.Name, y == null ? null : y.Name, System.StringComparison.CurrentCultureIgnoreCase);
            }
        }
    }
}
