/*
 * Runs a test bench for one definition: test inputs sit in two tables of a DataSet, an unparsed
 * table that holds one value per row and a parsed table that holds one column per token, and the
 * presenter computes a test result for the selected node and input row. Changes to selection,
 * sensitivity, rule, node, node properties or saved settings all lead to UpdateResult.
 * UpdateResult marks older BackgroundWorkers as superseded and starts a new one, and a completion
 * handler shows a result only if its worker is still current. Results are cached by
 * TestingMaterial under a static lock, and the cache is disposed and cleared when node properties
 * or settings change. Adding, deleting and editing rows go through the nested undoable classes,
 * which call back into OperationBulkAdd, OperationBulkDelete and OperationUpdate; these save the
 * data set through the test value service. DefinitionPM must be set before a node or selection is
 * handled, because loading inputs and computing results read it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using FendeVel.Framework;
using FendeVel.Framework.Commands;
using FendeVel.Framework.Logging;
using FendeVel.Framework.Windows.Input;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Document;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Visuals;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Views.ProgressIndicatorView;
using FendeVel.Unity.Common.Commands;
using VisualCommand = FendeVel.Unity.Common.Commands.VisualCommand;
using IVisualCommand = FendeVel.Framework.Commands.IVisualCommand;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;

using FendeVel.Unity.CustomizeEditors.Properties;

using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Presentation.Commands;

using System.ComponentModel;
using System.Data;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary> 
    /// Presenter of <see cref="TestingView" />.
    /// </summary>
    public partial class TestingPresenter : ITestingPresenter
    {
        #region Fields

        /// <summary>
        /// Logger named after the declaring type's namespace. It is used only to record a
        /// KeyNotFoundException in GetIndexOfDefaultView before that exception is rethrown.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);

        /// <summary>
        /// The lock object for generating test results.
        /// </summary>
        private static byte[] testingMutex = new byte[0];

        /// <summary>
        /// The data service.
        /// </summary>
        private ICustomizeDataAccessService svcData;

        /// <summary>
        /// The Customize Data Editors testing value service
        /// </summary>
        private ICustomizeTestValueService svcCtmTestValue;

        /// <summary>
        /// The generic icon service.
        /// </summary>
        private IIconService svcIcon;

        /// <summary>
        /// The icon service.
        /// </summary>
        private ICustomizeIconService svcCtmIcon;

        /// <summary>
        /// The messsage box service.
        /// </summary>
        private IMessageBoxService svcMessageBox;

        /// <summary>
        /// The container.
        /// </summary>
        private IUnityContainer container;

        /// <summary>
        /// The event aggregator.
        /// </summary>
        private IEventAggregator aggregator;

        /// <summary>
        /// The undo manager.
        /// </summary>
        private IUndoManager mgrUndo;

        /// <summary>
        /// The view instance.
        /// </summary>
        private ITestingView view;

        /// <summary>
        /// The title.
        /// </summary>
        private string title;


        /// <summary>
        /// The real result view and presenter
        /// </summary>
        private IDefNodeTestingResultPresenter resultPresenter;

        /// <summary>
        /// The presentation model data
        /// </summary>
        private DefinitionPM definitionPM;

        /// <summary>
        /// The test value dataSet.
        /// </summary>
        private DataSet userTestDataSet = new DataSet();

        /// <summary>
        /// Current Testing Modes the caller client want to see from GUI.
        /// 0: UnParsedData
        /// 1: ParsedData
        /// </summary>
        private int testModeIndex;

        #region  Properties For VIEW

        /// <summary>
        /// The selected unparsed test item.
        /// </summary>
        private object selectedTestItem;


        /// <summary>
        /// Indicate whether the node nedd the sensitivity
        /// </summary>
        private bool isNeedSens;

        /// <summary>
        /// The selected sensitivity.
        /// </summary>
        private int selectedSensitivity;

        /// <summary>
        /// Indicate the node needs "Rule index"
        /// </summary>
        private bool isNeedRule;

        /// <summary>
        /// The index of rule index
        /// </summary>
        private int ruleIndex;
        #endregion

        /// <summary>
        /// The node
        /// </summary>
        private INodeTestPM node;

        /// <summary>
        /// Indicate whether need to refresh the rules info
        /// </summary>
        private bool addingRules;

        /// <summary>
        /// It will save the lastSelectedTestItem if user change the definition node(can not get the lastSelectedTestItem using dataview)
        /// </summary>
        private object lastSelectedTestIteminParsedData, lastSelectedTestIteminUnparsedData;

        /// <summary>
        /// Indicate whether the definition being actived
        /// </summary>
        private bool isDefinitionActive;

        /// <summary>
        /// Save every different testing result into the cache
        /// </summary>
        private Dictionary<TestingMaterial, ITestResult> testResultCache;

        /// <summary>
        /// The presenter for progress bar indicator
        /// </summary>
        private IProgressIndicatorPresenter indicPresenter;

        /// <summary>
        /// Agent registered into the shared StepToNextChanged composite command, so that invoking
        /// the definition-level command runs ExecuteStepToNextChanged here. Its IsEnabled is
        /// recomputed whenever the selection or the rows change.
        /// </summary>
        private AgentCommand2 stepToNextChangedCommand;
        /// <summary>
        /// Agent registered into the shared ComparePatternTree composite command.
        /// ExcuteComparePatternTreeCommand forwards it to the displayed result when that result
        /// supports it.
        /// </summary>
        private AgentCommand2 comparePatternTreeCommand;

        /// <summary>
        /// Maps each worker that has not yet finished its completion handler to whether it is still
        /// the current one. UpdateResult and ExecuteStepToNextChanged flip all existing entries to
        /// false before adding a new worker with true. Entries are removed only by the worker's own
        /// DoWork or completion handler. UI and worker threads share the dictionary, so every
        /// access locks on it.
        /// </summary>
        private Dictionary<BackgroundWorker, bool> previousWorkersStatus = new Dictionary<BackgroundWorker, bool>();

        private bool isInEditing;


        #endregion

        /// <summary>
        /// Gets the entity of the data service.
        /// </summary>
        private IEntity entity
        {
            get
            {
                // Event handlers compare aggregator payloads against this entity, so they react
                // only to events raised for the editor that owns this presenter.
                return svcData.Entity;
            }
        }

        /// <summary>
        /// Gets the name of the table shown in the current testing mode.
        /// </summary>
        private string currentTableName
        {
            get
            {
                string tableName = "";
                // The parsed table is used only when parsed input is accepted and the mode index
                // is 1. A mode index of 1 while IsParsed is false still selects the unparsed
                // table. ImportCommand.GetTableName applies the same rule.
                if (IsParsed && testModeIndex == 1)
                {
                    tableName = TestTableName.TABLEPARSED;
                }
                else
                {
                    tableName = TestTableName.TABLEUNPARSED;
                }
                return tableName;
            }
        }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TestingPresenter"/> class.
        /// </summary>
        /// <param name="entity" type="FendeVel.Unity.Common.Objects.IEntity">
        ///     <para>
        ///         The entity instance.
        ///     </para>
        /// </param>
        /// <param name="svcData" type="FendeVel.Unity.CustomizeEditors.Services.ICustomizeDataAccessService">
        ///     <para>
        ///         The data service.
        ///     </para>
        /// </param>
        /// <param name="cmdDefintion" type="FendeVel.Unity.CustomizeEditors.Commands.IDefinitionCommands">
        ///     <para>
        ///         The definition commands.
        ///     </para>
        /// </param>
        /// <param name="container" type="IUnityContainer">
        ///     <para>
        ///         The container instance.
        ///     </para>
        /// </param>
        /// <param name="mgrRegions" type="Microsoft.Practices.Composite.Regions.IRegionManager">
        ///     <para>
        ///         The region manager.
        ///     </para>
        /// </param>
        /// <param name="aggregator" type="Microsoft.Practices.Composite.Events.IEventAggregator">
        ///     <para>
        ///         The event aggregator.
        ///     </para>
        /// </param>
        /// <param name="mgrUndo" type="FendeVel.Unity.Common.Undo.IUndoManager">
        ///     <para>
        ///         The undo manager.
        ///     </para>
        /// </param>  
        /// <param name="svcCtmIcon" type="FendeVel.Unity.CustomizeEditors.Services.ICustomizeIconService">
        ///     <para>
        ///         The Customize Data Editors icon service
        ///     </para>
        /// </param>
        /// <param name="svcIcon" type="FendeVel.Unity.Common.Services.IIconService">
        ///     <para>
        ///         The generic icon service
        ///     </para>
        /// </param>
        /// <param name="svcMessageBox" type="FendeVel.Unity.Common.Services.IMessageBoxService">
        ///     <para>
        ///         The message service.
        ///     </para>
        /// </param>
        /// <param name="svcCtmTestValue" type="FendeVel.Unity.CustomizeEditors.Services.ICustomizeTestValueService">
        ///     <para>
        ///         The Customize Data Editors test value service
        ///     </para>
        /// </param>
        /// <param name="view" type="ITestingView">
        ///     <para>
        ///         The  testing view
        ///     </para>
        /// </param>
        /// <param name="resultPresenter" type="IDefNodeTestingResultPresenter">
        ///     <para>
        ///         The  testing resule view and presenter
        ///     </para>
        /// </param>
        /// <param name="indicPresenter" type="IProgressIndicatorPresenter">
        ///     <para>
        ///         The  presenter which handles progressbar indicator of testing generation
        ///     </para>
        /// </param>
        public TestingPresenter(
            IEntity entity,
            ICustomizeDataAccessService svcData,
            IDefinitionCommands cmdDefintion,
            IUnityContainer container,
            Microsoft.Practices.Composite.Regions.IRegionManager mgrRegions,
            IEventAggregator aggregator,
            IUndoManager mgrUndo,
            ICustomizeIconService svcCtmIcon,
            IIconService svcIcon,
            ICustomizeTestValueService svcCtmTestValue,
            IMessageBoxService svcMessageBox,
            ITestingView view,
            IDefNodeTestingResultPresenter resultPresenter,
            IProgressIndicatorPresenter indicPresenter
            )
        {
            #region initialize fields


            // Each handler and registration attached in this constructor is removed again in
            // Dispose.
            this.svcData = svcData;

            this.DefinitionCommands = cmdDefintion;

            this.svcCtmTestValue = svcCtmTestValue;
            // Mirrors selections stored in the shared test value service into this presenter
            // through HandleSelectedItemChangeFromTestValueService.
            this.svcCtmTestValue.PropertyChanged += new PropertyChangedEventHandler(HandleSelectedItemChangeFromTestValueService);
            this.svcIcon = svcIcon;

            this.svcCtmIcon = svcCtmIcon;

            this.svcMessageBox = svcMessageBox;

            this.container = container;

            this.aggregator = aggregator;

            this.mgrUndo = mgrUndo;


            this.view = view;
            // Committed cell edits and delete requests from the grid take the same undoable paths
            // as the toolbar commands.
            this.view.TestValueEditEnding += new TestValueEditEndingEventHandler(OnTestValueEditEnding);
            this.view.TestingValueDeleting += new EventHandler(OnTestingValueDeleting);
            this.view.RegionManager = mgrRegions;


            this.resultPresenter = resultPresenter;
            // Any property change on the result presenter re-assigns its view into the testing
            // view, as done in OnResultChanged.
            this.resultPresenter.PropertyChanged += new PropertyChangedEventHandler(OnResultChanged);

            // Starting as active means the first selection scrolls the grid and computes a result
            // without waiting for a DefinitionActiveChangedEvent.
            isDefinitionActive = true;
            addingRules = false;
            #endregion


            #region Subscribe event

            // Subscribe events.
            this.aggregator.GetEvent<DefinitionNodeParseInputChangeEvent>().Subscribe(OnAllowParsedInputChanged);
            // Node updates are delivered on the UI thread because the handler clears the cache and
            // calls UpdateResult, which touches the view and creates a worker there. The other
            // three subscriptions use the default thread option.
            this.aggregator.GetEvent<PFDNodeUpdateEvent>().Subscribe(OnNodePropertiesUpdated, ThreadOption.UIThread);
            this.aggregator.GetEvent<DefinitionTestInputValueUpdateEvent>().Subscribe(OnDefinitionTestValueUpdate);
            this.aggregator.GetEvent<DefinitionActiveChangedEvent>().Subscribe(OnDefinitionActiveChanged);
            // Sunscribe event to changed the result test when parserSettingfiles has been  changed.
            Settings.Default.SettingsSaving += new SettingsSavingEventHandler(OnDefaultSettingsSaving);


            #endregion

            #region Initialize visual commands



            // The commands must exist before any selection is made: LoadTestingInputs and the
            // SelectedTestItem setter write Delete, DeleteAll and
            // stepToNextChangedCommand.IsEnabled.
            InitVisualCommands();
            #endregion

            // Builds the sensitivity list and the empty rule list before the view binds to them
            // through view.Commands and view.Model.
            InitSensAndRule();

            this.view.Commands = this;

            // Set without raising PropertyChanged. Later changes go through UpdateUnavailableInfo,
            // which does notify.
            IsTestingAvailable = true;


            // Creates one ImportCommand per importer description registered in the container. Each
            // command resolves its importer by key when it runs.
            var lst = this.container.Resolve<IList<DataImportWizardInfo>>();
            view.ImportCommnads = lst.Select(imp => new ImportCommand(this, imp)).ToList<IVisualCommand>();

            // initinal the cache
            testResultCache = new Dictionary<TestingMaterial, ITestResult>();

            // The progress indicator's view is placed inside the testing view here. Dispose
            // collapses it and detaches it again.
            this.indicPresenter = indicPresenter;
            this.indicPresenter.Title = "Generating test result. Please wait...";
            this.view.ProgressBarView = this.indicPresenter.View;
        }
        #endregion

        /// <summary>
        /// Stores the service's selection for the table named by the property, then re-applies the
        /// selection for the current mode. A change for the table that is not shown is therefore
        /// remembered but not selected. Other property names are ignored.
        /// </summary>
        protected void HandleSelectedItemChangeFromTestValueService(Object src, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedObjectInUnparsedTable")
            {
                this.lastSelectedTestIteminUnparsedData = svcCtmTestValue.SelectedObjectInUnparsedTable;
                UpdateSelectiedItem();
            }
            else if (e.PropertyName == "SelectedObjectInParsedTable")
            {
                this.lastSelectedTestIteminParsedData = svcCtmTestValue.SelectedObjectInParsedTable;
                UpdateSelectiedItem();
            }
        }

        /// <summary>
        /// Initialize sensitivity and rule
        /// </summary>
        private void InitSensAndRule()
        {
            // Sensitivities run downward in steps of 5 from just below SENSITIVITY_MAX. The loop
            // stops after the first value at or below SENSITIVITY_MIN. For example, a maximum of
            // 20 and a minimum of 5 give 15, 10, 5, so the maximum itself is never listed.
            Sensitivities = new List<int>();

            // Attention: the sensitivity is opposite order
            var temp = Constants.SENSITIVITY_MAX;
            do
            {
                temp -= 5;
                Sensitivities.Add(temp);
            }
            while (temp > Constants.SENSITIVITY_MIN);

            // The default is assigned to the field directly, so no change notification and no
            // UpdateResult happen during construction.
            selectedSensitivity = Constants.SENSITIVITY_DEFAULT;

            // intial the Rules
            Rules = new ObservableCollection<string>();
            // -1 means no rule chosen yet. The RuleCount setter replaces -1 once a result reports
            // its rules, and the RuleIndex setter stores -1 without recomputing.
            ruleIndex = -1;
        }

        /// <summary>
        /// Initializes the commands.
        /// </summary>
        private void InitVisualCommands()
        {
            // Each VisualCommand pairs a handler with resource text, an icon and a tooltip. Only
            // Delete also gets a key gesture, the Delete key.
            Add = new VisualCommand
                (ExecuteAdd, Resources.CommandNewTestValue, svcCtmIcon.GetIcon("NewTestValue.png"), Resources.CommandNewTestValueTip);
            Import = new VisualCommand
                (ExecuteImport, Resources.CommandImportTestValue, svcCtmIcon.GetIcon("ImportTestValues.png"), Resources.CommandImportTestValueTip);
            Delete = new VisualCommand
               (ExecuteDelete, Resources.CommandDeleteTestValue, svcIcon.GetActionIcon("Delete16.png"), Resources.CommandDeleteTestValueTip, new KeyGesture(Key.Delete));

            DeleteAll = new VisualCommand
                (ExecuteDeleteAll, Resources.CommandDeleteAllTestValue, svcCtmIcon.GetIcon("DeleteALL.png"), Resources.CommandDeleteAllTestValueTip);

            // Rebuild state
            Add.IsEnabled = true;
            // All four start enabled. LoadTestingInputs, OperationBulkDelete and the
            // SelectedTestItem setter later turn Delete and DeleteAll off when there are no rows
            // or no selection.
            Delete.IsEnabled = true;
            DeleteAll.IsEnabled = true;
            Import.IsEnabled = true;

            // Marking the agent active lets the composite command route execution to it. Dispose
            // unregisters it again.
            stepToNextChangedCommand = new AgentCommand2(ExecuteStepToNextChanged, true);
            stepToNextChangedCommand.IsActive = true;
            ((CompositeCommand)DefinitionCommands.StepToNextChanged).RegisterCommand(stepToNextChangedCommand);

            // Registered like the step command. When the displayed result does not implement
            // INeedSpecialCommandTestResult, executing it does nothing.
            comparePatternTreeCommand = new AgentCommand2(ExcuteComparePatternTreeCommand, false);
            comparePatternTreeCommand.IsActive = true;
            ((CompositeCommand)DefinitionCommands.ComparePatternTree).RegisterCommand(comparePatternTreeCommand);
        }

        /// <summary>
        /// Handle the parse settings etc
        /// </summary>
        /// <param name="entity"></param>
        private void OnAllowParsedInputChanged(IEntity entity)
        {
            if (this.entity == entity)
            {
                // IsParsed decides which table currentTableName returns and which remembered row
                // is selected. So after it is recomputed, the selection is re-applied for the
                // current mode, and that can start a new result.
                this.IsParsed = AcceptsParsedData();

                FirePropertyChanged("IsParsed");

                UpdateSelectiedItem();
            }
        }

        private void OnNodePropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // When the node reports that its status needs updating, the testing area is marked
            // unavailable and shows the expired-result message instead of a stale result.
            if (e.PropertyName == "Status" && Status == TestingStatus.NeedUpdate)
            {
                UpdateUnavailableInfo(false, Resources.DefinitionEditorTestingResultExpiredLabel, true);
            }
        }

        #region
        private void OnNodePropertiesUpdated(PFDNodeUpdateEventArgs args)
        {

            // Both nodes are cast to IDefinitionNodePM so their definitions can be compared.
            // Cached results were computed with the old node properties, so they are disposed
            // before recomputing.
            if (null != node && ((IDefinitionNodePM)args.Node).Definition == ((IDefinitionNodePM)node).Definition)
            {
                ClearTestingCache();
                UpdateResult();
            }
        }

        private void OnDefinitionTestValueUpdate(IEntity entity)
        {
            // OperationUpdate publishes this event with this presenter's own entity. The
            // inequality check keeps a presenter from recomputing on its own edits, while
            // presenters of other entities do recompute.
            if (entity != this.entity)
            {
                UpdateResult();
            }
        }

        private void OnDefinitionActiveChanged(DefinitionActiveChangedEventArgs args)
        {
            // Only acts when the event concerns the definition of the current node. On activation
            // the grid is scrolled to the selection and the result is recomputed, catching up on
            // selections made while inactive.
            if (Node != null && args.Definition == ((IDefinitionNodePM)Node).Definition)
            {
                isDefinitionActive = args.IsActive;
                if (isDefinitionActive)
                {
                    view.ScrollToView(IsParsed && TestModeIndex == 1 ? true : false, selectedTestItem);
                    UpdateResult();
                }
                // Runs for both activation and deactivation: every cached result that owns a
                // compare-pattern-tree dialog is told to close it. The lock waits for a generation
                // in progress to finish.
                lock (testingMutex)
                {
                    foreach (ITestResult result in testResultCache.Values)
                    {
                        if (result is INeedSpecialCommandTestResult)
                        {
                            (result as INeedSpecialCommandTestResult).CloseComparePatternTreeDialog();
                        }
                    }

                }
            }
        }

        #endregion

        #region Test input change & selection change.
        /// <summary>
        /// we only need to edit the testing value, there is no need to create new testing value
        /// </summary>
        private void OnTestValueEditEnding(bool isParsedTable, int rowViewIndex, string cellBindingPath, string editingValue)
        {
            // The grid reports a position in the DefaultView, which may be sorted, and a binding
            // path. The undoable needs positions in Rows and a column index. For example, with a
            // descending sort, view row 0 can be Rows[4].
            var strTablename = isParsedTable ? TestTableName.TABLEPARSED : TestTableName.TABLEUNPARSED;
            int rowIndex = GetDataRowIndexFromDataViewIndex(TestDataSet.Tables[strTablename], rowViewIndex);
            int cellIndex = GetDataColumnIndexFromBindingPath(TestDataSet.Tables[strTablename], cellBindingPath);
            string newData = editingValue;
            // Values are compared as strings. DBNull.ToString gives an empty string, so leaving an
            // empty cell empty counts as no change and creates no undoable.
            string oldData = TestDataSet.Tables[strTablename].Rows[rowIndex][cellIndex].ToString();
            if (newData != oldData)
            {
                UpdateTestValueUndoable undoable = new UpdateTestValueUndoable(strTablename, rowIndex, cellIndex, oldData, newData, this);
                undoable.Redo();
                // The edited row is the selected input, so the selection is stored again and the
                // result is recomputed for the new value.
                processSelectedItem();
            }
            // Saves even when nothing changed, so each finished edit leaves the service holding
            // the current data set.
            SaveTestingValues();
        }
        #endregion

        /// <summary>
        /// handle the selection changed
        /// </summary>
        private void processSelectedItem()
        {
            // save selected item for PM whose data will not be changed when data updated.
            if (IsParsed && TestModeIndex == 1)
            {
                // The selection is remembered per table, both locally and in the service. If the
                // service reports this assignment back through
                // HandleSelectedItemChangeFromTestValueService, the SelectedTestItem setter sees
                // the same object and does not run again.
                lastSelectedTestIteminParsedData = selectedTestItem;
                svcCtmTestValue.SelectedObjectInParsedTable = selectedTestItem;
            }
            else
            {
                lastSelectedTestIteminUnparsedData = selectedTestItem;
                svcCtmTestValue.SelectedObjectInUnparsedTable = selectedTestItem;
            }

            // While the definition is inactive, the selection is only stored.
            // OnDefinitionActiveChanged scrolls and recomputes once it becomes active.
            if (isDefinitionActive)
            {
                view.ScrollToView(IsParsed && TestModeIndex == 1 ? true : false, selectedTestItem);
                UpdateResult();
            }
        }


        #region Added code for master branch's new feature(ctrl+D)

        /// <summary>
        /// Handle the delete testing value event
        /// </summary>
        /// <param name="e"></param>
        void OnTestingValueDeleting(object sender, EventArgs e)
        {
            // Uses the same undoable delete path as the Delete command.
            ExecuteDelete();
        }
        #endregion

        void OnDefinitionPMNodesChangedEvent(NodesChangedEventArgs args)
        {
            // After a reload, cached results and the node reference belong to the old tree. The
            // field is cleared directly rather than through the Node setter, so no result run
            // starts here. The next Node assignment then sees null and attaches to the new node or
            // to LastNode.
            if (args.Kind == NodeChangedKind.RELOAD)
            {
                ClearTestingCache();
                node = null;
            }
        }

        void OnDefaultSettingsSaving(object sender, CancelEventArgs e)
        {
            // Saving settings can change how inputs are processed, so every cached result is
            // dropped before recomputing.
            ClearTestingCache();
            UpdateResult();
        }

        private void ClearTestingCache()
        {
            // Cached results are disposed before the dictionary is emptied. Holding testingMutex
            // makes this wait for any GeneratingTestResult or step-to-next walk in progress.
            // UpdateTestingUI leaves cached results to this method instead of disposing them
            // itself.
            lock (testingMutex)
                {

                    foreach (ITestResult result in testResultCache.Values)
                        result.Dispose();

                    testResultCache.Clear();
                }
        }

        #region  Private Methods


        /// <summary>
        /// the first time it will try to update the definitionpm when set definitionpm.
        /// </summary>
        private void LoadTestingInputs()
        {
            // The data set instance is owned by the service, so edits here change the service's
            // copy, and SaveTestingValues hands it back.
            TestDataSet = svcCtmTestValue.DefEditorTestDataSet;

            this.lastSelectedTestIteminParsedData = svcCtmTestValue.SelectedObjectInParsedTable;
            this.lastSelectedTestIteminUnparsedData = svcCtmTestValue.SelectedObjectInUnparsedTable;

            // Parsed columns must match the current tokens before any row is selected, because
            // parsed generation reads columns by token position.
            UpdateParsedDataColumns();

            // we should select the first row in unparsed dataview as initial selected item if user does not change the selection before.
            if (TestDataSet.Tables[TestTableName.TABLEUNPARSED].Rows.Count > 0)
            {
                // A null remembered item falls back to the first row of the unparsed DefaultView
                // inside UpdateSelectedItem.
                UpdateSelectedItem(lastSelectedTestIteminUnparsedData, false);
            }
            else
            {
                // With no rows nothing can be deleted or stepped through. The selection setter,
                // which would normally set these, is not reached.
                Delete.IsEnabled = DeleteAll.IsEnabled = stepToNextChangedCommand.IsEnabled = false;
            }
            // Assigning the model last lets the view bind to data, columns and selection that are
            // already prepared.
            view.Model = this;

        }

        /// <summary>
        /// the dataset have been upgraded to the latest version.
        /// </summary>
        private void UpdateParsedDataColumns()
        {
            // One metadata entry per token of the definition's data type. The header is the token
            // name and the binding is "C" plus its position, so tokens A and B give columns C0 and
            // C1 in that order.
            ParsedDataColumnsMetaData = new List<ColumnMetaData>();
            int index = -1;
            foreach (Token token in definitionPM.PPDef.GetDatatype().GetTokens())
            {
                ++index;
                this.ParsedDataColumnsMetaData.Add(new ColumnMetaData(token.GetName(), string.Format("C{0}", index), typeof(string), false));
            }
            // Add new columns when added token
            int dataTableColumnCount = TestDataSet.Tables[TestTableName.TABLEPARSED].Columns.Count;
            int totalColumnCount = ParsedDataColumnsMetaData.Count;
            // Only missing columns are appended, never removed. For example, a table with 2
            // columns and 4 tokens gets C2 and C3. With more columns than tokens the count is
            // negative and the loop does not run.
            int count = totalColumnCount - dataTableColumnCount;
            for (int j = 0; j < count; ++j)
            {
                TestDataSet.Tables[TestTableName.TABLEPARSED].Columns.Add(string.Format("C{0}", dataTableColumnCount + j));
            }
        }

        /// <summary>
        /// Checks if current node need sensitivity and rule   
        /// </summary>
        private void UpdateSensAndRuleStatus()
        {
            // Both flags are reset first, so with no node the view shows neither the sensitivity
            // nor the rule selector.
            IsNeedSens = false;
            IsNeedRule = false;

            if (node != null)
            {
                // Node.Type is compared with each type's full name from Type.ToString(). A new
                // node kind needs adding to one or both lists before its sensitivity or rule
                // selector appears.
                var type = node.Type;
                if (type.Equals(typeof(DefNodeTokenCombRule).ToString()) ||
                   type.Equals(typeof(DefNodeSpeller).ToString()) ||
                   type.Equals(typeof(DefNodeLibRegexMatch).ToString()) ||
                   type.Equals(typeof(DefNodeLibVocabNoise).ToString()) ||
                   type.Equals(typeof(DefNodeLibSchemeMatch).ToString()) ||
                   type.Equals(typeof(DefNodeLibRegexTransform).ToString()) ||
                   type.Equals(typeof(DefNodeLibPhonetics).ToString()) ||
                   type.Equals(typeof(DefNodeMatchEncoding).ToString()) ||
                   type.Equals(typeof(DefNodeMatchcodeLayout).ToString()) ||
                   type.Equals(typeof(DefNodeMatchScoreThreshold).ToString()) ||
                   type.Equals(typeof(GroupTokenCombRule).ToString()) ||
                   type.Equals(typeof(GroupSpeller).ToString()) ||
                   type.Equals(typeof(GroupLibRegexMatch).ToString()) ||
                   type.Equals(typeof(GroupNormalizationMatch).ToString()) ||
                   type.Equals(typeof(GroupLibVocabNoise).ToString()) ||
                   type.Equals(typeof(GroupLibSchemeMatch).ToString()) ||
                   type.Equals(typeof(GroupLibRegexTransform).ToString()) ||
                   type.Equals(typeof(GroupLibPhonetics).ToString()) ||
                   type.Equals(typeof(GroupTokenMatch).ToString())
                    )
                {
                    IsNeedSens = true;
                }
                else
                {
                    IsNeedSens = false;
                }

                // The two lists overlap but are not equal. DefNodeNormalizationUppercaseMatch
                // appears only here. DefNodeTokenCombRule, DefNodeMatchEncoding,
                // DefNodeMatchcodeLayout, DefNodeMatchScoreThreshold and GroupTokenCombRule appear
                // only in the sensitivity list.
                if (type.Equals(typeof(DefNodeSpeller).ToString()) ||
                    type.Equals(typeof(DefNodeNormalizationUppercaseMatch).ToString()) ||
                    type.Equals(typeof(DefNodeLibRegexMatch).ToString()) ||
                    type.Equals(typeof(DefNodeLibVocabNoise).ToString()) ||
                    type.Equals(typeof(DefNodeLibSchemeMatch).ToString()) ||
                    type.Equals(typeof(DefNodeLibRegexTransform).ToString()) ||
                    type.Equals(typeof(DefNodeLibPhonetics).ToString()) ||
                    type.Equals(typeof(GroupSpeller).ToString()) ||
                    type.Equals(typeof(GroupLibRegexMatch).ToString()) ||
                    type.Equals(typeof(GroupNormalizationMatch).ToString()) ||
                    type.Equals(typeof(GroupLibVocabNoise).ToString()) ||
                    type.Equals(typeof(GroupLibSchemeMatch).ToString()) ||
                    type.Equals(typeof(GroupLibRegexTransform).ToString()) ||
                    type.Equals(typeof(GroupLibPhonetics).ToString()) ||
                    type.Equals(typeof(GroupTokenMatch).ToString()))
                {
                    IsNeedRule = true;
                }
                else
                {
                    IsNeedRule = false;
                }
            }
        }


        /// <summary>
        /// Testing result, in fact, it is generated from the validator.
        /// </summary>
        private void UpdateResult()
        {
            // The wait cursor covers only the synchronous part; the result itself is produced
            // later on the worker. Every path here first deactivates the first agent registered in
            // ShowCategories and marks the view as generating.
            using (new WaitCursor())
            {
                // we should disable show categories first, then disable the--this command will enable while dispose testing result
                ((AgentCommand2)((CompositeCommand)DefinitionCommands.ShowCategories).RegisteredCommands[0]).IsActive = false;
                // A failure in reading TestingName is swallowed, leaving the previous title in
                // place, so generation still proceeds.
                try
                {
                    Title = (node == null ? Resources.DefinitionEditorTestingNoNodeSelectedTitle : node.TestingName);
                }
                catch { }
                // rebuild view
                view.IsGenerating = true;



                // Each earlier worker is asked to cancel and flagged as superseded, even one whose
                // DoWork has already finished. Its completion handler then discards its result, so
                // only the most recently started worker updates the UI.
                lock (previousWorkersStatus)
                {
                    foreach (BackgroundWorker unstartedWorker in new List<BackgroundWorker>(previousWorkersStatus.Keys))
                    {
                        unstartedWorker.CancelAsync();
                        previousWorkersStatus[unstartedWorker] = false;
                    }
                }

                // An invalid definition or an unused group ends here with a message and no worker.
                // The superseded workers above still finish and drop their results.
                if (!definitionPM.IsValid)
                {
                    UpdateUnavailableInfo(false, Resources.DefinitionEditorTestingResultInvalidLabel, false);
                    view.IsGenerating = false;
                    return;
                }

                if ((Node is IGroupWithUsedFlagPM) && !(Node as IGroupWithUsedFlagPM).IsUsed)
                {
                    UpdateUnavailableInfo(false, (Node as IGroupWithUsedFlagPM).NotBeingUsedMsg, false);
                    view.IsGenerating = false;
                    return;
                }
                // moved here for enhancement of test generation
                BackgroundWorker worker = new BackgroundWorker();
                // The completion handler removes both event handlers, so a finished worker keeps
                // no reference to this presenter through them.
                worker.DoWork += OnBeginTestingResultGenerate;
                worker.RunWorkerCompleted += OnCompletedTestingResultGenerate;
                worker.WorkerSupportsCancellation = true;

                lock (previousWorkersStatus)
                {
                    // The worker is registered as current before it starts, so the dictionary
                    // lookup in its DoWork always finds an entry.
                    previousWorkersStatus.Add(worker, true);
                }

                worker.RunWorkerAsync();
            }
        }

        void OnBeginTestingResultGenerate(object sender, DoWorkEventArgs e)
        {
            ITestResult result;
            // Runs on a thread-pool thread and reads Node when it runs, not when the worker was
            // created. If Node changed in between, a newer worker has already superseded this one.
            result = GeneratingTestResult(Node);
            BackgroundWorker worker = sender as BackgroundWorker;
            lock (previousWorkersStatus)
            {
                // The result is published only while the worker is neither cancelled nor
                // superseded. Otherwise the worker removes its own entry, and the completion
                // handler's Contains check then treats it as not current.
                if (!(worker.CancellationPending || !previousWorkersStatus[worker]))
                {
                    e.Result = result;
                }
                else
                {
                    if (previousWorkersStatus.Keys.Contains(worker))
                        previousWorkersStatus.Remove(worker);
                }
            }
        }

        private bool IsWorkerCurrent(BackgroundWorker worker)
        {
            // Used by the step-to-next loop on the worker thread. The indexer does not fail there
            // because only the worker's own handlers remove its entry.
            lock (previousWorkersStatus)
            {
                return previousWorkersStatus[worker];
            }
        }

        ITestResult GeneratingTestResult(INodeTestPM testingNode)
        {
            ITestResult result = null;

            // The whole computation runs under testingMutex, so it is serialized with cache
            // clearing and with other generations. The step-to-next walk already holds this lock;
            // C# locks are reentrant, so the nested lock does not block.
            lock (testingMutex)
            {
                UpdateSensAndRuleStatus();
                // NotePM nodes and a missing node yield an explanatory InvalidTestResult rather
                // than a computed one. A missing selection yields the "no input" message, which
                // UpdateTestingUI recognizes.
                if (testingNode != null && !(testingNode is NotePM))
                {
                    if (SelectedTestItem != null)
                    {
                        DataRow row = (SelectedTestItem as DataRowView).Row;

                        // A row removed by delete or undo can still be the stored selection. Such
                        // a row returns null, and UpdateTestingUI receives null for it.
                        if (row.RowState == DataRowState.Detached || row.RowState == DataRowState.Deleted)
                        {
                            return null;
                        }

                        // Part of the cache key, built as index/count. For example, ruleIndex 2
                        // and ruleCount 4 give "2/4", and ruleIndex -1 with ruleCount 0 gives
                        // "-1/0".
                        var newRuleString = string.Format("{0}/{1}", ruleIndex, ruleCount);

                        // Create TestingMaterial Instance
                        TestingMaterial generatingMaterial = null;
                        try
                        {
                            // The key combines the row, the sensitivity, the rule string and the
                            // node's hash code, so the same input on another node or with another
                            // sensitivity gets its own entry. If construction throws, the key
                            // stays null and the method returns null.
                            generatingMaterial = new TestingMaterial(row, selectedSensitivity, newRuleString, testingNode.GetHashCode());
                        }
                        catch (Exception) { }

                        // If the cache doesn't have the generatingMaterial,then get testResult
                        if (generatingMaterial != null && !testResultCache.ContainsKey(generatingMaterial))
                        {
                            // generating the result
                            if (!IsParsed || (IsParsed && testModeIndex == 0))
                            {
                                // Unparsed mode passes only the first column as text.
                                string data = row[0].ToString();
                                result = testingNode.GetTestResult(data, SelectedSensitivity);
                            }
                            else
                            {
                                // Parsed mode passes a dictionary keyed by token name, reading the
                                // row's columns by position. For tokens T1 and T2 and a row ("x",
                                // "y") the result is {T1: "x", T2: "y"}. This relies on
                                // UpdateParsedDataColumns keeping column i aligned with token i.
                                var reinvokeData = new Dictionary<string, string>();
                                for (int i = 0; i < ParsedDataColumnsMetaData.Count; i++)
                                {
                                    reinvokeData.Add(ParsedDataColumnsMetaData[i].HeaderName, row[i].ToString());
                                }
                                result = testingNode.GetTestResult(reinvokeData, SelectedSensitivity);
                            }

                            // The RuleCount setter adjusts ruleCount and ruleIndex to the rules
                            // this result reports, and the adjusted index is pushed back into the
                            // result. Example: starting from "-1/0", a result with RuleCount 3
                            // sets ruleCount to 4 and ruleIndex to 2, giving "2/4".
                            if (result != null && result is IRuleTestResultPM)
                            {
                                RuleCount = (result as IRuleTestResultPM).RuleCount;
                                (result as IRuleTestResultPM).RuleIndex = RuleIndex;
                                var testRuleString = string.Format("{0}/{1}", ruleIndex, ruleCount);

                                // if reinvoke with rules or retrived from cache
                                if (newRuleString != testRuleString)
                                {
                                    // The key is rewritten before it is stored, so a later request
                                    // with the adjusted rule pair finds the entry.
                                    generatingMaterial.Rule = testRuleString;
                                }
                            }

                            // A null result becomes the "no result" message and is not cached, so
                            // the next request computes again.
                            if (result == null)
                            {
                                result = new InvalidTestResult(Resources.DefinitionEditorTestingResultNoResultLabel);
                            }
                            else if (testResultCache.ContainsKey(generatingMaterial))
                                testResultCache[generatingMaterial] = result;
                            else
                                testResultCache.Add(generatingMaterial, result);
                        }
                        else if (generatingMaterial != null)
                        { //if the cache has contains generatingMaterial, then just set the result,not to generating a new one

                            // On a cache hit nothing is recomputed. Results that carry special
                            // commands get ReactiveCommands before being shown again.
                            result = testResultCache[generatingMaterial];

                            if (result is INeedSpecialCommandTestResult)
                                (result as INeedSpecialCommandTestResult).ReactiveCommands();
                        }
                    }
                    else
                    {
                        // selectedItem is null
                        result = new InvalidTestResult(Resources.DefinitionEditorTestingResultNoInputLabel);
                    }
                }
                else
                {
                    result = new InvalidTestResult(Resources.DefinitionEditorTestingNoNodeSelectedLabel);
                }
            }
            return result;
        }


        /// <summary>
        /// Update Rules for generating results.
        /// we should retain the selected one.
        /// </summary>
        private void UpdateRules(int value)
        {
            // The list has one entry per rule from 1 to value - 1, then "Default rule" and "All
            // rules". For value 3 that is "Rule 1", "Rule 2", "Default rule", "All rules". A count
            // equal to value + 1 leaves the list untouched.
            if (Rules.Count != value + 1)
            {
                var index = ruleIndex;
                Rules.Clear();
                // While the list is cleared and refilled, the RuleIndex setter ignores
                // assignments, for example from a bound selector losing its selection, so no
                // result run starts mid-rebuild.
                addingRules = true;
                for (int i = 0; i < value - 1; i++)
                {
                    Rules.Add(string.Format("Rule " + ((i + 1).ToString())));
                }

                Rules.Add("Default rule");
                Rules.Add("All rules");
                addingRules = false;
                // The index saved before clearing is assigned back through the setter once the
                // list is complete.
                RuleIndex = index;
            }
        }

        private void OnCompletedTestingResultGenerate(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the thread that created the worker. e.Result is null when DoWork found the
            // worker superseded.
            ITestResult result = e.Result as ITestResult;
            BackgroundWorker worker = (BackgroundWorker)sender;
            worker.DoWork -= OnBeginTestingResultGenerate;
            worker.RunWorkerCompleted -= OnCompletedTestingResultGenerate;
            bool isCurrent;
            lock (previousWorkersStatus)
            {
                // DoWork may already have removed a superseded worker, so membership is checked
                // before the flag is read. The entry is removed either way, leaving no finished
                // workers in the dictionary.
                isCurrent = !worker.CancellationPending && previousWorkersStatus.Keys.Contains(worker) && previousWorkersStatus[worker];
                previousWorkersStatus.Remove(worker);
            }
            if (isCurrent)
            {
                // Only the current worker's result reaches the UI. Superseded workers end here
                // silently.
                UpdateTestingUI(result);
            }
        }

        /// <summary>
        /// Update the UI according to the specified unavailable info and ui state
        /// </summary>
        /// <param name="isAvailable"></param>
        /// <param name="info"></param>
        /// <param name="isNeedUpdate"></param>
        private void UpdateUnavailableInfo(bool isAvailable, string info, bool isNeedUpdate)
        {
            // Both properties are notified together so the view swaps between the result and the
            // message. The last argument is not read here.
            IsTestingAvailable = isAvailable;
            UnavailableInformation = info;

            FirePropertyChanged("IsTestingAvailable");
            FirePropertyChanged("UnavailableInformation");
        }

        void OnResultChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-assigns the result presenter's view into the testing view after any property
            // change on the result presenter.
            view.ResultView = resultPresenter.View;
        }

        private void TryToCommitUnsaveChanges()
        {
            // An edit or add still open in the grid is committed, so the rows written by an import
            // and the pending edit are saved together.
            if (view.IsEditing || view.IsAdding)
            {
                view.IsAdding = false;
                view.CommitChange();
            }
        }

        private bool SaveTestingValues()
        {
            // Returns the service's success flag. The callers in this class do not inspect it.
            return svcCtmTestValue.SaveDefEditorTestDataSet(TestDataSet);
        }

        private int GetIndexOfDefaultView(DataView dataView, object value)
        {
            int index = -1;
            for (int i = 0; i < dataView.Count; ++i)
            {
                try
                {
                    // Rows are matched by reference to the DataRowView. A value that is not a
                    // DataRowView, or is not in the view, gives -1.
                    if (dataView[i] == value as DataRowView)
                    {
                        index = i;
                        break;
                    }
                }
                catch (KeyNotFoundException notFoundEx)
                {
                    // Logs the activity flag, view size and position before rethrowing, to help
                    // trace the failing lookup.
                    log.Error(string.Format("The activity of definition is {0}, the count of dataview is {1} and i={2}", isDefinitionActive, dataView.Count, i), notFoundEx);
                    throw;
                }
            }
            return index;
        }
        private int GetDataRowIndexFromDataViewIndex(DataTable dataTable, int rowViewIndex)
        {
            // Translates a DefaultView position into a Rows position by scanning the table for the
            // viewed row. It returns -1 if the row is not found.
            int dataRowIndex = -1;

            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (dataRow == dataTable.DefaultView[rowViewIndex].Row)
                {
                    dataRowIndex = dataTable.Rows.IndexOf(dataRow);
                    break;
                }
            }

            return dataRowIndex;
        }
        private int GetDataColumnIndexFromBindingPath(DataTable dataTable, string cellBindingPath)
        {
            int dataColumnIndex = -1;

            // Columns are matched by exact name against the binding path, such as "C2". The result
            // is -1 when no column has that name.
            foreach (DataColumn dataColumn in dataTable.Columns)
            {
                if (dataColumn.ColumnName == cellBindingPath)
                {
                    dataColumnIndex = dataTable.Columns.IndexOf(dataColumn);
                    break;
                }
            }

            return dataColumnIndex;
        }
        private void OperationBulkAdd(IList<KeyValuePair<int, object[]>> dataList, bool isNewRow)
        {

            // Each item is inserted at its Key as a position in Rows, in list order. Restoring
            // keys 0, 1, 2 into an emptied table rebuilds the original order.
            foreach (var item in dataList)
            {
                DataRow newRow = TestDataSet.Tables[currentTableName].NewRow();
                newRow.ItemArray = item.Value;
                TestDataSet.Tables[currentTableName].Rows.InsertAt(newRow, item.Key);
            }
            // Accepting changes leaves the rows Unchanged, so the row states of the DataTable keep
            // no change history.
            TestDataSet.Tables[currentTableName].AcceptChanges();

            // Selects the view row holding the last inserted item. The SelectedTestItem setter
            // then stores it and recomputes.
            foreach (DataRowView rowView in TestDataSet.Tables[currentTableName].DefaultView)
            {
                if (rowView.Row == TestDataSet.Tables[currentTableName].Rows[dataList.Last<KeyValuePair<int, object[]>>().Key])
                {
                    SelectedTestItem = rowView;
                    break;
                }
            }

            // A new empty row from the Add command opens for editing and is saved when the edit
            // ends. Re-inserted rows, as in undoing a delete, are saved at once.
            if (isNewRow)
                view.BeginEdit(GetIndexOfDefaultView(TestDataSet.Tables[currentTableName].DefaultView, SelectedTestItem));
            else
                SaveTestingValues();
        }
        private void OperationBulkDelete(IList<KeyValuePair<int, object[]>> dataList)
        {
            // Keys are DefaultView positions in the layout before deletion, in ascending order.
            // Each removal shifts later rows up by one, so the number already removed is
            // subtracted. Keys 2, 3, 5 remove view positions 2, 2 and 3.
            bool isDeleteLastItem = false;
            int index = -1;
            foreach (var item in dataList)
            {
                ++index;
                // Evaluated before the removal, so it is true when the item sits at the table's
                // last position. The last item decides the flag.
                isDeleteLastItem = item.Key - index == TestDataSet.Tables[currentTableName].Rows.Count - 1;
                TestDataSet.Tables[currentTableName].Rows.Remove(TestDataSet.Tables[currentTableName].DefaultView[item.Key - index].Row);
            }
            TestDataSet.Tables[currentTableName].AcceptChanges();

            if (TestDataSet.Tables[currentTableName].Rows.Count > 0)
            {
                Delete.IsEnabled = DeleteAll.IsEnabled = true;
                // The step command follows the first agent registered in StepToNext and requires a
                // valid definition, as in the SelectedTestItem setter.
                stepToNextChangedCommand.IsEnabled = (((CompositeCommand)DefinitionCommands.StepToNext).RegisteredCommands[0] as AgentCommand2).IsEnabled && DefinitionPM.IsValid;
                // Selects the row that followed the last deleted one, or the new last row when the
                // deletion reached the end. With 7 rows and keys 2, 3, 5, view position 3 is
                // selected. With 6 rows it is view position 2, the new last row.
                SelectedTestItem = TestDataSet.Tables[currentTableName].DefaultView[isDeleteLastItem ? TestDataSet.Tables[currentTableName].Rows.Count - 1 : dataList.Last<KeyValuePair<int, object[]>>().Key - index];
            }
            else
            {
                Delete.IsEnabled = DeleteAll.IsEnabled = stepToNextChangedCommand.IsEnabled = false;
            }
            SaveTestingValues();
        }
        private void OperationUpdate(string tableName, int rowIndex, int cellIndex, string Data)
        {
            // rowIndex is a Rows position and cellIndex a column position, both produced by
            // OnTestValueEditEnding.
            TestDataSet.Tables[tableName].Rows[rowIndex][cellIndex] = Data;
            // When mgrUndo.IsEnabled is false and the edited table is not the one currentTableName
            // shows, the mode flips between 0 and 1. With IsParsed true, that brings the edited
            // table into view.
            if (!mgrUndo.IsEnabled && tableName != currentTableName)
            {
                if (TestModeIndex == 0)
                {
                    TestModeIndex = 1;
                }
                else
                {
                    TestModeIndex = 0;
                }
            }
            SaveTestingValues();
            // Other presenters subscribed to this event recompute. This presenter skips it because
            // the entity is its own.
            aggregator.GetEvent<DefinitionTestInputValueUpdateEvent>().Publish(entity);
        }
        #endregion

        #region Exexute Commands

        /// <summary>
        /// Invoke the creating wizard.
        /// </summary>
        private void ExecuteAdd()
        {

            // If a row is selected and the view reports it as empty, that row is opened for
            // editing instead of another empty row being inserted.
            view.IsAdding = true;

            if (TestDataSet.Tables[currentTableName].Rows.Count > 0
                && selectedTestItem != null
                && view.IsSelectedItemEmpty())
            {
                if (!view.IsEditing)
                {
                    view.BeginEdit(GetIndexOfDefaultView(TestDataSet.Tables[currentTableName].DefaultView, selectedTestItem));
                }
            }
            else
            {
                // Save the last eitted editing value and begin new editing.
                if (view.IsEditing)
                {
                    view.CommitChange();
                }

                // The position defaults to the end of the table. In an unsorted view it goes just
                // after the selected row, so selecting view row 3 inserts at 4.
                var newItemIndex = TestDataSet.Tables[currentTableName].Rows.Count;
                if (TestDataSet.Tables[currentTableName].Rows.Count > 0 && selectedTestItem != null)
                {
                    DataRow dataRow = (selectedTestItem as DataRowView).Row;
                    // With a sort in place, the view position says nothing about where the row
                    // should go. A sort string containing "DESC" appends at the end; any other
                    // sort inserts at 0.
                    if (String.IsNullOrEmpty(TestDataSet.Tables[currentTableName].DefaultView.Sort))
                    {
                        newItemIndex = (GetIndexOfDefaultView(TestDataSet.Tables[currentTableName].DefaultView, selectedTestItem) + 1);
                    }
                    else
                    {
                        newItemIndex = TestDataSet.Tables[currentTableName].DefaultView.Sort.Contains("DESC") ? TestDataSet.Tables[currentTableName].Rows.Count : 0;
                    }
                }

                IList<KeyValuePair<int, object[]>> dataList = new List<KeyValuePair<int, object[]>>();
                // The new row starts from a two-element array of nulls. Its Key is the insertion
                // position used by OperationBulkAdd.
                dataList.Add(new KeyValuePair<int, object[]>(newItemIndex, new object[2]));

                // The undoable captures the current mode and opens the new row for editing because
                // isNewRow is true.
                InsertTestValueUndoable undoable = new InsertTestValueUndoable(TestModeIndex, dataList, true, this);
                undoable.Redo();
            }
        }

        /// <summary>
        /// Invoke the croping wizard.
        /// </summary>
        private void ExecuteImport()
        {
        }
        #region Commands for modifying testing value

        /// <summary>
        /// Delete the currentt definition.
        /// </summary>
        private void ExecuteDelete()
        {
            // The item array is captured before deletion so Undo can re-insert the same values.
            // Nothing happens when the selection is not found in the view.
            if (selectedTestItem != null && selectedTestItem is DataRowView)
            {
                DataRow dataRow = (selectedTestItem as DataRowView).Row;
                int index = GetIndexOfDefaultView(TestDataSet.Tables[currentTableName].DefaultView, selectedTestItem);

                if (index >= 0)
                {
                    IList<KeyValuePair<int, object[]>> dataList = new List<KeyValuePair<int, object[]>>();
                    dataList.Add(new KeyValuePair<int, object[]>(index, dataRow.ItemArray));

                    DeleteTestValueUndoable undoable = new DeleteTestValueUndoable(TestModeIndex, dataList, false, this);
                    undoable.Redo();
                }

            }
        }

        private void ExecuteDeleteAll()
        {
            // The owner window for the confirmation is found from the view. Cancel leaves every
            // row in place.
            if (MessageBoxResult.OK == svcMessageBox.Show(
                                Window.GetWindow(view as DependencyObject),
                                Resources.DefinitionEditorTestingViewDeleteTestingAllValuesMsgLabel,
                                Resources.DefinitionEditorTestingViewDeleteTestingAllValuesMsgTitle,
                                MessageBoxButton.OKCancel,
                                MessageBoxImage.Question
                                ))
            {

                if (TestDataSet.Tables[currentTableName].Rows.Count > 0)
                {

                    IList<KeyValuePair<int, object[]>> dataList = new List<KeyValuePair<int, object[]>>();
                    // Keys are 0 to n-1 in Rows order. OperationBulkDelete subtracts the count
                    // already removed, so each step removes view position 0 until the table is
                    // empty. Undo re-inserts the arrays at Rows positions 0 to n-1, rebuilding the
                    // table order.
                    int index = 0;
                    foreach (DataRow row in TestDataSet.Tables[currentTableName].Rows)
                    {

                        dataList.Add(new KeyValuePair<int, object[]>(index, row.ItemArray));
                        ++index;

                    }

                    DeleteTestValueUndoable undoable = new DeleteTestValueUndoable(TestModeIndex, dataList, false, this);
                    undoable.Redo();
                }
            }
        }

        private void ExecuteStepToNextChanged()
        {
            // Uses the same supersede-then-start sequence as UpdateResult, but with handlers that
            // walk forward through the step chain.
            view.IsGenerating = true;
            var temp = (Node as IPFDNode).NextStepNode;

            lock (previousWorkersStatus)
            {
                foreach (BackgroundWorker unstartedWorker in new List<BackgroundWorker>(previousWorkersStatus.Keys))
                {
                    unstartedWorker.CancelAsync();
                    previousWorkersStatus[unstartedWorker] = false;
                }
            }

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += OnBeginFindNextChangedTestingResult;
            worker.RunWorkerCompleted += OnCompletedFindNextChangedTestingResult;
            worker.WorkerSupportsCancellation = true;

            lock (previousWorkersStatus)
            {
                previousWorkersStatus.Add(worker, true);
            }

            worker.RunWorkerAsync();
        }

        void OnBeginFindNextChangedTestingResult(object sender, DoWorkEventArgs e)
        {
            ITestResult result = null;
            BackgroundWorker worker = sender as BackgroundWorker;
            // Holding testingMutex across the whole walk keeps the cache from being cleared
            // between steps.
            lock (testingMutex)
            {
                var temp = (Node as IPFDNode).NextStepNode;
                // Walks the NextStepNode chain from the node after the current one, stopping at
                // the first result whose IsChanged is true. It also stops at the end of the chain
                // or once the worker is cancelled or superseded. The result kept is the last one
                // computed, or null if there is no next node.
                while (!worker.CancellationPending && IsWorkerCurrent(worker))
                {
                    if (temp == null) break;
                    result = GeneratingTestResult(temp as INodeTestPM);
                    if (result.IsChanged) break;

                    temp = temp.NextStepNode;
                }
            }
            // Publishes under the same rules as OnBeginTestingResultGenerate.
            lock (previousWorkersStatus)
            {
                if (!(worker.CancellationPending || !previousWorkersStatus[worker]))
                {
                    e.Result = result;
                }
                else
                {
                    if (previousWorkersStatus.Keys.Contains(worker))
                        previousWorkersStatus.Remove(worker);
                }
            }
        }

        private void OnCompletedFindNextChangedTestingResult(object sender, RunWorkerCompletedEventArgs e)
        {
            ITestResult result = e.Result as ITestResult;
            BackgroundWorker worker = (BackgroundWorker)sender;

            worker.DoWork -= OnBeginFindNextChangedTestingResult;
            worker.RunWorkerCompleted -= OnCompletedFindNextChangedTestingResult;

            bool isCurrent;
            lock (previousWorkersStatus)
            {
                isCurrent = !worker.CancellationPending && previousWorkersStatus.Keys.Contains(worker) && previousWorkersStatus[worker];
                previousWorkersStatus.Remove(worker);
            }
            if (isCurrent)
            {
                // The editor moves its selected node to the step whose result is shown, so node
                // and result stay in step.
                DefinitionPM.SelectedNode = result.NodePM as IPFDNode;
                UpdateTestingUI(result);
            }
        }

        private void UpdateTestingUI(ITestResult result)
        {
            // The view is null after Dispose, so a worker that finishes later leaves no trace in
            // the UI.
            if (view != null)
            {
                /* Update testing infomation */
                if (result != null && !String.IsNullOrEmpty(result.Log))
                    result = new InvalidTestResult(result.Log);

                // update unavailable info
                UpdateUnavailableInfo(true, String.Empty, false);

                // rebuild UI
                view.IsGenerating = false;

                // A result that lives in the cache is disposed only by ClearTestingCache, so a
                // cached result can be shown again later.
                if (resultPresenter.Result != null && !resultPresenter.IsResultCached)
                    resultPresenter.Result.Dispose();

                resultPresenter.Result = result;

                // Rule-aware results size the rule list from their RuleCount; other results give
                // 0. Example for the "no input" case with ruleCount 0: RuleCount = 1 makes
                // ruleCount 2 and ruleIndex 0, and UpdateRules(1) lists "Default rule" and "All
                // rules".
                int numberOfRule = 0;

                if (result != null && result is IRuleTestResultPM)
                {
                    numberOfRule = (result as IRuleTestResultPM).RuleCount;
                }
                else if (SelectedTestItem == null && result != null && result is InvalidTestResult &&
                    (result as InvalidTestResult).InvalidMsg == Resources.DefinitionEditorTestingResultNoInputLabel)
                {
                    RuleCount = numberOfRule = 1;
                }

                UpdateRules(numberOfRule);
                FirePropertyChanged("RuleIndex");


                // In unparsed mode with a selection, an empty property name signals that all
                // properties changed, so every binding on this presenter refreshes.
                if (SelectedTestItem != null)
                {
                    if (!IsParsed || (IsParsed && testModeIndex == 0))
                        FirePropertyChanged("");
                }
                // offline updated with the right models.
                aggregator.GetEvent<DefinitionTestResultUpdatedEvent>().Publish(entity);
            }
        }
        #endregion Commands for modifying testing value

        /// <summary>
        /// Does nothing unless the displayed result implements INeedSpecialCommandTestResult.
        /// </summary>
        private void ExcuteComparePatternTreeCommand()
        {
            if (resultPresenter.Result is INeedSpecialCommandTestResult)
            {
                (resultPresenter.Result as INeedSpecialCommandTestResult).ExcuteComparePatternTreeCommand();
            }
        }

        private bool IsChanged()
        {
            bool isChanged = false;
            // Reads the displayed result only when the node's status equals the default
            // TestingStatus value, and expects a result to be present then.
            if (Status == default(TestingStatus))
            {
                isChanged = resultPresenter.Result.IsChanged;
            }
            return isChanged;
        }
        #endregion

        #region ITestingPresenter Members
        /// <summary>
        /// Gets the header.
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        public object Header
        {
            get
            {
                return Resources.DefinitionEditorTestingViewHeader;
            }
        }

        /// <summary>
        /// Gets the visual presenter's view.
        /// </summary>
        /// <value>The visual presenter's view.</value>
        public object View
        {
            get
            {
                return this.view;
            }
        }

        /// <summary>
        /// Gets the container.
        /// </summary>
        /// <value>The container.</value>
        public IUnityContainer Container
        {
            get
            {
                return this.container;
            }
        }

        /// <summary>
        /// Determines whether the view presenter can close.
        /// </summary>
        /// <returns>true, if the view presenter can close; otherwise, false.</returns>
        public bool CanClose()
        {
            // This presenter never blocks closing.
            return true;
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="TestingPresenter"/> is dettachable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if dettachable; otherwise, <c>false</c>.
        /// </value>
        public bool IsDetachable
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="TestingPresenter"/> is attachable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if attachable; otherwise, <c>false</c>.
        /// </value>
        public bool IsAttachable
        {
            get { return true; }
        }



        /// <summary>
        /// Gets the visual presenter's view.
        /// </summary>
        /// <value>The visual presenter's view.</value>
        IVisualView IVisualPresenter.View
        {
            // The explicit interface member returns the same view as the View property.
            get
            {
                return view;
            }
        }
        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <value>
        /// The icon.
        /// </value>
        public ImageSource Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Gets title
        /// </summary>
        public string Title
        {
            get { return this.title; }
            // Private setter. Each assignment notifies, even if the title text is unchanged.
            private set
            {
                this.title = value;
                FirePropertyChanged("Title");
            }
        }
        #endregion

        

        /// <summary>
        /// Gets or sets the definition presentation model dependent by this test bench.
        /// </summary>
        public DefinitionPM DefinitionPM
        {
            get
            {
                return this.definitionPM;
            }
            set
            {
                // A null assignment is ignored and keeps the current model.
                if (null != value)
                {
                    this.definitionPM = value;
                    // Setting the model attaches the reload handler and fixes IsParsed before
                    // inputs load. LoadTestingInputs and its selection depend on currentTableName,
                    // which reads IsParsed.
                    definitionPM.NodesChangedEvent += new NodesChangedEventHandler(OnDefinitionPMNodesChangedEvent);
                    IsParsed = AcceptsParsedData();
                    this.LoadTestingInputs();
                }
            }
        }

        /// <summary>
        /// Gets testing input values
        /// </summary>
        public IList<Object> TestInputValues
        {
            // Returns the selected row's values as a list, or null when nothing is selected.
            get
            {
                IList<Object> result = null;
                if (this.selectedTestItem != null)
                {
                    result = ((selectedTestItem as DataRowView).Row.ItemArray).ToList();
                }
                return result;
            }
        }

        #region For Testing and Reporting

        /// <summary>
        /// Gets Sensitivity.
        /// </summary>
        public int Sensitivity
        {
            // Read-only counterpart of SelectedSensitivity, for reporting.
            get
            {
                return selectedSensitivity;
            }
        }

        /// <summary>
        /// Gets the selected rule index.
        /// </summary>
        public int RuleIndex
        {
            get
            {
                return this.ruleIndex;
            }
            set
            {
                // Assignments are ignored while the list is being rebuilt, when unchanged, or when
                // there are no rules. Setting -1 is stored but does not recompute.
                if (!addingRules && ruleIndex != value && Rules.Count > 0)
                {
                    this.ruleIndex = value;
                    FirePropertyChanged("RuleIndex");
                    if (ruleIndex != -1)
                        UpdateResult();
                }
            }
        }

        /// <summary>
        /// Gets the current testing node
        /// </summary>
        public INodeTestPM Node
        {
            get
            {
                return this.node;
            }
            set
            {
                // The "|| this.node == null" lets a null assignment run even when the field is
                // already null, so the presenter falls back to LastNode and recomputes.
                if (this.node != value || this.node == null)
                {
                    if (this.node != null)
                        this.node.PropertyChanged -= OnNodePropertyChanged;
                    this.node = value;
                    // With no node given, the definition's LastNode is used, which requires
                    // DefinitionPM to be set. The status subscription moves to whichever node ends
                    // up current.
                    if (this.node == null)
                        this.node = definitionPM.LastNode;
                    if (this.node != null)
                        this.node.PropertyChanged += OnNodePropertyChanged;
                    UpdateResult();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether exist test input values.
        /// </summary>
        /// <value>
        /// <c>true</c> if exist test input values; otherwise, <c>false</c>.
        /// </value>
        public bool IsExistTestInputValues
        {
            // Counts rows in the table of the current mode only.
            get
            {
                return TestDataSet.Tables[currentTableName].Rows.Count > 0;
            }
        }

        /// <summary>
        /// Gets the node status
        /// </summary>
        public TestingStatus Status
        {
            get
            {
                // Dereferences the node directly, so callers need a current node.
                return this.node.Status;
            }
        }

        /// <summary>
        /// Gets the node infomation
        /// </summary>
        public String Infomation
        {
            get
            {
                return this.node.Infomation;
            }
        }
        #endregion


        #region ICustomizeTestBenchPresenter Member
        /// <summary>
        /// Add action
        /// </summary>
        public VisualCommand Add { get; private set; }

        /// <summary>
        /// import values action
        /// </summary>
        public VisualCommand Import { get; private set; }

        /// <summary>
        /// Delete action
        /// </summary>
        public VisualCommand Delete { get; private set; }

        /// <summary>
        /// Delete all action
        /// </summary>
        public VisualCommand DeleteAll { get; private set; }

        /// <summary>
        /// View commands
        /// </summary>
        public IDefinitionCommands DefinitionCommands { get; private set; }

        /// <summary>
        /// Gets the test input values.
        /// </summary>
        public DataSet TestDataSet { get; private set; }

        /// <summary>
        /// Gets the dataList of the result values.
        /// </summary>
        public IList<ColumnMetaData> ParsedDataColumnsMetaData { get; private set; }

        /// <summary>
        /// Flag indicates unparsed input or parsed input is accepted
        /// </summary>
        public bool IsParsed { get; private set; }

        /// <summary>
        /// Testing tabs index, 0 indicates testing for unparsed input values before the parsed room tab, 1 indicats otherwise
        /// </summary>
        public int TestModeIndex
        {
            get { return testModeIndex; }
            // Only a real change notifies and re-selects the remembered row for the new mode. That
            // selection then stores, scrolls and recomputes through the SelectedTestItem setter.
            // The undoables set this first so their operations target the table of the captured
            // mode.
            set
            {
                if (testModeIndex != value)
                {
                    this.testModeIndex = value;
                    FirePropertyChanged("TestModeIndex");
                    this.UpdateSelectiedItem();
                }
            }
        }
        private void UpdateSelectiedItem()
        {
            
                // Chooses the remembered selection for the table currently shown.
                if (IsParsed && TestModeIndex == 1)
                    UpdateSelectedItem(lastSelectedTestIteminParsedData, true);
                else
                    UpdateSelectedItem(lastSelectedTestIteminUnparsedData, false);
            
        }

        private void UpdateSelectedItem(object testItem, bool isParsedTable)
        {
            // With nothing remembered, the first row of the table's DefaultView is selected. An
            // empty table leaves the current selection unchanged. A non-null item is assigned as
            // it is.
            if (testItem == null)
            {
                var strTableName = isParsedTable ? TestTableName.TABLEPARSED : TestTableName.TABLEUNPARSED;
                if (TestDataSet.Tables[strTableName].DefaultView.Count > 0)
                {
                    SelectedTestItem = TestDataSet.Tables[strTableName].DefaultView[0];
                }
            }
            else
            {
                SelectedTestItem = testItem;
            }
        }
        /// <summary>
        /// Gets the selected unparsed test item.
        /// </summary>
        public object SelectedTestItem
        {
            get { return selectedTestItem; }
            set
            {
                // Only a different object triggers storing, scrolling, recomputing and
                // notification. Command states are recomputed on every assignment, including
                // repeats and null.
                if (selectedTestItem != value)
                {
                    selectedTestItem = value;
                    processSelectedItem();
                    FirePropertyChanged("SelectedTestItem");
                }
                // Nothing selected disables Delete and DeleteAll. The step command additionally
                // needs the first StepToNext agent enabled and a valid definition.
                Delete.IsEnabled = DeleteAll.IsEnabled = (value != null);
                stepToNextChangedCommand.IsEnabled = value != null && (((CompositeCommand)DefinitionCommands.StepToNext).RegisteredCommands[0] as AgentCommand2).IsEnabled && DefinitionPM.IsValid;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TestingPresenter"/> is is need sens.
        /// </summary>
        /// <value>
        /// <c>true</c> if is need sens; otherwise, <c>false</c>.
        /// </value>
        public bool IsNeedSens
        {
            get
            {
                return this.isNeedSens;
            }
            // Notifies only on change. UpdateSensAndRuleStatus sets this during each generation.
            private set
            {
                if (isNeedSens != value)
                {
                    isNeedSens = value;
                    FirePropertyChanged("IsNeedSens");
                }
            }
        }

        /// <summary>
        /// Gets the sensitivities.
        /// </summary>
        public IList<int> Sensitivities
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets Sensitivity
        /// </summary>
        public int SelectedSensitivity
        {
            get
            {
                return this.selectedSensitivity;
            }
            // Sensitivity is part of the cache key, so changing it recomputes and caches a
            // separate result.
            set
            {
                if (this.selectedSensitivity != value)
                {
                    this.selectedSensitivity = value;
                    FirePropertyChanged("SelectedSensitivity");
                    this.UpdateResult();
                }
            }
        }

        public bool IsNeedRule
        {
            get { return this.isNeedRule; }
            // Notifies only on change. UpdateSensAndRuleStatus sets it alongside IsNeedSens.
            set
            {
                if (isNeedRule != value)
                {
                    this.isNeedRule = value;
                    this.FirePropertyChanged("IsNeedRule");
                }
            }
        }

        /// <summary>
        /// Gets the available rules for switching
        /// </summary>
        public ObservableCollection<string> Rules
        {
            get;
            private set;
        }

        /// <summary>
        /// The value is the rule count reported by a result; the stored ruleCount is value + 1, the
        /// size of the Rules list. The index field is written without notification, and
        /// UpdateTestingUI raises RuleIndex afterwards.
        /// </summary>
        public int RuleCount
        {
            get
            {
                return ruleCount;
            }
            set
            {
                // Read before ruleCount changes. It is true only in the initial state, where index
                // 0 was set while no rule count was known.
                bool isIndexDefault = ruleIndex == 0 && ruleCount == 0;
                // A count of 0 leaves ruleCount as it is and only moves an unset index to 0.
                if (value == 0)
                {
                    if (ruleIndex == -1)
                        ruleIndex = 0;
                }
                else
                {
                    // Growth from a fresh or default state selects value - 1, the "Default rule"
                    // slot. Otherwise the index shifts by the growth: ruleCount 3 with index 0 and
                    // a new value 4 gives ruleCount 5 and index 2.
                    var delta = ruleCount - (value + 1);
                    if (delta != 0)
                    {
                        ruleCount = value + 1;

                        // On shrinking, an unset or out-of-range index moves to value. For
                        // example, ruleCount 4 and a new value 1 give ruleCount 2 and index 1.
                        if (delta > 0)
                        {
                            if (ruleIndex == -1 || ruleIndex >= (value + 1)) ruleIndex = value;
                        }
                        else
                        {
                            if (ruleIndex == -1 || isIndexDefault) ruleIndex = value - 1;
                            else ruleIndex += Math.Abs(delta);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// We can make sure that whether test can be performed.
        /// </summary>
        public bool IsTestingAvailable
        {
            // Starts true. UpdateUnavailableInfo changes it and notifies.
            get;
            private set;
        }

        public String UnavailableInformation
        {
            get;
            private set;
        }
        #endregion

        /// <summary>
        /// Size of the rule list last derived from a result, starting at 0. It is part of the cache
        /// key string together with ruleIndex.
        /// </summary>
        private int ruleCount;

        #region INotifyPropertyChanged Members


        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion



        #region IDispose

        /// <summary>
        /// Unhooks each handler and registration made in the constructor and the node subscription,
        /// disposes the cached results, then the result presenter. It hides the progress indicator
        /// and drops the view, which makes late completions no-ops in UpdateTestingUI.
        /// </summary>
        public void Dispose()
        {
            if (null != node)
            {
                this.node.PropertyChanged -= OnNodePropertyChanged;
            }
            if (view != null)
            {
                this.view.TestValueEditEnding -= new TestValueEditEndingEventHandler(OnTestValueEditEnding);
                this.view.TestingValueDeleting -= new System.EventHandler(OnTestingValueDeleting);
            }
            if (null != resultPresenter)
            {
                resultPresenter.PropertyChanged -= new PropertyChangedEventHandler(OnResultChanged);
            }
            FendeVel.Unity.CustomizeEditors.Properties.Settings.Default.SettingsSaving -= new SettingsSavingEventHandler(OnDefaultSettingsSaving);

            svcCtmTestValue.PropertyChanged -= new PropertyChangedEventHandler(HandleSelectedItemChangeFromTestValueService);

            this.aggregator.GetEvent<DefinitionNodeParseInputChangeEvent>().Unsubscribe(OnAllowParsedInputChanged);
            this.aggregator.GetEvent<PFDNodeUpdateEvent>().Unsubscribe(OnNodePropertiesUpdated);
            this.aggregator.GetEvent<DefinitionTestInputValueUpdateEvent>().Unsubscribe(OnDefinitionTestValueUpdate);
            this.aggregator.GetEvent<DefinitionActiveChangedEvent>().Unsubscribe(OnDefinitionActiveChanged);

            ((CompositeCommand)DefinitionCommands.StepToNextChanged).UnregisterCommand(stepToNextChangedCommand);
            ((CompositeCommand)DefinitionCommands.ComparePatternTree).UnregisterCommand(comparePatternTreeCommand);
            ClearTestingCache();

            // free references
            definitionPM = null;
            resultPresenter.Dispose();
            indicPresenter.Visibility = Visibility.Collapsed;
            view.ProgressBarView = null;
            view = null;
        }
        #endregion

        /// <summary>
        /// One command per registered importer. The key picks the importer implementation from the
        /// container by name, and the display text comes from a resource format with the importer's
        /// name.
        /// </summary>
        private class ImportCommand : IVisualCommand
        {
            private string importerType;
            private TestingPresenter owner;

            public ImportCommand(TestingPresenter presenter, DataImportWizardInfo importerInfo)
            {
                owner = presenter;
                importerType = importerInfo.Key;
                Text = string.Format(Resources.CommandImportFromFmt, importerInfo.Name);
                Icon = importerInfo.Icon;
            }

            public ImageSource Icon
            {
                get;
                private set;
            }

            public bool IsChecked
            {
                get
                {
                    return false;
                }
            }

            public KeyGesture KeyGesture
            {
                get
                {
                    return null;
                }
            }

            public string KeyGestureText
            {
                get
                {
                    return null;
                }
            }

            public string Text
            {
                get;
                private set;
            }

            public string ToolTip
            {
                get;
                private set;
            }

            public Visibility Visibility
            {
                get
                {
                    return Visibility.Visible;
                }
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public event EventHandler CanExecuteChanged;

            public void Execute(object parameter)
            {

                // In parsed mode the importer gets one string field per token, named after the
                // token, so its wizard can map source columns onto token columns.
                IDataImportPresenter impPresenter = null;
                if (owner.ParsedDataColumnsMetaData != null &&
                    owner.IsParsed && owner.testModeIndex == 1)
                {
                    impPresenter = owner.container.Resolve<IDataImportPresenter>(importerType);
                    IList<IField> targetFields = new List<IField>();
                    foreach (ColumnMetaData f in owner.ParsedDataColumnsMetaData)
                    {
                        targetFields.Add(new Field()
                        {
                            ID = f.HeaderName,
                            Name = f.HeaderName,
                            Description = f.HeaderName,
                            Type = DataType.String
                        });
                    }
                    impPresenter.TargetFields = targetFields;
                }
                else
                {
                    // Outside parsed mode the multi-field importer is replaced by the single-field
                    // one, matching a table whose generation reads one value per row.
                    if (importerType == "TABLE_MULTI_FIELDS")
                    {
                        impPresenter = owner.container.Resolve<IDataImportPresenter>("TABLE_SINGLE_FIELD");
                    }
                    else
                    {
                          impPresenter = owner.container.Resolve<IDataImportPresenter>(importerType);
                    }
                  
                }
                if (impPresenter.Show())
                {
                    string tableName = GetTableName();
                    // Rows are added straight to the table, not through undoables.
                    foreach (DataRow rowView in impPresenter.ImportedTable.Rows)
                    {
                        DataRow row = owner.TestDataSet.Tables[tableName].NewRow();
                        {
                            int i = 0;
                            // The i-th imported value goes to the column given by the i-th target
                            // index. With indexes 2 and 0, imported column 0 lands in C2 and
                            // column 1 in C0.
                            foreach (int k in impPresenter.TargetFieldIndexes)
                            {
                                // An index outside the row, or more target indexes than imported
                                // values, stops the import with an error. Rows already added stay
                                // in the table but are not saved by this call.
                                if (k < row.ItemArray.Length && k >= 0 && i<rowView.ItemArray.Length)
                                {
                                    row[k] = rowView[i];
                                    i++;
                                }
                                else
                                {
                                    owner.svcMessageBox.Show(Window.GetWindow(owner.view as DependencyObject),
                                                          "Fail to import test values", 
                                                          "Import Error", 
                                                          MessageBoxButton.OK,
                                                          MessageBoxImage.Error);
                                    return;
                                }
                            }
                        }

                        owner.TestDataSet.Tables[tableName].Rows.Add(row);
                    }

                    // Commits any open grid edit before saving, so it is stored with the imported
                    // rows.
                    owner.TryToCommitUnsaveChanges();
                    owner.SaveTestingValues();
                }

            }

            private string GetTableName()
            {
                // Same rule as currentTableName.
                if (owner.IsParsed && owner.TestModeIndex == 1)
                {
                    return TestTableName.TABLEPARSED;
                }
                else
                {
                    return TestTableName.TABLEUNPARSED;
                }

            }

            public event PropertyChangedEventHandler PropertyChanged;
        }

        /// <summary>
        /// Redo inserts the rows and Undo deletes them again, both after restoring the mode
        /// captured at creation so both act on the same table.
        /// </summary>
        public class InsertTestValueUndoable : AbstractUndoable
        {
            private int savedTestModeIndex;
            private IList<KeyValuePair<int, object[]>> dataList;
            private TestingPresenter owner;
            private bool isNewRow;
            public InsertTestValueUndoable(int savedTestModeIndex, IList<KeyValuePair<int, object[]>> dataList, bool isNewRow, TestingPresenter owner)
            {
                this.savedTestModeIndex = savedTestModeIndex;
                this.dataList = dataList;
                this.owner = owner;
                this.isNewRow = isNewRow;
            }

            public override void Redo()
            {
                owner.TestModeIndex = savedTestModeIndex;
                owner.OperationBulkAdd(this.dataList, this.isNewRow);
            }


            public override void Undo()
            {
                owner.TestModeIndex = savedTestModeIndex;
                owner.OperationBulkDelete(this.dataList);
            }

        }

        /// <summary>
        /// The mirror of InsertTestValueUndoable: Redo deletes and Undo re-inserts the captured
        /// item arrays. Callers pass false for isNewRow, so an undone delete saves at once instead
        /// of opening an edit.
        /// </summary>
        public class DeleteTestValueUndoable : AbstractUndoable
        {
            private int savedTestModeIndex;
            private IList<KeyValuePair<int, object[]>> dataList;
            private TestingPresenter owner;
            private bool isNewRow;

            public DeleteTestValueUndoable(int savedTestModeIndex, IList<KeyValuePair<int, object[]>> dataList, bool isNewRow, TestingPresenter owner)
            {
                this.savedTestModeIndex = savedTestModeIndex;
                this.dataList = dataList;
                this.owner = owner;
                this.isNewRow = isNewRow;
            }

            public override void Redo()
            {
                owner.TestModeIndex = savedTestModeIndex;
                owner.OperationBulkDelete(this.dataList);
            }


            public override void Undo()
            {
                owner.TestModeIndex = savedTestModeIndex;
                owner.OperationBulkAdd(this.dataList, this.isNewRow);
            }

        }

        /// <summary>
        /// Keeps the table name rather than the mode, with the Rows and column positions. Redo
        /// writes the new text and Undo the old, both through OperationUpdate, which saves and
        /// publishes the update event.
        /// </summary>
        public class UpdateTestValueUndoable : AbstractUndoable
        {
            private string tableName;
            private int rowIndex;
            private int cellIndex;
            private string oldData;
            private string newData;
            private TestingPresenter owner;

            public UpdateTestValueUndoable(string tableName, int rowIndex, int cellIndex, string oldData, string newData, TestingPresenter owner)
            {
                this.tableName = tableName;
                this.rowIndex = rowIndex;
                this.cellIndex = cellIndex;
                this.oldData = oldData;
                this.newData = newData;
                this.owner = owner;
            }

            public override void Redo()
            {
                owner.OperationUpdate(this.tableName, this.rowIndex, this.cellIndex, this.newData);
            }


            public override void Undo()
            {
                owner.OperationUpdate(this.tableName, this.rowIndex, this.cellIndex, this.oldData);
            }

        }
    }
}
