/*
 * Tests the presentation models behind node property panels and the factory that maps engine
 * settings to panel items and back. Most tests build an engine node, wrap it with
 * OpenDefinition.Load<T>, and read PropertyItems, validation results and the note from the
 * returned INodePM. The speller and optimization tests go through PropertyItemFactory in both
 * directions and then check the engine object. Each test makes its own objects, so none of them
 * depends on another.
 */
using System.Linq;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.FuzzinessView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Utils;
using Microsoft.Practices.Unity;
using Xunit;

namespace FendeVel.Unity.CustomizeEditors.Tests
{
    /// <summary>
    /// Jobs D1/D2: a node's property panel model shows what its engine node holds and validates it; D10/D16: the
    /// optimization and fuzziness items are read from and written to the engine's settings, and the fuzziness
    /// dialog's suggestion limits keep per-word at or below total. An edit in the panel
    /// ends in NodePMBase.OnPropertyChanged, whose error prompt names WPF message-box types Mono cannot load, so it
    /// is not run here.
    /// </summary>
    public class NodePropertyTests
    {
        /// <summary>
        /// Builds a rule with a fixed weight, used flag, sensitivities and comment, plus one GIVEN
        /// condition of High likelihood for each category passed. With no categories the rule has
        /// no conditions, and the first test finds that valid.
        /// </summary>
        private static DefNodeTokenCombRule Rule(params string[] categories)
        {
            var rule = new DefNodeTokenCombRule();
            rule.SetWeight(2.5);
            rule.SetUsed(false);
            rule.SetSensitivities(90, 60);
            rule.SetComment("merge given names");
            rule.Conditions(categories.Select(c => new Condition("GIVEN", c, Likelihood.High, false)).ToList());
            return rule;
        }

        [Fact]
        public void ANodesPanelShowsWhatTheNodeHolds()
        {
            INodePM pm = new OpenDefinition(new Definition()).Load<NodeTokenCombRulePM>(Rule());

            // PropertyItems can hold null entries, so those are filtered out before items are
            // looked up by type.
            var items = pm.PropertyItems.Where(i => i != null).ToList();
            Assert.Equal(2.5, items.OfType<PropertyDoubleItem>().Single().Value);
            Assert.False(items.OfType<PropertyBooleanItem>().Single().Value);
            var range = items.OfType<PropertySensitivityRangeItem>().Single();
            // SetSensitivities(90, 60) shows up in the panel as MinValue 60 and MaxValue 90.
            Assert.Equal(new[] { 60, 90 }, new[] { range.MinValue, range.MaxValue });
            Assert.Equal("merge given names", pm.Note.Value);
            Assert.True(pm.ValidateChanges());
            Assert.Equal(string.Empty, pm.ValidationErrorMSG);
        }

        [Fact]
        public void ItemsOfAReadOnlyDefinitionCannotBeEdited()
        {
            INodePM editable = new OpenDefinition(new Definition()).Load<NodeMatchScoreThresholdPM>(new DefNodeMatchScoreThreshold());
            // Passing true as the second constructor argument makes each item of the loaded node
            // report IsEditable false.
            INodePM locked = new OpenDefinition(new Definition(), true).Load<NodeMatchScoreThresholdPM>(new DefNodeMatchScoreThreshold());

            Assert.True(editable.PropertyItems.Single().IsEditable);
            Assert.False(locked.PropertyItems.Single().IsEditable);
        }

        [Fact]
        public void ARuleOnACategoryTheVocabulariesLackIsInvalidAndNamesIt()
        {
            INodePM pm = new OpenDefinition(new Definition()).Load<NodeTokenCombRulePM>(Rule("ZZ", "YY", "ZZ"));

            Assert.False(pm.ValidateChanges());
            // The categories ZZ, YY, ZZ produce a message that names each unknown category once,
            // in first-seen order.
            Assert.Equal("Invalid categories: 'ZZ', 'YY'.", pm.ValidationErrorMSG);
            Assert.False(pm.IsValid);
            // MissingInformation carries the same text as ValidationErrorMSG.
            Assert.Equal(pm.ValidationErrorMSG, pm.MissingInformation);
        }

        [Fact]
        public void ALibraryNodeWithoutItsLibraryIsInvalid()
        {
            INodePM pm = new OpenDefinition(new Definition()).Load<NodeLibChopPM>(new DefNodeLibChop());

            Assert.False(pm.ValidateChanges());
            // A freshly made DefNodeLibChop, with no library set, fails validation with the
            // DefinitionNodeRequiredChopTableMsg resource text.
            Assert.Equal(Properties.Resources.DefinitionNodeRequiredChopTableMsg, pm.ValidationErrorMSG);
            Assert.False(pm.IsValid);
        }

