/*
 * Keeps VisibleItems as a flat, depth-first list of the root rows and the children of each
 * expanded row. Any change to the root list, to the children of a visible row, or to the
 * IsExpanded of a visible row makes Rebuild drop and rebuild the whole list, re-subscribing to
 * each visible row.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace FendeVel.Unity.Common.PresentationModels.TreeGrid
{
    /// <summary>
    /// Keeps the visible rows of a tree grid in step with its root rows and with the rows that expand or collapse.
    /// </summary>
    public class TreeGridPM : ITreeGridPM
    {
        private readonly ObservableCollection<ITreeGridItemPM> rootItems = new ObservableCollection<ITreeGridItemPM>();
        private readonly ObservableCollection<ITreeGridItemPM> visibleItems = new ObservableCollection<ITreeGridItemPM>();

        public TreeGridPM()
        {
            rootItems.CollectionChanged += (s, e) => Rebuild();
        }

        public ObservableCollection<ITreeGridItemPM> RootItems
        {
            get { return rootItems; }
        }

        public ObservableCollection<ITreeGridItemPM> VisibleItems
        {
            get { return visibleItems; }
        }

        private void Rebuild()
        {
            // Unsubscribes before clearing so handlers do not pile up on rows across rebuilds and
            // rows no longer shown stop triggering them.
            foreach (ITreeGridItemPM item in visibleItems) Unwatch(item);
            visibleItems.Clear();
            foreach (ITreeGridItemPM root in rootItems) AddVisible(root);
        }

        /// <summary>
        /// Pre-order walk: with root A expanded over B and C, and B expanded over D, the list
        /// becomes A, B, D, C.
        /// </summary>
        private void AddVisible(ITreeGridItemPM item)
        {
            visibleItems.Add(item);
            Watch(item);
            if (!item.IsExpanded) return;
            foreach (ITreeGridItemPM child in item.ChildPMs) AddVisible(child);
        }

        private void Watch(ITreeGridItemPM item)
        {
            var notifying = item as INotifyPropertyChanged;
            if (notifying != null) notifying.PropertyChanged += OnItemPropertyChanged;
            // Collapsed rows are watched as well, so a change in their children also rebuilds.
            item.ChildPMs.CollectionChanged += OnChildrenChanged;
        }

        private void Unwatch(ITreeGridItemPM item)
        {
            var notifying = item as INotifyPropertyChanged;
            if (notifying != null) notifying.PropertyChanged -= OnItemPropertyChanged;
            item.ChildPMs.CollectionChanged -= OnChildrenChanged;
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other properties, IsExpandable among them, leave the list alone.
            if (e.PropertyName == "IsExpanded") Rebuild();
        }

        private void OnChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Rebuild();
        }
    }
}
