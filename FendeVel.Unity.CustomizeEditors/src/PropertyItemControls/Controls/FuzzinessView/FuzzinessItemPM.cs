/*
 * Holds the editable fuzzy-matching settings behind a view: suggestion limits, scoring values,
 * allowed edit operations, per-operation costs and search limits, with a range object kept beside
 * most numeric values. LoadValue is where data comes in: it stores each range object, copies its
 * Value into the matching private field, copies the flags, then raises one change notification per
 * loaded property and clears IsChanged. After that, bound controls go through the property
 * setters, which store a value and notify only when it differs from the current one. Every
 * notification passes through FirePropertyChanged, which marks IsChanged true. The per-word and
 * total suggestion setters call each other so that, once either setter returns, the per-word limit
 * does not exceed the total.
 */
using System.ComponentModel;
using System.Windows;
using FendeVel.Unity.CustomizeEditors.Objects;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Undo;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.FuzzinessView
{
    /// <summary>
    /// Notifications are raised only through FirePropertyChanged, so any new property must call it
    /// with its exact property name for bindings to refresh and for IsChanged to be set.
    /// </summary>
    public class FuzzinessItemPM : INotifyPropertyChanged
    {

        #region 字段

        // 全局撤销管理器
        IUndoManager mgrUndo;
        

        #region 标记

        /// <summary>
        /// Set to true by every FirePropertyChanged call, including the bulk calls inside
        /// LoadValue, which then puts it back to false. So after a load it turns true only when a
        /// setter actually changes a value, or when the per-word and total pairing moves one of
        /// them. The private setter means only this class changes it.
        /// </summary>
        public bool IsChanged { get; private set; }

        #endregion


        // 建议词数量限制（整数）
        public RangeValue<uint> MaxNumSuggPerWordRange { get; private set; }
        /// <summary>
        /// Filled from MaxNumSuggPerWordRange.Value by LoadValue; afterwards only the property
        /// setter changes it. Nothing in this class writes the new value back into the range
        /// object, and no setter reads a range's bounds, so any value a binding supplies is
        /// accepted here.
        /// </summary>
        uint maxNumSuggPerWord;
        // 建议词总数度限制（整数）
        public RangeValue<uint> MaxNumSuggTotalRange { get; private set; }
        /// <summary>
        /// After either suggestion setter runs, this is at least maxNumSuggPerWord. LoadValue
        /// writes both fields directly, so right after a load the pair is exactly as the caller
        /// passed it.
        /// </summary>
        uint maxNumSuggTotal;
        // 对查询进行建议的最少字符数（整数）
        public RangeValue<uint> MinLengthToSuggRange { get; private set; }
        /// <summary>
        /// Being uint, this cannot hold a negative count; zero is stored and notified like any
        /// other value.
        /// </summary>
        uint minLengthToSugg;
        // 模糊结果丢弃运算符（浮点数）
        public RangeValue<double> MaxDiscardScoreRange { get; private set; }
        double maxDiscardScore;
        // 未知评分（浮点数）
        public RangeValue<double> UnknownScoreRange { get; private set; }
        double unknownScore;
        // 运算符权重（浮点数）
        public RangeValue<double> WeightInScoringRange { get; private set; }
        double weightInScoring;
        // 是否包含数字
        bool containDigits;


        // 是否允许语音匹配
        bool allowPhonetic;
        // 是否允许插入
        bool allowInsertion;
        // 是否允许删除
        bool allowDeletion;
        // 是否允许替换
        bool allowReplacement;
        // 是否允许转置
        bool allowTransposition;
        // 是否允许插入空格
        bool allowSpaceInsertion;
        // 是否允许插入复合空格
        bool allowCompounSpaceInsertion;
        // 语音库是否存在
        bool isExistPhoneticsLib;
        

        // 是否相同的成本
        public RangeValue<double> IdentityCostRange { get; private set; }
        /// <summary>
        /// The cost fields from here down to costThreshold follow the same pattern: the range
        /// object is stored for binding, and its Value is copied into the field only during
        /// LoadValue.
        /// </summary>
        double identityCost;
        // 是否使用语音相等的成本
        public RangeValue<double> PhoneticEquivalenceCostRange { get; private set; }
        double phoneticEquivalenceCost;
        // 是否使用语音冲突的成本
        public RangeValue<double> PhoneticConflictCostRange { get; private set; }
        double phoneticConflictCost;
        // 插入字符的成本
        public RangeValue<double> InsertionCostRange { get; private set; }
        double insertionCost;
        // 删除字符的成本
        public RangeValue<double> DeletionCostRange { get; private set; }
        double deletionCost;
        // 替换字符的成本
        public RangeValue<double> ReplacementCostRange { get; private set; }
        double replacementCost;
        // 转置字符的成本
        public RangeValue<double> TranspostionCostRange { get; private set; }
        double transpostionCost;
        // 插入空格的成本
        public RangeValue<double> SpaceInsertionCostRange { get; private set; }
        double spaceInsertionCost;
        // 插入复合空格的成本
        public RangeValue<double> CompoundSpaceInsertonCostRange { get; private set; }
        double compoundSpaceInsertonCost;
        // 首字母大写成本
        public RangeValue<double> FirstLetterUppercaingCostRange { get; private set; }
        double firstLetterUppercaingCost;
        // 小写的成本
        public RangeValue<double> LowercasingCostRange { get; private set; }
        double lowercasingCost;
        // 最大状态数
        public RangeValue<uint> MaxNumberOfStatesRange { get; private set; }
        /// <summary>
        /// Unsigned like the suggestion counts, while the remaining cost settings are doubles.
        /// </summary>
        uint maxNumberOfStates;
        // 成本阈值
        public RangeValue<double> CostThresholdRange { get; private set; }
        /// <summary>
        /// Last of the loaded fields; LoadValue assigns it just before it starts raising
        /// notifications.
        /// </summary>
        double costThreshold;

        #endregion

        #region 属性
        /// <summary>
        /// 建议词数量限制（整数）
        /// </summary>
        public uint MaxNumSuggPerWord
        {
            // Returns the field directly; the total setter reads this property, not the field, so
            // it sees a per-word value that has just been written.
            get { return maxNumSuggPerWord; }
            // Keeps per-word at or below total by raising the total after it. For example, with
            // per-word 3 and total 5, setting per-word to 10 makes per-word 10, then the total 10.
            set
            {
                // The field is stored first, so the total setter compares against the new per-word
                // value and does not call back here, and the pair cannot recurse forever, even
                // when a load left per-word above the total.
                if (maxNumSuggPerWord != value)
                {
                    maxNumSuggPerWord = value;
                    FirePropertyChanged("MaxNumSuggPerWord");
                }
                // Compares with the property rather than the field and runs even when the per-word
                // value did not change. Example: a load leaves per-word 8 and total 5; setting
                // per-word to 8 notifies nothing for per-word, but 8 > 5 raises the total to 8
                // with one notification.
                if (value > MaxNumSuggTotal)
                {
                    // Goes through the total setter, so the total's notification fires and
                    // IsChanged is set, not just the field.
                    MaxNumSuggTotal = value;
                }
            }
        }

        /// <summary>
        /// 建议词总数度限制（整数）
        /// </summary>
        public uint MaxNumSuggTotal
        {
            // Reads the field, so the per-word setter's comparison uses whatever total is stored
            // at that moment.
            get { return maxNumSuggTotal; }
            set
            {
                // 确保总数度永远不会小于每词建议最大数量。
                if (value < MaxNumSuggPerWord)
                {
                    // Runs before the total field is written, so the per-word setter still sees
                    // the old total. Example: per-word 5, total 10, set total to 3: per-word
                    // becomes 3 (3 > 10 is false, so no raise), then the total becomes 3, and
                    // per-word is notified before the total.
                    MaxNumSuggPerWord = value;
                }
                // Checked after the per-word adjustment because that adjustment can already have
                // set the total. Example: a load leaves per-word 8 and total 5; setting total to 6
                // lowers per-word to 6, whose setter raises the total to 6, so this finds them
                // equal and sends no second notification.
                if (maxNumSuggTotal != value)
                {
                    maxNumSuggTotal = value;
                    FirePropertyChanged("MaxNumSuggTotal");
                }
            }
        }

        /// <summary>
        /// 对查询进行建议的最少字符数（整数）
        /// </summary>
        public uint MinLengthToSugg
        {
            get { return minLengthToSugg; }
            set
            {
                // Same guard as the other plain setters: writing back an equal value neither
                // notifies nor sets IsChanged.
                if (minLengthToSugg != value)
                {
                    minLengthToSugg = value;
                    FirePropertyChanged("MinLengthToSugg");
                }
            }
        }

        /// <summary>
        /// 模糊结果丢弃运算符（浮点数）
        /// </summary>
        public double MaxDiscardScore
        {
            get { return maxDiscardScore; }
            set
            {
                // Doubles are compared with !=, and NaN never equals itself, so assigning NaN
                // notifies and sets IsChanged every time. No range check is made here.
                if (maxDiscardScore != value)
                {
                    maxDiscardScore = value;
                    FirePropertyChanged("MaxDiscardScore");
                }
            }
        }

        /// <summary>
        /// 未知评分（浮点数）
        /// </summary>
        public double UnknownScore
        {
            get { return unknownScore; }
            set
            {
                if (unknownScore != value)
                {
                    unknownScore = value;
                    FirePropertyChanged("UnknownScore");
                }
            }
        }

        /// <summary>
        /// 运算符权重（浮点数）
        /// </summary>
        public double WeightInScoring
        {
            get { return weightInScoring; }
            set
            {
                if (weightInScoring != value)
                {
                    weightInScoring = value;
                    FirePropertyChanged("WeightInScoring");
                }
            }
        }



        /// <summary>
        /// 是否包含数字
        /// </summary>
        public bool ContainDigits
        {
            get { return containDigits; }
            set
            {
                // Flag setters notify only on a real toggle; LoadValue sets the flag fields
                // directly instead of going through these setters.
                if (containDigits != value)
                {
                    containDigits = value;
                    FirePropertyChanged("ContainDigits");
                }
            }
        }

        /// <summary>
        /// 是否允许语音匹配
        /// </summary>
        public bool AllowPhonetic
        {
            get { return allowPhonetic; }
            set
            {
                if (allowPhonetic != value)
                {
                    allowPhonetic = value;
                    FirePropertyChanged("AllowPhonetic");
                }
            }
        }

        /// <summary>
        /// 是否允许插入
        /// </summary>
        public bool AllowInsertion
        {
            get { return allowInsertion; }
            set
            {
                if (allowInsertion != value)
                {
                    allowInsertion = value;
                    FirePropertyChanged("AllowInsertion");
                }
            }
        }

        /// <summary>
        /// 是否允许删除
        /// </summary>
        public bool AllowDeletion
        {
            get { return allowDeletion; }
            set
            {
                if (allowDeletion != value)
                {
                    allowDeletion = value;
                    FirePropertyChanged("AllowDeletion");
                }
            }
        }

        /// <summary>
        /// 是否允许替换
        /// </summary>
        public bool AllowReplacement
        {
            get { return allowReplacement; }
            set
            {
                if (allowReplacement != value)
                {
                    allowReplacement = value;
                    FirePropertyChanged("AllowReplacement");
                }
            }
        }
        /// <summary>
        /// 是否允许转置
        /// </summary>
        public bool AllowTransposition
        {
            get { return allowTransposition; }
            set
            {
                if (allowTransposition != value)
                {
                    allowTransposition = value;
                    FirePropertyChanged("AllowTransposition");
                }
            }
        }
        /// <summary>
        /// 是否允许插入空格
        /// </summary>
        public bool AllowSpaceInsertion
        {
            get { return allowSpaceInsertion; }
            set
            {
                if (allowSpaceInsertion != value)
                {
                    allowSpaceInsertion = value;
                    FirePropertyChanged("AllowSpaceInsertion");
                }
            }
        }

        /// <summary>
        /// 是否允许插入复合空格
        /// </summary>
        public bool AllowCompounSpaceInsertion
        {
            get { return allowCompounSpaceInsertion; }
            set
            {
                if (allowCompounSpaceInsertion != value)
                {
                    allowCompounSpaceInsertion = value;
                    FirePropertyChanged("AllowCompounSpaceInsertion");
                }
            }
        }

        /// <summary>
        /// 是否区分大小写建议
        /// </summary>
        bool isSuggestionCaseSensitive;
        /// <summary>
        /// LoadValue neither sets this nor notifies it, so its value carries over across loads and
        /// stays false on a new instance until something assigns it.
        /// </summary>
        public bool IsSuggestionCaseSensitive
        {
            get { return isSuggestionCaseSensitive; }
            set
            {
                if (isSuggestionCaseSensitive != value)
                {
                    isSuggestionCaseSensitive = value;
                    FirePropertyChanged("IsSuggestionCaseSensitive");
                }
            }
        }

        /// <summary>
        /// 语音库是否存在
        /// </summary>
        public bool IsExistPhoneticsLib
        {
            // Like IsSuggestionCaseSensitive, this is left out of LoadValue. Nothing in this class
            // ties it to AllowPhonetic, so any link between the two is up to the caller.
            get { return isExistPhoneticsLib; }
            set
            {
                if (isExistPhoneticsLib != value)
                {
                    isExistPhoneticsLib = value;
                    FirePropertyChanged("IsExistPhoneticsLib");
                }
            }
        }

        /// <summary>
        /// 是否相同的成本（浮点数）
        /// </summary>
        public double IdentityCost
        {
            get { return identityCost; }
            set
            {
                // Same pattern as the other cost setters: the field changes and a notification is
                // raised only when the value differs.
                if (identityCost != value)
                {
                    identityCost = value;
                    FirePropertyChanged("IdentityCost");
                }
            }
        }

        /// <summary>
        /// 是否使用语音相等的成本（浮点数）
        /// </summary>
        public double PhoneticEquivalenceCost
        {
            get { return phoneticEquivalenceCost; }
            set
            {
                if (phoneticEquivalenceCost != value)
                {
                    phoneticEquivalenceCost = value;
                    FirePropertyChanged("PhoneticEquivalenceCost");
                }
            }
        }

        /// <summary>
        /// 是否使用语音冲突的成本（浮点数）
        /// </summary>
        public double PhoneticConflictCost
        {
            get { return phoneticConflictCost; }
            set
            {
                if (phoneticConflictCost != value)
                {
                    phoneticConflictCost = value;
                    FirePropertyChanged("PhoneticConflictCost");
                }
            }
        }

        /// <summary>
        /// 插入字符的成本（浮点数）
        /// </summary>
        public double InsertionCost
        {
            get { return insertionCost; }
            set
            {
                if (insertionCost != value)
                {
                    insertionCost = value;
                    FirePropertyChanged("InsertionCost");
                }
            }
        }

        /// <summary>
        /// 删除字符的成本（浮点数）
        /// </summary>
        public double DeletionCost
        {
            get { return deletionCost; }
            set
            {
                if (deletionCost != value)
                {
                    deletionCost = value;
                    FirePropertyChanged("DeletionCost");
                }
            }
        }

        /// <summary>
        /// 替换字符的成本（浮点数）
        /// </summary>
        public double ReplacementCost
        {
            get { return replacementCost; }
            set
            {
                if (replacementCost != value)
                {
                    replacementCost = value;
                    FirePropertyChanged("ReplacementCost");
                }
            }
        }

        /// <summary>
        /// 转置字符的成本（浮点数）
        /// </summary>
        public double TranspostionCost
        {
            get { return transpostionCost; }
            set
            {
                if (transpostionCost != value)
                {
                    transpostionCost = value;
                    FirePropertyChanged("TranspostionCost");
                }
            }
        }

        /// <summary>
        /// 插入空格的成本（浮点数）
        /// </summary>
        public double SpaceInsertionCost
        {
            get { return spaceInsertionCost; }
            set
            {
                if (spaceInsertionCost != value)
                {
                    spaceInsertionCost = value;
                    FirePropertyChanged("SpaceInsertionCost");
                }
            }
        }

        /// <summary>
        /// 插入复合空格的成本（浮点数）
        /// </summary>
        public double CompoundSpaceInsertonCost
        {
            get { return compoundSpaceInsertonCost; }
            set
            {
                if (compoundSpaceInsertonCost != value)
                {
                    compoundSpaceInsertonCost = value;
                    FirePropertyChanged("CompoundSpaceInsertonCost");
                }
            }
        }

        /// <summary>
        /// 首字母大写成本（浮点数）
        /// </summary>
        public double FirstLetterUppercaingCost
        {
            get { return firstLetterUppercaingCost; }
            set
            {
                if (firstLetterUppercaingCost != value)
                {
                    firstLetterUppercaingCost = value;
                    FirePropertyChanged("FirstLetterUppercaingCost");
                }
            }
        }

        /// <summary>
        /// 小写的成本（浮点数）
        /// </summary>
        public double LowercasingCost
        {
            get { return lowercasingCost; }
            set
            {
                if (lowercasingCost != value)
                {
                    lowercasingCost = value;
                    FirePropertyChanged("LowercasingCost");
                }
            }
        }

        /// <summary>
        /// 最大状态数（整数）
        /// </summary>
        public uint MaxNumberOfStates
        {
            get { return maxNumberOfStates; }
            set
            {
                // Integer counterpart to the cost setters; it is compared and stored as uint, so
                // fractional input has to be converted before it reaches this setter.
                if (maxNumberOfStates != value)
                {
                    maxNumberOfStates = value;
                    FirePropertyChanged("MaxNumberOfStates");
                }
            }
        }

        /// <summary>
        /// 成本阈值（浮点数）
        /// </summary>
        public double CostThreshold
        {
            get { return costThreshold; }
            set
            {
                // Last of the notified doubles; the same NaN behaviour as the other double setters
                // applies.
                if (costThreshold != value)
                {
                    costThreshold = value;
                    FirePropertyChanged("CostThreshold");
                }
            }
        }

        

        

        #endregion
        #region 构造
        /// <summary>
        /// 界面控制器
        /// </summary>
        public FuzzinessItemPM(IUnityContainer container)
        {
            // Resolves the undo manager once from the container passed in; the container itself is
            // not kept.
            mgrUndo = container.Resolve<IUndoManager>();
        }
        #endregion
        #region 方法
        /// <summary>
        /// Must be called before the values mean anything: until then every range property is null
        /// and every field holds its default. A null range argument throws when its Value is read,
        /// leaving the earlier fields already overwritten and no notification raised.
        /// </summary>
        public void LoadValue(RangeValue<uint> maxNumSuggPerWordRange,
            RangeValue<uint> maxNumSuggTotalRange,
            RangeValue<uint> minLengthToSuggRange,
            RangeValue<double> maxDiscardScoreRange,
            RangeValue<double> unknownScoreRange,
            RangeValue<double> weightInScoringRange,
            bool containDigits,
            bool allowPhonetic,
            bool allowInsertion,
            bool allowDeletion,
            bool allowReplacement,
            bool allowTransposition,
            bool allowSpaceInsertion,
            bool allowCompounSpaceInsertion,
            RangeValue<double> IdentityCostRange,
            RangeValue<double> phoneticEquivalenceCostRange,
            RangeValue<double> phoneticConflictCostRange,
            RangeValue<double> insertionCostRange,
            RangeValue<double> deletionCostRange,
            RangeValue<double> replacementCostRange,
            RangeValue<double> transpostionCostRange,
            RangeValue<double> spaceInsertionCostRange,
            RangeValue<double> compoundSpaceInsertonCostRange,
            RangeValue<double> firstLetterUppercaingCostRange,
            RangeValue<double> lowercasingCostRange,
            RangeValue<uint> maxNumberOfStatesRange,
            RangeValue<double> costThresholdRange)
        {

            this.MaxNumSuggPerWordRange = maxNumSuggPerWordRange;
            // Assigns the field, not the property, so the per-word and total pairing is not
            // applied during a load, and no notification is sent per field.
            this.maxNumSuggPerWord = maxNumSuggPerWordRange.Value;

            this.MaxNumSuggTotalRange = maxNumSuggTotalRange;
            // Example: loading per-word 8 and total 5 keeps both values as given; the first later
            // edit of either one brings them back in line.
            this.maxNumSuggTotal = maxNumSuggTotalRange.Value;

            this.MinLengthToSuggRange = minLengthToSuggRange;
            this.minLengthToSugg = minLengthToSuggRange.Value;

            this.MaxDiscardScoreRange = maxDiscardScoreRange;
            this.maxDiscardScore = maxDiscardScoreRange.Value;

            this.UnknownScoreRange = unknownScoreRange;
            this.unknownScore = unknownScoreRange.Value;

            this.WeightInScoringRange = weightInScoringRange;
            this.weightInScoring = weightInScoringRange.Value;

            // The flags have no range objects; the arguments are copied into the fields unchanged.
            this.containDigits = containDigits;
            this.allowPhonetic = allowPhonetic;
            this.allowInsertion = allowInsertion;
            this.allowDeletion = allowDeletion;
            this.allowReplacement = allowReplacement;
            this.allowTransposition = allowTransposition;
            this.allowSpaceInsertion = allowSpaceInsertion;
            this.allowCompounSpaceInsertion = allowCompounSpaceInsertion;

            this.IdentityCostRange = IdentityCostRange;
            this.identityCost = IdentityCostRange.Value;

            this.PhoneticEquivalenceCostRange = phoneticEquivalenceCostRange;
            this.phoneticEquivalenceCost = phoneticEquivalenceCostRange.Value;

            this.PhoneticConflictCostRange = phoneticConflictCostRange;
            this.phoneticConflictCost = phoneticConflictCostRange.Value;

            this.InsertionCostRange = insertionCostRange;
            this.insertionCost = insertionCostRange.Value;

            this.DeletionCostRange = deletionCostRange;
            this.deletionCost = deletionCostRange.Value;

            this.ReplacementCostRange = replacementCostRange;
            this.replacementCost = replacementCostRange.Value;

            this.TranspostionCostRange = transpostionCostRange;
            this.transpostionCost = transpostionCostRange.Value;

            this.SpaceInsertionCostRange = spaceInsertionCostRange;
            this.spaceInsertionCost = spaceInsertionCostRange.Value;

            this.CompoundSpaceInsertonCostRange = compoundSpaceInsertonCostRange;
            this.compoundSpaceInsertonCost = compoundSpaceInsertonCostRange.Value;

            this.FirstLetterUppercaingCostRange = firstLetterUppercaingCostRange;
            this.firstLetterUppercaingCost = firstLetterUppercaingCostRange.Value;

            this.LowercasingCostRange = lowercasingCostRange;
            this.lowercasingCost = lowercasingCostRange.Value;

            this.MaxNumberOfStatesRange = maxNumberOfStatesRange;
            this.maxNumberOfStates = maxNumberOfStatesRange.Value;

            this.CostThresholdRange = costThresholdRange;
            this.costThreshold = costThresholdRange.Value;
            
            // Notifications start only after every field is written, so a handler reading any
            // property sees the complete new state. There is one call per loaded property, 27 in
            // all, and each one sets IsChanged.
            FirePropertyChanged("MaxNumSuggPerWord");
            FirePropertyChanged("MaxNumSuggTotal");
            FirePropertyChanged("MinLengthToSugg");
            FirePropertyChanged("MaxDiscardScore");
            FirePropertyChanged("UnknownScore");
            FirePropertyChanged("WeightInScoring");
            FirePropertyChanged("ContainDigits");
            FirePropertyChanged("AllowPhonetic");
            FirePropertyChanged("AllowInsertion");
            FirePropertyChanged("AllowDeletion");
            FirePropertyChanged("AllowReplacement");
            FirePropertyChanged("AllowTransposition");
            FirePropertyChanged("AllowSpaceInsertion");
            FirePropertyChanged("AllowCompounSpaceInsertion");
            FirePropertyChanged("IdentityCost");
            FirePropertyChanged("PhoneticEquivalenceCost");
            FirePropertyChanged("PhoneticConflictCost");
            FirePropertyChanged("InsertionCost");
            FirePropertyChanged("DeletionCost");
            FirePropertyChanged("ReplacementCost");
            FirePropertyChanged("TranspostionCost");
            FirePropertyChanged("SpaceInsertionCost");
            FirePropertyChanged("CompoundSpaceInsertonCost");
            FirePropertyChanged("FirstLetterUppercaingCost");
            FirePropertyChanged("LowercasingCost");
            FirePropertyChanged("MaxNumberOfStates");
            FirePropertyChanged("CostThreshold");
            // Has to stay after the notifications, because each FirePropertyChanged call sets
            // IsChanged to true; moving it earlier would leave every freshly loaded item marked as
            // changed.
            IsChanged = false;
        }
        #endregion

        #region INotifyPropertyChanged
        /// <summary>
        /// Raised with the property name as a string, which must match the property's name exactly,
        /// including its spelling, for a binding to pick it up.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 触发属性值改动事件
        /// </summary>
        protected void FirePropertyChanged(string name)
        {
            // Set before the subscriber check, so a change counts even when nothing is listening.
            IsChanged = true;
            // With no subscribers the event field is null, and this check skips the invocation.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
