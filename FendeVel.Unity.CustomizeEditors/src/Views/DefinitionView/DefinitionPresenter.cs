/*
 * Coordinates one definition editor made of a PFD diagram, a usages list, a settings pane and two
 * framed side panels for properties and testing. The constructor places the child views into named
 * regions, resolves a DefinitionPM, loads it and hands that one instance to each child presenter
 * and view. Model property-change notifications are routed into the child presenters, and the
 * checked state of the panel toggle commands is saved to application settings and read back here
 * to reopen the panels. Aggregator events track whether this definition is active and keep the
 * categories dialog current. Dispose undoes the region, command, key-binding and event hookups in
 * a set order and disposes the child presenters.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using System.Linq;

using FendeVel.Framework.Commands;
using FendeVel.Framework.Views;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Framework.Views.Help;
using FendeVel.Framework.Logging;

using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Logging;

using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.Views.PFDView;
using FendeVel.Unity.CustomizeEditors.Views.PropertiesView;
using FendeVel.Unity.CustomizeEditors.Views.TestingView;
using FendeVel.Unity.CustomizeEditors.Views.TestResultView;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Miscellaneous;

using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageView;
using FendeVel.Unity.QualityKnowledgeBases.Views.DefinitionListDialog;
using FendeVel.Unity.QualityKnowledgeBases.Events;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionView
{
    public class DefinitionPresenter : IDefinitionPresenter, IViewPresenter, IDisposable
    {
        /// <summary>
        /// The logger is static and named after the declaring type's namespace, so every instance
        /// shares it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        #region Construct
        private IUnityContainer container = null;
        private ICustomizeDataAccessService svcData = null;
        private IUndoManager mgrUndo = null;        

        private ICommands commands = null;
        private IDefinitionCommands defCommands = null;
        private IMessageBoxService msgSvc = null;
        private IEventAggregator aggregator = null;
        private IIconService svcIcons = null;
        private IQKBLocaleService svcLocale = null;
        private IQKBErrorService svcError = null; 

        private IDefinitionView view = null;
        private IDefinitionSettingView settingsView = null;
        private IRegionManager mgrRegions = null;

        private IPFDPresenter pfdPst = null;
        private IUsagePresenter usagePresenter = null;
        private IPropertiesPresenter propPst = null;
        private ITestingPresenter testPst = null;

        private SubregionFramePresenter propFramePresenter = null;
        private SubregionFramePresenter testFramePresenter = null;

        private DefinitionPM viewModel = null;

        private AgentCommand2 ShowTestViewCmd = null;
        private AgentCommand2 ShowPropViewCmd = null;
        private ShowCategoriesDialogPresenter showCategoriesDialogPresenter;
        private AgentCommand2 showCategoriesCommand = null;

        private AgentCommand2 cmdHelp = null;

        private bool isActive = false;

        /// <summary>
        /// The constructor's entity parameter is not stored: each read goes to svcData.Entity, so
        /// the value is whatever the data service holds at that moment.
        /// </summary>
        private IEntity entity
        {
            get
            {
                return (this.svcData.Entity);
            }
        }

        /// <summary>
        /// Assignment order matters: svcData must be set before the usage presenter reads
        /// this.entity, and the container must be set before the child presenters and the model are
        /// resolved from it.
        /// </summary>
        public DefinitionPresenter(
            IEntity entity,
            ICustomizeDataAccessService svcData,
            IQKBLocaleService svcLocale,
            IQKBErrorService svcError,
            IUnityContainer container,
            IUndoManager mgrUndo,
            ICommands commands,
            IDefinitionCommands defCommands,
            IMessageBoxService msgSvc,
            IEventAggregator aggregator,
            IIconService svcIcons,
            IRegionManager mgrRegions,
            IDefinitionView view,
            IDefinitionSettingView settingsView,
            IPFDPresenter pfdPrsenter,
            IUsagePresenter usagePresenter)
        {
            this.svcData = svcData;
            this.svcLocale = svcLocale;
            this.svcError = svcError;
            this.container = container;
            this.commands = commands;
            this.defCommands = defCommands;
            this.msgSvc = msgSvc;
            this.aggregator = aggregator;
            this.svcIcons = svcIcons;

            this.view = view;
            this.settingsView = settingsView;
            this.mgrRegions = mgrRegions;
            this.usagePresenter = usagePresenter;
            // this.entity reads through svcData, which was assigned a few lines above.
            this.usagePresenter.QKBEntity = this.entity;

            this.pfdPst = pfdPrsenter;
            // A double-click in the diagram opens the properties panel and focuses it (see
            // OnNodeDoubleClicked).
            this.pfdPst.NodeDoubleClicked += new EventHandler(OnNodeDoubleClicked);

            this.mgrUndo = mgrUndo; 

            this.view.RegionManager = this.mgrRegions;
            // here, we manually add the usageview added to the view region for usages
            this.mgrRegions.Regions[ViewRegionNames.UsagesRegion].Add(this.usagePresenter.View);
            this.mgrRegions.Regions[ViewRegionNames.SettingRegion].Add(this.settingsView);
            this.mgrRegions.Regions[ViewRegionNames.PFDRegion].Add(this.pfdPst.View);

            this.propPst = this.container.Resolve<IPropertiesPresenter>();
            this.testPst = this.container.Resolve<ITestingPresenter>();

            // Each frame gets three regions (content, dock and close), and Visual is the child
            // presenter it hosts.
            this.propFramePresenter = new SubregionFramePresenter(this.container, 
                this.mgrRegions.Regions[ViewRegionNames.PropertiesRegion],
                this.mgrRegions.Regions[ViewRegionNames.SubviewPropDockRegion],
                this.mgrRegions.Regions[ViewRegionNames.SubviewPropCloseRegion]);
            this.propFramePresenter.Visual = this.propPst;

            this.testFramePresenter = new SubregionFramePresenter(this.container,
                this.mgrRegions.Regions[ViewRegionNames.TestRegion],
                this.mgrRegions.Regions[ViewRegionNames.SubviewTestingDockRegion],
                this.mgrRegions.Regions[ViewRegionNames.SubviewTestingCloseRegion]);
            this.testFramePresenter.Visual = this.testPst;

            // When a frame closes for any reason, these handlers clear IsChecked on the matching
            // toggle command, so the button state follows the panel.
            this.propFramePresenter.Closed += new EventHandler(OnPropFramePresenterClosed);
            this.testFramePresenter.Closed += new EventHandler(OnTestFramePresenterClosed);


            // using the container to create the presentation model
            // container provides the ICustomizeDataAccessService object
            viewModel = this.container.Resolve<DefinitionPM>();
            viewModel.LoadData();        // 导入数据
            // The subscription comes after LoadData, so property changes raised during loading
            // reach no handler here.
            viewModel.PropertyChanged += new PropertyChangedEventHandler(OnViewModelPropertyChanged);

            // initialize commands
            InitCommands();

            // The same DefinitionPM instance is shared by the diagram, the testing presenter, the
            // settings view and the main view.
            pfdPst.Model = viewModel;
            testPst.DefinitionPM = viewModel;
            this.settingsView.Model = viewModel;
            this.view.Model = viewModel;
            this.view.Commands = this.defCommands;
            
            // 后续处理command
            this.defCommands.ShowPropView.PropertyChanged += new PropertyChangedEventHandler(OnShowPropViewChanged);
            this.defCommands.ShowTestView.PropertyChanged += new PropertyChangedEventHandler(OnShowTestViewChanged);

            // ExecuteShowPropView is a toggle, so this opens the panel only if its frame is not
            // already visible.
            if (Properties.Settings.Default.IsShowDEPropertyPanel)
            {
                ExecuteShowPropView();
            }

            if (Properties.Settings.Default.IsShowDETestPanel)
            {
                ExecuteShowTestView();
            }

            // 需要显示快捷方式
            this.commands.AddKeyBinding(this.pfdPst.View, this.defCommands.Remove);

            // event 
            this.aggregator.GetEvent<DefinitionActiveChangedEvent>().Subscribe(this.OnDefinitionActiveChanged);
            // ThreadOption.UIThread delivers the test-result notification on the UI thread, which
            // the dialog update needs.
            this.aggregator.GetEvent<DefinitionTestResultUpdatedEvent>().Subscribe(OnDefinitionTestResultUpdated, ThreadOption.UIThread);
           
            // for discaring changes use
            mgrUndo.PropertyChanged += HandleUndoManagerPropertyChanges;
        }

        /// <summary>
        /// Ignores senders other than this.mgrUndo. When CanUndo or CanRedo changes while the undo
        /// manager is disabled, the editor switches back to the first tab.
        /// </summary>
        protected void HandleUndoManagerPropertyChanges(Object src, PropertyChangedEventArgs e)
        {
            if (src == this.mgrUndo)
            {
                if (e.PropertyName == "CanUndo" || e.PropertyName == "CanRedo")
                {
                    if (!this.mgrUndo.IsEnabled)
                    {
                        if (viewModel.SelectedTabIndex != 0)
                            viewModel.SelectedTabIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the properties frame and checks its toggle only if the frame is hidden. Focus
        /// moves to the properties UI either way.
        /// </summary>
        private void OnNodeDoubleClicked(object sender, EventArgs e)
        {
            if (!propFramePresenter.IsVisible)
            {
                propFramePresenter.Show();
                defCommands.ShowPropView.IsChecked = true;
            }

            propPst.FocusUI();
        }

        /// <summary>
        /// A "Close" notification from the categories dialog re-enables the show-categories
        /// command.
        /// </summary>
        private void OnShowCategoriesDialogPresenterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Close")
            {
                showCategoriesCommand.IsEnabled = true;
            }
        }

        /// <summary>
        /// Runs only while the dialog exists and is open. It computes the result from the first
        /// test input value and the testing sensitivity, so TestInputValues must hold at least one
        /// element.
        /// </summary>
        private void RefreshCategoriesDialog()
        {
            if (showCategoriesDialogPresenter != null && showCategoriesDialogPresenter.IsOpen)
                showCategoriesDialogPresenter.Result = viewModel.MorphNode.GetTestResult(testPst.TestInputValues[0].ToString(), testPst.Sensitivity);
        }

        /// <summary>
        /// If no dialog exists yet, one is created and subscribed. If the current dialog is closed,
        /// the handler is moved to a freshly resolved instance, which is shown and then filled with
        /// the current result, so each opening uses a new presenter. If a dialog is already open,
        /// nothing happens.
        /// </summary>
        private void ExecuteShowCategories()
        {
            if (showCategoriesDialogPresenter == null)
            {
                showCategoriesDialogPresenter = container.Resolve<ShowCategoriesDialogPresenter>();
                showCategoriesDialogPresenter.PropertyChanged += new PropertyChangedEventHandler(OnShowCategoriesDialogPresenterPropertyChanged);
            }

            if (!showCategoriesDialogPresenter.IsOpen)
            {
                showCategoriesDialogPresenter.PropertyChanged -= OnShowCategoriesDialogPresenterPropertyChanged;
                showCategoriesDialogPresenter = container.Resolve<ShowCategoriesDialogPresenter>();
                showCategoriesDialogPresenter.PropertyChanged += new PropertyChangedEventHandler(OnShowCategoriesDialogPresenterPropertyChanged);
                showCategoriesDialogPresenter.Show();
                RefreshCategoriesDialog();
            }            
        }

        #region misc private methods
        /// <summary>
        /// Each local AgentCommand2 is registered on a composite command from defCommands or
        /// commands. Dispose unregisters the same instances.
        /// </summary>
        private void InitCommands()
        {
            this.ShowPropViewCmd = new AgentCommand2(this.ExecuteShowPropView, true);
            this.ShowTestViewCmd = new AgentCommand2(this.ExecuteShowTestView, true);
            
            this.ShowPropViewCmd.IsActive = true;
            this.ShowTestViewCmd.IsActive = true;


            this.defCommands.ShowPropView.RegisterCommand(this.ShowPropViewCmd);
            this.defCommands.ShowTestView.RegisterCommand(this.ShowTestViewCmd);


            showCategoriesCommand = new AgentCommand2(this.ExecuteShowCategories, true);
            showCategoriesCommand.IsActive = true;
            defCommands.ShowCategories.RegisterCommand(showCategoriesCommand);


            this.cmdHelp = new AgentCommand2(this.ExecuteHelp, true);
            // Help starts inactive and follows IsActive from DefinitionActiveChangedEvent in
            // OnDefinitionActiveChanged.
            this.cmdHelp.IsActive = false;
            this.commands.ContextHelp.RegisterCommand(this.cmdHelp);
        }

         /// <summary>
        /// Toggle the state between shown/hide
        /// </summary>
        private void ExecuteShowPropView()
        {
            // Closing does not clear IsChecked here. The frame's Closed event reaches
            // OnPropFramePresenterClosed, which clears it.
            if (this.propFramePresenter.IsVisible)
            {
                this.propFramePresenter.Close();
            }
            else
            {
                this.propFramePresenter.Show();
                defCommands.ShowPropView.IsChecked = true;
            }
        }

        /// <summary>
        /// Toggle the state between shown/hide
        /// </summary>
        private void ExecuteShowTestView()
        {
            // Same toggle as ExecuteShowPropView. OnTestFramePresenterClosed clears IsChecked when
            // the frame closes.
            if (this.testFramePresenter.IsVisible)
            {
                this.testFramePresenter.Close();
            }
            else
            {
                this.testFramePresenter.Show();
                defCommands.ShowTestView.IsChecked = true;
            }
        }


        /// <summary>
        /// A help presenter is resolved on each call and opened on a fixed page of the custom
        /// editors help book.
        /// </summary>
        private void ExecuteHelp()
        {
            IHelpPresenter qkbHelp = container.Resolve<IHelpPresenter>();
            qkbHelp.Book = HelpBooks.CustomEditors;
            qkbHelp.File = "DMCust_Cstm_11000.html";
            qkbHelp.Show();
        }
        #endregion

        #region IViewPresenter
        /// <summary>
        /// Exposes the definition view itself, which Refresh also uses to find the owner window for
        /// its warning box.
        /// </summary>
        public object View
        {
            get
            {
                return this.view;
            }
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// The Closed handlers and the IsChecked handlers are removed before the frames are closed,
        /// so closing the panels during teardown does not clear the toggles and does not overwrite
        /// the saved panel visibility. The next editor can then reopen the same panels.
        /// </summary>
        public void Dispose()
        {
            this.mgrRegions.Regions[ViewRegionNames.UsagesRegion].Remove(this.usagePresenter.View);
            this.mgrRegions.Regions[ViewRegionNames.SettingRegion].Remove(this.settingsView);
            this.mgrRegions.Regions[ViewRegionNames.PFDRegion].Remove(this.pfdPst.View);

            this.defCommands.ShowPropView.PropertyChanged -= OnShowPropViewChanged;
            this.defCommands.ShowTestView.PropertyChanged -= OnShowTestViewChanged;

            this.commands.RemoveKeyBinding(this.pfdPst.View, this.defCommands.Remove);

            this.defCommands.ShowPropView.UnregisterCommand(ShowPropViewCmd);
            this.defCommands.ShowTestView.UnregisterCommand(ShowTestViewCmd);

            this.commands.ContextHelp.UnregisterCommand(this.cmdHelp);

            // The model is unhooked and detached from the child presenters before it is disposed,
            // so no handler here and no child presenter refers to it afterwards.
            this.viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            this.pfdPst.Model = null;
            this.testPst.DefinitionPM = null;
            viewModel.Dispose();
            viewModel = null;

            propFramePresenter.Closed -= OnPropFramePresenterClosed;
            testFramePresenter.Closed -= OnTestFramePresenterClosed;

            propFramePresenter.Close();
            testFramePresenter.Close();
            propFramePresenter.Dispose();
            testFramePresenter.Dispose();
            
            ((IDisposable)propPst).Dispose();
            ((IDisposable)testPst).Dispose();
            ((IDisposable)pfdPst).Dispose();
            ((IDisposable)usagePresenter).Dispose();

            // Setting these to null clears the views' bindings to the disposed model. For the
            // settings view this empties its DataContext.
            view.Commands = null;
            view.Model = null;
            settingsView.Model = null;

            defCommands.ShowCategories.UnregisterCommand(showCategoriesCommand);

            // event
            aggregator.GetEvent<DefinitionActiveChangedEvent>().Unsubscribe(this.OnDefinitionActiveChanged);

            mgrUndo.PropertyChanged -= HandleUndoManagerPropertyChanges;
        }

        /// <summary>
        /// Keeps the toggle unchecked when the properties frame is closed from its own close
        /// region.
        /// </summary>
        private void OnPropFramePresenterClosed(object sender, EventArgs e)
        {
            defCommands.ShowPropView.IsChecked = false;
        }

        private void OnTestFramePresenterClosed(object sender, EventArgs e)
        {
            defCommands.ShowTestView.IsChecked = false;
        }
        #endregion

        #region ViewModel changed
        /// <summary>
        /// Routes model notifications by property name: node selection goes to the side panels,
        /// path requests sync the diagram in both directions, and validity changes the step
        /// command's enabled state.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedNode")
            {
                // If the selected node is not an INodePM, both panels receive null.
                INodePM model = viewModel.SelectedNode as INodePM;
                    
                // The tries are nested. A failure in the properties panel skips the testing
                // update, while a failure in the testing panel is reported on its own after the
                // properties panel has been updated.
                try
                {
                    propPst.Node = model;
                    try
                    {
                        testPst.Node = model;
                    }
                    catch (Exception ex)
                    {
                        svcError.PromptException("Error", "Failed to update testing view: Error - {0}.", ex, MessageBoxButton.OK);
                        log.Error("In DefinitionPresenter: update testing view - " + ex.ToString());  // LOG
                    }
                }
                catch (Exception ex)
                {
                    svcError.PromptException("Error", "Failed to update property view: Error - {0}.", ex, MessageBoxButton.OK);
                    log.Error("In DefinitionPresenter: update property view - " + ex.ToString());  // LOG
                }
            }
            else if (e.PropertyName == "EditFileCommandList")
            {
                view.OpenQKBFileCommands = viewModel.EditFileCommandList;                
            }
            else if (e.PropertyName == "NeedUpdateSelectedNodePath")
            {
                // "NeedUpdateSelectedNodePath" pulls the diagram's path into the model.
                // "NeedUpdateSelectedNode" below pushes the model's path into the diagram.
                viewModel.SelectedNodePath = pfdPst.SelectedPath;
            }
            else if (e.PropertyName == "NeedUpdateSelectedNode")
            {
                pfdPst.SelectedPath = viewModel.SelectedNodePath;
            }
            else if (e.PropertyName == "StepToChangedCommand" || e.PropertyName == "IsValid")
            {
                ((AgentCommand2)this.defCommands.StepToNextChanged.RegisteredCommands[0]).IsEnabled =
                    ((AgentCommand2)this.defCommands.StepToNext.RegisteredCommands[0]).IsEnabled &&
                    this.testPst.IsExistTestInputValues &&
                    this.viewModel.IsValid;
            }
            else if (e.PropertyName == "EditNote")
            {
                this.propPst.FocusUI();
            }
        }
        #endregion

        #region control bar commands
        private void OnShowPropViewChanged(object sender, PropertyChangedEventArgs e)
        {
            // The tooltip offers "hide" while the panel is checked and "show" otherwise. Settings
            // are saved only when the stored value differs, so repeated notifications do not write
            // the file again.
            if (e.PropertyName == "IsChecked")
            {
                // set tooltip
                this.defCommands.ShowPropView.ToolTip = defCommands.ShowPropView.IsChecked ? Properties.Resources.CommandHidePropViewTip : Properties.Resources.CommandShowPropViewTip;

                // save it to settings
                if (Properties.Settings.Default.IsShowDEPropertyPanel != defCommands.ShowPropView.IsChecked)
                {
                    Properties.Settings.Default.IsShowDEPropertyPanel = defCommands.ShowPropView.IsChecked;
                    Properties.Settings.Default.Save();
                }
            }
        }

        private void OnShowTestViewChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsChecked")
            {
                //  set tooltip
                this.defCommands.ShowTestView.ToolTip = defCommands.ShowTestView.IsChecked ? Properties.Resources.CommandHideTestViewTip : Properties.Resources.CommandShowTestViewTip;

                // save it to settings
                if (Properties.Settings.Default.IsShowDETestPanel != defCommands.ShowTestView.IsChecked)
                {
                    Properties.Settings.Default.IsShowDETestPanel = defCommands.ShowTestView.IsChecked;
                    Properties.Settings.Default.Save();
                }
            }
        }
        #endregion

        #region DefinitionActiveChanged event subscribe
        /// <summary>
        /// Only events for this presenter's entity count. Any change in activity, on or off,
        /// updates the help command and cancels an open categories dialog. isActive also decides in
        /// RefreshAll whether usages refresh at once.
        /// </summary>
        private void OnDefinitionActiveChanged(DefinitionActiveChangedEventArgs args)
        {
            //keep track the global state in case it mismatches with the local cached
            if (args.Definition == this.entity)
            {
                this.isActive = args.IsActive;
                this.cmdHelp.IsActive = args.IsActive;
                if (showCategoriesDialogPresenter != null && showCategoriesDialogPresenter.IsOpen)
                    showCategoriesDialogPresenter.Cancel.Execute(null);
            }
        }

        /// <summary>
        /// New test results for this entity recompute the categories result if that dialog is open.
        /// </summary>
        private void OnDefinitionTestResultUpdated(IEntity entity)
        {
            if (this.entity == entity)
            {
                RefreshCategoriesDialog();
            }
        }
        #endregion

        #endregion

        #region IDefinitionPresenter
        /// <summary>
        /// Any exception from the model's Save is logged and turned into false.
        /// </summary>
        public bool Save()
        {
            bool done = false;
            try
            {
                done = this.viewModel.Save();
            }
            catch (Exception e)
            {
                log.ErrorFormat("Error occurred while Save Definition {0} : {1}", this.viewModel.Name, e.ToString());
                done = false;
            }
            return done;
        }

        /// <summary>
        /// Usages are refreshed at once only when this definition is active and tab 2 is shown.
        /// Otherwise they are marked dirty for later. Because of the short-circuit &amp;&amp;, the
        /// model is refreshed only when the usage step did not throw. For example, if the usage
        /// step throws, done stays false and the method returns false without calling
        /// viewModel.Refresh.
        /// </summary>
        public bool RefreshAll()
        {
            bool done = false;
            try
            {
                usagePresenter.QKBEntity = entity;

                if (isActive && viewModel.SelectedTabIndex == 2)
                {
                    usagePresenter.Refresh();
                }
                else
                {
                    usagePresenter.IsDirty = true;
                }

                done = true;
            }
            catch (Exception e)
            {
                log.ErrorFormat("Error occurred while Refresh Usage for {0} : {1}", this.viewModel.Name, e.ToString());
            }
            return done && this.viewModel.Refresh();
        }

        public bool Refresh()
        {
            // Unsaved work means either an undo history or a change the undo manager cannot track.
            var existChanged = mgrUndo.CanUndo || ExistNonUndoableChanged;

            // Tab 0 refreshes the model, asking first if there is unsaved work, and Cancel returns
            // false. Tab 2 refreshes usages. Any other tab does nothing and reports success.
            switch (viewModel.SelectedTabIndex)
            {
                case 0:
                    if (existChanged)
                    {
                        if (msgSvc.Show(Window.GetWindow(View as DependencyObject),
                            string.Format(FendeVel.Unity.Common.Properties.Resources.AbstractEditorPresenterRefreshWarningMessage, entity.Name),
                            FendeVel.Unity.Common.Properties.Resources.AbstractEditorPresenterRefreshWarningTitle,
                            MessageBoxButton.OKCancel, MessageBoxImage.Warning) != MessageBoxResult.OK) return false;


                        // Only after a successful refresh is the non-undoable flag cleared, the
                        // event published and the undo history dropped. A failed refresh leaves
                        // all three as they were and returns false.
                        if (viewModel.Refresh())
                        {
                            viewModel.ExistNonUndoableChanged = false;

                            aggregator.GetEvent<DefinitionExistNonUndoableChangedEvent>().Publish(entity as IQKBDefinition);
                            mgrUndo.Clear();

                            return true;
                        }

                        return false;
                    }
                    else
                    {
                        return viewModel.Refresh();
                    }
               
                case 2:
                    usagePresenter.Refresh();
                    return true;

                
                default:
                    return true;
            }
        }

        /// <summary>
        /// The undo history is always cleared first. A definition on disk is reloaded and the
        /// result is true. One not on disk is deleted: directly if IsRemovable is true, or, if not,
        /// after the user confirms the list of usages and none of the definitions using it is open.
        /// For example, if two usages exist and one definition using it is open, the user sees an
        /// error and false is returned.
        /// </summary>
        public bool DiscardChanges()
        {
            bool done = true;

            this.mgrUndo.Clear();
 

            // Every cast here to IQKBDefinition assumes the entity is one, or the calls receive
            // null.
            if (svcLocale.ExistsOnDisk((entity as IQKBDefinition)))
            {
                (entity as IQKBDefinition).Reload();              
            }
            else
            {                                
                if (!((entity as IQKBDefinition).IsRemovable))
                {


                    IList<Usage> usages = null;
                    IList<IQKBEntity> dependcyList = new List<IQKBEntity>();
                    // The wait cursor is shown only while FindUsage runs and is reset when the
                    // using block disposes it.
                    using (new WaitCursor())
                    {
                        usages = svcLocale.FindUsage((entity as IQKBDefinition));
                    }

                    // With no usages, done stays true and the definition is deleted without a
                    // dialog.
                    if ((usages != null) && (usages.Count > 0))
                    {
                        // The definitions that use this one, for the opened-entity check below.
                        foreach (Usage usage in usages)
                        {
                            if (usage.DefinitionType.HasValue)
                            {
                                // Looks up the definition that uses this one by name among that
                                // usage's locale and type. Usages without a DefinitionType, or
                                // with no matching name, add nothing to dependcyList.
                                IQKBDefinition by = svcLocale.GetDefinitions(usage.Locale, usage.DefinitionType.Value, false)
                                    .FirstOrDefault(def => def.Name == usage.DefinitionName);
                                if (by != null)
                                {
                                    dependcyList.Add(by);
                                }
                            }
                        }
                        IDefinitionListDialogPresenter dialog = container.Resolve<IDefinitionListDialogPresenter>();
                        dialog.Title = FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.DeleteDefinitionConfirmDialogTitle;
                        dialog.OKText = FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.DeleteDefinitionConfirmDialogOKText;
                        dialog.Label = string.Format(FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.DeleteDefinitionConfirmDialogLabel, (entity as IQKBDefinition).Name);
                        dialog.Items = usages;

                        if (dialog.Show())
                        {
                            // The delete is refused if any currently opened entity is one of the
                            // definitions that use this one.
                            if (this.svcLocale.OpenedQBKEntities.FirstOrDefault(entity => dependcyList.Contains(entity)) != null)
                            {
                                msgSvc.Show(FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.QualityKnowledgeBaseCommandsDeleteErrorMsg,
                                    FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.DeleteDefinitionFailedDialogTitle,
                                    MessageBoxButton.OK, MessageBoxImage.Error);
                                done = false;
                            }
                            else
                            {
                                done = true;
                            }
                        }
                        else
                        {
                            done = false;
                        }
                    }
                }
                // Reached with done true when the definition is removable, has no usages, or the
                // user confirmed and no dependent definition is open.
                if (done)
                {
                    done = svcLocale.Delete((entity as IQKBDefinition));
                    if (done)
                    {
                        // The deletion event is published only after svcLocale.Delete succeeds.
                        this.aggregator.GetEvent<QKBEntityDeletedEvent>().Publish(entity as IQKBEntity);
                    }
                }
            }

            return done;
        }

        /// <summary>
        /// This and the members below pass straight through to the current view model, so they must
        /// not be called after Dispose sets it to null.
        /// </summary>
        public bool IsMultiDirty
        {
            get
            {
                return this.viewModel.IsMultiDirty;
            }
            set
            {
                this.viewModel.IsMultiDirty = value;
            }
        }

        public bool ExistNonUndoableChanged
        {
            get
            {
                return viewModel.ExistNonUndoableChanged;
            }
            set
            {
                viewModel.ExistNonUndoableChanged = value;
            }
        }

        public bool ExistInvalideNodes
        {
            get
            {
                return viewModel.ExistInvalideNodes;
            }
        }

        public void DeleteAllInvalidNodes()
        {
            viewModel.DeleteAllInvalidNodes();
        }

        public void SetModifier(string modifier)
        {
            viewModel.SetModifier(modifier);
        }

        public string GetModifier()
        {
            return viewModel.GetModifier();
        }

        /// <summary>
        /// Turns the model's transparent cover on or off.
        /// </summary>
        public void Cover(bool isCover)
        {
            viewModel.IsTransparentCoverEnabled = isCover;
        }

        public void UnloadModel()
        {
            viewModel.UnloadModel();
        }
        #endregion
    }
}
