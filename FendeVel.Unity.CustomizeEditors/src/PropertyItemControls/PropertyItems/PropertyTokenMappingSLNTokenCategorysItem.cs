/*
 * Gives the same per-token editing for SolutionMapping entries whose children are plain category
 * descriptors. Methods look up the mapping for a token and forward the call to its ChildrenItems.
 * The Items setter subscribes to each mapping's child collection, so its changes come out as a
 * "CollectionChanged" property change. No label is passed to the base, and the category list is
 * stored as given.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>
    /// 词符标识映射项 - 有词条词符类型实现类
    /// </summary>
    public class PropertyTokenMappingSLNTokenCategorysItem : LabelPropertyItemBase, IPropertyTokenMappingSLNTokenCategorysItem
    {
        #region 成员变量

        /// <summary>
        /// 属性集合
        /// </summary>
        public IEnumerable<SolutionMapping> items;

        #endregion

        /// <summary>
        /// 构造实现类
        /// </summary>
        /// <param name="list"></param>
        public PropertyTokenMappingSLNTokenCategorysItem(IEnumerable<SolutionMapping> list, IEnumerable<AbbrevDescInfo> categoryList)
            : base(null, typeof(IPropertyTokenMappingSLNTokenCategorysItem))
        {
            // Assigned through the setter so the subscriptions are made. Because this runs before
            // CategoryList is set, "Items" is raised while CategoryList is still unset.
            this.Items = list;
            this.CategoryList = categoryList;
        }

        #region IPropertyTokenMappingSLNTokenCategorysItem成员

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
        public IEnumerable<SolutionMapping> Items
        {
            get
            {
                return items;
            }
            set
            {
                // Only a different sequence reference is stored, notified and subscribed;
                // reassigning the same one is a no-op.
                if (items != value)
                {
                    items = value;
                    this.FirePropertyChanged("Items");

                    foreach (var item in value)
                    {
                        // Every mapping shares one handler, and that handler ignores the sender,
                        // so which list changed is not passed on.
                        item.ChildrenItems.CollectionChanged += OnChildrenItemsCollectionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// 子项变化通知函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnChildrenItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            FirePropertyChanged("CollectionChanged");
        }

        /// <summary>
        /// 取指定词符对应子项的下标
        /// </summary>
        /// <param name="token"></param>
        /// <param name="child"></param>
        /// <returns></returns>
        public int IndexOf(string token, AbbrevDescInfo child)
        {
            // Children are compared with AbbrevDescInfo's own equality, and the result is -1 when
            // the child is absent.
            return this.GetMapping(token).ChildrenItems.IndexOf(child);
        }

        /// <summary>
        /// 添加指定词符的子项
        /// </summary>
        /// <param name="token"></param>
        /// <param name="child"></param>
        public void Add(string token, AbbrevDescInfo child)
        {
            this.GetMapping(token).ChildrenItems.Add(child);
        }

        /// <summary>
        /// 取词符项
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private SolutionMapping GetMapping(string token)
        {
            // Walks the backing field directly, in sequence order, and the first mapping whose
            // token is ordinally equal wins.
            foreach (var mapping in items)
            {
                if (string.Equals(mapping.Token, token))
                {
                    return mapping;
                }
            }
            // Reached only when no mapping matches, including when the sequence is empty. Callers
            // get ArgumentException, and no collection is touched.
            throw new System.ArgumentException("Token doesn't belong to this item");
        }

        /// <summary>
        /// 插入指定词符的子项
        /// </summary>
        /// <param name="token"></param>
        /// <param name="index"></param>
        /// <param name="child"></param>
        public void Insert(string token, int index, AbbrevDescInfo child)
        {
            this.GetMapping(token).ChildrenItems.Insert(index, child);
        }

        /// <summary>
        /// 移除指定词符指定下标的子项
        /// </summary>
        /// <param name="token"></param>
        /// <param name="index"></param>
        public void RemoveAt(string token, int index)
        {
            // Later children shift down by one, and the index must lie inside the list.
            this.GetMapping(token).ChildrenItems.RemoveAt(index);
        }

        /// <summary>
        /// 移除指定词符的子项
        /// </summary>
        /// <param name="token"></param>
        /// <param name="child"></param>
        public void Remove(string token, AbbrevDescInfo child)
        {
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
            // Delegates to the child collection's own Move, which also drives the
            // "CollectionChanged" notice through the subscription.
            this.GetMapping(token).ChildrenItems.Move(oldIndex, newIndex);
        }

        /// <summary>
        /// 将指定词符指定下标的子项用新的子项替换
        /// </summary>
        /// <param name="token"></param>
        /// <param name="index"></param>
        /// <param name="child"></param>
        public void Replace(string token, int index, AbbrevDescInfo child)
        {
            this.GetMapping(token).ChildrenItems[index] = child;
        }

        /// <summary>
        /// 取指定词符对应子项数据
        /// </summary>
        /// <param name="token"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public AbbrevDescInfo GetChild(string token, int index)
        {
            return this.GetMapping(token).ChildrenItems[index];
        }
        #endregion
    }
}
