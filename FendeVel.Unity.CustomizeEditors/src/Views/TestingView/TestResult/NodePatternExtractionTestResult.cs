/*
 * Turns a node pattern extraction result into a navigable tree for the testing view. LoadResult,
 * called before GenerateViewPM, caches the result's iterations and marks the result as changed
 * when any iteration extracted a phrase. GenerateViewPM then builds the tree from that cache and
 * selects its first root. Each iteration becomes one root whose intro content carries the
 * iteration's word runs and a summary; its children are one content per extracted phrase, each
 * listing up to maxNumberSolution scored solutions. Label reads the output again rather than the
 * cache, using the same any-phrase test.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.CustomizeEditors.PFD;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    public class NodePatternExtractionTestResult : PatternNavigableTestResultBase<OutputNodePatternExtraction>
    {
        /// <summary>
        /// Cached by LoadResult and null until it runs, so GenerateViewPM must not be called before
        /// LoadResult.
        /// </summary>
        private IList<OutputExtractionIteration> iterations;
        #region Constructors and Load
        public NodePatternExtractionTestResult(IUnityContainer container, IEventAggregator aggregator, IDefinitionCommands cmdDefintion, IMessageBoxService svcMessageBox, ICustomizeIconService svcCtmIcon) :
              base(container, aggregator, cmdDefintion, svcMessageBox, svcCtmIcon, typeof(IPatternNavigableTestResult).ToString())
        {
        }

        protected override void LoadResult()
        {
            // The base call fills AllCategories, which every SolutionPM built later in
            // MakeTreeContent receives.
            base.LoadResult();
            iterations = output.Result();

            // An empty iteration list, or iterations that all have no phrases, leave IsChanged
            // false.
            IsChanged = iterations.Any(item => item.phrases.Count > 0);
        }
        #endregion Constructors and Load

        #region View Properties

        public override string Label
        {
            get
            {
                // No iterations at all and iterations without any phrases both read as no patterns
                // found.
                if (output.Result().Count <= 0)
                {
                    return "No patterns found";
                }

                foreach (OutputExtractionIteration iteration in output.Result())
                {
                    if (iteration.phrases.Count != 0)
                    {
                        return "Patterns found";
                    }
                }

                return "No patterns found";
            }
        }

        #endregion View Properties

        #region Central Content

        public override void GenerateViewPM()
        {
            // With no iterations the tree is left as it was and the navigation panel is not turned
            // on.
            if (iterations.Count != 0)
            {
                PatternTreePM = MakeTreeContent(iterations);

                if (PatternTreePM.RootItems.Count > 0)
                {
                    // Preselects the first iteration's root node.
                    SelectedPatternPM = PatternTreePM.RootItems[0] as PatternTreeViewItemPM;
                }

                IsNeedNaviPanel = true;
            }
        }

        private PatternTreeViewPM MakeTreeContent(IList<OutputExtractionIteration> iterations)
        {
            // Keys are the iteration root contents and values their child contents; the whole map
            // goes to PatternTreeViewPM.
            var dic = new Dictionary<IPatternContent, IList<IPatternContent>>();

            foreach (OutputExtractionIteration iteration in iterations)
            {
                IPatternContent introContent = null;
                IList<IPatternContent> contents = new List<IPatternContent>();
                IList<KeyValuePair<string, WordRunStatus>> wordRuns = new List<KeyValuePair<string, WordRunStatus>>();
                foreach (OutputExtractionPatternWordRun run in iteration.wordRuns)
                {
                    // Run indexes are inclusive at both ends: startIndex 4 and endIndex 7 give
                    // length 4, covering characters 4 to 7 of the input.
                    int length = (int)(run.endIndex - run.startIndex) + 1;
                    string text = output.Input().Substring((int)run.startIndex, length);

                    // Any status other than discarded or unconsidered, including the indeterminate
                    // one, starts as considered.
                    WordRunStatus status = WordRunStatus.WORD_RUN_CONSIDERED;
                    if (run.status == OutputExtractionPatternWordRunStatus.UAREA_WORD_RUN_DISCARDED)
                    {
                        status = WordRunStatus.WORD_RUN_DISCARDED;
                    }
                    else if (run.status == OutputExtractionPatternWordRunStatus.UAREA_WORD_RUN_UNCONSIDERED)
                    {
                        status = WordRunStatus.WORD_RUN_NOT_CONSIDERED;
                    }

                    // Indeterminate runs are left out of the list entirely rather than shown with
                    // a status.
                    if (run.status != OutputExtractionPatternWordRunStatus.UAREA_WORD_RUN_INDETERMINED)
                    {
                        wordRuns.Add(new KeyValuePair<string, WordRunStatus>(text, status));
                    }
                }

                // An iteration with no phrases gets a no-solution root and an empty child list.
                if (iteration.phrases.Count == 0)
                {
                    // IndexOf gives the zero-based position, so the first iteration is labelled
                    // Iteration 1.
                    introContent = new PatternNoSLNIntroContent(
                                      string.Format("Iteration {0}", iterations.IndexOf(iteration) + 1),
                                      string.Format("Iteration {0}", iterations.IndexOf(iteration) + 1),
                                      "No solution found");
                    introContent.RunsText = wordRuns;
                }
                else
                {
                    // Collects each phrase's pattern index, duplicates included, for the distinct
                    // count below.
                    IList<int> containsPattern = new List<int>();

                    foreach (OutputExtractionPatternPhrase phrase in iteration.phrases)
                    {
                        // With zero solutions the label reads "0 solution", because the plural is
                        // used only for counts above one.
                        if (phrase.solutions.Count == 0)
                        {
                            #region No Solution
                            IPatternContent content = new PatternNoSLNIntroContent(
                                                     string.Format("{0} (Pattern Logic {1}: {2} {3})",
                                                                   phrase.matchedString,
                                                                   phrase.pattern + 1,
                                                                   phrase.solutions.Count,
                                                                   phrase.solutions.Count > 1 ? "solutions" : "solution"),
                                                     string.Format("Iteration {0} Pattern Logic {1}",
                                                                   iterations.IndexOf(iteration) + 1,
                                                                   phrase.pattern + 1),
                                                     "Substring matched basic category");

                            contents.Add(content);
                            #endregion No Solution
                        }
                        else
                        {
                            ObservableCollection<SolutionPM> solutions = new ObservableCollection<SolutionPM>();

                            foreach (OutputSolution solution in phrase.solutions)
                            {
                                // This is the position in the full list. Once it reaches
                                // maxNumberSolution the rest are skipped, so with 5 solutions and
                                // a limit of 3 only indexes 0 to 2 get a SolutionPM.
                                int index = phrase.solutions.IndexOf(solution);

                                if (index >= this.maxNumberSolution)
                                {
                                    break;
                                }

                                // false marks a normal tree entry; the compare dialog in the base
                                // class builds its own copies with true.
                                var solutionPM = new SolutionPM(this.container, index, solution.Score(), false, solution, AllCategories);

                                solutions.Add(solutionPM);
                            }

                            // The label counts every solution, not just those kept, so it can read
                            // "5 solutions" while only 3 are listed.
                            IPatternContent content = new PatternSLNsContent(
                                 string.Format("{0} (Pattern Logic {1}: {2} {3})",
                                               phrase.matchedString,
                                               phrase.pattern + 1,
                                               phrase.solutions.Count,
                                               phrase.solutions.Count > 1 ? "solutions" : "solution"),
                                 solutions);

                            contents.Add(content);
                        }

                        containsPattern.Add((int)phrase.pattern);//record Pattern Logic index
                    }

                    // Phrases matched by patterns 0, 0 and 2 give a count of 2, so the summary
                    // reads "3 substrings extracted by 2 patterns".
                    int count = containsPattern.Distinct().Count();

                    introContent = new PatternExtractionIntroContent(string.Format("Iteration {0}", iterations.IndexOf(iteration) + 1),//name is root node, no use only
                                                                      string.Format("Iteration {0}", iterations.IndexOf(iteration) + 1),//title
                                                                      iterations.IndexOf(iteration) + 1,//index
                                                                      string.Format("{0} {1} extracted by {2} {3}",
                                                                                    iteration.phrases.Count,
                                                                                    iteration.phrases.Count > 1 ? "substrings" : "substring",
                                                                                    count,
                                                                                    count > 1 ? "patterns" : "pattern"),//summaryInfo
                                                                      wordRuns);

                }
                // Each iteration adds a newly built intro content as its key, with contents as its
                // children.
                dic.Add(introContent, contents);
            }

            return new PatternTreeViewPM(dic);
        }
        #endregion
    }
}
