/*
 * Presents an IPropertyMatchcodeLayoutItem, a map from each Sensitivity to its token items with
 * lower and upper bounds, as a RangesCollection for a range-graph editor, and keeps the two in
 * step. InitPropertyItem subscribes to the item, to each sensitivity and to each token, then
 * builds one IRanges per sensitivity with one colored IRange per token. Model changes are copied
 * into the ranges while ignoreUIChanges is set. Range edits, the overlap switch and the
 * set-to-defaults command become undoable objects passed to PushUndoAndApply, which keep what is
 * needed to restore the earlier state. PreSetItem and Dispose detach the handlers that
 * InitPropertyItem attaches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using FendeVel.Framework.Commands;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.RangeGraphModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.MatchcodeLayoutView
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class MatchcodeLayoutViewPM : PropertyItemViewPMBase<IPropertyMatchcodeLayoutItem>
    {
        private int selectedIndex;
        /// <summary>
        /// Set while model changes are being copied into the range model, so that
        /// OnRangePropertyChanged does not turn those copies into new undo entries.
        /// </summary>
        private bool ignoreUIChanges;
        private bool ignoreModelChanges;
        private readonly IMessageBoxService svcMsgBox;
        /// <summary>
        /// One IRanges child per sensitivity, labelled with the sensitivity value, each holding one
        /// IRange per token.
        /// </summary>
        public RangesCollection RangeModel { get; private set; }
        /// <summary>
        /// Wrappers for the ranges of the sensitivity at RangeModel.SelectedIndex, rebuilt by
        /// UpdateSelectedRanges.
        /// </summary>
        public IList<RangeItemPM> SelectedRanges { get; private set; }
        public bool EnableOverlap
        {
            get { return item.EnableOverlap; }
            set
            {
                // The informational warning is shown once: after it appears, the setting is
                // cleared and saved, so later enables skip it.
                if (Settings.Default.WarnOverlapMessage && value == true)
                {
                    svcMsgBox.Show(Resources.DefinitionNodeMatchCodeLayoutOverlapWarningMessage,
                        Resources.DefinitionNodeMatchCodeLayoutAllowOverlapWarningTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    Settings.Default.WarnOverlapMessage = false;
                    Settings.Default.Save();
                }
                // Nothing happens when the value is unchanged, so re-setting the same value
                // neither prompts nor creates an undo entry.
                if (item != null && item.EnableOverlap != value)
                {
                    // Turning overlap off needs a Yes/No confirmation. On No, the item is left as
                    // it is.
                    if (!value && MessageBoxResult.No == svcMsgBox.Show(Resources.DefinitionNodeMatchCodeLayoutDontAllowOverlapWarningMessage,
                        Resources.DefinitionNodeMatchCodeLayoutAllowOverlapWarningTitle, MessageBoxButton.YesNo, MessageBoxImage.Exclamation))
                    {
                        // The notification is posted at ContextIdle rather than raised inline, so
                        // the bound control rereads the unchanged value after its own update has
                        // finished and shows the switch reverted.
                        System.Action setProperty = () => { FirePropertyChanged("EnableOverlap"); };
                        Application.Current.Dispatcher.BeginInvoke(setProperty, System.Windows.Threading.DispatcherPriority.ContextIdle,
               null);
                        return;
                    }
                    try
                    {
                        // The undoable updates token bounds, and their change handlers copy them
                        // into the ranges. The flag keeps those copies from being recorded as
                        // separate range edits.
                        ignoreUIChanges = true;

                        PushUndoAndApply(new OverlapUndoable(item, value));

                    }
                    finally
                    {
                        ignoreUIChanges = false;
                    }
                }
            }
        }
        public VisualCommand SetToDefaultsCommand { get; private set; }

        public MatchcodeLayoutViewPM(IUnityContainer container)
            : base(container)
        {
            // The message box service is resolved once here and used by the EnableOverlap setter.
            svcMsgBox = unityContainer.Resolve<IMessageBoxService>();
            SetToDefaultsCommand = new VisualCommand(ExecuteSetToDefaults);
            SetToDefaultsCommand.IsEnabled = true;
        }
        #region Commands

        /// <summary>
        /// Resets every token to its defaults through an undoable that snapshots all bounds first,
        /// so the reset can be reverted as one step.
        /// </summary>
        private void ExecuteSetToDefaults()
        {
            try
            {
                ignoreUIChanges = true;

                PushUndoAndApply(new SetDefaultsUndoable(item));
            }
            finally
            {
                ignoreUIChanges = false;
            }
        }
        #endregion
        /// <summary>
        /// Detaches from the current item before base.PreSetItem replaces it, so the old item's
        /// events no longer reach this instance.
        /// </summary>
        protected override void PreSetItem()
        {
            base.PreSetItem();
            if (item != null)
            {
                item.PropertyChanged -= OnPropertyItemPropertyChanged;
            }
            if (item != null && item.Items != null)
            {
                foreach (var sensetivityItem in item.Items)
                {
                    sensetivityItem.Key.PropertyChanged -= OnSensitivityPropertyChanged;
                    foreach (var tokenItem in sensetivityItem.Value)
                    {
                        tokenItem.PropertyChanged -= OnTokenItemPropertyChanged;
                    }
                }
            }
        }
        /// <summary>
        /// Detaches the same handlers as PreSetItem before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            if (item != null)
            {
                item.PropertyChanged -= OnPropertyItemPropertyChanged;
            }
            if (item != null && item.Items != null)
            {
                foreach (var sensetivityItem in item.Items)
                {
                    sensetivityItem.Key.PropertyChanged -= OnSensitivityPropertyChanged;
                    foreach (var tokenItem in sensetivityItem.Value)
                    {
                        tokenItem.PropertyChanged -= OnTokenItemPropertyChanged;
                    }
                }
            }
            base.Dispose();
        }

        /// <summary>
        /// Handlers are attached before the range model is built. The command follows
        /// item.IsEditable, so read-only items cannot be reset.
        /// </summary>
        protected override void InitPropertyItem()
        {
            item.PropertyChanged += OnPropertyItemPropertyChanged;
            foreach (var sensetivityItem in item.Items)
            {
                sensetivityItem.Key.PropertyChanged += OnSensitivityPropertyChanged;
                foreach (var tokenItem in sensetivityItem.Value)
                {
                    tokenItem.PropertyChanged += OnTokenItemPropertyChanged;
                }
            }
            InitRangeModel();            
            SetToDefaultsCommand.IsEnabled = item.IsEditable;
        }

        /// <summary>
        /// Only EnableOverlap is mirrored. Setting RangeModel.EnableOverlap can raise
        /// OnRangeModelPropertyChanged, but that handler writes back only when the values differ,
        /// so the two do not loop.
        /// </summary>
        private void OnPropertyItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "EnableOverlap")
            {
                RangeModel.EnableOverlap = item.EnableOverlap;
                FirePropertyChanged("EnableOverlap");
            }
        }

        /// <summary>
        /// Only the IsChanged flag is copied, to the IRanges whose label matches the sensitivity
        /// value.
        /// </summary>
        private void OnSensitivityPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsChanged")
            {
                return;
            }
            var sensetivity = sender as Sensitivity;
            var ranges = FindRanges(sensetivity);
            try
            {
                ignoreUIChanges = true;
                ranges.IsChanged = sensetivity.IsChanged;
            }
            finally
            {
                ignoreUIChanges = false;
            }
        }

        /// <summary>
        /// Matches on the label text that InitRangeModel formed from sensitivity.Value. Returns
        /// null when no child matches.
        /// </summary>
        private IRanges FindRanges(Sensitivity sensitivity)
        {
            foreach (IRanges ranges in RangeModel.Children)
            {
                if (ranges.Label == sensitivity.Value.ToString())
                {
                    return ranges;
                }
            }
            return null;
        }

        /// <summary>
        /// Any property change of a token copies its current Lower and Upper into the matching
        /// range. The guard keeps that copy from being treated as a user edit.
        /// </summary>
        private void OnTokenItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = sender as ITokenMatchcodeItem;
            var range = FindRange(item);
            try
            {
                ignoreUIChanges = true;
                range.Value = new ValuePair(item.Lower, item.Upper);                
            }
            finally
            {
                ignoreUIChanges = false;
            }
        }

        /// <summary>
        /// First finds the IRanges by sensitivity label, then the IRange whose label equals the
        /// token. Returns null if either match fails.
        /// </summary>
        private IRange FindRange(ITokenMatchcodeItem tokenPropertyItem)
        {
            foreach (IRanges ranges in RangeModel.Children)
            {
                if (ranges.Label == tokenPropertyItem.Sensitivity.ToString())
                {
                    foreach (IRange range in ranges.Children)
                    {
                        if (tokenPropertyItem.Token == range.Label)
                        {
                            return range;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Palette assigned to tokens in order of first appearance. It has 35 entries and some
        /// colors repeat; the 36th distinct token wraps back to Blue.
        /// </summary>
        private static readonly Color[] ColorList = new[]
        {
                        Colors.Blue,
                        Colors.Green,
                        Colors.DarkOrange,
                        Colors.DarkRed,
                        Colors.Purple,
                        Colors.Pink,
                        Colors.DodgerBlue,
                        Colors.LimeGreen,
                        Colors.Orange,
                        Colors.Red,
                        Colors.Yellow,
                        Colors.DarkSalmon,
                        Colors.Crimson,
                        Colors.CornflowerBlue,
                        Colors.Brown,
                        Colors.Peru,
                        Colors.GreenYellow,
                        Colors.Indigo,
                        Colors.DarkRed,
                        Colors.Orange,
                        Colors.DarkBlue,
                        Colors.LightGreen,
                        Colors.Gold,
                        Colors.DarkOrchid,
                        Colors.Wheat,
                        Colors.Navy,
                        Colors.LightSeaGreen,
                        Colors.Goldenrod,
                        Colors.Violet,
                        Colors.DeepPink,
                        Colors.OrangeRed,
                        Colors.SkyBlue,
                        Colors.PaleGoldenrod,
                        Colors.Tomato,
                        Colors.Gray
                    };

        /// <summary>
        /// Builds the range model anew from the item. Each range is colored by its token, so a
        /// token shows the same color under every sensitivity, and every token must appear in the
        /// first sensitivity's list for the color lookup to find it.
        /// </summary>
        private void InitRangeModel()
        {
            var tokenColors = ArrangeTokenColor();
            RangeModel = new RangesCollection(item.Maximum, item.Minmum);
            RangeModel.EnableOverlap = item.EnableOverlap;
            foreach (var sensetivityItem in item.Items)
            {
                var rangeTokens = RangeModel.AddNew();
                // The label is the sensitivity value as text. OnRangePropertyChanged parses it
                // back with Int32.Parse to find the sensitivity.
                rangeTokens.Label = string.Format("{0}", sensetivityItem.Key.Value);
                rangeTokens.IsChanged = sensetivityItem.Key.IsChanged;
                IList<IRange> ranges = new List<IRange>();
                for (var index = 0; index < sensetivityItem.Value.Count; index++)
                {
                    var range = new Range(sensetivityItem.Value[index].Token, sensetivityItem.Value[index].Lower,
                                                 sensetivityItem.Value[index].Upper, tokenColors[sensetivityItem.Value[index].Token]);
                    ranges.Add(range);
                    // User edits of a range's Value reach OnRangePropertyChanged through this
                    // subscription.
                    range.PropertyChanged += OnRangePropertyChanged;
                }
                rangeTokens.Children = ranges;
            }
            // The handler is attached after the children exist and before SelectedIndex is set, so
            // a SelectedIndex change notification can build SelectedRanges for the first
            // sensitivity.
            RangeModel.PropertyChanged += OnRangeModelPropertyChanged;
            RangeModel.SelectedIndex = 0;
        }

        /// <summary>
        /// Assigns colors only from the tokens of the first sensitivity. Each new token takes the
        /// palette entry at the current dictionary count. For example, tokens A, B, A, C give A
        /// Blue, B Green and C DarkOrange. With no sensitivities, the dictionary is empty.
        /// </summary>
        private Dictionary<string, Color> ArrangeTokenColor()
        {
            var tokenColors = new Dictionary<string, Color>();
            var token = string.Empty;
            if (item.Items.Count > 0)
            {
                foreach (var tokenItem in item.Items.ElementAt(0).Value)
                {
                    token = tokenItem.Token;
                    if (!tokenColors.ContainsKey(token))
                    {
                        var i = tokenColors.Count % ColorList.Length;
                        tokenColors.Add(token, ColorList[i]);
                    }
                }
            }
            return tokenColors;
        }

        /// <summary>
        /// A selection change rebuilds SelectedRanges. An EnableOverlap change coming from the
        /// range model is written straight into the item, not through an undoable.
        /// </summary>
        private void OnRangeModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedIndex")
            {
                UpdateSelectedRanges();
            }
            if (e.PropertyName == "EnableOverlap")
            {
                if (item.EnableOverlap != RangeModel.EnableOverlap)
                {
                    item.EnableOverlap = RangeModel.EnableOverlap;
                    FirePropertyChanged("EnableOverlap");
                }
            }
        }

        private void UpdateSelectedRanges()
        {
            // A new list is built and assigned each time, and the change is announced so bindings
            // pick up the new instance.
            IList<RangeItemPM> pms = new List<RangeItemPM>();
            // SelectedIndex is used only when it is a valid index into Children. An empty item
            // leaves SelectedRanges empty.
            if (RangeModel.SelectedIndex >= 0 && RangeModel.SelectedIndex < RangeModel.Children.Count)
            {
                foreach (var range in RangeModel.Children[RangeModel.SelectedIndex].Children)
                {
                    pms.Add(new RangeItemPM(range));
                }
            }
            SelectedRanges = pms;
            FirePropertyChanged("SelectedRanges");
        }

        private void OnRangePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Value changes made while no model change is being copied are recorded. The
            // undoable is created before anything is applied, so it captures the token's current
            // bounds as the values to restore.
            if (!ignoreUIChanges && e.PropertyName == "Value")
            {
                var range = sender as IRange;
                var sensitivity = FindSensitivity(Int32.Parse(range.Owner.Label));
                var tokenItem = FindTokenItem(Int32.Parse(range.Owner.Label), range.Label);
                PushUndoAndApply(new RangeUndoable(sensitivity, tokenItem, range.Value.LowerValue, range.Value.UpperValue));
            }
        }

        /// <summary>
        /// If no key has this value, FirstOrDefault yields a default pair, so the result is null.
        /// </summary>
        private Sensitivity FindSensitivity(int sensitivity)
        {
            return item.Items.FirstOrDefault(o => o.Key.Value == sensitivity).Key;
        }

        /// <summary>
        /// Looks up the token list with the live Sensitivity object as the dictionary key, then
        /// takes the first token with the given name, or null.
        /// </summary>
        private ITokenMatchcodeItem FindTokenItem(int sensitivity, string token)
        {
            return item.Items[FindSensitivity(sensitivity)].FirstOrDefault(item => item.Token == token);
        }

        #region undoable

        /// <summary>
        /// Undo entry for the overlap switch. When overlap is being turned off while the item
        /// reports overlapping ranges, it snapshots every token's bounds so Undo can put them back.
        /// </summary>
        protected class OverlapUndoable : AbstractUndoable
        {
            private readonly IPropertyMatchcodeLayoutItem propertyItem;
            private readonly bool enableOverlap;
            private readonly IDictionary<Sensitivity, IList<ITokenMatchcodeItem>> snapShot;
            public OverlapUndoable(IPropertyMatchcodeLayoutItem propertyItem, bool enableOverlap)
            {
                this.propertyItem = propertyItem;
                this.enableOverlap = enableOverlap;
                // The snapshot uses new Sensitivity and TokenMatchcodeItem objects, so later
                // changes to the live items do not alter the saved values.
                if (!enableOverlap && propertyItem.IsOverlap)
                {
                    snapShot = new Dictionary<Sensitivity, IList<ITokenMatchcodeItem>>();
                    foreach (var pair in propertyItem.Items)
                    {
                        var list = new List<ITokenMatchcodeItem>();
                        snapShot.Add(new Sensitivity() { Value = pair.Key.Value, IsChanged = pair.Key.IsChanged }, list);
                        foreach (var item in pair.Value)
                        {
                            ITokenMatchcodeItem token = new TokenMatchcodeItem(item.Token, item.Sensitivity, item.Lower,
                                                                              item.Upper);
                            list.Add(token);
                        }
                    }
                }
            }
            public override void Redo()
            {
                propertyItem.EnableOverlap = enableOverlap;
            }

            /// <summary>
            /// The flag is restored first, so the saved overlapping bounds are written back while
            /// overlap is enabled again. Live sensitivities are found by Value because the snapshot
            /// keys are copies, not the live objects.
            /// </summary>
            public override void Undo()
            {
                propertyItem.EnableOverlap = !enableOverlap;
                if (snapShot != null && snapShot.Count > 0)
                {
                    foreach (var copies in snapShot)
                    {
                        var sensitivity = propertyItem.Items.Keys.FirstOrDefault(o => o.Value == copies.Key.Value);
                        foreach (var copy in copies.Value)
                        {
                            var updateItem = propertyItem.Items[sensitivity].FirstOrDefault(o => o.Token == copy.Token);
                            // Tokens no longer present in the live list are skipped.
                            if (updateItem != null)
                            {
                                updateItem.Update(copy.Lower, copy.Upper);
                            }
                        }
                        sensitivity.IsChanged = copies.Key.IsChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Undo entry for resetting to defaults. It always snapshots every sensitivity's bounds and
        /// IsChanged flag at construction, before Redo runs SetToDefaults.
        /// </summary>
        protected class SetDefaultsUndoable : AbstractUndoable
        {
            private readonly IPropertyMatchcodeLayoutItem propertyItem;
            private readonly IDictionary<Sensitivity, IList<ITokenMatchcodeItem>> snapShot;
            public SetDefaultsUndoable(IPropertyMatchcodeLayoutItem propertyItem)
            {
                this.propertyItem = propertyItem;
                snapShot = new Dictionary<Sensitivity, IList<ITokenMatchcodeItem>>();
                foreach (var pair in propertyItem.Items)
                {
                    var list = new List<ITokenMatchcodeItem>();
                    snapShot.Add(new Sensitivity() { Value = pair.Key.Value, IsChanged = pair.Key.IsChanged }, list);
                    foreach (var item in pair.Value)
                    {
                        ITokenMatchcodeItem token = new TokenMatchcodeItem(item.Token, item.Sensitivity, item.Lower,
                                                                          item.Upper);
                        list.Add(token);
                    }
                }
            }
            public override void Redo()
            {
                propertyItem.SetToDefaults();
            }

            /// <summary>
            /// Each snapshot sensitivity is matched to the live one by Value, its tokens are
            /// matched by name, and their bounds and IsChanged flags are written back.
            /// </summary>
            public override void Undo()
            {
                foreach (var copies in snapShot)
                {
                    var sensitivity = propertyItem.Items.Keys.FirstOrDefault(o => o.Value == copies.Key.Value);
                    foreach (var copy in copies.Value)
                    {
                        var updateItem = propertyItem.Items[sensitivity].FirstOrDefault(o => o.Token == copy.Token);
                        if (updateItem != null)
                        {
                            updateItem.Update(copy.Lower, copy.Upper);
                        }
                    }
                    sensitivity.IsChanged = copies.Key.IsChanged;
                }
            }
        }

        /// <summary>
        /// Undo entry for one token's bounds. It keeps the old and new lower and upper values and
        /// the sensitivity's IsChanged flag as they were when it was created.
        /// </summary>
        protected class RangeUndoable : AbstractUndoable
        {
            private readonly Sensitivity sensitivity;
            private readonly bool isChanged;
            private readonly ITokenMatchcodeItem tokenItem;
            private readonly int lower;
            private readonly int upper;
            private readonly int oldLower;
            private readonly int oldUpper;
            public RangeUndoable(Sensitivity sensitivity, ITokenMatchcodeItem tokenItem, int lower, int upper)
            {
                this.sensitivity = sensitivity;
                isChanged = sensitivity.IsChanged;
                this.tokenItem = tokenItem;
                oldLower = this.tokenItem.Lower;
                oldUpper = this.tokenItem.Upper;
                this.lower = lower;
                this.upper = upper;
            }
            public override void Redo()
            {
                tokenItem.Update(lower, upper);
            }

            /// <summary>
            /// Besides restoring the old bounds, it resets IsChanged to its value at construction,
            /// which Redo does not set directly.
            /// </summary>
            public override void Undo()
            {
                tokenItem.Update(oldLower, oldUpper);
                sensitivity.IsChanged = isChanged;
            }
        }
        #endregion
    }
}
