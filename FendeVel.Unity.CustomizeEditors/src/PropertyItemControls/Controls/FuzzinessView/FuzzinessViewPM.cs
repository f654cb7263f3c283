/*
 * Presentation model for a fuzziness setting chosen from four presets by index, where index 3 is
 * Custom and is edited through a dialog. Four FuzzinessItemPM objects hold editable copies: three
 * mirror the item's High, Medium and Low values, and CustomModel is the working copy that the
 * dialog commands act on. LoadValue copies a Fuzziness into one of them, and CreateFuzziness
 * copies one back out into a new Fuzziness. Changes to the item go through undoables passed to
 * PushUndoAndApply. The PM follows the item's SelectedIndex through a handler attached in
 * InitPropertyItem and detached in PreSetItem and Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Utils;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.FuzzinessView
{
    public class FuzzinessViewPM : PropertyItemViewPMBase<IPropertyFuzzinessItem>
    {
        #region Properties

        /// <summary>
        /// Loaded from item.HighValue in InitPropertyItem; MediumModel and LowModel are filled the
        /// same way from their own values, and nothing here writes them back.
        /// </summary>
        public FuzzinessItemPM HighModel { get; private set; }

        public FuzzinessItemPM MediumModel { get; private set; }

        public FuzzinessItemPM LowModel { get; private set; }

        /// <summary>
        /// Working copy for custom settings: seeded by LaunchFuzzinessDialog and the reset
        /// commands, and read by CreateFuzziness when a custom value is committed.
        /// </summary>
        public FuzzinessItemPM CustomModel { get; private set; }

        #endregion

        #region IPropertyListItemViewPM

        /// <summary>
        /// Display names in index order; the literal 3 used throughout this class is the position
        /// of Custom in this list and in item.SelectedIndex.
        /// </summary>
        public IList<string> Fuzziness { get; private set; }

        /// <summary>
        /// The getter returns -1 when no item is set. The setter never writes SelectedIndex
        /// directly; each accepted change becomes an undoable pushed through PushUndoAndApply.
        /// </summary>
        public int SelectedFuzziness
        {
            get
            {
                if (item != null)
                {
                    return item.SelectedIndex;
                }

                return -1;
            }
            set
            {
                // Ignores a repeat of the current index and ignores -1, so clearing a selection
                // changes nothing.
                if (SelectedFuzziness != value && value != -1)
                {
                    // First switch to Custom: with no custom value yet, the dialog must produce
                    // one before the index may change. If a custom value already exists, control
                    // goes to the plain index change below.
                    if (value == 3 && item.CustomValue == null)
                    {
                        if (LaunchFuzzinessDialog(value))
                        {
                            // Both steps sit in one compound undoable, so the new custom value and
                            // the switch to Custom are undone together; the custom value is added
                            // first, then the SelectedIndex change built from the requested index
                            // and the current one.
                            var undo = new CompoundUndoable("Undo", "Redo");
                            // The FuzzinessItemPM overload copies CustomModel, seeded by
                            // LaunchFuzzinessDialog, into a new Fuzziness.
                            var fd = CreateFuzziness(CustomModel);

                            undo.AddUndoable(new CustomFuzzinessUndoable(item, fd));
                            undo.AddUndoable(new PropertyChainUndoable(item, "SelectedIndex", value,
                                                                       item.SelectedIndex));
                            undo.End();

                            // Returning here keeps the index change from being pushed a second
                            // time below.
                            PushUndoAndApply(undo);
                            return;
                        }
                        else
                        {
                            // Cancelled: the requested 3 was not applied. The notification is
                            // queued at Render priority so it runs after the current update,
                            // letting bindings read back the unchanged index.
                            uiDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render,
                                new System.Threading.ThreadStart(delegate { FirePropertyChanged("SelectedFuzziness"); }));

                            return;
                        }
                    }

                    // Plain index change for High, Medium, Low, or for Custom when a custom value
                    // already exists.
                    PushUndoAndApply(new PropertyChainUndoable(item, "SelectedIndex", value, item.SelectedIndex));
                }
            }
        }

        public string EditSettingLabel
        {
            get
            {
                // Only Custom can be committed from the dialog; for the presets the label offers
                // viewing.
                if (SelectedFuzziness == 3)
                {
                    return "Edit Settings";
                }
                else
                {
                    return "View Settings";
                }
            }
        }

        /// <summary>
        /// Each reset copies a preset into CustomModel only; the item changes only when a later
        /// commit turns CustomModel into a Fuzziness.
        /// </summary>
        public VisualCommand ResetToHigh { get; private set; }
        public VisualCommand ResetToMedium { get; private set; }
        public VisualCommand ResetToLow { get; private set; }
        public VisualCommand EditSettigns { get; private set; }

        #endregion

        public FuzzinessViewPM(IUnityContainer container)
            : base(container)
        {
            // Created once and reused across items; InitPropertyItem and LaunchFuzzinessDialog
            // reload their values instead of replacing them.
            HighModel = new FuzzinessItemPM(container);
            MediumModel = new FuzzinessItemPM(container);
            LowModel = new FuzzinessItemPM(container);
            CustomModel = new FuzzinessItemPM(container);

            ResetToHigh = new VisualCommand(ExecuteResetToHigh);
            ResetToMedium = new VisualCommand(ExecuteResetToMedium);
            ResetToLow = new VisualCommand(ExecuteResetToLow);
            EditSettigns = new VisualCommand(ExectueEditSettings);

            Fuzziness = new List<string> { "High", "Medium", "Low", "Custom" };
        }

        #region Helper Methods

        /// <summary>
        /// Called from InitPropertyItem, so the four commands follow IsEditable as it was when the
        /// item was set.
        /// </summary>
        private void UpdateCommands()
        {
            ResetToHigh.IsEnabled = IsEditable;
            ResetToMedium.IsEnabled = IsEditable;
            ResetToLow.IsEnabled = IsEditable;
            EditSettigns.IsEnabled = IsEditable;
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Runs before a new item is assigned: detaches the handler from the item still held, so
        /// the outgoing item stops driving this PM.
        /// </summary>
        protected override void PreSetItem()
        {
            base.PreSetItem();

            if (item != null)
            {
                item.PropertyChanged -= OnItemModelPropertyChanged;
            }
        }

        /// <summary>
        /// Attaches to the item, refreshes the selection and label bindings, sets command states
        /// and loads the three presets. CustomModel is left alone until the dialog is launched.
        /// </summary>
        protected override void InitPropertyItem()
        {
            item.PropertyChanged += OnItemModelPropertyChanged;
            FirePropertyChanged("SelectedFuzziness");
            FirePropertyChanged("EditSettingLabel");

            UpdateCommands();

            // A null preset value is skipped by LoadValue, leaving that model with its previous
            // contents.
            LoadValue(item.HighValue, HighModel);
            LoadValue(item.MediumValue, MediumModel);
            LoadValue(item.LowValue, LowModel);
        }

        /// <summary>
        /// SelectedIndex can change outside the setter, for example through undo or redo, so both
        /// dependent properties are announced again here.
        /// </summary>
        private void OnItemModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedIndex")
            {
                FirePropertyChanged("EditSettingLabel");
                FirePropertyChanged("SelectedFuzziness");
            }
        }

        /// <summary>
        /// Detaches from the item before base cleanup so the item no longer references this PM
        /// through its event.
        /// </summary>
        public override void Dispose()
        {
            if (item != null)
            {
                item.PropertyChanged -= OnItemModelPropertyChanged;
            }

            base.Dispose();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Overwrites the working copy with the High preset; the Medium and Low commands do the
        /// same with their presets.
        /// </summary>
        private void ExecuteResetToHigh()
        {
            LoadValue(item.HighValue, CustomModel);
        }

        private void ExecuteResetToMedium()
        {
            LoadValue(item.MediumValue, CustomModel);
        }

        private void ExecuteResetToLow()
        {
            LoadValue(item.LowValue, CustomModel);
        }

        /// <summary>
        /// Opens the dialog on the tab of the current index. CustomModel is committed only when the
        /// dialog is confirmed and the selection is Custom, as a single undoable that leaves the
        /// index unchanged.
        /// </summary>
        private void ExectueEditSettings()
        {
            if (LaunchFuzzinessDialog(SelectedFuzziness) && SelectedFuzziness == 3)
            {
                var fd = CreateFuzziness(CustomModel);

                PushUndoAndApply(new CustomFuzzinessUndoable(item, fd));
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Prepares CustomModel and the dialog flags, shows the dialog and returns its result,
        /// which callers treat as confirmation.
        /// </summary>
        private bool LaunchFuzzinessDialog(int selectedTab)
        {
            // Seeds the working copy from the existing custom value, or from the Medium preset
            // when there is none, so a first Custom setup starts from Medium.
            LoadValue(item.CustomValue != null ? item.CustomValue : item.MediumValue, CustomModel);
            CustomModel.IsExistPhoneticsLib=item.IsExistPhoneticsLib;
            CustomModel.IsSuggestionCaseSensitive = item.IsSuggestionCaseSensitive;
            // OK starts enabled for preset tabs and for Custom without a stored value, and
            // disabled for Custom with one. Example: tab 1 gives true; tab 3 with CustomValue null
            // gives true; tab 3 with a value gives false.
            return new FuzzinessDialogPresenter(this, unityContainer) { SelectedTab = selectedTab, IsCustomTabEnable = selectedTab == 3, IsOKEnable = selectedTab != 3 || item.CustomValue == null }.Show();
        }

        /// <summary>
        /// Copies a Fuzziness field by field, building new RangeValue objects from each value and
        /// its bounds so the copy shares no RangeValue with the source; a null input gives null.
        /// Used for undo snapshots and for the value stored on the first Redo.
        /// </summary>
        private static Fuzziness CreateFuzziness(Fuzziness source)
        {
            if (source == null)
            {
                return null;
            }

            var destination = new Fuzziness();

            destination.maxNumSuggPerWord = new RangeValue<uint>(source.maxNumSuggPerWord.Value, source.maxNumSuggPerWord.Minimum, source.maxNumSuggPerWord.Maximum);
            destination.maxNumSuggTotal = new RangeValue<uint>(source.maxNumSuggTotal.Value, source.maxNumSuggTotal.Minimum, source.maxNumSuggTotal.Maximum);
            destination.minLengthToSugg = new RangeValue<uint>(source.minLengthToSugg.Value, source.minLengthToSugg.Minimum, source.minLengthToSugg.Maximum);
            destination.maxDiscardScore = new RangeValue<double>(source.maxDiscardScore.Value, source.maxDiscardScore.Minimum, source.maxDiscardScore.Maximum);
            destination.unknownScore = new RangeValue<double>(source.unknownScore.Value, source.unknownScore.Minimum, source.unknownScore.Maximum);
            destination.weightInScoring = new RangeValue<double>(source.weightInScoring.Value, source.weightInScoring.Minimum, source.weightInScoring.Maximum);

            // Flags are plain values and are copied as they are.
            destination.isCorrectDigitsWords = source.isCorrectDigitsWords;
            destination.allowPhonetic = source.allowPhonetic;
            destination.allowInsertion = source.allowInsertion;
            destination.allowDeletion = source.allowDeletion;
            destination.allowReplacement = source.allowReplacement;
            destination.allowTransposition = source.allowTransposition;
            destination.allowSpaceInsertion = source.allowSpaceInsertion;
            destination.allowCompounSpaceInsertion = source.allowCompounSpaceInsertion;

            destination.identityCost = new RangeValue<double>(source.identityCost.Value, source.identityCost.Minimum, source.identityCost.Maximum);
            destination.phoneticEquivalenceCost = new RangeValue<double>(source.phoneticEquivalenceCost.Value, source.phoneticEquivalenceCost.Minimum, source.phoneticEquivalenceCost.Maximum);
            destination.phoneticConflictCost = new RangeValue<double>(source.phoneticConflictCost.Value, source.phoneticConflictCost.Minimum, source.phoneticConflictCost.Maximum);
            destination.insertionCost = new RangeValue<double>(source.insertionCost.Value, source.insertionCost.Minimum, source.insertionCost.Maximum);
            destination.deletionCost = new RangeValue<double>(source.deletionCost.Value, source.deletionCost.Minimum, source.deletionCost.Maximum);
            destination.replacementCost = new RangeValue<double>(source.replacementCost.Value, source.replacementCost.Minimum, source.replacementCost.Maximum);
            destination.transpostionCost = new RangeValue<double>(source.transpostionCost.Value, source.transpostionCost.Minimum, source.transpostionCost.Maximum);
            destination.spaceInsertionCost = new RangeValue<double>(source.spaceInsertionCost.Value, source.spaceInsertionCost.Minimum, source.spaceInsertionCost.Maximum);
            destination.compoundSpaceInsertonCost = new RangeValue<double>(source.compoundSpaceInsertonCost.Value, source.compoundSpaceInsertonCost.Minimum, source.compoundSpaceInsertonCost.Maximum);

            destination.firstLetterUppercaingCost = new RangeValue<double>(source.firstLetterUppercaingCost.Value, source.firstLetterUppercaingCost.Minimum, source.firstLetterUppercaingCost.Maximum);
            destination.lowercasingCost = new RangeValue<double>(source.lowercasingCost.Value, source.lowercasingCost.Minimum, source.lowercasingCost.Maximum);

            destination.maxNumberOfStates = new RangeValue<uint>(source.maxNumberOfStates.Value, source.maxNumberOfStates.Minimum, source.maxNumberOfStates.Maximum);
            destination.costThreshold = new RangeValue<double>(source.costThreshold.Value, source.costThreshold.Minimum, source.costThreshold.Maximum);

            return destination;
        }

        /// <summary>
        /// Converts the working PM into a Fuzziness, pairing each PM value with the range the PM
        /// holds for it. Unlike the other overload, a null source gives an empty Fuzziness rather
        /// than null.
        /// </summary>
        private static Fuzziness CreateFuzziness(FuzzinessItemPM source)
        {
            var destination = new Fuzziness();

            if (source == null)
            {
                return destination;
            }

            destination.maxNumSuggPerWord = new RangeValue<uint>(source.MaxNumSuggPerWord,
                source.MaxNumSuggPerWordRange.Minimum,
                source.MaxNumSuggPerWordRange.Maximum);
            destination.maxNumSuggTotal = new RangeValue<uint>(source.MaxNumSuggTotal,
                source.MaxNumSuggTotalRange.Minimum,
                source.MaxNumSuggTotalRange.Maximum);
            destination.minLengthToSugg = new RangeValue<uint>(source.MinLengthToSugg,
                source.MinLengthToSuggRange.Minimum,
                source.MinLengthToSuggRange.Maximum);
            destination.maxDiscardScore = new RangeValue<double>(source.MaxDiscardScore,
                source.MaxDiscardScoreRange.Minimum,
                source.MaxDiscardScoreRange.Maximum);
            destination.unknownScore = new RangeValue<double>(source.UnknownScore,
                source.UnknownScoreRange.Minimum,
                source.UnknownScoreRange.Maximum);
            destination.weightInScoring = new RangeValue<double>(source.WeightInScoring,
                source.WeightInScoringRange.Minimum,
                source.WeightInScoringRange.Maximum);

            // The PM's ContainDigits feeds isCorrectDigitsWords; the other flags map by matching
            // names.
            destination.isCorrectDigitsWords = source.ContainDigits;
            destination.allowPhonetic = source.AllowPhonetic;
            destination.allowInsertion = source.AllowInsertion;
            destination.allowDeletion = source.AllowDeletion;
            destination.allowReplacement = source.AllowReplacement;
            destination.allowTransposition = source.AllowTransposition;
            destination.allowSpaceInsertion = source.AllowSpaceInsertion;
            destination.allowCompounSpaceInsertion = source.AllowCompounSpaceInsertion;

            destination.identityCost = new RangeValue<double>(source.IdentityCost,
                source.IdentityCostRange.Minimum,
                source.IdentityCostRange.Maximum);
            destination.phoneticEquivalenceCost = new RangeValue<double>(source.PhoneticEquivalenceCost,
                source.PhoneticEquivalenceCostRange.Minimum,
                source.PhoneticEquivalenceCostRange.Maximum);
            destination.phoneticConflictCost = new RangeValue<double>(source.PhoneticConflictCost,
                source.PhoneticConflictCostRange.Minimum,
                source.PhoneticConflictCostRange.Maximum);
            destination.insertionCost = new RangeValue<double>(source.InsertionCost,
                source.InsertionCostRange.Minimum,
                source.InsertionCostRange.Maximum);
            destination.deletionCost = new RangeValue<double>(source.DeletionCost,
                source.DeletionCostRange.Minimum,
                source.DeletionCostRange.Maximum);
            destination.replacementCost = new RangeValue<double>(source.ReplacementCost,
                source.ReplacementCostRange.Minimum,
                source.ReplacementCostRange.Maximum);
            destination.transpostionCost = new RangeValue<double>(source.TranspostionCost,
                source.TranspostionCostRange.Minimum,
                source.TranspostionCostRange.Maximum);
            destination.spaceInsertionCost = new RangeValue<double>(source.SpaceInsertionCost,
                source.SpaceInsertionCostRange.Minimum,
                source.SpaceInsertionCostRange.Maximum);
            destination.compoundSpaceInsertonCost = new RangeValue<double>(source.CompoundSpaceInsertonCost,
                source.CompoundSpaceInsertonCostRange.Minimum,
                source.CompoundSpaceInsertonCostRange.Maximum);

            destination.firstLetterUppercaingCost = new RangeValue<double>(source.FirstLetterUppercaingCost,
                source.FirstLetterUppercaingCostRange.Minimum,
                source.FirstLetterUppercaingCostRange.Maximum);
            destination.lowercasingCost = new RangeValue<double>(source.LowercasingCost,
                source.LowercasingCostRange.Minimum,
                source.LowercasingCostRange.Maximum);

            destination.maxNumberOfStates = new RangeValue<uint>(source.MaxNumberOfStates,
                source.MaxNumberOfStatesRange.Minimum,
                source.MaxNumberOfStatesRange.Maximum);
            destination.costThreshold = new RangeValue<double>(source.CostThreshold,
                source.CostThresholdRange.Minimum,
                source.CostThresholdRange.Maximum);

            return destination;
        }

        /// <summary>
        /// Pushes every Fuzziness field into the PM through one positional call, so the argument
        /// order must match FuzzinessItemPM.LoadValue's parameter order. Does nothing when either
        /// side is null.
        /// </summary>
        private void LoadValue(Fuzziness fuzziness, FuzzinessItemPM fuzzinessItemPM)
        {
            if (fuzziness == null || fuzzinessItemPM == null)
            {
                return;
            }

            fuzzinessItemPM.LoadValue(fuzziness.maxNumSuggPerWord, fuzziness.maxNumSuggTotal, fuzziness.minLengthToSugg,
                fuzziness.maxDiscardScore, fuzziness.unknownScore, fuzziness.weightInScoring, fuzziness.isCorrectDigitsWords,
                fuzziness.allowPhonetic, fuzziness.allowInsertion, fuzziness.allowDeletion, fuzziness.allowReplacement,
                fuzziness.allowTransposition, fuzziness.allowSpaceInsertion, fuzziness.allowCompounSpaceInsertion,
                fuzziness.identityCost, fuzziness.phoneticEquivalenceCost, fuzziness.phoneticConflictCost,
                fuzziness.insertionCost, fuzziness.deletionCost, fuzziness.replacementCost, fuzziness.transpostionCost,
                fuzziness.spaceInsertionCost, fuzziness.compoundSpaceInsertonCost, fuzziness.firstLetterUppercaingCost,
                fuzziness.lowercasingCost, fuzziness.maxNumberOfStates, fuzziness.costThreshold);
        }
        #endregion

        #region Undoable Action

        /// <summary>
        /// Undoable that sets or updates the item's custom value and remembers what it replaces so
        /// Undo can put it back. Example: on the first custom commit the snapshot is null, Redo
        /// stores a copy, and Undo sets CustomValue back to null, so selecting Custom afterwards
        /// opens the dialog again.
        /// </summary>
        protected class CustomFuzzinessUndoable : AbstractUndoable
        {
            private IPropertyFuzzinessItem propertyFuzzinessItem;
            private Fuzziness value;
            private Fuzziness snapShot;

            public CustomFuzzinessUndoable(IPropertyFuzzinessItem propertyFuzzinessItem, Fuzziness fuzziness)
            {
                this.propertyFuzzinessItem = propertyFuzzinessItem;

                // Kept as given; Redo copies it only when no custom value exists yet.
                this.value = fuzziness;

                // Snapshot taken at construction, before Redo runs, as an independent copy so
                // later in-place updates of CustomValue don't change it.
                if (this.propertyFuzzinessItem.CustomValue != null)
                {
                    this.snapShot = CreateFuzziness(this.propertyFuzzinessItem.CustomValue);
                }
            }

            public override void Redo()
            {
                if (propertyFuzzinessItem.CustomValue == null)
                {
                    // A fresh copy keeps later in-place updates of CustomValue from altering this
                    // undoable's value.
                    propertyFuzzinessItem.CustomValue = CreateFuzziness(value);
                }
                else
                {
                    // An existing custom value is updated in place, so the item keeps the same
                    // object.
                    propertyFuzzinessItem.CustomValue.Update(value);
                }

                // Raised after both paths; the in-place path does not replace CustomValue.
                propertyFuzzinessItem.FireCustomValue();
            }

            public override void Undo()
            {
                if (snapShot == null)
                {
                    // No custom value existed before this action, so it is removed again.
                    propertyFuzzinessItem.CustomValue = null;
                }
                else
                {
                    // Restores the saved fields into the current object in place.
                    propertyFuzzinessItem.CustomValue.Update(snapShot);
                }

                propertyFuzzinessItem.FireCustomValue();
            }
        }

        #endregion
    }
}
