using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace FendeVel.Platform.General
{
    // Presenter for tree model
    /// <summary>
    /// Provides a model presenter/model for the tree -- IEnumerable is not generic to allow UI by PropertyChanged event
    /// </summary>
    public abstract class TreeModel<TNode, T> : ITreeModelFull<TNode, T> where TNode : ITreeNode<T>
    {
        /// <summary>Can override to enabled/disable node expansion</summary>
        public virtual bool CanHaveChildren(T item) { return true; }

        /// <summary>Override to allow expanding children</summary>
        public virtual IList<T> GetChildren(T item) { return null; }

        /// <summary>Override to get a tool tip</summary>
        public virtual String GetToolTip(T item) { return String.Empty; }

        /// <summary>Override to display the value</summary>
        public virtual Object GetValue(T item, String valueType) { return null; }

        #region SelectedItem

        /// <summary>Current selected item</summary>
        private T _selectedItem;

        /// <summary>Get/set selected item</summary>
        public T SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                SetSelectedItem(value);
                Notify("SelectedItem");
            }
        }
        /// <summary>Set the selected item</summary>
        protected virtual void SetSelectedItem(T value) { _selectedItem = value; }

        #endregion

        /// <summary>
        /// Root nodes collection
        /// </summary>
        private ObservableCollection<TNode> _rootNodes;
        /// <summary>
        /// Collection of tree node items
        /// </summary>
        public ObservableCollection<TNode> RootNodes
        {
            get
            {
                if (_rootNodes == null)
                {
                    _rootNodes = new ObservableCollection<TNode>();
                }
                return _rootNodes;
            }
        }

        /// <summary>
        /// Helper - check for root
        /// </summary>
        private bool HasRoot { get { return _rootNodes != null && _rootNodes.Count > 0; } }

        /// <summary>
        /// Clear all items
        /// </summary>
        public virtual void Clear()
        {
            SelectedItem = default(T);
            if (_rootNodes != null)
            {
                foreach (TNode node in _rootNodes)
                {
                    node.Clear();
                }
                _rootNodes.Clear();
            }
            _rootNodes = null;
            Notify("RootNodes");
        }

        /// <summary>Set the root view without expanding the root node</summary>
        public void SetRoot(T item)
        {
            SetRoot(item, false);
        }
        /// <summary>Set the root and (optionally) expand the root node</summary>
        public void SetRoot(T item, bool expandRoot)
        {
            Clear();
            AddRoot(item, expandRoot);
        }

        /// <summary>
        /// Add a root node
        /// </summary>
        public void AddRoot(T item)
        {
            AddRoot(item, false);
        }
        /// <summary>
        /// Add a node with optional expansion
        /// </summary>
        public void AddRoot(T item, bool expand)
        {
            TNode node = Activator.CreateInstance<TNode>();
            node.Model = this;
            node.Tag = item;
            node.IsExpanded = expand;
            RootNodes.Add(node);
            Notify("RootNodes");
        }

        /// <summary>
        /// Remove the root node that holds the item
        /// </summary>
        public bool RemoveRoot(T item)
        {
            if (!HasRoot)
                return false;
            foreach (TNode node in _rootNodes)
            {
                if (Equals(node.Tag, item))
                {
                    node.Clear();
                    _rootNodes.Remove(node);
                    Notify("RootNodes");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Select the node of the current SelectedItem, loading branches as needed
        /// </summary>
        public virtual bool SynchTreeWithSelection()
        {
            if (!HasRoot || SelectedItem == null)
                return false;
            foreach (TNode node in _rootNodes)
            {
                if (Equals(node.Tag, SelectedItem))
                {
                    node.IsSelected = true;
                    return true;
                }
                if (node.DeepSelect(SelectedItem))
                    return true;
            }
            return false;
        }

        #region INotifyPropertyChanged Members
        /// <summary>Event if property changes</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Notify property changed</summary>
        protected void Notify(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region IPresenter Members

        /// <summary>OnViewInfo</summary>
        public void OnViewInfo(String info) { OnViewInfo(info, null); }

        /// <summary>OnViewInfo</summary>
        public virtual void OnViewInfo(String info, object item) { }

        #endregion
    }
}
