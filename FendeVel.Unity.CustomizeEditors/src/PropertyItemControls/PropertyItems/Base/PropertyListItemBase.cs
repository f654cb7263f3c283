/*
 * List property item that copies the initial list into its own ObservableCollection, so later
 * edits to the source list are not seen. It turns every collection change into an
 * INNER_PROPERTY_CHANGED notification. Adding, removing and reordering are allowed by default.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base
{
    /// <summary>
    /// 實作IPropertyListItem的Base Abstract
    /// </summary>
    public class PropertyListItemBase<T> : LabelPropertyItemBase, IPropertyListItem<T>
    {
        /// <summary>
        /// 內部的list
        /// </summary>
        protected ObservableCollection<T> list;

        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="initialList">初始化物件列表，如果為Null的話會建立空的Collection</param>
        /// <param name="interfaceType">實作的Interface Type， USE typeof(IPropertyListItem)即可。 </param>
        public PropertyListItemBase(IList<T> initialList, Type interfaceType)
            : base(interfaceType)
        {
            this.list = initialList == null ? new ObservableCollection<T>() : new ObservableCollection<T>(initialList);
            this.list.CollectionChanged += this.OnCollectionChanged;
            CanAddRemove = true;
            CanAdjustOrder = true;
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            FirePropertyChanged(INNER_PROPERTY_CHANGED);
        }

        #region IPropertyListItem<T> 成員

        public ObservableCollection<T> Items
        {
            get { return this.list; }
        }

        public bool CanAddRemove { get; protected set; }
        public bool CanAdjustOrder { get; protected set; }

        public override void RefireChanged()
        {
            base.RefireChanged();

            // Clears the collection and adds the same elements back, so every listener gets new
            // events. With three items this is one reset and three adds, which raises
            // INNER_PROPERTY_CHANGED four times.
            List<T> newObjs = new List<T>(this.list);
            this.list.Clear();

            foreach (var obj in newObjs)
            {
                this.list.Add(obj);
            }
        }
        #endregion
    }
}
