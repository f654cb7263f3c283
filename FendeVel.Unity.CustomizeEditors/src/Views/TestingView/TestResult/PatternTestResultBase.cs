/*
 * Shared base for pattern test results. It keeps the services they use, loads the category list
 * that solution views need, and runs side-by-side comparison of two solutions. Derived LoadResult
 * overrides call this LoadResult first, so AllCategories is set before any SolutionPM is built.
 * Comparison works from slnPMs: a change to IsToBeCompared refreshes which entries can still be
 * ticked and enables the compare command at exactly two. ExecuteCompare opens or re-shows a dialog
 * cached under the pair of indexes, and dialogs leave the cache when they report shutdown or when
 * the result is disposed.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;

using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;

using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;
using FendeVel.Unity.CustomizeEditors.Views.TestResultView;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Common = FendeVel.Unity.Common;
    public abstract class PatternTestResultBase<T> : TestResultBase<T>, ICategoriesMappingProvider, INeedSpecialCommandTestResult
    {
        private IEventAggregator                           aggregator;
        private ICustomizeIconService                      svcCtmIcon;
        private IMessageBoxService                         svcMessageBox;
        /// <summary>
        /// Limit on the SolutionPMs built per phrase; a setting of -1 means no limit, and a setting
        /// of 0 makes the solution loops stop at their first index.
        /// </summary>
        protected int maxNumberSolution;
        protected ObservableCollection<SolutionPM>         slnPMs;
        /// <summary>
        /// Open compare dialogs keyed by the "left,right" index pair, so asking again for the same
        /// pair re-shows that pair's dialog.
        /// </summary>
        private Dictionary<string, SLNCompareDialogPresenter> dicCompares;
        

        public PatternTestResultBase(IUnityContainer container, IEventAggregator aggregator, IDefinitionCommands cmdDefintion, IMessageBoxService svcMessageBox, ICustomizeIconService svcCtmIcon, string viewKey)
            : base(container, viewKey)
        {
            this.aggregator = aggregator;
            this.DefinitionCommands = cmdDefintion;
            this.svcCtmIcon = svcCtmIcon;
            this.svcMessageBox = svcMessageBox;

            dicCompares = new Dictionary<string,SLNCompareDialogPresenter>();

            maxNumberSolution = Properties.Settings.Default.MaxNumberSolution == -1 ? int.MaxValue : Properties.Settings.Default.MaxNumberSolution;

            // InitCommands reads DefinitionCommands, so it must run after the assignment above.
            this.InitCommands();

            this.slnPMs = new ObservableCollection<SolutionPM>();
        }

        public IDefinitionCommands DefinitionCommands { get; private set; }

        #region Core Methods
        protected override void LoadResult()
        {
            this.AllCategories = this.GetAllCategories(NodePM as Unity.CustomizeEditors.PresentationModels.DefinitionNodePM.NodePM);
        }
        #endregion Core Methods

        #region View Properties
        public override string Label
        {
            get
            {
                return base.Label;
            }
        }
        #endregion View Properties

        #region Disposable
        public override void Dispose()
        {
            base.Dispose();
            // Closes any compare dialogs still open once the result itself is disposed.
            this.CloseComparePatternTreeDialog();
        }
        #endregion Disposable

        #region Command And Other Event
        protected void InitCommands()
        {
            // Activates the first command registered on ShowCategories; this expects a
            // CompositeCommand with an AgentCommand2 at index 0.
            CompositeCommand cmd = this.DefinitionCommands.ShowCategories as CompositeCommand;
            (cmd.RegisteredCommands[0] as Common.Commands.AgentCommand2).IsActive = true;
        }

        /// <summary>
        /// Handler for a solution's PropertyChanged; only changes to IsToBeCompared affect the
        /// compare state.
        /// </summary>
        protected void ONSLNPMPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsToBeCompared")
            {
                this.RefreshCompareStatus();
            }
        }

        private void RefreshCompareStatus()
        {
            int count = 0;
            foreach (SolutionPM solutionPM in this.slnPMs)
            {
                if (solutionPM.IsToBeCompared) { count++; }
            }

            // Below two ticked, every solution stays tickable; at two or more only the ticked ones
            // stay enabled, so a third cannot be added.
            if (count < 2)
            {
                foreach (SolutionPM solutionPM in this.slnPMs)
                {
                    solutionPM.CanBeCompared = true;
                }
            }
            else
            {
                foreach (SolutionPM solutionPM in this.slnPMs)
                {
                    solutionPM.CanBeCompared = solutionPM.IsToBeCompared;
                }
            }

            // The compare command is enabled only when exactly two are ticked.
            CompositeCommand cmd = this.DefinitionCommands.ComparePatternTree as CompositeCommand;
            (cmd.RegisteredCommands[0] as Common.Commands.AgentCommand2).IsEnabled = count == 2;
        }

        private void OnDLGPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ShutDownCompare")
            {
                SLNCompareDialogPresenter slnCompare = sender as SLNCompareDialogPresenter;

                string hashKey = string.Empty;
                // Finds the dialog's key by reference; a dialog not in the cache leaves hashKey
                // empty, and nothing is removed.
                foreach (KeyValuePair<string, SLNCompareDialogPresenter> entry in this.dicCompares)
                {
                    if (entry.Value == slnCompare) { hashKey = entry.Key; }
                }

                if (!string.IsNullOrEmpty(hashKey))
                {
                    // Removing the entry lets the next compare of the same pair open a new dialog.
                    this.dicCompares.Remove(hashKey);
                }
            }
        }

        private void ExecuteCompare()
        {
            // With exactly two ticked, leftIndex gets the lower position and rightIndex the
            // higher, so ticked entries at 1 and 3 give the key "1,3".
            int leftIndex = -1;
            int rightIndex = -1;
            for (int i = 0; i < slnPMs.Count; i++)
            {
                if (slnPMs[i].IsToBeCompared)
                {
                    if (leftIndex == -1)
                    {
                        leftIndex = i;
                    }
                    else
                    {
                        rightIndex = i;
                    }
                }
            }

            string hashKey = string.Format("{0},{1}", leftIndex, rightIndex);
            if (!this.dicCompares.Keys.Contains(hashKey))
            {
                // The dialog gets fresh, expanded copies of every solution, built with true rather
                // than taken from the view's own instances; the left and right indexes pick two of
                // them.
                IList<ITreeViewPM> solutions = new List<ITreeViewPM>();
                for (int i = 0; i < slnPMs.Count; i++)
                {
                    SolutionPM solution = new SolutionPM(this.container, i, slnPMs[i].Solution.Score(), true, slnPMs[i].Solution, AllCategories);
                    solution.SetAllToExpandOrCollapse(true);
                    solutions.Add(solution);
                }

                SLNCompareDialogPresenter slnCompare = this.container.Resolve<SLNCompareDialogPresenter>();
                slnCompare.SLNPMs = solutions;
                slnCompare.LeftTreeIndex = leftIndex;
                slnCompare.RightTreeIndex = rightIndex;
                // The header text comes from the first solution's rule, so slnPMs must not be
                // empty here.
                slnCompare.CompareHeader = string.Format("{0}: {1} ({2} {3})",
                          this.NodePM.Name,
                          this.slnPMs[0].Solution.Rule().GetSubString(),
                          this.slnPMs.Count,
                          this.slnPMs.Count > 1 ? "solutions" : "solution");


                // Only a dialog whose Show returns true is cached and watched for shutdown.
                if (slnCompare.Show())
                {
                    this.dicCompares.Add(hashKey, slnCompare);
                    slnCompare.PropertyChanged += this.OnDLGPropertyChanged;
                }
            }
            else
            {
                SLNCompareDialogPresenter slnCompare = this.dicCompares[hashKey];
                slnCompare.LeftTreeIndex = leftIndex;
                slnCompare.RightTreeIndex = rightIndex;
                slnCompare.Show();
            }
        }  
        #endregion Command And Other Event

        #region ICategoriesMappingProvider
        public IList<AbbrevDescInfo> AllCategories { get; set; }
        #endregion


        #region INeedSpecialCommand
        public void ReactiveCommands()
        {
            // Re-activates ShowCategories, then recomputes the tick state and whether the compare
            // command is enabled.
            this.InitCommands();
            this.RefreshCompareStatus();
        }
        public void ExcuteComparePatternTreeCommand()
        {
            this.ExecuteCompare();
        }
        public void CloseComparePatternTreeDialog()
        {
            if (this.dicCompares != null && this.dicCompares.Count > 0)
            {
                // Dialogs are copied out first, so the loop does not walk dicCompares itself,
                // which OnDLGPropertyChanged shrinks as dialogs shut down.
                IList<SLNCompareDialogPresenter> lstCompares = new List<SLNCompareDialogPresenter>();
                foreach (KeyValuePair<string, SLNCompareDialogPresenter> entry in this.dicCompares)
                {
                    lstCompares.Add(entry.Value);
                }
                foreach (SLNCompareDialogPresenter comparePresenter in lstCompares)
                {
                    comparePresenter.Cancel.Execute(null);
                }
            }
        }

        #endregion INeedSpecialCommand
    }
}
