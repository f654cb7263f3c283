/*
 * Turns a vocabulary or categorization node's test output into a tree: one root row per output
 * word and one leaf row per category hit. When the output is assigned, LoadResult runs. It calls
 * the base first, then SetColumnInfo, which decides whether the fuzzy column shows and what the
 * third column is called. If the token was processed, it loads the definition's category and
 * entity lists and resolves abbreviations into descriptions through them. It also marks hits that
 * come from this node as affected. IsChanged is set here, and Label reads it later.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.Common.PresentationModels.TreeGrid;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Unity;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeLibVocabTestResult : TreeDataTableTestResultBase<OutputNodeLibVocab>, ITreeDataTableLibVocabTestResult
    {
        /// <summary>
        /// Refilled on each load from the definition node, and scanned linearly to turn category
        /// abbreviations into their full descriptions.
        /// </summary>
        public IList<AbbrevDescInfo> AllCategories { get; set; }
        public IList<AbbrevDescInfo> AllEntities { get; set; }

        /// <summary>
        /// The full name of the ITreeDataTableLibVocabTestResult interface becomes this result's
        /// view key.
        /// </summary>
        public NodeLibVocabTestResult(IUnityContainer container)
            : base(container, typeof(ITreeDataTableLibVocabTestResult).ToString())
        { 
        }

        protected override void LoadResult()
        {
            base.LoadResult();
            // Runs before the processing check, so the column flags are set even when no rows are
            // built.
            SetColumnInfo();
            
            // Reading this property also writes Log when processing was stopped; in that case the
            // tree stays empty and IsChanged keeps its previous value.
            if (IsNeedProceessing)
            {
                IsChanged = output.Changed();
                bool useLikelihoods = output.UseLikelihoods();
                bool showNormalized = output.ShowNormalized();

                List<OutputWordVocabStruct> words = output.Result();
                
                AllCategories = GetAllCategories(NodePM as NodePM);
                AllEntities = GetAllEntities(NodePM as NodePM);

                foreach (OutputWordVocabStruct word in words)
                {
                    string wordText;

                    // With normalized display, a word "abc" whose normWord is "ABC" shows as "abc
                    // (ABC)"; otherwise only the raw word is used.
                    if (!showNormalized)
                        wordText = word.word;
                    else
                        wordText = string.Format("{0} ({1})", word.word, word.normWord);

                    // The parent row's struct carries only the display text; the category-related
                    // fields stay empty because Name is the only thing a parent row shows.
                    WordVocabStructInfo wordStruct = new WordVocabStructInfo(wordText, "", "", "", "");                    
                    IList<WordVocabStructInfo> children = new List<WordVocabStructInfo>();
                    
                    foreach (OutputCategoryLikelihood cat in word.arr)
                    {
                        string category = cat.GetCategory();
                        string entity = cat.GetEntity();
                        string likelihood = string.Empty;
                        
                        // calculate likelihood
                        if (useLikelihoods)
                        {
                            // The likelihood enum's integer value indexes the
                            // EnumHelper.LikeliHood name table. For example, with a four-entry
                            // table, value 2 takes the third name, and a value of 4 or more shows
                            // "Unknown".
                            int likelihoodType = (int)cat.GetLikelihood();
                            if (likelihoodType < EnumHelper.LikeliHood.Count)
                                likelihood = EnumHelper.LikeliHood[likelihoodType];
                            else
                                likelihood = "Unknown";
                        }

                        // find full description name
                        string categoryDescription = "Could not find category's full name";
                        // With no entity, the entity description stays empty, so nothing
                        // misleading is appended to the category text later.
                        string entityDescription = (entity.Length > 0) ? "Could not find entity's full name" : "";

                        // The scan does not stop at the first hit, so if two entries share an
                        // abbreviation, the description of the later one wins.
                        foreach (AbbrevDescInfo catInfo in AllCategories)
                        {
                            if (catInfo.Abbreviation == category)
                                categoryDescription = catInfo.Description;
                        }

                        foreach (AbbrevDescInfo entityInfo in AllEntities)
                        {
                            if (entityInfo.Abbreviation == entity)
                                entityDescription = entityInfo.Description;
                        }

                        WordVocabStructInfo child = null;
                        // Gender definitions keep the entity in separate fields. The fourth
                        // argument carries the likelihood when likelihoods are used, and otherwise
                        // the entity abbreviation. The entity's description is passed on its own.
                        if (QKBDefType == QKBDefinitionTypes.Gender && entity.Length > 0)
                        {
                            child = new WordVocabStructInfo(wordText, category, categoryDescription, useLikelihoods ? likelihood : entity, entityDescription, cat.GetFuzzy());
                        }
                        else
                        {
                            // For all other cases the entity is folded into the text. Category "A"
                            // with entity "B" becomes "A (B)", and the descriptions are joined the
                            // same way. With no entity, the plain category and its description are
                            // used.
                            child = new WordVocabStructInfo(wordText, (entity.Length > 0) ? (category + " (" + entity + ")") : category,
                                (entity.Length > 0) ? (categoryDescription + " (" + entityDescription + ")") : categoryDescription, likelihood, cat.GetFuzzy());                            
                        }

                        // color affected categories
                        DefNode bfppNode = (NodePM as NodePM).BFPPNode;

                        // A hit counts as coming from this node only when its origin type string
                        // equals the output's node type name. Number-check and default-categories
                        // nodes then mark every such hit. Other nodes mark a hit only if its
                        // origin index matches the node's group index.
                        if (cat.GetOriginType() == output.GetNodeType().ToString())
                        {
                            if (bfppNode.GetType() == typeof(DefNodeNumberCheck) || bfppNode.GetType() == typeof(DefNodeDefaultCategories))
                                child.IsAffected = true;
                            // sometimes we should not use group node. DefNodeLibVocab and DefNodeLibRegex both can be used directly, not in group node.
                            else if (cat.GetOriginIndex() == bfppNode.GetGroupIndex())
                                child.IsAffected = true;
                        }
                        
                        children.Add(child);
                    }

                    // Every word becomes a root row, even when it has no category hits; such a
                    // root simply isn't expandable.
                    treeGridPM.RootItems.Add(new LibVocabTreeGridItemPM(wordStruct, children));
                } // end words loop

                // Roots are expanded right away so the category rows are visible without clicking.
                foreach (ITreeGridItemPM pm in treeGridPM.RootItems)
                {
                    pm.IsExpanded = true;
                }
            }
        }

        public override string Label
        {
            get
            {
                IGroupNodePM groupPM = NodePM as IGroupNodePM;
                // The wording switches to "gender values" for Gender definitions and to
                // "categories" for every other type.
                string descriptor = ((IDefinitionNodePM)NodePM).Definition.DefType == QKBDefinitionTypes.Gender ? "gender values" : "categories";
                // A group with child nodes reports on its last child, whose name is inserted into
                // the message.
                if (groupPM != null && groupPM.NodeCount > 0)
                {
                    if (!IsChanged)
                        return string.Format("No {0} applied in this group. Test results from last node in group ({1}):", descriptor, groupPM.LastChildName);
                    else
                        return string.Format("One or more {0} applied in this group. Test results from last node in group ({1}):", descriptor, groupPM.LastChildName);
                }
                else
                {
                    if (!IsChanged)
                        return string.Format("No {0} applied. Result:", descriptor);
                    else
                        return string.Format("One or more {0} applied. Result:", descriptor);
                }
            }
        }

        public bool ContainsFuzzy
        {
            get;
            private set;
        }

        public string ThirdColumnName
        {
            get;
            private set;
        }

        /// <summary>
        /// Starts from fuzzy shown and a third column called "Likelihood", then adjusts these by
        /// definition type and node type. Only Gender renames the third column, to "Gender". For
        /// Parse, PatternAnalysis, Match and Standardization, a node type missing from both lists
        /// keeps the default, so fuzzy stays shown. Definition types not listed here also keep both
        /// defaults.
        /// </summary>
        void SetColumnInfo()
        {            
            ContainsFuzzy = true;
            ThirdColumnName = "Likelihood";
            
            if (QKBDefType == QKBDefinitionTypes.GeneralCategorization)
            {                
                if (this.NodePM.Type == typeof(DefNodeLibVocab).ToString() || this.NodePM.Type == typeof(GroupLibVocab).ToString())
                {
                    ContainsFuzzy = true;
                }
                else
                {                    
                    ContainsFuzzy = false;
                }
            }
            else if (QKBDefType == QKBDefinitionTypes.Gender)
            {
                if (this.NodePM.Type == typeof(DefNodeLibRegexCategorization).ToString() || this.NodePM.Type == typeof(GroupLibRegexCategorization).ToString())
                {
                    ContainsFuzzy = false;
                }
                else
                {
                    ContainsFuzzy = true;
                }
                
                ThirdColumnName = "Gender";
            }
            else if (QKBDefType == QKBDefinitionTypes.Parse)
            {
                if(
                    this.NodePM.Type == typeof(DefNodeLibRegexCategorization).ToString() || this.NodePM.Type == typeof(GroupLibRegexCategorization).ToString() || 
                    this.NodePM.Type == typeof(DefNodeNumberCheck).ToString() || this.NodePM.Type == typeof(DefNodeDefaultCategories).ToString()
                    )
                {
                    ContainsFuzzy = false;
                }
                else if (this.NodePM.Type == typeof(DefNodeLibVocab).ToString() || this.NodePM.Type == typeof(GroupLibVocab).ToString())
                {
                    ContainsFuzzy = true;
                }
            }
            else if (QKBDefType == QKBDefinitionTypes.PatternAnalysis)
            {
                if (
                    this.NodePM.Type == typeof(DefNodeLibRegexCategorization).ToString() || this.NodePM.Type == typeof(GroupLibRegexCategorization).ToString() ||
                    this.NodePM.Type == typeof(DefNodeNumberCheck).ToString() || this.NodePM.Type == typeof(DefNodeDefaultCategories).ToString()
                    )
                {
                    ContainsFuzzy = false;
                }
                else if (this.NodePM.Type == typeof(DefNodeLibVocab).ToString() || this.NodePM.Type == typeof(GroupLibVocab).ToString())
                {
                    ContainsFuzzy = true;
                }
            }
            else if (QKBDefType == QKBDefinitionTypes.Match)
            {
                if (
                    this.NodePM.Type == typeof(DefNodeLibRegexCategorization).ToString() || this.NodePM.Type == typeof(GroupLibRegexCategorization).ToString() ||
                    this.NodePM.Type == typeof(DefNodeNumberCheck).ToString() || this.NodePM.Type == typeof(DefNodeDefaultCategories).ToString()
                    )
                {
                    ContainsFuzzy = false;
                }
                else if (
                    this.NodePM.Type == typeof(GroupTokenMatchCat).ToString() || this.NodePM.Type == typeof(DefNodeLibVocab).ToString() ||
                    this.NodePM.Type == typeof(GroupLibVocab).ToString()
                    )
                {
                    ContainsFuzzy = true;
                }
            }
            else if (QKBDefType == QKBDefinitionTypes.Standardization)
            {
                if (this.NodePM.Type == typeof(DefNodeLibRegexCategorization).ToString() || this.NodePM.Type == typeof(GroupLibRegexCategorization).ToString() ||
                    this.NodePM.Type == typeof(DefNodeNumberCheck).ToString() || this.NodePM.Type == typeof(DefNodeDefaultCategories).ToString())
                {
                    ContainsFuzzy = false;
                }
                else if (this.NodePM.Type == typeof(DefNodeLibVocab).ToString() || this.NodePM.Type == typeof(GroupLibVocab).ToString())
                {
                    ContainsFuzzy = true;
                }
            }
        } 

        bool IsTokenProceessed()
        {
            // The output reports "not processed", so this flag is inverted to read as "processed".
            return !output.TokenNotProcessed();
        }

        public bool IsNeedProceessing
        {
            get
            {
                // Read once per load; a false result records the stop-flag message in Log as a
                // side effect of this getter.
                bool isProcessed = IsTokenProceessed();

                // 1. no stop requested true value means 'No processing will take place'.
                if (!isProcessed)
                    Log = Resources.DefinitionEditorTestingResultStopFlagPreventedProcessing;

                return isProcessed;
            }
        }
    }
}
