/*
 * Pattern test result that adds a navigable pattern tree and a solution-comparison switch to
 * PatternTestResultBase. Selecting a pattern node collects that node's solution models, subscribes
 * to their property changes and re-evaluates whether the compare command may run. ResultList
 * starts empty. PatternTreePM and IsNeedNaviPanel can be set only by this class or its subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using FendeVel.BlueFusionPP;
using FendeVel.Framework;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyValidations;
using FendeVel.Unity.CustomizeEditors.Queries;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.CustomizeEditors.Validations;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult
{
    public class PatternNavigableTestResultBase<T> : PatternTestResultBase<T>, IPatternNavigableTestResult
    {
        protected ICustomizeIconService svcCtmIcon;

        public PatternNavigableTestResultBase(IUnityContainer container, IEventAggregator aggregator, IDefinitionCommands cmdDefintion,
            IMessageBoxService svcMessageBox, ICustomizeIconService svcCtmIcon, string viewKey)
            : base(container, aggregator, cmdDefintion, svcMessageBox, svcCtmIcon, typeof(IPatternNavigableTestResult).ToString())
        {
            // Stored in this class's protected field as well as passed to the base, so subclasses
            // can reach it.
            this.svcCtmIcon = svcCtmIcon;

            this.ResultList = new List<KeyValuePair<string,string>>();
        }

        public PatternTreeViewPM PatternTreePM { get; protected set; }

        protected PatternTreeViewItemPM selectedPatternPM;
        public PatternTreeViewItemPM SelectedPatternPM 
        {
            get 
            { 
                return selectedPatternPM; 
            }
            // Detaches handlers from the previous solutions before clearing the list, so stale
            // solution models stop driving the compare state.
            set 
            {
                selectedPatternPM = value;

                foreach (SolutionPM slnPM in this.slnPMs)
                {
                    slnPM.PropertyChanged -= ONSLNPMPropertyChanged;
                }
                this.slnPMs.Clear();

                // Only PatternSLNsContent supplies solutions; other content leaves the list empty,
                // which disables comparing. A null value also leaves the list empty.
                if (this.selectedPatternPM != null && this.selectedPatternPM.Content is PatternSLNsContent)
                {
                    foreach (SolutionPM slnPM in (this.selectedPatternPM.Content as PatternSLNsContent).SLNPMs)
                    {
                        this.slnPMs.Add(slnPM);
                        slnPM.PropertyChanged += ONSLNPMPropertyChanged;
                    }
                }

                // Re-evaluated on every selection, including null, so the compare command turns
                // off when the new node has fewer than two solutions marked for comparison.
                UpdateCompareStatus();
            }
        }

        /// <summary>
        /// Enables the first command registered on ComparePatternTree only when exactly two
        /// solutions are marked IsToBeCompared; with one or three marked, it is disabled. At least
        /// one command must be registered, and it must be an AgentCommand2.
        /// </summary>
        private void UpdateCompareStatus()
        {
            (DefinitionCommands.ComparePatternTree.RegisteredCommands[0] as AgentCommand2).IsEnabled = (this.slnPMs.Where(item => item.IsToBeCompared).Count() == 2);
        }

        /// <summary>
        /// Defaults to false; subclasses may override it.
        /// </summary>
        public virtual bool IsUseOverallScore 
        {
            get
            {
                return false;
            }
        }

        #region IPatternNavigableTestResult Members

        public IList<KeyValuePair<string, string>> ResultList { get; protected set; }

        public bool IsNeedNaviPanel { get; protected set; }

        #endregion
    }
}
