/*
 * Builds the rows of a tree grid lazily: the first time a row is set expanded, Populate asks the
 * derived class for its items through LoadChildren and turns each into a row through
 * CreateChildPM. IsExpanded is the only way loading starts, and it fills ChildPMs before it raises
 * PropertyChanged, so a listener such as TreeGridPM finds the children already there when it hears
 * of the change.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace FendeVel.Unity.Common.PresentationModels.TreeGrid
{
    /// <summary>
    /// Base of the tree grid rows built from items of type T: the child rows are made (<see cref="CreateChildPM"/>
    /// for each of <see cref="LoadChildren"/>) when the row is first expanded.
    /// </summary>
    public abstract class AbstractTreeGridItemPM<T> : ITreeGridItemPM, INotifyPropertyChanged
    {
        private readonly ObservableCollection<ITreeGridItemPM> childPMs = new ObservableCollection<ITreeGridItemPM>();
        private bool isExpanded;
        private bool isExpandable = true;
        /// <summary>
        /// Set at the start of Populate and never cleared here, so each row loads its children at
        /// most once, even when loading returned null or threw.
        /// </summary>
        private bool populated;

        protected AbstractTreeGridItemPM(ITreeGridItemPM parent)
        {
            Parent = parent;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual string ID
        {
            get { return Name; }
        }

        /// <summary>The text of the item; items that can be renamed take a new name through the setter.</summary>
        public virtual string Name
        {
            get { return ToString(); }
            set { }
        }

        public ITreeGridItemPM Parent { get; private set; }

        public int Level
        {
            // Walks up the parent chain on each read: a root row is 0, its child 1, a grandchild
            // 2.
            get { return Parent == null ? 0 : Parent.Level + 1; }
        }

        public bool IsExpandable
        {
            get { return isExpandable; }
            set
            {
                isExpandable = value;
                FirePropertyChanged("IsExpandable");
            }
        }

        public bool IsPopulated
        {
            get { return populated; }
        }

        public ObservableCollection<ITreeGridItemPM> ChildPMs
        {
            get { return childPMs; }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                // Expanding a row that is not expandable is ignored without an event; collapsing
                // always goes through.
                if (value && !isExpandable) return;
                // Loads before the flag changes: the ChildPMs additions raise their own events
                // while the row still reads as collapsed, and the IsExpanded event that follows
                // then sees the full list.
                if (value && !populated) Populate();
                // Setting the value it already has raises no event.
                if (isExpanded == value) return;
                isExpanded = value;
                FirePropertyChanged("IsExpanded");
            }
        }

        protected abstract IList<T> LoadChildren();

        protected abstract ITreeGridItemPM CreateChildPM(T child);

        protected void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void Populate()
        {
            // Marked first, so an exception from LoadChildren leaves the row marked loaded and it
            // does not try again.
            populated = true;
            IList<T> children = LoadChildren();
            if (children == null) return;
            foreach (T child in children)
            {
                ITreeGridItemPM pm = CreateChildPM(child);
                // A null from CreateChildPM leaves that item without a row.
                if (pm != null) childPMs.Add(pm);
            }
        }
    }
}
