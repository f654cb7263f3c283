/*
 * Builds the test result for pattern identification nodes. For a pattern group, LoadResult builds
 * one score table from the group's last child and shows it on its own. For a single pattern node,
 * LoadResult keeps the engine's identified entities and builds an intro entry around a per-pattern
 * score table. GenerateViewPM, which must run after LoadResult, turns those entities into a tree
 * under that intro, one child per matched pattern. The score table reruns each pattern node of the
 * group, up to the current one, on the test input and turns the cumulative scores into what each
 * pattern added.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Threading;
namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    public class NodePatternIdentificationTestResult : PatternNavigableTestResultBase<FendeVel.BlueFusionPP.OutputNodePatternIdentification>
    {
        /// <summary>
        /// Entities from the engine output, stored by LoadResult for GenerateViewPM. They stay
        /// unset for groups and for runs that did not run or were abandoned.
        /// </summary>
        private IList<OutputEntitySolutionStruct> identities;
        /// <summary>
        /// Intro entry built in LoadResult; MakeTreeContent uses it as the tree's single root.
        /// </summary>
        private IPatternContent rootContent;

        public NodePatternIdentificationTestResult(IUnityContainer container, IEventAggregator aggregator, IDefinitionCommands cmdDefintion, IMessageBoxService svcMessageBox, ICustomizeIconService svcCtmIcon)
            : base(container, aggregator, cmdDefintion, svcMessageBox, svcCtmIcon, typeof(IPatternNavigableTestResult).ToString())
        {
            
        }

        protected override void LoadResult()
        {
            base.LoadResult();
            // Taken from the output before the type check, so groups use it too.
            IsChanged = output.Changed();
            if (NodePM.Type == typeof(GroupPatternIdentification).ToString()) 
            {
                // Group branch: NodePM is taken to be a BlankGroupPM. The table is built for its
                // last child, so it runs every pattern in the group.
                BlankGroupPM testNgroup = NodePM as BlankGroupPM;

                int indexOfAffectRow;
                DataTable tb = MakeTable(testNgroup.Children[testNgroup.Children.Count - 1] as NodePatternIdentificationPM, out indexOfAffectRow);
                // The row index from MakeTable is discarded, so the group's intro carries -1, the
                // value MakeTable uses when no row was affected.
                indexOfAffectRow = -1;
                IPatternContent patternIntroContent = null;
                List<IPatternContent> patternMatchContents = new List<IPatternContent>();
                patternIntroContent = new PatternIdentificationIntroContent(
                   string.Format("Pattern Logic {0}", "Group"),
                   indexOfAffectRow,
                   tb);
                Dictionary<IPatternContent, IList<IPatternContent>> content = new Dictionary<IPatternContent, IList<IPatternContent>>();
                // The intro is the only root and has no children list, so the group's tree is a
                // single node.
                content.Add(patternIntroContent, null);
                PatternTreePM = new PatternTreeViewPM(content);
                if (PatternTreePM.RootItems.Count > 0)
                {
                    SelectedPatternPM = PatternTreePM.RootItems[0] as PatternTreeViewItemPM;
                }
                // Returns early, so identities and rootContent stay unset; GenerateViewPM does
                // nothing for a group's node type.
                IsNeedNaviPanel = false;
                return;
            }
            // A run that did not happen or was abandoned gets no table, and GenerateViewPM skips
            // it under the same check.
            if (!output.DidNotRun() && !output.Abandoned())
            {
                identities = output.Result();
                NodePatternIdentificationPM currentIdentificationPM = NodePM as NodePatternIdentificationPM;
                int currentIndex = currentIdentificationPM.Group.Children.IndexOf(currentIdentificationPM);
                int indexOfAffectRow;
                DataTable tb = MakeTable(currentIdentificationPM, out indexOfAffectRow);
                
                // The name is 1-based: the first pattern in its group, at index 0, is shown as
                // "Pattern Logic 1".
                rootContent = new PatternIdentificationIntroContent(
                    string.Format("Pattern Logic {0}", currentIndex + 1),
                    indexOfAffectRow,
                    tb);
            }
        }

        public override string Label
        {
            get
            {
                // Checks run in this order, so the did-not-run text wins over the abandoned text,
                // and both win over the found and not-found texts.
                if (output.DidNotRun())
                {
                    return Properties.Resources.TestResultPatternStopFlagWithATableBasedMatch;
                }
                if (output.Abandoned())
                {
                    return Properties.Resources.TestResultPatternParseAbandoned;
                }
                if (!output.Changed())
                {
                    return "No patterns found";
                }
                return "Patterns found";
            }
        }

        public override void GenerateViewPM()
        {
            // Only a plain pattern identification node gets the navigable tree. It reads
            // identities and rootContent, so LoadResult must have run first.
            if (NodePM.Type == typeof(DefNodePatternIdentification).ToString())
            {
                if (!output.DidNotRun() && !output.Abandoned())
                {
                    PatternTreePM = MakeTreeContent(identities);
                    if (PatternTreePM.RootItems.Count > 0)
                    {
                        SelectedPatternPM = PatternTreePM.RootItems[0] as PatternTreeViewItemPM;
                    }
                    IsNeedNaviPanel = true;
                }
            }
        }

        /// <summary>
        /// Runs one pattern node of the group on value at the given sensitivity and returns each
        /// identified entity with its score. Returns null when that node did not run or was
        /// abandoned, and an empty list when targetNodePM is null. On an exception it logs the
        /// error, shows a prompt and returns the pairs added so far.
        /// </summary>
        private IList<KeyValuePair<string, uint>> GetEntityScorePairTestResultByTheEndOfThisNode(INodePM targetNodePM, string value, int sensitivity)
        {
            InputUnparsed input = new InputUnparsed();
            input.SetText(value);
            IList<KeyValuePair<string, uint>> r = new List<KeyValuePair<string, uint>>();
            if (targetNodePM != null)
            {
                try
                {
                    // The node is cast to the concrete NodePM to reach its engine node; a failed
                    // cast ends up in the catch below.
                    OutputNodePatternIdentification currentOutput = ((FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM.NodePM)targetNodePM).BFPPNode.GetUnparsedOutput(input, sensitivity) as OutputNodePatternIdentification;
                    
                    if (currentOutput.DidNotRun())
                    {
                        return null;
                    }
                    if (currentOutput.Abandoned())
                    {
                        return null;
                    }
                    if (currentOutput.Result().Count < 0)
                    {
                        return null;
                    }

                    // Pairs keep the engine's order, and entity names are passed on untrimmed.
                    foreach (OutputEntitySolutionStruct identity in currentOutput.Result())
                    {
                        r.Add(new KeyValuePair<string, uint>(identity.Entity, identity.Score));
                    }
                }
                catch (Exception exp)
                {
                    log.Error(exp.ToString());
                    svcError.PromptException("Error", "Failed to GetEntityScorePairTestResultByTheEndOfThisNode for NodePatternIdentificationTestResult: Error - {0}.", exp, MessageBoxButton.OK);
                }
            }
            input.Destroy();
            return r;
        }

        /// <summary>
        /// Keeps only entities whose name equals the node's Identity after trimming and
        /// upper-casing. Of those entities' patterns, it keeps only the ones reported at this
        /// node's index in the group. A pattern with no solutions becomes a match entry built on a
        /// MatchTreePM; a pattern with solutions becomes a solutions entry holding at most
        /// maxNumberSolution SolutionPMs. All entries become children of rootContent in a
        /// single-root tree.
        /// </summary>
        private PatternTreeViewPM MakeTreeContent(IList<OutputEntitySolutionStruct> identities)
        {
            NodePatternIdentificationPM currentIdentificationPM = NodePM as NodePatternIdentificationPM;
            int currentIndex = currentIdentificationPM.Group.Children.IndexOf(currentIdentificationPM);
            IList<IPatternContent> patternMatchContents = new List<IPatternContent>();
            foreach (OutputEntitySolutionStruct identity in identities)
            {
                if (identity.Entity.Trim().ToUpper() == currentIdentificationPM.Identity.Trim().ToUpper())
                {
                    foreach (OutputPatternSolutionStruct pattern in identity.Patterns)
                    {
                        if (pattern.NodeIndexInGroup == currentIndex)
                        {
                            if (pattern.Solutions.Count == 0)
                            {
                                // With no solutions, the entry is still labelled "(1 solution)"
                                // and shows the matched string with its sought category and
                                // likelihood.
                                MatchTreePM treePM = new MatchTreePM(container, pattern.MatchedString, pattern.SoughtCat, pattern.CatLikelihood, AllCategories);
                                IPatternContent patternMatchContent = new PatternMatchContent(
                                    string.Format("{0} (1 solution)", pattern.MatchedString),
                                    "Matching",
                                    treePM);
                                patternMatchContents.Add(patternMatchContent);
                            }
                            else
                            {
                                ObservableCollection<SolutionPM> SLNPMs = new ObservableCollection<SolutionPM>();
                                foreach (OutputSolution slnModel in pattern.Solutions)
                                {
                                    int index = pattern.Solutions.IndexOf(slnModel);
                                    // Caps the list: the loop stops at the first index that
                                    // reaches the limit.
                                    if (index >= maxNumberSolution)
                                    {
                                        break;
                                    }
                                    SolutionPM slnPM = new SolutionPM(container, index, slnModel.Score(), false, slnModel, AllCategories);
                                    SLNPMs.Add(slnPM);
                                }
                                // The label uses the first solution's rule substring and the full
                                // solution count. With 5 solutions and a limit of 3, it reads "(5
                                // solutions)" over 3 entries.
                                IPatternContent patternSLNContent = new PatternSLNsContent(
                                    string.Format("{0} ({1} {2})",
                                    pattern.Solutions[0].Rule().GetSubString(),
                                    pattern.Solutions.Count,
                                    pattern.Solutions.Count > 1 ? "solutions" : "solution"),
                                    SLNPMs);
                                patternMatchContents.Add(patternSLNContent);
                            }

                        }
                    }
                }
            }
            return new PatternTreeViewPM(new Dictionary<IPatternContent, IList<IPatternContent>> { { rootContent, patternMatchContents } });

        }

        /// <summary>
        /// col0: entities, col1: Total Score, col2 and after: affecting score from the last node to this node inclusive
        /// </summary>
        private DataTable MakeTable(NodePatternIdentificationPM nodePM, out int indexOfAffectRow)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("Identity", typeof(string)));
            dt.Columns.Add(new DataColumn("Total Score", typeof(int)) { DefaultValue = 0 });
            int currentIndex = nodePM.Group.Children.IndexOf(nodePM);
            // Pattern columns run from the current node back to the first. For current index 2,
            // the columns are Identity, Total Score, Pattern 3, Pattern 2, Pattern 1.
            for (int i = currentIndex; i >= 0; i--)
            {
                dt.Columns.Add(new DataColumn(string.Format("Pattern {0}", i + 1), typeof(int)) { DefaultValue = 0 });
            }

            // One row per identity of this node, with the name trimmed and every score starting at
            // 0.
            foreach (string identity in nodePM.Identities)
            {
                DataRow dr = dt.NewRow();
                dr[0] = identity.Trim();
                dt.Rows.Add(dr);
            }

            for (int i = currentIndex; i >= 0; i--)
            {
                // Each run gives the cumulative score after node i. Column Count - 1 - i is
                // Pattern i+1, so with five columns node 2 fills column 2 and node 0 fills column
                // 4. Keys are matched to rows case-insensitively, and a null result leaves that
                // column at 0.
                IList<KeyValuePair<string, uint>> r = GetEntityScorePairTestResultByTheEndOfThisNode(nodePM.Group.Children[i] as INodePM, this.InputValue.ToString(), Sensitivity);
                if (r != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        foreach (var pair in r)
                        {
                            if (pair.Key.ToUpper() == dr[0].ToString().ToUpper())
                            {
                                dr[dt.Columns.Count - 1 - i] = pair.Value;
                            }
                        }
                    }
                }
            }

            indexOfAffectRow = -1;
            foreach (DataRow dr in dt.Rows)
            {
                // Turns cumulative scores into each pattern's own share by subtracting the column
                // to the right. That column still holds its raw value, because columns are
                // processed left to right. With cumulative scores 25, 10 and 10 for Patterns 3, 2
                // and 1, the row becomes 15, 0 and 10. A zero cell stays zero instead of going
                // negative, and the rightmost column subtracts 0.
                for (int i = 2; i < dt.Columns.Count; i++)
                {
                    int thisColumnScore = int.Parse(dr[i].ToString());
                    int previousColumnScore = i + 1 == dt.Columns.Count ? 0 : int.Parse(dr[i + 1].ToString());
                    dr[i] = thisColumnScore == 0 ? thisColumnScore : thisColumnScore - previousColumnScore;

                    // Column 2 is the current node. indexOfAffectRow ends as the last row in which
                    // that node added a positive score, or -1 if no row did.
                    if (i == 2)
                    {
                        if (int.Parse(dr[i].ToString()) > 0)
                        {
                            indexOfAffectRow = dt.Rows.IndexOf(dr);
                        }
                    }
                }

                // The total is the sum of the per-pattern shares, 25 in the example above. It
                // equals the current node's cumulative score only when no cell was held at 0.
                int totalScore = 0;
                for (int i = 2; i < dt.Columns.Count; i++)
                {
                    totalScore += int.Parse(dr[i].ToString());
                }
                dr[1] = totalScore;
            }
            return dt;
        }
    }
}
