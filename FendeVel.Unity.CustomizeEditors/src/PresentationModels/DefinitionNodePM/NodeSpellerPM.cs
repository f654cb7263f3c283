/*
 * Speller node model. It builds items for the phonetic and known-word schemes, a fuzziness preset,
 * a sensitivity range and two flags from a DefNodeSpeller, and writes them back to the node when
 * they change. Most edits go through SaveBasicInfo, which pushes all basic settings in one call,
 * but only when a known-word scheme is chosen; custom fuzziness values go through SavePresetInfo.
 * The fuzziness item is editable only while both schemes are selected, and a missing known-word
 * scheme is a validation error.
 */
using System.Windows;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeSpellerPM : NodePMBase<DefNodeSpeller>
    {
        IPropertyVaultFileItem propertyKnownSchemeItem;
        IPropertyVaultFileItem propertyPhoneticSchemeItem;
        IPropertyFuzzinessItem propertyFuzzinessItem;
        PropertySensitivityRangeItem propertySensitivityRangeItem;
        PropertyBooleanItem propertyIsCaseSensItem;
        PropertyBooleanItem propertyIsDisablePhoneticsItem;

        public NodeSpellerPM(IUnityContainer container)
            : base(container)
        {
            this.CanRemove = true;
        }

        #region Implementation Of Abstract Methods of NodePMBase

        protected override void InitPropertyItems()
        {
            propertyPhoneticSchemeItem = PropertyItemFactory.CreatePropertySchemeItem(Resources.DefinitionNodeSpellerPronunciationsSchemeLabel, this.node.LibraryPhoneticModel());
            propertyKnownSchemeItem = PropertyItemFactory.CreatePropertySchemeItem(Resources.DefinitionNodeSpellerSchemeLabel, this.node.LibraryKnownList());

            int preset = (int)this.node.SelectedPreset();
            Fuzziness[] fuzzyClips = PropertyItemFactory.CreateFuzzinessArray(this.node);
            // Built from the node's current preset index and four fuzziness entries, passed in the
            // order 2, 1, 0, 3.
            propertyFuzzinessItem = new PropertyFuzzinessItem(preset, fuzzyClips[2], fuzzyClips[1], fuzzyClips[0], fuzzyClips[3]);
            // A change of the selected preset rewrites the basic settings, which include the
            // preset.
            propertyFuzzinessItem.PropertyChanged +=
                (new Utils.QuickPropertyChangeHandler(
                        new System.Action(SaveBasicInfo),
                        new System.ComponentModel.PropertyChangedEventHandler(OnBasePropertyChanged),
                        "SelectedIndex")).Handler;
            // Edited custom values go to the node's custom preset instead.
            propertyFuzzinessItem.PropertyChanged +=
                (new Utils.QuickPropertyChangeHandler(
                        new System.Action(SavePresetInfo),
                        new System.ComponentModel.PropertyChangedEventHandler(OnBasePropertyChanged),
                        "CustomValue")).Handler;

            // Start values passed by ref to the node's Sensitivity call, which may overwrite them.
            int minValue = 50;
            int maxValue = 100;
            this.node.Sensitivity(ref minValue, ref maxValue);
            // Max is passed before min here.
            propertySensitivityRangeItem = new PropertySensitivityRangeItem(null, maxValue, minValue);
            // The item shows the inverse of the node's CaseInsensitive flag, and SaveBasicInfo
            // negates it again on write.
            propertyIsCaseSensItem = new PropertyBooleanItem(Resources.DefinitionNodeSpellerSuggCaseSensitiveLabel, !this.node.CaseInsensitive());
            propertyIsDisablePhoneticsItem = new PropertyBooleanItem(Resources.DefinitionNodeSpellerDisablePhoneticsLabel, this.node.DisablePhonetics());

            AddPropertyItemWithHandler(propertyPhoneticSchemeItem, new System.Action(UpdatePhoneticSchemeLibrary), "SelectedShortName");
            AddPropertyItemWithHandler(propertyKnownSchemeItem, new System.Action(UpdateKnownSchemeLibrary), "SelectedShortName");
            // Its handlers were attached above, so it goes into the list without another one.
            properties.Add(propertyFuzzinessItem);
            // Separates the scheme and fuzziness items from the range and flag items.
            AddSeparator();
            AddPropertyItemWithHandler(propertySensitivityRangeItem, new System.Action(SaveBasicInfo), "MaxValue", "MinValue");
            AddPropertyItemWithHandler(propertyIsCaseSensItem, new System.Action(SaveBasicInfo), "Value");
            AddPropertyItemWithHandler(propertyIsDisablePhoneticsItem, new System.Action(SaveBasicInfo), "Value");

            // Sets the fuzziness item's initial editability from the loaded schemes.
            RefreshFuzzinessStatus();
        }

        #endregion

        #region INodePropertyPM
        /// <summary>
        /// Only the known-word scheme is checked here; the base call first clears any earlier
        /// message.
        /// </summary>
        public override bool ValidateChanges()
        {
            if (base.ValidateChanges())
            {
                if (string.IsNullOrEmpty(this.propertyKnownSchemeItem.SelectedShortName))
                {
                    ValidationErrorMSG = Resources.DefinitionEditorErrorMsgNoKnownWordsScheme;
                }
            }
            return string.IsNullOrEmpty(ValidationErrorMSG);
        }
        #endregion

        #region INodeService

        /// <summary>
        /// Engine validity is checked first and its message stored. Only if the engine accepts the
        /// node does the model's own check run, and its message then replaces the engine's.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                bool bRet = false;
                string msg = string.Empty;
                bRet = this.BFPPNode.GetValid(ref msg);
                this.MissingInformation = msg;
                if (bRet)
                {
                    if (!this.ValidateChanges())
                    {
                        bRet = false;
                        this.MissingInformation = this.ValidationErrorMSG;
                    }
                }

                return bRet;
            }
        }
        #endregion

        #region UI Logic

        /// <summary>
        /// With no known-word scheme nothing is written, but the fuzziness item's phonetics and
        /// case flags still update. The preset is the fuzziness item's selected index cast to
        /// SpellerPreset.
        /// </summary>
        private void SaveBasicInfo()
        {
            string schemeKnown = propertyKnownSchemeItem.SelectedShortName;

            if (!string.IsNullOrEmpty(schemeKnown))
            {
                string schemePhonetics = propertyPhoneticSchemeItem.SelectedShortName;
                SpellerPreset preset = (SpellerPreset)propertyFuzzinessItem.SelectedIndex;
                int minValue = propertySensitivityRangeItem.MinValue;
                int maxValue = propertySensitivityRangeItem.MaxValue;
                bool isDisablePhonetics = propertyIsDisablePhoneticsItem.Value;
                // Negated back, so the node receives the same sense that CaseInsensitive()
                // returned when the item was built.
                bool isSuggestionCaseSensitive = !propertyIsCaseSensItem.Value;
                this.node.Set(schemePhonetics, schemeKnown, preset, minValue, maxValue, isDisablePhonetics, isSuggestionCaseSensitive);
            }

            propertyFuzzinessItem.IsExistPhoneticsLib = !string.IsNullOrEmpty(propertyPhoneticSchemeItem.SelectedShortName);
            propertyFuzzinessItem.IsSuggestionCaseSensitive = propertyIsCaseSensItem.Value;
        }

        /// <summary>
        /// Reads the node's current custom preset, overlays the item's custom values, and writes it
        /// back, so any fields the mapping leaves unset keep the node's values.
        /// </summary>
        private void SavePresetInfo()
        {
            NodeSpellerPresetParams parm = new NodeSpellerPresetParams();
            this.node.GetPresetValues(SpellerPreset.SPELLER_PRESET_CUSTOM, ref parm);
            PropertyItemFactory.MappingFuzzToPP(propertyFuzzinessItem.CustomValue, parm);
            this.node.SetPresetValues(SpellerPreset.SPELLER_PRESET_CUSTOM, parm);
        }

        /// <summary>
        /// A scheme change saves the settings and then recomputes whether fuzziness can be edited.
        /// </summary>
        private void UpdateKnownSchemeLibrary()
        {
            SaveBasicInfo();
            RefreshFuzzinessStatus();
        }

        private void UpdatePhoneticSchemeLibrary()
        {
            SaveBasicInfo();
            RefreshFuzzinessStatus();
        }

        private void RefreshFuzzinessStatus()
        {
            // For example, a known-word scheme with no phonetic scheme leaves the fuzziness item
            // read-only. The resulting IsEditable change is ignored by OnBasePropertyChanged.
            propertyFuzzinessItem.IsEditable = !string.IsNullOrEmpty(this.propertyKnownSchemeItem.SelectedShortName) && !string.IsNullOrEmpty(this.propertyPhoneticSchemeItem.SelectedShortName);
        }
        #endregion
    }
}
