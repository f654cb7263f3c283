/*
 * Shows the solutions a pattern parse produced. NodePatternParseTestResult keeps the engine's
 * solutions in LoadResult. GenerateViewPM then wraps up to maxNumberSolution of them in SolutionPM
 * objects, inside a collection that SLNsContent shares, so the content sees them as they are
 * added. Each SolutionPM is a one-root tree of its solution's rule, with expand-all and
 * collapse-all commands and a compare flag whose setter rejects changes while CanBeCompared is
 * false.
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
using FendeVel.Unity.CustomizeEditors.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    public class NodePatternParseTestResult : PatternTestResultBase<OutputNodePatternParse>, IPatternParseTestResult
    {
        private ICustomizeIconService svcCtmIcon;
        private IList<OutputSolution> solutions;
        public PatternSLNsContent SLNsContent
        {
            get;
            private set;
        }

        public NodePatternParseTestResult(IUnityContainer container, IEventAggregator aggregator, IDefinitionCommands cmdDefintion, IMessageBoxService svcMessageBox, ICustomizeIconService svcCtmIcon)
            : base(container, aggregator, cmdDefintion, svcMessageBox, svcCtmIcon, typeof(IPatternParseTestResult).ToString())
        {
            this.svcCtmIcon = svcCtmIcon;
            // SLNsContent is built on this same collection, so SolutionPMs added later by
            // GenerateViewPM appear in it without rebuilding it.
            this.slnPMs = new ObservableCollection<SolutionPM>();
            this.SLNsContent = new PatternSLNsContent(string.Empty, slnPMs);
        }

        protected override void LoadResult()
        {
            base.LoadResult();
            // Changed means at least one solution came back.
            this.IsChanged = this.output.Result().Count > 0;
            solutions = output.Result();
        }

        public override string Label
        {
            get
            {
                if (output.Abandoned())
                {
                    return Properties.Resources.TestResultPatternParseAbandoned;
                }
                if (this.output.Result().Count <= 0)
                {
                    return Properties.Resources.TestResultPatternNoSolutionsFound;
                }
                // The count comes from slnPMs, so it is capped at maxNumberSolution and stays at 0
                // until GenerateViewPM has run.
                return string.Format("{0} {1} found.", slnPMs.Count, slnPMs.Count > 1 ? "solutions" : "solution");
            }
        }

        public override void GenerateViewPM()
        {
            // Stops at whichever limit is reached first, the solution count or maxNumberSolution.
            // Each SolutionPM is 0-indexed, and its property changes go to the base's handler.
            for (int i = 0; i < solutions.Count && i < maxNumberSolution; i++)
            {
                SolutionPM slnPM = new SolutionPM(container, i, solutions[i].Score(), false, solutions[i], AllCategories);
                slnPMs.Add(slnPM);
                slnPM.PropertyChanged += ONSLNPMPropertyChanged;
            }
        }
    }
    /// <summary>
    /// Tree model for one solution; Index, Score and Solution are fixed once the object is built.
    /// </summary>
    public class SolutionPM : AbstractTreeViewPM, INotifyPropertyChanged
    {
        private ICustomizeIconService svcCtmIcon;
        private IMessageBoxService svcMsgBox;
        private bool isToBeCompared;
        private IList<AbbrevDescInfo> allCategories;
        
        public int Index
        {
            get;
            private set;
        }

        public uint Score
        {
            get;
            private set;
        }

        public bool IsToBeCompared
        {
            get
            {
                return this.isToBeCompared;
            }
            set
            {
                // When comparing is not allowed, the value is left as it is and a warning is
                // shown. PropertyChanged is then raised later, at ContextIdle priority, after the
                // current binding update has finished, so the bound control reads the unchanged
                // value back.
                if (CanBeCompared)
                {
                    this.isToBeCompared = value;
                    FirePropertyChanged("IsToBeCompared");
                }
                else
                {
                    svcMsgBox.Show("Cannot select more than two solutions to compare.", "Compare", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                    Action action = () =>
                    {
                        FirePropertyChanged("IsToBeCompared");
                    };
                    Application.Current.Dispatcher.BeginInvoke(action, System.Windows.Threading.DispatcherPriority.ContextIdle, null);
                }
            }
        }

        public bool CanBeCompared
        {
            get;
            set;
        }

        public OutputSolution Solution
        {
            get;
            private set;
        }

        public string Name
        {
            get
            {
                return Header;
            }
        }

        public string Header
        {
            get
            {
                // Index is 0-based, so index 0 with score 42 reads "1. Score: 42"; Name returns
                // the same text.
                return string.Format("{0}. Score: {1}", Index + 1, Score);
            }
        }

        public VisualCommand ExpandAll
        {
            get;
            private set;
        }

        public VisualCommand CollapseAll
        {
            get;
            private set;
        }

        public SolutionPM(IUnityContainer container, int index, uint score, bool isToBeCompared, OutputSolution solution, IList<AbbrevDescInfo> allCategories)
        {
            svcCtmIcon = container.Resolve<ICustomizeIconService>();
            svcMsgBox = container.Resolve<IMessageBoxService>();
            Index = index;
            Score = score;
            // CanBeCompared is set before IsToBeCompared so that the setter takes its normal
            // branch here instead of showing the warning.
            this.CanBeCompared = true;
            IsToBeCompared = isToBeCompared;
            Solution = solution;
            this.allCategories = allCategories;
            // Solution must be set before LoadRootItems, which reads its rule.
            RootItems.Clear();
            LoadRootItems();
            InitCommands(container.Resolve<ICommands>());
        }

        protected override void LoadRootItems()
        {
            OutputSolutionRule rule = Solution.Rule();
            // The single root is built from the solution's rule, with its category and substring,
            // and is expanded right away.
            RootItems.Add(new SolutionTreeViewItemPM(svcCtmIcon, this, Solution.Rule(), rule.GetCategory(), rule.GetSubString(), allCategories, null));
            foreach (ITreeViewItemPM item in RootItems)
            {
                item.ExpandAndWait();
            }
        }

        public void SetAllToExpandOrCollapse(bool isToExpand)
        {
            SetItemsToExpandOrCollapse(RootItems, isToExpand);
        }

        private void InitCommands(ICommands commands)
        {
            // Expand All reuses the shared command's icon, while Collapse All loads its own icon
            // through the icon service. Both commands are enabled through the framework
            // VisualCommand type.
            ExpandAll = new VisualCommand(ExecuteExpandAll, "Expand All", commands.ExpandAll.Icon, "Expand All");
            ((FendeVel.Framework.Commands.VisualCommand)ExpandAll).IsEnabled = true;
            CollapseAll = new VisualCommand(ExecuteCollapseAll, "Collapse All", svcCtmIcon.GetIcon("SchemeEntryCollapseAll.png"), "Collapse All");
            ((FendeVel.Framework.Commands.VisualCommand)CollapseAll).IsEnabled = true;
        }

        /// <summary>
        /// Walks the tree depth-first, expanding each item with ExpandAndWait or clearing its
        /// IsExpanded flag. It then recurses into whatever children the item holds at that point.
        /// </summary>
        private void SetItemsToExpandOrCollapse(IList<ITreeViewItemPM> items, bool isToExpand)
        {
            foreach (ITreeViewItemPM item in items)
            {
                if (isToExpand)
                {
                    item.ExpandAndWait();
                }
                else
                {
                    item.IsExpanded = false;
                }

                if (item.Children.Count > 0)
                {
                    SetItemsToExpandOrCollapse(item.Children, isToExpand);
                }
            }
        }

        private void ExecuteExpandAll()
        {
            SetAllToExpandOrCollapse(true);
        }

        private void ExecuteCollapseAll()
        {
            SetAllToExpandOrCollapse(false);
        }

        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is subscribed.
        /// </summary>
        private void FirePropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
