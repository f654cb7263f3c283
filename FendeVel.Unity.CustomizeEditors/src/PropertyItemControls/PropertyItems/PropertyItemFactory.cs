/*
 * Builds the editor's property items and converts settings between the BlueFusionPP types and the
 * editor's own models. Most methods are stateless one-liners that combine a label, a selected
 * index or short name, and an option list or vault category into a new item. Two mapping pairs run
 * in opposite directions and must stay in step. CreateOptimizationParamItem pairs with
 * SetParameterParseOptimization, and CreateFuzzinessArray pairs with MappingFuzzToPP, so a value
 * read into the editor model is written back to the same field. The class holds no state, so its
 * methods may be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.BlueFusionPP;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// All members are static, so there is no reason to create an instance.
    /// </summary>
    public class PropertyItemFactory
    {
        /// <summary>
        /// Each case-type item takes the selected index i and a label. The three variants differ
        /// only in which EnumHelper list supplies the choices, and the third returns a plain
        /// string-list item rather than a case-type one.
        /// </summary>
        public static IPropertyCaseTypeListSelectionItem CreateCaseTypePropertyItemWithNone(int i, string label)
        {
            return new PropertyCaseTypeListSelectionItem(label, i,
                EnumHelper.CaseTypeListWithNone);
        }
        public static IPropertyCaseTypeListSelectionItem CreateCaseTypePropertyItemWithCustom(int i, string label)
        {
            return new PropertyCaseTypeListSelectionItem(label, i,
                EnumHelper.CaseTypeListWithCustom);
        }
        public static IPropertyStringListSelectionItem CreateCaseTypePropertyItemWithoutNone(int i, string label)
        {
            return new PropertyStringListSelectionItem(label, i,
                EnumHelper.CaseTypeListWithoutNone);
        }
        public static IPropertyStringListSelectionItem CreateLikeHoodPropertyItem(
          int i,
          string label = null)
        {
            // A null label falls back to the shared "_Likelihood:" text, as in the two likelihood
            // variants below; only the option list differs.
            return new PropertyStringListSelectionItem(label ?? "_Likelihood:", i,
                EnumHelper.LikeliHood);
        }
        public static IPropertyStringListSelectionItem CreateLocalePatternLikelihoodPropertyItem(
           int i,
           string label)
        {
            // Here label has no default value, so callers must always pass it, but a null argument
            // still falls back to the shared text.
            return new PropertyStringListSelectionItem(label ?? "_Likelihood:", i,
                EnumHelper.LocalPatternLikeliHood);
        }
        public static IPropertyStringListSelectionItem CreateLanguageRegexLikelihoodPropertyItem(
          int i,
          string label = null)
        {
            return new PropertyStringListSelectionItem(label ?? "_Likelihood:", i,
                EnumHelper.LanguageRegexLikeliHood);
        }

        public static IPropertyStringListSelectionItem CreateSpellerTypePropertyItem(
           int i,
           string label)
        {
            return new PropertyStringListSelectionItem(label, i,
                EnumHelper.SpellerTypeList);
        }

        public static IPropertyStringListSelectionItem CreateWindowSizePropertyItem(
            int i,
            string label)
        {
            return new PropertyStringListSelectionItem(label, i,
                EnumHelper.WindowSizeList);
        }
        public static IPropertyStringListSelectionItem CreateScoringBiasPropertyItem(
            int i, string label)
        {
            return new PropertyStringListSelectionItem(label, i,
                EnumHelper.ScoringBiasList);
        }

        #region PropertyVaultFileItem
        /// <summary>
        /// The "Scheme" string selects the vault category. typeName is passed through unchanged,
        /// and the shorter overloads send null for it.
        /// </summary>
        public static IPropertyVaultFileItem CreatePropertySchemeItem(string label, string selectedShortName, string typeName)
        {
            return new PropertyVaultFileItem(label, selectedShortName, "Scheme", typeName);
        }

        public static IPropertyVaultFileItem CreatePropertySchemeItem(string label, string selectedShortName)
        {
            return CreatePropertySchemeItem(label, selectedShortName, null);
        }

        /// <summary>
        /// Uses the fixed label "Scheme library:" and delegates down the overload chain to the
        /// three-argument form.
        /// </summary>
        public static IPropertyVaultFileItem CreatePropertySchemeItem(string selectedShortName)
        {
            return CreatePropertySchemeItem("Scheme library:", selectedShortName, null);
        }

        public static IPropertyVaultFileItem CreatePropertyGrammarItem(string label, string selectedShortName)
        {
            return new PropertyVaultFileItem(label, selectedShortName, "Grammar");
        }

        /// <summary>
        /// Same as the two-argument form, but isNeedConfirmBeforeApply and confirmationCaption are
        /// also passed through to the item.
        /// </summary>
        public static IPropertyVaultFileItem CreatePropertyGrammarItem(string label, string selectedShortName
             , bool isNeedConfirmBeforeApply, string confirmationCaption)
        {
            return new PropertyVaultFileItem(label, selectedShortName, "Grammar", isNeedConfirmBeforeApply, confirmationCaption);
        }

        public static IPropertyVaultFileItem CreatePropertyVocabularyItem(string label, string selectedShortName)
        {
            return new PropertyVaultFileItem(label, selectedShortName, "Vocab");
        }

        public static IPropertyVaultFileItem CreatePropertyVocabularyItem(string label, string selectedShortName
            , bool isNeedConfirmBeforeApply, string confirmationCaption)
        {
            return new PropertyVaultFileItem(label, selectedShortName, "Vocab", isNeedConfirmBeforeApply, confirmationCaption);
        }

        public static IPropertyVaultFileItem CreatePropertyRegexLibItem(string label, string selectedShortName)
        {
            return new PropertyVaultFileItem(label, selectedShortName, "Regex");
        }

        public static IPropertyVaultFileItem CreatePropertyChopTableItem(string label, string selectedShortName)
        {
            return new PropertyVaultFileItem(label, selectedShortName, "ChopTable");
        }

        public static IPropertyVaultFileItem CreatePropertyPhonetixItem(string label, string selectedShortName)
        {
            return new PropertyVaultFileItem(label, selectedShortName, "Phonetics");
        }

        /// <summary>
        /// These single-argument overloads supply a fixed label. Their category strings match their
        /// two-argument counterparts, for example "Phonetics" for the Phonetix item.
        /// </summary>
        public static IPropertyVaultFileItem CreatePropertyGrammarItem(string selectedShortName)
        {
            return new PropertyVaultFileItem("Grammar:", selectedShortName, "Grammar");
        }

        public static IPropertyVaultFileItem CreatePropertyVocabularyItem(string selectedShortName)
        {
            return new PropertyVaultFileItem("Vocabulary:", selectedShortName, "Vocab");
        }

        public static IPropertyVaultFileItem CreatePropertyRegexLibItem(string selectedShortName)
        {
            return new PropertyVaultFileItem("Regex library:", selectedShortName, "Regex");
        }

        public static IPropertyVaultFileItem CreatePropertyChopTableItem(string selectedShortName)
        {
            return new PropertyVaultFileItem("ChopTable library:", selectedShortName, "ChopTable");
        }

        public static IPropertyVaultFileItem CreatePropertyPhonetixItem(string selectedShortName)
        {
            return new PropertyVaultFileItem("Phonetix library:", selectedShortName, "Phonetics");
        }
        #endregion

        /// <summary>
        /// The selected type is an index into EnumHelper.EnumEmbedType. The item is built with the
        /// flag set to true, the caption "Change Definition Type", the warning text from the
        /// resources and a list holding only 0.
        /// </summary>
        public static IPropertyStringListSelectionItem CreateTokenizingDefinitionTypePropertyItem(int selectedDefType)
        {
            IList<int> typeArray = new List<int> { 0 };
            return new PropertyStringListSelectionItem(
                        "Definition _type:",
                        selectedDefType,
                        EnumHelper.EnumEmbedType, true, "Change Definition Type", Resources.WarningForLosingTokenConfig, typeArray);
        }

        public static IList<IEntity> CreateEntityList(IList<string> names, string type)
        {
            // Wraps every name in a MockEntity of the same type, keeping the input order. An empty
            // list gives an empty result, and a null list makes Select throw
            // ArgumentNullException.
            return names.Select(item => (IEntity)new MockEntity(item, type)).ToList();
        }

        /// <summary>
        /// The output follows the order of filter, not of defList. Names with no match are skipped,
        /// only the first definition with a given name is taken, and a name repeated in filter adds
        /// that definition again. For example, filter [b, x, a] over defList [a, b] gives [b, a].
        /// Each match is cast to IEntity, so a definition that does not implement it throws
        /// InvalidCastException.
        /// </summary>
        public static List<IEntity> FilteDefintions(IList<IQKBDefinition> defList, IEnumerable<string> filter)
        {
            var defListFiltered = new List<IEntity>();
            foreach (var name in filter)
            {
                var defItem = defList.FirstOrDefault((item) => item.Name == name);
                if (defItem != null)
                    defListFiltered.Add((IEntity)defItem);
            }
            return defListFiltered;
        }

        #region AbbrevDescInfo
        public static AbbrevDescInfo CreateAbbrevDescInfoFormPP(FendeVel.BlueFusionPP.AbbrevDesc item)
        {
            // Copies the abbreviation, description and long format unchanged into a new
            // AbbrevDescInfo.
            return new AbbrevDescInfo(item.Abbreviation, item.Description, item.LongFormat);
        }
        public static IList<AbbrevDescInfo> GetAbbrevDescInfoListFromPP(FendeVel.BlueFusionPP.AbbrevDescDictionary categoriesListPP)
        {
            IList<AbbrevDescInfo> categoryInfos = new List<AbbrevDescInfo>();
            // Enumerates the dictionary directly, so categoriesListPP must not be null; the result
            // keeps the dictionary's enumeration order.
            foreach (var item in categoriesListPP)
            {
                categoryInfos.Add(CreateAbbrevDescInfoFormPP(item));
            }
            return categoryInfos;
        }
        public static IList<AbbrevDescInfo> GetAbbrevDescInfoListFromAbbrevDescDictionaryPP(FendeVel.BlueFusionPP.AbbrevDescDictionary items, string selectedItemAbbreviation)
        {
            IList<AbbrevDescInfo> abbrevDescInfos = new List<AbbrevDescInfo>();
            // A null dictionary gives an empty list instead of an exception. Entries come from
            // GetArray and keep its order.
            if (items != null)
            {
                foreach (var item in items.GetArray())
                {
                    abbrevDescInfos.Add(new AbbrevDescInfo(item.Abbreviation, item.Description, item.LongFormat));
                }
            }
            return abbrevDescInfos;
        }
        #endregion

        #region OptimizationParam

        public static IPropertyOptimizationParamItem CreateOptimizationParamItem(ParameterParseOptimization ppo)
        {
            // Starts from a default ParameterOptimization, so a null ppo gives an item holding
            // that type's defaults.
            ParameterOptimization ParameterOptimization = new ParameterOptimization();
            if (ppo != null)
            {
                // The resource limit and the input length map straight from their enum values to
                // indexes, with no offset.
                ParameterOptimization.SelectedResourceLimitIndex = (int)ppo.GetResources();
                // Tree depth is stored as an offset from 5. For example, 7 levels become index 2,
                // which matches the "5" to "10" labels from GetDepthesNames, where index 2 shows
                // "7".
                ParameterOptimization.SelectedTreeDepthIndex = (int)ppo.GetLevels() - 5;
                ParameterOptimization.SelectedInputLengthIndex = (int)ppo.GetInputLength();
            }
            return new PropertyOptimizationParamItem(ParameterOptimization);
        }

        /// <summary>
        /// Writes the editor model back into ppo in place, so ppo must be non-null. This reverses
        /// CreateOptimizationParamItem, so a round trip keeps the levels unchanged: index 2 becomes
        /// SetLevels(7).
        /// </summary>
        public static void SetParameterParseOptimization(ParameterParseOptimization ppo, ParameterOptimization parameterOptimization)
        {
            ppo.SetResources((ResourceLimit)parameterOptimization.SelectedResourceLimitIndex);
            ppo.SetLevels((uint)(parameterOptimization.SelectedTreeDepthIndex + 5));
            ppo.SetInputLength((InputLength)parameterOptimization.SelectedInputLengthIndex);
        }
        #endregion

        public static IParameterEntity CreateNewParameterEntityTripleInfo()
        {
            return new ParameterEntityTripleInfo();
        }

        #region NodeTypeSpeller

        public static IPropertyBooleanItem CreateCaseSensitivePropertyItem(bool value)
        {
            return new PropertyBooleanItem(Resources.DefinitionNodeLibSchemeKnownWordLookUpLabel, value);                   
        }

        /// <summary>
        /// Returns one slot per SpellerPreset value, indexed by the preset's integer value. The
        /// enum values must therefore run from zero without gaps for each index to fall inside the
        /// array. The Strictest slot stays null when node does not define that preset, and every
        /// other preset is read from node. Only passes[0] of each preset is copied into the
        /// Fuzziness model.
        /// </summary>
        public static Fuzziness[] CreateFuzzinessArray(DefNodeSpeller node)
        {
            var result = new Fuzziness[Enum.GetValues(typeof(SpellerPreset)).Length];
            var strict = node.PresetIsDefined(SpellerPreset.Strictest);
            foreach (var item in Enum.GetValues(typeof(SpellerPreset)))
            {
                // Each preset gets a fresh params object, which GetPresetValues fills through the
                // ref parameter.
                var param = new NodeSpellerPresetParams();
                Fuzziness fuzz = null;
                if (!(((SpellerPreset)item) == SpellerPreset.Strictest) || strict)//(is strictest?)&&(strictNode is NotDefined) =>don't take fuzz from params
                {
                    fuzz = new Fuzziness();
                    node.GetPresetValues((SpellerPreset)item, ref param);
                    // Each value is wrapped in a RangeValue with the pair of limits passed beside
                    // it: 1 to 10 for suggestion counts, 0 to 10 for minimum length, 0 to 100 for
                    // scores, -2 to 2 for costs and 1000 to 20000 for the state count.
                    fuzz.maxNumSuggPerWord = new RangeValue<uint>(param.maxSuggWord, 1, 10);
                    fuzz.maxNumSuggTotal = new RangeValue<uint>(param.maxSuggTotal, 1, 10);
                    fuzz.minLengthToSugg = new RangeValue<uint>(param.minWordLength, 0, 10);
                    fuzz.maxDiscardScore = new RangeValue<double>(param.minScore, 0, 100);
                    fuzz.unknownScore = new RangeValue<double>(param.unknownScore, 0, 100);
                    fuzz.weightInScoring = new RangeValue<double>(param.freqWeight, 0, 100);
                    fuzz.isCorrectDigitsWords = param.correctNumWords;
                    fuzz.allowPhonetic = param.passes[0].doPhonetics;
                    fuzz.allowInsertion = param.passes[0].doInsertion;
                    fuzz.allowDeletion = param.passes[0].doDeletion;
                    fuzz.allowReplacement = param.passes[0].doReplacement;
                    fuzz.allowTransposition = param.passes[0].doTransposition;
                    fuzz.allowSpaceInsertion = param.passes[0].doWhitespaceInsertion;
                    fuzz.allowCompounSpaceInsertion = param.passes[0].doWhitespaceInsertionCompound;
                    fuzz.identityCost = new RangeValue<double>(param.passes[0].identityCost, -2d, 2d);
                    fuzz.phoneticEquivalenceCost = new RangeValue<double>(param.passes[0].identityPhonCost, -2d, 2d);
                    fuzz.phoneticConflictCost = new RangeValue<double>(param.passes[0].identitySpellCost, -2d, 2d);
                    fuzz.insertionCost = new RangeValue<double>(param.passes[0].insertCost, -2d, 2d);
                    fuzz.deletionCost = new RangeValue<double>(param.passes[0].deleteCost, -2d, 2d);
                    fuzz.replacementCost = new RangeValue<double>(param.passes[0].replaceCost, -2d, 2d);
                    fuzz.transpostionCost = new RangeValue<double>(param.passes[0].transposeCost, -2d, 2d);
                    fuzz.spaceInsertionCost = new RangeValue<double>(param.passes[0].whitespaceCost, -2d, 2d);
                    fuzz.compoundSpaceInsertonCost = new RangeValue<double>(param.passes[0].whitespaceCompoundCost, -2d, 2d);
                    fuzz.firstLetterUppercaingCost = new RangeValue<double>(param.passes[0].firstUpperCost, -2d, 2d);
                    fuzz.lowercasingCost = new RangeValue<double>(param.passes[0].lowerCost, -2d, 2d);
                    fuzz.maxNumberOfStates = new RangeValue<uint>(param.passes[0].maxStates, 1000, 20000);
                    fuzz.costThreshold = new RangeValue<double>(param.passes[0].threshold, -2d, 2d);
                }
                // The slot is assigned even when fuzz is null, so callers must check each slot
                // before using it.
                result[(int)item] = fuzz;
            }
            return result;
        }

        /// <summary>
        /// Copies a Fuzziness back into param in place, field by field, mirroring
        /// CreateFuzzinessArray; a field added there needs a matching line here. fuzz must be
        /// non-null, which rules out an empty Strictest slot. param.passes needs at least one
        /// element because only passes[0] is written, and any later passes keep their values.
        /// </summary>
        public static void MappingFuzzToPP(Fuzziness fuzz, NodeSpellerPresetParams param)
        {
            // Only each RangeValue's Value is written back; the limits stay in the editor model.
            param.maxSuggWord = fuzz.maxNumSuggPerWord.Value;
            param.maxSuggTotal = fuzz.maxNumSuggTotal.Value;
            param.minWordLength = fuzz.minLengthToSugg.Value;
            param.minScore = fuzz.maxDiscardScore.Value;
            param.unknownScore = fuzz.unknownScore.Value;
            param.freqWeight = fuzz.weightInScoring.Value;
            param.correctNumWords = fuzz.isCorrectDigitsWords;
            param.passes[0].doPhonetics = fuzz.allowPhonetic;
            param.passes[0].doInsertion = fuzz.allowInsertion;
            param.passes[0].doDeletion = fuzz.allowDeletion;
            param.passes[0].doReplacement = fuzz.allowReplacement;
            param.passes[0].doTransposition = fuzz.allowTransposition;
            param.passes[0].doWhitespaceInsertion = fuzz.allowSpaceInsertion;
            param.passes[0].doWhitespaceInsertionCompound = fuzz.allowCompounSpaceInsertion;
            param.passes[0].identityCost = fuzz.identityCost.Value;
            param.passes[0].identityPhonCost = fuzz.phoneticEquivalenceCost.Value;
            param.passes[0].identitySpellCost = fuzz.phoneticConflictCost.Value;
            param.passes[0].insertCost = fuzz.insertionCost.Value;
            param.passes[0].deleteCost = fuzz.deletionCost.Value;
            param.passes[0].replaceCost = fuzz.replacementCost.Value;
            param.passes[0].transposeCost = fuzz.transpostionCost.Value;
            param.passes[0].whitespaceCost = fuzz.spaceInsertionCost.Value;
            param.passes[0].whitespaceCompoundCost = fuzz.compoundSpaceInsertonCost.Value;
            param.passes[0].firstUpperCost = fuzz.firstLetterUppercaingCost.Value;
            param.passes[0].lowerCost = fuzz.lowercasingCost.Value;
            param.passes[0].maxStates = fuzz.maxNumberOfStates.Value;
            param.passes[0].threshold = fuzz.costThreshold.Value;   

        }
        #endregion

        #region Opimization Param
        public static IList<string> GetResourcesNames()
        {
            // Returns a new list of six fixed labels on each call, so a caller can change it
            // without affecting other callers.
            return new List<string>() { "Very low", "Low", "Medium", "High", "Very high", "Intensive" };
        }
        public static IList<string> GetInputLengthesNames()
        {
            // Three labels taken from the resources, in fixed order, in a new list on each call.
            IList<string> result = new List<string>() { Resources.DefinitionEditorInputLengthesShortText, 
                                                         Resources.DefinitionEditorInputLengthesLongText,
                                                         Resources.DefinitionEditorInputLengthesAutomaticText};
            return result;
        }
        public static IList<string> GetDepthesNames()
        {
            IList<string> result = new List<string>();
            // Yields the six labels "5" through "10". Position i names depth i + 5, the same
            // offset the optimization mapping applies to tree depth.
            for (int i = 5; i <= 10; i++)
            {
                result.Add(i.ToString());
            }
            return result;
        }
        #endregion
    }
}
