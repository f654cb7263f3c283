/*
 * Lets an editor change the per-token child lists of a set of NoSolutionMapping entries, where
 * each child pairs a category descriptor with a string. A category list and a max-word restriction
 * text are stored alongside, as given. Each edit method finds the mapping by token through
 * GetMapping and forwards the call to that mapping's ChildrenItems. Assigning Items subscribes to
 * each mapping's ChildrenItems.CollectionChanged, so whenever a child list raises that event, this
 * item raises a "CollectionChanged" property change.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using System.Linq;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>
    /// 词符标识映射项 - 无词条词符类型最大词符数实现类
    /// </summary>
    public class PropertyTokenMappingNoSLNTokenCategoryMaxWordsItem : LabelPropertyItemBase, IPropertyTokenMappingNoSLNTokenCategoryMaxWordsItem
    {
        #region 成员变量

        /// <summary>
        /// 属性集合
        /// </summary>
        public IEnumerable<NoSolutionMapping> items;

        #endregion

        /// <summary>
        /// 构造实现类
        /// </summary>
        /// <param name="list"></param>
        public PropertyTokenMappingNoSLNTokenCategoryMaxWordsItem(IEnumerable<NoSolutionMapping> list
            , IEnumerable<AbbrevDescInfo> categoryList, string MaxWordRestrict)
            : base(null, typeof(IPropertyTokenMappingNoSLNTokenCategoryMaxWordsItem))
        {
            // Goes through the Items setter rather than the field so that the child collections
            // get subscribed. With a null list the setter sees no change and does nothing.
            this.Items = list;
            this.CategoryList = categoryList;
            this.MaxWordRestrict = MaxWordRestrict;
        }

        #region IPropertyTokenMappingNoSLNTokenCategoryMaxWordsItem成员

        /// <summary>
        /// 类型集合
        /// </summary>
        public IEnumerable<AbbrevDescInfo> CategoryList
        {
            get;
            private set;
        }

        /// <summary>
        /// 属性集合
        /// </summary>
        public IEnumerable<NoSolutionMapping> Items
        {
            get
            {
                return items;
            }
            set
            {
                // A reference comparison: assigning the same sequence again neither re-notifies
                // nor subscribes a second time.
                if (items != value)
                {
                    items = value;
                    this.FirePropertyChanged("Items");

                    // The sequence is enumerated here and again on every GetMapping call. Lookups
                    // therefore rely on it yielding the same mappings on each enumeration.
                    foreach (var item in value)
                    {
                        item.ChildrenItems.CollectionChanged += OnChildrenItemsCollectionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// 安装关联词符最大词符数
        /// </summary>
        public string MaxWordRestrict
        {
            get;
            private set;
        }

        /// <summary>
        /// 子项变化通知函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnChildrenItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The event details are dropped, so listeners learn only that some child list changed,
            // not which token or index.
            FirePropertyChanged("CollectionChanged");
        }

        /// <summary>
        /// 取指定词符对应子项的下标
        /// </summary>
        /// <param name="token"></param>
        /// <param name="child"></param>
        /// <returns></returns>
        public int IndexOf(string token, KeyValuePair<AbbrevDescInfo, string> child)
        {
            // Returns -1 when the pair is absent. A pair matches only when both its key and its
            // value compare equal.
            return this.GetMapping(token).ChildrenItems.IndexOf(child);
        }

        /// <summary>
        /// 取词符项
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private NoSolutionMapping GetMapping(string token)
        {
            // Tokens are compared with ordinal, case-sensitive string.Equals. If several mappings
            // share a token, the first one is used.
            NoSolutionMapping mapping = Items.FirstOrDefault(mp => string.Equals(mp.Token, token));
            if (mapping == null)
            {
                // Every public edit method passes through here, so an unknown token raises
                // ArgumentException before any child list is touched.
                throw new System.ArgumentException("Token doesn't belong to this item");
            }
            return mapping;
        }

        /// <summary>
        /// 添加指定词符的子项
        /// </summary>
        /// <param name="token"></param>
        /// <param name="child"></param>
        public void Add(string token, KeyValuePair<AbbrevDescInfo, string> child)
        {
            this.GetMapping(token).ChildrenItems.Add(child);
        }

        /// <summary>
        /// 插入指定词符的子项
        /// </summary>
        /// <param name="token"></param>
        /// <param name="index"></param>
        /// <param name="child"></param>
        public void Insert(string token, int index, KeyValuePair<AbbrevDescInfo, string> child)
        {
            // index may equal the current count, which appends; any index outside 0 to Count makes
            // the collection throw.
            this.GetMapping(token).ChildrenItems.Insert(index, child);
        }

        /// <summary>
        /// 移除指定词符指定下标的子项
        /// </summary>
        /// <param name="token"></param>
        /// <param name="index"></param>
        public void RemoveAt(string token, int index)
        {
            this.GetMapping(token).ChildrenItems.RemoveAt(index);
        }

        /// <summary>
        /// 移除指定词符的子项
        /// </summary>
        /// <param name="token"></param>
        /// <param name="child"></param>
        public void Remove(string token, KeyValuePair<AbbrevDescInfo, string> child)
        {
            // Removes only the first equal pair, if there is one.
            this.GetMapping(token).ChildrenItems.Remove(child);
        }

        /// <summary>
        /// 在指定词符将子项从原位移动到新位置
        /// </summary>
        /// <param name="token"></param>
        /// <param name="oldIndex"></param>
        /// <param name="newIndex"></param>
        public void Move(string token, int oldIndex, int newIndex)
        {
            this.GetMapping(token).ChildrenItems.Move(oldIndex, newIndex);
        }

        /// <summary>
        /// 将指定词符指定下标的子项用新的子项替换
        /// </summary>
        /// <param name="token"></param>
        /// <param name="index"></param>
        /// <param name="child"></param>
        public void Replace(string token, int index, KeyValuePair<AbbrevDescInfo, string> child)
        {
            // An index outside the list makes the collection throw.
            this.GetMapping(token).ChildrenItems[index] = child;
        }

        /// <summary>
        /// 取指定词符对应子项数据
        /// </summary>
        /// <param name="token"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public KeyValuePair<AbbrevDescInfo, string> GetChild(string token, int index)
        {
            return this.GetMapping(token).ChildrenItems[index];
        }

        #endregion
    }
}
