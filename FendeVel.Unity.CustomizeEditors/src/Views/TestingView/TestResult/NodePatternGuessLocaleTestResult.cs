/*
 * Turns a pattern locale-guess result into testing view content, with the behaviour chosen by the
 * type string of the node under test. For a group node, LoadResult itself builds a one-root tree
 * holding only a score table and hides navigation. For a single pattern node, LoadResult caches
 * the result list, and GenerateViewPM later builds a tree whose root holds the score table and
 * whose children list this node's phrases and solutions. For a word analysis group, LoadResult
 * only adds the overall score to ResultList. Both tree paths use MakeTable, which lays out the
 * per-pattern scores and their total in one row.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;

using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.CustomizeEditors.Services;
using Microsoft.Practices.Unity.ObjectBuilder;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.PFD;
using System.Data;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    public class NodePatternGuessLocaleTestResult : PatternNavigableTestResultBase<OutputNodePatternGuessLocale>
    {
        /// <summary>
        /// Set only for a pattern node whose run completed; GenerateViewPM checks the same
        /// condition before reading it.
        /// </summary>
        private IList<OutputPatternLocaleGuessStruct> patternlist;

        #region Ctors and Load
        public NodePatternGuessLocaleTestResult(IUnityContainer container, IEventAggregator aggregator, IDefinitionCommands cmdDefintion, IMessageBoxService svcMessageBox, ICustomizeIconService svcCtmIcon) :
              base(container, aggregator, cmdDefintion, svcMessageBox, svcCtmIcon, typeof(IPatternNavigableTestResult).ToString())
        {
        }

        protected override void LoadResult()
        {
            base.LoadResult();

            // When the run did not happen or was abandoned, IsChanged keeps whatever value it had.
            if (!this.output.DidNotRun() && !this.output.Abandoned())
            {
                IsChanged = output.Changed();
            }

            // Node kinds are told apart by comparing NodePM.Type with full type name strings.
            if (NodePM.Type == typeof(GroupPatternGuessLocale).ToString())
            {
                Unity.CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM group = NodePM as Unity.CustomizeEditors.PresentationModels.DefinitionNodePM.BlankGroupPM;
                int indexOfAffectRow;
                // Uses the group's last child so the table gets a column for every pattern in the
                // group; this needs the group to have at least one child.
                DataTable dt = MakeTable(group.Children[group.Children.Count - 1] as NodePatternGuessLocalePM, out indexOfAffectRow);

                IPatternContent introContent = null;
                IList<IPatternContent> contents = new List<IPatternContent>();

                // The group view passes -1, the value MakeTable gives when no row is affected, and
                // does not use the computed index.
                introContent = new PatternIdentificationIntroContent(
                    string.Format("Pattern Logic {0}", "Group"),
                    -1,
                    dt);

                Dictionary<IPatternContent, IList<IPatternContent>> dic = new Dictionary<IPatternContent, IList<IPatternContent>>();
                // The single root has no child list, so the tree holds only the table.
                dic.Add(introContent, null);

                PatternTreePM = new PatternTreeViewPM(dic);
                if (this.PatternTreePM.RootItems.Count > 0)
                {
                    this.SelectedPatternPM = this.PatternTreePM.RootItems[0] as PatternTreeViewItemPM;
                }

                // Group results are finished here in LoadResult; GenerateViewPM does nothing for
                // this type.
                IsNeedNaviPanel = false;
            }
            else if (NodePM.Type == typeof(DefNodePatternGuessLocale).ToString())
            {
                if (!this.output.DidNotRun() && !this.output.Abandoned())
                {
                    patternlist = this.output.Result();
                }
            }
            else if (NodePM.Type == typeof(GroupWordAnalysis).ToString())
            {
                // A word analysis group shows only the overall score; no tree is built for it.
                var score = this.output.PatternOverallScore();
                this.ResultList.Add(new KeyValuePair<string, string>("Pattern confidence score:", score.ToString()));
            }
        }
        #endregion Ctors and Load

        #region View Properties

        public override string Label
        {
            get
            {
                // Did-not-run is checked before abandoned, and both before the changed flag, so a
                // stopped or abandoned run never reads as no patterns found.
                if (this.output.DidNotRun())
                {
                    return Properties.Resources.TestResultPatternStopFlag;
                }
                else if (this.output.Abandoned())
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
        public override bool IsUseOverallScore
        {
            get
            {
                // Every other node type reports false without asking the output.
                if (NodePM.Type != typeof(GroupWordAnalysis).ToString()) { return false; }
                return output.UseOverallScore();
            }
        }
        #endregion View Properties

        #region Central Content
        public override void GenerateViewPM()
        {
            // Only pattern nodes build a tree here; the group tree was made in LoadResult, and
            // word analysis needs none.
            if (NodePM.Type == typeof(DefNodePatternGuessLocale).ToString())
            {
                if (!this.output.DidNotRun() && !this.output.Abandoned())
                {
                    PatternTreePM = MakeTreeContent(this.patternlist);
                    if (this.PatternTreePM.RootItems.Count > 0)
                    {
                        this.SelectedPatternPM = this.PatternTreePM.RootItems[0] as PatternTreeViewItemPM;
                    }

                    IsNeedNaviPanel = true;
                }
            }
         }
        #endregion Central Content

        #region Helper
        private PatternTreeViewPM MakeTreeContent(IList<OutputPatternLocaleGuessStruct> patternlist)
        {
            Unity.CustomizeEditors.PresentationModels.DefinitionNodePM.NodePatternGuessLocalePM nodePM = NodePM as Unity.CustomizeEditors.PresentationModels.DefinitionNodePM.NodePatternGuessLocalePM;
            // This is the zero-based position of this node in its group. It is matched below
            // against each result's NodeIndexInGroup and shown 1-based in the root label.
            int index = nodePM.Group.Children.IndexOf(nodePM);
            int indexOfAffectRow;
            DataTable dt = MakeTable(nodePM, out indexOfAffectRow);

            IPatternContent introContent = null;
            IList<IPatternContent> contents = new List<IPatternContent>();

            introContent = new PatternIdentificationIntroContent(
                string.Format("Pattern Logic {0}", index + 1),
                indexOfAffectRow,
                dt);

            // Results from other patterns in the group are skipped, so the children list only this
            // node's phrases.
            foreach (OutputPatternLocaleGuessStruct peta in patternlist)
            {
                if (peta.NodeIndexInGroup != index)
                {
                    continue;
                }

                foreach (OutputPatternPhraseLocaleGuessStruct perma in peta.Phrases)
                {
                    if (perma.Solutions.Count == 0)
                    {
                        #region No Solution
                        // With no solutions the label reads "0 solution", since the plural is used
                        // only above one.
                        IPatternContent content = new PatternNoSLNIntroContent(
                                                 string.Format("{0} ({1} {2})", perma.Phrase, perma.Solutions.Count, perma.Solutions.Count > 1 ? "solutions" : "solution"),
                                                 string.Format("Pattern Logic {0}", peta.NodeIndexInGroup + 1),
                                                 "Substring matched basic category");

                        contents.Add(content);
                        #endregion No Solution
                    }
                    else
                    {
                        ObservableCollection<SolutionPM> solutions = new ObservableCollection<SolutionPM>();

                        foreach (OutputSolution slp in perma.Solutions)
                        {
                            int idx = perma.Solutions.IndexOf(slp);

                            // Solutions past maxNumberSolution are dropped, while the label below
                            // still counts all of them.
                            if (idx >= maxNumberSolution)
                            {
                                break;
                            }

                            SolutionPM solutionPM = new SolutionPM(this.container, idx, slp.Score(), false, slp, AllCategories);

                            solutions.Add(solutionPM);
                        }

                        IPatternContent content = new PatternSLNsContent(
                             string.Format("{0} ({1} {2})", perma.Phrase, perma.Solutions.Count, perma.Solutions.Count > 1 ? "solutions" : "solution"),
                             solutions);

                        contents.Add(content);
                    }
                }
            }

            // All children go under the single intro content key.
            return new PatternTreeViewPM(new Dictionary<IPatternContent, IList<IPatternContent>>() { { introContent, contents } });
        }

        /// <summary>
        /// Builds a one-row table. Column 0 is the total, followed by one column per pattern from
        /// this node's position back to the first. For a node at index 2 the columns are Total
        /// Confidence, Pattern 3, Pattern 2 and Pattern 1.
        /// </summary>
        private DataTable MakeTable(NodePatternGuessLocalePM nodePM, out int indexOfAffectRow)
        {
            DataTable table = new DataTable();
            DataColumn column = new DataColumn("Total Confidence", typeof(int))
            {
                DefaultValue = 0
            };
            table.Columns.Add(column);

            for (int i = nodePM.Group.Children.IndexOf(nodePM); i >= 0; i--)
            {
                column = new DataColumn(string.Format("Pattern {0}", i + 1), typeof(int))
                {
                    DefaultValue = 0
                };
                table.Columns.Add(column);
            }

            // The single row starts with every column at the DefaultValue of 0, so patterns
            // without a result count as 0.
            DataRow row = table.NewRow();
            table.Rows.Add(row);

            IList<OutputPatternLocaleGuessStruct> ls = output.Result();
            int lc = ls.Count;

            for (int i = 0; i < lc; i++)
            {
                // Column Count-1-n holds the score of pattern n. With four columns,
                // NodeIndexInGroup 0 lands in column 3 (Pattern 1) and 2 lands in column 1
                // (Pattern 3). A later result for the same pattern overwrites an earlier one.
                table.Rows[0][(table.Columns.Count - 1) - (int)ls[i].NodeIndexInGroup] = ls[i].Score;
            }

            indexOfAffectRow = -1;
 
            // Column 1 is this node's own pattern, so the row counts as affected only when that
            // pattern scored above 0.
            if (int.Parse(table.Rows[0][1].ToString()) > 0)
            {
                indexOfAffectRow = 0;
            }

            // Starting at column 1 skips the total itself: scores 5, 0 and 3 give a total of 8.
            for (int j = 1; j < table.Columns.Count; j++)
            {
                table.Rows[0][0] = (int)table.Rows[0][0] + (int)table.Rows[0][j];
            }

            return table;
        }
        #endregion Helper
    }
}