        [Fact]
        public void ACustomFuzzinessIsWrittenToTheSpellersCustomPreset()
        {
            var speller = new DefNodeSpeller();
            Fuzziness[] presets = PropertyItemFactory.CreateFuzzinessArray(speller);
            // The factory returns one Fuzziness for each SpellerPreset value, indexed by the enum
            // value cast to int.
            Assert.Equal(System.Enum.GetValues(typeof(SpellerPreset)).Length, presets.Length);

            Fuzziness custom = presets[(int)SpellerPreset.SPELLER_PRESET_CUSTOM];
            custom.maxNumSuggPerWord.Value = 7;
            custom.allowTransposition = true;
            custom.costThreshold.Value = 1.5;
            // As NodeSpellerPM.SavePresetInfo writes it.
            var param = new NodeSpellerPresetParams();
            // param is first filled with the custom preset's stored values. The Fuzziness is then
            // mapped over it, and only after that is it stored back.
            speller.GetPresetValues(SpellerPreset.SPELLER_PRESET_CUSTOM, ref param);
            PropertyItemFactory.MappingFuzzToPP(custom, param);
            speller.SetPresetValues(SpellerPreset.SPELLER_PRESET_CUSTOM, param);

            // A new array read from the speller shows all three changed values, which proves the
            // mapping reached the engine.
            Fuzziness read = PropertyItemFactory.CreateFuzzinessArray(speller)[(int)SpellerPreset.SPELLER_PRESET_CUSTOM];
            Assert.Equal(7u, read.maxNumSuggPerWord.Value);
            Assert.True(read.allowTransposition);
            Assert.Equal(1.5, read.costThreshold.Value);
            // Writing the custom preset leaves the other presets, such as Moderate, untouched.
            Assert.NotEqual(7u, PropertyItemFactory.CreateFuzzinessArray(speller)[(int)SpellerPreset.Moderate].maxNumSuggPerWord.Value);
        }

        [Fact]
        public void ALimitSetBetweenALoadedTotalAndALargerPerWordMakesBothThatLimit()
        {
            var container = new UnityContainer();
            // Registers null for IUndoManager in the container that each FuzzinessItemPM is built
            // with.
            container.RegisterInstance<IUndoManager>(null);
            Fuzziness f = PropertyItemFactory.CreateFuzzinessArray(new DefNodeSpeller())[(int)SpellerPreset.SPELLER_PRESET_CUSTOM];
            // Per-word 10 above total 5 loads a state that breaks the rule that per-word stays at
            // or below total.
            f.maxNumSuggPerWord.Value = 10;
            f.maxNumSuggTotal.Value = 5;
            // Each call builds a new model loaded from the same Fuzziness values, so the two cases
            // below start alike.
            System.Func<FuzzinessItemPM> load = () =>
            {
                var pm = new FuzzinessItemPM(container);
                pm.LoadValue(f.maxNumSuggPerWord, f.maxNumSuggTotal, f.minLengthToSugg, f.maxDiscardScore, f.unknownScore,
                    f.weightInScoring, f.isCorrectDigitsWords, f.allowPhonetic, f.allowInsertion, f.allowDeletion,
                    f.allowReplacement, f.allowTransposition, f.allowSpaceInsertion, f.allowCompounSpaceInsertion,
                    f.identityCost, f.phoneticEquivalenceCost, f.phoneticConflictCost, f.insertionCost, f.deletionCost,
                    f.replacementCost, f.transpostionCost, f.spaceInsertionCost, f.compoundSpaceInsertonCost,
                    f.firstLetterUppercaingCost, f.lowercasingCost, f.maxNumberOfStates, f.costThreshold);
                return pm;
            };

            FuzzinessItemPM perWord = load();
            perWord.MaxNumSuggPerWord = 7;
            FuzzinessItemPM total = load();
            total.MaxNumSuggTotal = 7;

            // Setting per-word to 7 raises total from 5 to 7. Setting total to 7 lowers per-word
            // from 10 to 7. Either way, per-word never ends above total.
            Assert.Equal(new uint[] { 7, 7, 7, 7 },
                new[] { perWord.MaxNumSuggPerWord, perWord.MaxNumSuggTotal, total.MaxNumSuggPerWord, total.MaxNumSuggTotal });
        }

        [Fact]
        public void TheParseDepthIsShownFromFiveLevelsUp()
        {
            var engine = new ParameterParseOptimization();
            engine.SetLevels(7);
            engine.SetResources(ResourceLimit.High);

            IPropertyOptimizationParamItem item = PropertyItemFactory.CreateOptimizationParamItem(engine);
            // The depth index counts from five levels, so 7 levels shows as index 2, and the names
            // list holds the text 7 at that index.
            Assert.Equal(2, item.Value.SelectedTreeDepthIndex);
            Assert.Equal("7", PropertyItemFactory.GetDepthesNames()[item.Value.SelectedTreeDepthIndex]);
            Assert.Equal("High", PropertyItemFactory.GetResourcesNames()[item.Value.SelectedResourceLimitIndex]);

            // Index 5 writes back as 5 + 5 = 10 levels, while the resource limit passes through
            // unchanged.
            item.Value.SelectedTreeDepthIndex = 5;
            PropertyItemFactory.SetParameterParseOptimization(engine, item.Value);
            Assert.Equal(10u, engine.GetLevels());
            Assert.Equal(ResourceLimit.High, engine.GetResources());
        }
    }
}
