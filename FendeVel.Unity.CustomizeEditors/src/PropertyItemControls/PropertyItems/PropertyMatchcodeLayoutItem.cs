/*
 * Builds an editable view of a matchcode layout node, with one token item for each token position,
 * taken in the node's token order and filed into groups keyed by sensitivity. Every token item is
 * subscribed, so a "Value" change marks its group's Sensitivity as changed and any change raises
 * "Items" on this object. IsOverlap checks whether ranges inside one group intersect. Turning
 * EnableOverlap off runs AdjustTokenItems to pull those ranges apart. SetToDefaults resets the
 * node and then refreshes the existing token items in place, without regrouping them.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>
    /// 匹配码
    /// </summary>
    public class PropertyMatchcodeLayoutItem : PropertyItemBase, IPropertyMatchcodeLayoutItem
    {
        #region 引用成员

        /// <summary>
        /// 对应于BlueFusionPP中的匹配码节点
        /// </summary>
        private DefNodeMatchcodeLayout node;

        #endregion

        #region 构造方法

        /// <summary>
        /// 构造匹配码项
        /// </summary>
        /// <param name="label">项标签</param>
        /// <param name="node">匹配码节点</param>
        public PropertyMatchcodeLayoutItem(string label, DefNodeMatchcodeLayout node)
            : base(typeof(IPropertyMatchcodeLayoutItem))
        {
            this.Label = label;
            this.node = node;
            // Must exist before InitItems runs, because ClearItems calls Items.Clear() without a
            // null check.
            this.Items = new Dictionary<Sensitivity, IList<ITokenMatchcodeItem>>();
            InitItems();
            // Starts from the actual overlap state of the loaded ranges. The first EnableOverlap
            // assignment that differs triggers an adjustment, and an equal one is ignored.
            this.enableOverlap = this.IsOverlap;
        }

        /// <summary>
        /// 初始化项
        /// </summary>
        private void InitItems()
        {
            ClearItems();
            InsertGroupBySensitity(GetTokenMatchcodeItems());
        }

        /// <summary>
        /// 清除项
        /// </summary>
        private void ClearItems()
        {
            if (Items != null && Items.Count > 0)
            {
                foreach (var item in Items)
                {
                    foreach(var matchItem in item.Value)
                    {
                        // Unsubscribing before the clear stops discarded token items from still
                        // calling OnItemPropertyChanged.
                        matchItem.PropertyChanged -= OnItemPropertyChanged;
                    }
                }
            }
            Items.Clear();
        }

        /// <summary>
        /// 获得匹配码的Token项
        /// </summary>
        /// <returns></returns>
        private IList<ITokenMatchcodeItem> GetTokenMatchcodeItems()
        {

            // Positions maps each token name to its start/end pairs. Every name returned by
            // TokenOrder must be a key, or the dictionary indexer throws KeyNotFoundException.
            Dictionary<string, List<StartEndPair>> positions = node.Positions();

            IList<ITokenMatchcodeItem> tokenItems = new List<ITokenMatchcodeItem>();
            foreach (var tokenName in node.TokenOrder())
            {
                foreach (var position in positions[tokenName])
                {
                    // A token with several positions yields several items; for example, a token
                    // with two pairs becomes two TokenMatchcodeItem entries with the same name.
                    tokenItems.Add(new TokenMatchcodeItem(tokenName,position));
                }
            }
            return tokenItems;
        }

        /// <summary>
        /// 按灵敏度分组
        /// </summary>
        /// <param name="list"></param>
        private void InsertGroupBySensitity(IList<ITokenMatchcodeItem> list)
        {
            // Creates one group for each distinct sensitivity, in descending order. Each pass
            // scans the whole list, so a token lands only in the group equal to its own
            // sensitivity and is subscribed exactly once.
            foreach (var item in list.Select(item => item.Sensitivity)
                                     .Distinct().OrderByDescending(o => o))
            {
                IList<ITokenMatchcodeItem> tokens = new List<ITokenMatchcodeItem>();
                foreach (var token in list)
                {
                    if (token.Sensitivity == item)
                    {
                        token.PropertyChanged += OnItemPropertyChanged;

                        tokens.Add(token);
                    }
                }
                // The key is a fresh Sensitivity object, and Sensitivity keeps default reference
                // equality. Groups can therefore be found again only by comparing Value, as
                // FindOwner does.
                Items.Add(new Sensitivity() { Value = (int)item }, tokens);
            }
        }

        /// <summary>
        /// 项属性改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only "Value" changes flag the owning group. Every property change, this one
            // included, is then passed on as an "Items" change.
            if (e.PropertyName == "Value")
            {
                //寻找拥有者
                Sensitivity owner = FindOwner(sender as ITokenMatchcodeItem);
                if (!owner.IsChanged)
                {
                    owner.IsChanged = true;
                }
            }
            FirePropertyChanged("Items");
        }

        /// <summary>
        /// 寻找拥有者
        /// </summary>
        /// <param name="tokenItem"></param>
        /// <returns></returns>
        private Sensitivity FindOwner(ITokenMatchcodeItem tokenItem)
        {
            // Scans the keys for the one whose Value equals the token's sensitivity cast to int.
            // It expects that group to exist, because a miss yields a default pair whose Key is
            // null.
            return Items.FirstOrDefault(o => o.Key.Value == (int)tokenItem.Sensitivity).Key;
        }
        #endregion

        #region 属性

        /// <summary>
        /// 项集合
        /// </summary>
        public IDictionary<Sensitivity, IList<ITokenMatchcodeItem>> Items { get; private set; }

        /// <summary>
        /// 是否重叠
        /// </summary>
        public bool IsOverlap
        {
            get
            {
                if(Items == null)
                { return false; }
                foreach (var item in Items)
                {
                    // Ranges are compared only within one sensitivity group, after sorting by
                    // Lower and then by Upper.
                    var list = item.Value.OrderBy(o => o.Lower).ThenBy(o => o.Upper).ToList();
                    for (int i = 0; i < list.Count; i++)
                    {
                        var currentItem = list[i];
                        // A range with both ends at 0 is not used as the left side of any
                        // comparison.
                        if(currentItem.Lower==0&&currentItem.Upper==0)
                        {
                            continue;
                        }
                        for (int j = i + 1; j < list.Count; j++)
                        {
                            var nextItem = list[j];
                            // Together the four tests ask whether the closed ranges [x1,x2] and
                            // [x3,x4] share any point, endpoints included. For example, [3,5] and
                            // [5,8] overlap through 5, while [3,5] and [6,8] do not.
                            if (nextItem.Lower <= currentItem.Upper && currentItem.Upper <= nextItem.Upper //x3 <= x2 <= x4
                                   || (nextItem.Lower <= currentItem.Lower && currentItem.Lower <= nextItem.Upper) //x3 <= x1 <= x4
                                   || (currentItem.Lower <= nextItem.Upper && nextItem.Upper <= currentItem.Upper) //x1 <= x4 <= x2
                                   || (currentItem.Lower <= nextItem.Lower && nextItem.Lower <= currentItem.Upper)) //x1 <= x3 <= x2
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 是否允许重叠
        /// </summary>
        private bool enableOverlap;
        public bool EnableOverlap
        {
            get
            {
                return enableOverlap;
            }
            set
            {
                // An equal assignment returns early, so neither the adjustment nor the
                // notification runs.
                if (enableOverlap == value)
                {
                    return;
                }
                enableOverlap = value;
                // Ranges are adjusted before "EnableOverlap" is raised, so listeners already see
                // the moved ranges.
                AdjustTokenItems();
                FirePropertyChanged("EnableOverlap");
            }
        }

        /// <summary>
        /// 调整匹配码中的Token选项
        /// </summary>
        private void AdjustTokenItems()
        {
            // Only switching overlap off changes ranges; switching it on leaves them as they are.
            if (!enableOverlap)
            {
                foreach (var item in Items)
                {
                    // The sorted copy is built once per group and is not re-sorted after items
                    // shift. Each range is compared only with its neighbour in this order.
                    var list = item.Value.OrderBy(o => o.Lower).ThenBy(o => o.Upper).ToList();
                    for (int i = 0; i < list.Count - 1; i++)
                    {
                        var currentItem = list[i];
                        if (currentItem.Upper == 0 && currentItem.Lower == 0)
                        {
                            continue;
                        }
                        var nextItem = list[i + 1];
                        // 下一项的首位向后移一位
                        if (currentItem.Lower >= nextItem.Lower)
                        {
                            // When the next range starts at or before the current one, its start
                            // is pushed to one past the current start, and its end is raised to at
                            // least that start.
                            nextItem.Update(currentItem.Lower + 1, Math.Max(currentItem.Lower + 1, nextItem.Upper));
                        }
                        //当前项的末尾向前移一位
                        currentItem.Update(currentItem.Lower, Math.Min(nextItem.Lower - 1, currentItem.Upper));
                    }
                }
            }
        }
        #endregion

        #region IPropertyMatchcodeLayoutItem 成员

        /// <summary>
        /// 最大值
        /// </summary>
        public int Maximum
        {
            // A fixed bound exposed through the interface; nothing in this class clamps ranges to
            // it.
            get { return 255; }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public int Minmum
        {
            get { return 1; }
        }

        /// <summary>
        /// 设置为默认的匹配码
        /// </summary>
        public void SetToDefaults()
        {
            // The node is reset before the items are refreshed. The groups and items built in the
            // constructor are kept, not rebuilt.
            node.SetAllAutomatic();
            RefreshTokenMatchcodeItems();
        }

        /// <summary>
        /// 刷新匹配码项的数据
        /// </summary>
        private void RefreshTokenMatchcodeItems()
        {
            foreach (var item in Items.Values)
            {
                foreach (var item2 in item)
                {
                    item2.Refresh();
                }
            }
        }

        #endregion

        #region ILabelPropertyItem 成员

        public string Label
        {
            get;
            private set;
        }

        #endregion
    }

    /// <summary>
    /// 灵敏度
    /// </summary>
    public class Sensitivity: System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// 值
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// 是否改变
        /// </summary>
        private bool isChanged;
        public bool IsChanged
        {
            get { return isChanged; }
            set
            {
                // Returns early on an unchanged value, so "IsChanged" is raised only on a real
                // change.
                if (isChanged == value)
                {
                    return;
                }
                isChanged = value;
                FirePropertyChanged("IsChanged");
            }
        }

        #region INotifyPropertyChanged成员

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }
        #endregion
    }
}
