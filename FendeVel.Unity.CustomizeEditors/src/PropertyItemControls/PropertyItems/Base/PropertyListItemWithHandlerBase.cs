/*
 * List property item that also passes each collection change to a handler supplied by the caller,
 * then raises CollectionChanged. Its handler is attached after the base one, so for each change
 * the base INNER_PROPERTY_CHANGED fires first.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base
{
    /// <summary>
    /// 實作了IPropertyListItem 附帶著事件處理
    /// </summary>
    public class PropertyListItemWithHandlerBase<T> : PropertyListItemBase<T>
    {
        NotifyCollectionChangedEventHandler handler;

        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="initialList">初始化物件列表，如果為Null的話會建立空的Collection</param>
        /// <param name="handler">內部的IList如果有update的話會發送此事件</param>
        /// <param name="interfaceType">實作的Interface Type， USE typeof(IPropertyListItem)即可。 </param>
        public PropertyListItemWithHandlerBase(IList<T> initialList, NotifyCollectionChangedEventHandler handler, Type interfaceType)
            : base(initialList, interfaceType)
        {
            this.handler = handler;
            // With a null handler, nothing extra is attached and only the base notification fires.
            if (this.handler != null)
                this.list.CollectionChanged += this.OnCollectionChanged;
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.handler(sender, e);
            FirePropertyChanged("CollectionChanged");
        }
    }
}
