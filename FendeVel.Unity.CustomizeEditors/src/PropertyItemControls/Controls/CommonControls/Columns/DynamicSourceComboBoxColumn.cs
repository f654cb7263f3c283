/*
 * A combo-box column that keeps a cache mapping each GridEntity built from the source items to an
 * availability flag. UpdateItems copies the items, rebuilds the cache with every entry available,
 * and sets the column's ItemsSource. When IsUnique is set, each generated editing combo marks the
 * values held by other rows as unavailable, so a value can be picked by one row only. Subclasses
 * supply CreateGridEntity and can reshape the list in GetItemsSource.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns
{
    /// <summary>
    /// 支持数据项缓存及动态数据源的DataGridComboBoxColumn
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class DynamicSourceComboBoxColumn<T> : PromptComboBoxColumn
    {
        #region Fields

        protected IDictionary<GridEntity, bool> itemsCache;
        protected IList<T> items;

        #endregion

        #region Properties

        /// <summary>
        /// 数据是否唯一，数据源是否动态
        /// </summary>
        public bool IsUnique { get; set; }

        #endregion

        #region Methos


        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="items"></param>
        public DynamicSourceComboBoxColumn(IList<T> items)
        {
            // UpdateItems calls the abstract CreateGridEntity, so subclass overrides run before
            // the subclass constructor bodies run.
            UpdateItems(items);
        }

        /// <summary>
        /// 创建GridEntity对象
        /// </summary>
        /// <param name="itemInfo"></param>
        /// <returns></returns>
        protected abstract GridEntity CreateGridEntity(T itemInfo);

        /// <summary>
        /// 更新数据源及缓存
        /// </summary>
        /// <param name="items"></param>
        public void UpdateItems(IList<T> items)
        {
            //释放原对象
            if (this.items != null)
            {
                // this.items is always the copy made below, so clearing it does not touch the
                // caller's list.
                this.items.Clear();
            }
            // The copy is stored before the loop because subclass CreateGridEntity implementations
            // call items.IndexOf.
            this.items = new List<T>(items);

            if (itemsCache != null)
            {
                itemsCache.Clear();
            }
            itemsCache = new Dictionary<GridEntity, bool>();
            foreach (var item in items)
            {
                // Every entry starts as available.
                itemsCache.Add(CreateGridEntity(item), true);
            }

            // At this point all entries are available, so the column's own ItemsSource holds every
            // entry, and the display text of any row can still be resolved.
            this.ItemsSource = GetItemsSource();
        }

        protected virtual IList<GridEntity> GetItemsSource()
        {
            // Only entries whose flag is true are offered.
            return itemsCache.Where(pair => pair.Value).Select(pair => pair.Key).ToList();
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            FrameworkElement ctrl = base.GenerateEditingElement(cell, dataItem);

            //处理动态数据源
            #region 动态数据源处理

            if (IsUnique)
            {
                // The editing row's own value stays available, so its current choice still shows
                // in its own list.
                int value = GetValue(dataItem);

                // All flags are restored first, so values that other rows released since the last
                // edit become selectable again.
                ResetCache();

                for (int i = 0; i < DataGridOwner.Items.Count; i++)
                {
                    // The new-item placeholder is not a data row and has no value property to
                    // read.
                    if (DataGridOwner.Items[i] == CollectionView.NewItemPlaceholder) continue;
                    int index = GetValue(DataGridOwner.Items[i]);
                    // A value of -1 means no selection. For example, if the rows hold 0, 2 and -1
                    // and the row holding 2 is edited, only the entry with index 0 becomes
                    // unavailable.
                    if (index != -1 && index != value)
                    {
                        // A row may hold an index that is not in the cache, such as after
                        // UpdateItems with a shorter list; it reserves nothing.
                        GridEntity v = itemsCache.FirstOrDefault(pair => pair.Key.Index == index).Key;
                        if (v != null) itemsCache[v] = false;
                    }
                }
                ((ComboBox)ctrl).ItemsSource = GetItemsSource();
            }
            #endregion

            return ctrl;
        }

        /// <summary>
        /// 重置缓存
        /// </summary>
        private void ResetCache()
        {
            // The keys are copied because writing dictionary values while enumerating its Keys
            // throws an InvalidOperationException.
            foreach (var key in new List<GridEntity>(itemsCache.Keys))
            {
                itemsCache[key] = true;
            }
        }

        private int GetValue(object dataItem)
        {
            // This reads, by reflection, the row property named by SelectedValueBinding's path, so
            // that binding must be a Binding whose path names an int property.
            return (int)dataItem.GetType().GetProperty(((Binding)SelectedValueBinding).Path.Path).GetValue(dataItem, null);
        }
        #endregion
    }
}
