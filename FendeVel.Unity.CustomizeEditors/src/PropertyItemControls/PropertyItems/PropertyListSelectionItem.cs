/*
 * Selectable list property item made of a label, a selected index and its own ObservableCollection
 * of choices, exposed as IList. The constructor sets the label and replaces an out-of-range start
 * index before copying the choices. The confirmation members have protected setters and are left
 * at their defaults here, so they are false or null unless a subclass sets them.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Utils;
using System.Collections.ObjectModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>
    /// 實作IPropertyListSelectionItem Base Class
    /// </summary>
    /// <typeparam name="T">會存在IList裡的物件型態</typeparam>
    public class PropertyListSelectionItem<T> : PropertyItemBase, IPropertyListSelectionItem<T>
    {
        protected int selectedIndex;
        protected ObservableCollection<T> items;

        #region IPropertyListSelectionItem<T> 成員
        public string Label { get; private set; }
        public int SelectedIndex
        {
            get
            {
                return this.selectedIndex;
            }
            set
            {
                // Stores the index and notifies on every set, even when the index is unchanged or
                // out of range. Nothing checks it against Items.
                this.selectedIndex = value;
                FirePropertyChanged("SelectedIndex");
            }
        }
        /// <summary>
        /// 可被選擇物件的清單，可被選擇的物件為清單內的物件
        /// </summary>
        public IList<T> Items { get { return this.items; } }
        #endregion

        /// <summary>
        /// 建構子
        /// </summary>
        /// <param name="label">標籤</param>
        /// <param name="initialSelectedIndex">起始選到的index</param>
        /// <param name="initialList">初始可選項目的集合</param>
        /// <param name="interfaceType">實作的Interface Type， USE typeof(IPropertyListSelectionItem)即可。 </param>
        public PropertyListSelectionItem(string label, int initialSelectedIndex, IList<T> initialList, Type interfaceType)
            : base(interfaceType)
        {
            this.items = new ObservableCollection<T>();
            Label = label;
            // Requires a non-null initialList, because Count is read here. An index at or past the
            // end becomes -1: with three choices, 3 gives -1 and 2 stays 2. Negative values are
            // kept as given.
            this.selectedIndex = initialSelectedIndex >= initialList.Count ? -1 : initialSelectedIndex;
            InitItems(initialList);
        }

        /// <summary>
        /// 初始可選項目
        /// </summary>
        /// <param name="_items"> 初始可選項目</param>
        protected void InitItems(IList<T> _items)
        {
            // Clears before copying, so a second call replaces the choices. A null list leaves the
            // collection empty.
            this.items.Clear();
            if (_items != null)
            {
                foreach (var item in _items)
                {
                    this.items.Add(item);
                }
            }
        }

        public override void RefireChanged()
        {
            base.RefireChanged();
            FirePropertyChanged("SelectedIndex");
        }

        #region INeedConfirmSelectionPropertyItem 成員

        public bool IsNeedConfirmBeforeApply { get; protected set; }

        public IList<int> TargetSelectIndexes { get; protected set; }

        public string ConfirmationCaption { get; protected set; }

        public string ConfirmationText { get; protected set; }
        #endregion
    }
}
