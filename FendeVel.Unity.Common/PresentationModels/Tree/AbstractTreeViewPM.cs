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
    public abstract class AbstractTreeViewPM : ITreeViewPM, IRenameHandler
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

        /// <summary>Handles errors raised while nodes of this tree load their children.</summary>
        public PopulateExceptionCallbackDelegate PopulateExceptionCallback { get; set; }

        public virtual string Label
        {
            get { return string.Empty; }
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
    }
}
