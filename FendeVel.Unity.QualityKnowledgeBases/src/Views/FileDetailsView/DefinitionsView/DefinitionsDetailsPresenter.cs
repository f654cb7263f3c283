/*
 * Drives the definitions tab of a quality knowledge base locale. It turns the list model's state
 * into checkable filter commands (one per definition type and one per data type), toolbar and
 * context commands, and a find pane that follows the flat or grouped layout. Definition actions
 * (new, rename, duplicate, deprecate, delete) look up where a definition is used, block changes
 * that would touch definitions open in an editor, and publish aggregator events so other views
 * pick up the change. A BackgroundWorker loads the locale's load-error logs after each refresh and
 * either opens the log or enables ViewNewLog. Static fields carry the last type filter, data-type
 * filter and grouping choice from one instance to the next.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.FindPane2012;
using FendeVel.Unity.Common.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Commands;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System.Windows.Threading;
using System.Threading;
using System.ComponentModel;
using System.Linq;

using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.DefinitionsView
{
    public class DefinitionsDetailsPresenter : QKBDetailSubPresenter<IQKBDefinition>, IQKBFileDetailsPresenter
    {
        /// <summary>
        /// A checkable command bound to one filter value of type T and the shared list model.
        /// Subclasses set Text, ToolTip and Icon and override Execute to push their value into the
        /// list model. The presenter, not Execute, sets IsChecked. CanExecute is always true, there
        /// is no key gesture and the command is always visible.
        /// </summary>
        private class GroupCommand<T> : IVisualCommand
        {
            protected T type;
            protected DefinitionsListPM listPM;

            public GroupCommand(T type, DefinitionsListPM listPM)
            {
                this.type = type;
                this.listPM = listPM;
                IsChecked = false;
            }

            public System.Windows.Media.ImageSource Icon
            {
                get;
                protected set;
            }

            private bool isChecked;
            public bool IsChecked
            {
                get
                {
                    return isChecked;
                }
                set
                {
                    // PropertyChanged fires only on a real change, so unchecking every command
                    // before checking one raises events just for the ones that flip.
                    if (isChecked != value)
                    {
                        isChecked = value;
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("IsChecked"));
                        }
                    }
                }
            }

            public System.Windows.Input.KeyGesture KeyGesture
            {
                get { return null; }
            }

            public string KeyGestureText
            {
                get { return null; }
            }

            public string Text
            {
                get;
                protected set;
            }

            public string ToolTip
            {
                get;
                protected set;
            }

            public Visibility Visibility
            {
                get { return Visibility.Visible; }
            }

            #region IVisualCommand Members

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public event EventHandler CanExecuteChanged;

            /// <summary>
            /// The base does nothing; each subclass applies its own filter value.
            /// </summary>
            public virtual void Execute(object parameter)
            {
            }

            #endregion

            #region INotifyPropertyChanged Members

            public event PropertyChangedEventHandler PropertyChanged;

            #endregion
        }

        /// <summary>
        /// Filter command for one definition type. Its text comes from
        /// DefinitionsListPM.GetTypeName and is also formatted into the tooltip.
        /// </summary>
        private class GroupTypeCommand : GroupCommand<QKBDefinitionTypes>
        {
            public GroupTypeCommand(QKBDefinitionTypes type, DefinitionsListPM listPM)
                : base(type, listPM)
            {
                Text = DefinitionsListPM.GetTypeName(type);
                ToolTip = string.Format(Properties.Resources.CommandGroupByDefinitionTypeToolTipFmt, Text);
            }

            public override void Execute(object parameter)
            {
                // Changing CurrentType is what OnListPMPropertyChanged listens for to move the
                // check mark and remember the choice.
                listPM.CurrentType = type;
            }
        }

        /// <summary>
        /// Filter command for one data type, showing that data type's name, information text and
        /// type icon.
        /// </summary>
        private class GroupDataTypeCommand : GroupCommand<IQKBDataType>
        {
            private IQKBDataType dataType;

            public GroupDataTypeCommand(IQKBDataType datatype, DefinitionsListPM listPM, IQKBIconService svcQKBIcon)
                : base(datatype, listPM)
            {
                this.dataType = datatype;
                Text = datatype.Name;
                ToolTip = datatype.Information;
                Icon = svcQKBIcon.GetTypeIcon(datatype);
            }

            public IQKBDataType DataType
            {
                get { return dataType; }
            }

            public override void Execute(object parameter)
            {
                // The base field type holds the same data type passed to the constructor.
                listPM.CurrentDataType = type;
            }
        }

        /// <summary>
        /// Logger named after this class's namespace; used when duplication returns no definition.
        /// </summary>
        private static readonly FendeVel.Framework.Logging.ILog log = FendeVel.Framework.Logging.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);

        private IDefinitionsDetailsView view;
        private DefinitionsPM listPM;

        private QKBCommands qkbCommands;

        public VisualCommand NewDefinition
        {
            get;
            private set;
        }

        public VisualCommand SaveQKB
        {
            get;
            private set;
        }

        public VisualCommand ViewLog
        {
            get;
            private set;
        }

        public VisualCommand ViewNewLog
        {
            get;
            private set;
        }

        public VisualCommand ReloadQualityKnowledgeBase
        {
            get
            {
                return qkbCommands.ReloadQualityKnowledgeBase;
            }
        }

        public VisualCommand CloseQKB
        {
            get;
            private set;
        }

        public VisualCommand Help
        {
            get;
            private set;
        }

        public VisualCommand Group
        {
            get;
            private set;
        }


        public VisualCommand ManageDataTypes
        {
            get;
            private set;
        }

        public VisualCommand ContextManageDataTypes
        {
            get;
            private set;
        }

        /// <summary>
        /// Last data-type filter chosen in any instance. It is static, so a newly built presenter
        /// passes it to InitSelection and reopens with the same filter. It is written in
        /// OnListPMPropertyChanged.
        /// </summary>
        private static IQKBDataType currentDatatType = null;
        /// <summary>
        /// One filter command per definition type. The dictionary is created in InitCommands,
        /// filled in the constructor and cleared in Dispose.
        /// </summary>
        public Dictionary<QKBDefinitionTypes, IVisualCommand> TypeCommands
        {
            get;
            private set;
        }

        /// <summary>
        /// Last definition-type filter, shared across instances like currentDatatType. Until a type
        /// is chosen it holds the enum's default value.
        /// </summary>
        private static QKBDefinitionTypes currentDefType;
        /// <summary>
        /// One filter command per data type in the list model, rebuilt whenever the model reports a
        /// DataTypes change.
        /// </summary>
        public Dictionary<IQKBDataType, IVisualCommand> DataTypeCommands
        {
            get;
            private set;
        }

        public VisualCommand Deprecate
        {
            get;
            private set;
        }

        public VisualCommand UndoDeprecate
        {
            get;
            private set;
        }
        /// <summary>
        /// Grouping state remembered across instances. ExecuteGroup writes it and the constructor
        /// applies it.
        /// </summary>
        private static bool DefaultIsGroup = false;

        /// <summary>
        /// The constructor uses TypeCommands and Group, which are created in InitCommands, so it
        /// relies on that having run during base construction.
        /// </summary>
        public DefinitionsDetailsPresenter(IQKBLocale locale, IQKBLocaleService svcLocale, ICommands commands,
            QKBCommands qkbCommands, IUnityContainer container, IEventAggregator aggregator, IIconService svcIcons,
            IQKBIconService svcQKBIcons, IMessageBoxService svcMsg, IDefinitionsDetailsView view, DefinitionsPM listPM)
            : base(locale, svcLocale, commands, container, aggregator, svcIcons, svcQKBIcons, svcMsg, view, listPM)
        {
            this.view = view;

            this.listPM = listPM;
            // Restores the remembered filters before subscribing, so change notifications from the
            // restore don't reach OnListPMPropertyChanged.
            this.listPM.InitSelection(currentDatatType, currentDefType);
            this.listPM.PropertyChanged += new PropertyChangedEventHandler(OnListPMPropertyChanged);

            Title = Properties.Resources.TitleDefinitions;
            TypeNamePlural = Properties.Resources.DefinitionPluralName;
            this.qkbCommands = qkbCommands;
            // Points the shared QKB commands (save, close, reload) at this locale.
            this.qkbCommands.SelectedItems = new List<IEntity>() { this.locale };

            // Builds one GroupTypeCommand per definition type. AllDefinitions must be among them,
            // or the indexer below throws KeyNotFoundException.
            foreach (QKBDefinitionTypes type in DefinitionsListPM.PopulateDefinitionTypes())
            {
                TypeCommands.Add(type, new GroupTypeCommand(type, this.listPM));
            }
            (TypeCommands[QKBDefinitionTypes.AllDefinitions] as GroupTypeCommand).IsChecked = true;

            // The view gets its own list of the commands; the dictionary stays the lookup used to
            // move check marks.
            this.view.TypeCommands = new List<IVisualCommand>(TypeCommands.Values);
            // Applies the remembered grouping, which also sets up the matching find-pane adapter.
            UpdateGroupImpl(DefaultIsGroup);

            // Both handlers change list and command state, so they are delivered on the UI thread.
            // Dispose removes both subscriptions.
            this.aggregator.GetEvent<DataTypeUpdatedEvent>().Subscribe(new Action<IQKBLocale>(this.OnDataTypeUpdated), Microsoft.Practices.Composite.Presentation.Events.ThreadOption.UIThread);
            aggregator.GetEvent<QKBDirtyChangedEvent>().Subscribe(OnQKBDirtyChanged, Microsoft.Practices.Composite.Presentation.Events.ThreadOption.UIThread);
            // The worker is only started from ExecuteRefresh and supports cancellation through
            // Cancel and Dispose.
            getErrorLogThread = new BackgroundWorker();
            getErrorLogThread.WorkerSupportsCancellation = true;
            getErrorLogThread.DoWork += OnDoWork;
            getErrorLogThread.RunWorkerCompleted += OnRunWorkerCompleted;
        }

        #region Background handler
        /// <summary>
        /// Static, so shared by every instance. OnDoWork sets it when a load ends, Cancel waits on
        /// it, and ExecuteRefresh sets it when a load is already running.
        /// </summary>
        private static AutoResetEvent autoEvent = new AutoResetEvent(false);
        /// <summary>
        /// Requests cancellation, then blocks the calling thread under a wait cursor until OnDoWork
        /// signals. The log call itself is not interrupted, so the wait lasts as long as the load.
        /// </summary>
        public void Cancel()
        {
            getErrorLogThread.CancelAsync();

            using (new WaitCursor())
            {
                if (getErrorLogThread.IsBusy)
                {

                    autoEvent.WaitOne();
                }
            }
        }

        private BackgroundWorker getErrorLogThread;
        /// <summary>
        /// Written by OnDoWork on the worker thread and read in OnRunWorkerCompleted after the
        /// worker has finished.
        /// </summary>
        IList<ErrorLog> logs = null;

        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            // The load always runs to the end. Cancellation is checked only afterwards, so a
            // cancelled run still fetches logs but marks the result cancelled.
            logs = svcLocale.GetLoadErrorLogs(locale);
            if (getErrorLogThread.CancellationPending)
            {
                e.Cancel = true;
            }
            // Signalled whether or not the run was cancelled, so a waiting Cancel always resumes.
            autoEvent.Set();
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Acts only on a completed, uncancelled load that returned logs containing at least
            // one new entry.
            if (!e.Cancelled && logs != null)
            {
                if (logs.FirstOrDefault(o => o.IsNew) != null)
                {
                    // Deferred to ApplicationIdle so the log dialog or button change comes after
                    // pending UI work, such as the refreshed list. For example, two logs with one
                    // marked IsNew and ShowLogWhenLoading false: ViewNewLog becomes enabled and
                    // nothing opens.
                    uiDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                        new ThreadStart(() =>
                        {
                            if (Properties.Settings.Default.ShowLogWhenLoading)
                            {
                                ExecuteViewLog();
                            }
                            else
                            {
                                ViewNewLog.IsEnabled = true;
                            }
                        }));
                }
            }
        }
        #endregion

        /// <summary>
        /// A type or data-type change moves the check mark and stores the new value in the static
        /// field for later instances. A DataTypes change rebuilds the data-type commands.
        /// </summary>
        private void OnListPMPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentType")
            {
                UpdateTypeCommands();
                currentDefType = listPM.CurrentType;
            }
            else if (e.PropertyName == "CurrentDataType")
            {
                UpdateDataTypeCommands();
                currentDatatType = listPM.CurrentDataType;
            }
            else if (e.PropertyName == "DataTypes")
            {
                RefreshDataTypeCommands();
            }
        }

        /// <summary>
        /// The event is global, so it is ignored unless it concerns the same QKB (by ID). The
        /// data-type filter is cleared before the reload so a filter on a changed data type does
        /// not persist.
        /// </summary>
        private void OnDataTypeUpdated(IQKBLocale locale)
        {
            if (this.locale.QKB.ID == locale.QKB.ID)
            {
                listPM.ClearDataType();
                listPM.Refresh();
            }

        }

        /// <summary>
        /// Keeps SaveQKB enabled exactly while the current QKB is dirty, which
        /// ExecuteManageDataType also relies on.
        /// </summary>
        private void OnQKBDirtyChanged(IDMSQKB qkb)
        {
            if (locale.QKB.ID == qkb.ID)
            {
                SaveQKB.IsEnabled = svcLocale.IsCurrentQKBDirty;
            }
        }

        /// <summary>
        /// Clears the new-log state if logs are auto-shown, then detaches from the aggregator, list
        /// model and view. The commands are cleared only after the view has dropped its lists.
        /// </summary>
        public override void Dispose()
        {
            if (Properties.Settings.Default.ShowLogWhenLoading)
            {
                svcLocale.ClearNewErrorLog();
            }
            base.Dispose();
            aggregator.GetEvent<DataTypeUpdatedEvent>().Unsubscribe(new Action<IQKBLocale>(this.OnDataTypeUpdated));
            aggregator.GetEvent<QKBDirtyChangedEvent>().Unsubscribe(OnQKBDirtyChanged);
            listPM.PropertyChanged -= OnListPMPropertyChanged;
            view.DataTypeCommands = null;
            view.TypeCommands = null;
            view = null;

            TypeCommands.Clear();
            DataTypeCommands.Clear();

            // CancelAsync does not wait. Detaching the handlers keeps a load still in flight from
            // reaching OnRunWorkerCompleted after disposal.
            if (getErrorLogThread.IsBusy)
            {
                getErrorLogThread.CancelAsync();
            }
            getErrorLogThread.DoWork -= OnDoWork;
            getErrorLogThread.RunWorkerCompleted -= OnRunWorkerCompleted;

        }

        #region Init
        /// <summary>
        /// Creates every command with its initial enabled state; UpdateCommand and
        /// DisableItemCommands adjust the item commands as the selection changes.
        /// </summary>
        protected override void InitCommands()
        {
            base.InitCommands();
            NewDefinition = new VisualCommand(ExecuteNewDefinition, Properties.Resources.CommandNewDefintionText, svcQKBIcons.GetActionIcon("DefinitionNew16.png"), Properties.Resources.CommandNewDefintionToolTip);
            NewDefinition.IsEnabled = true;

            SaveQKB = new VisualCommand(ExecuteSaveQKB, Properties.Resources.CommandSaveDefinitionAndDatatypeCommandText, svcIcons.GetActionIcon("Save16.png"), Properties.Resources.CommandSaveDefinitionAndDatatypeCommandTooltip);
            // Kept in step with the dirty state by OnQKBDirtyChanged.
            SaveQKB.IsEnabled = svcLocale.IsCurrentQKBDirty;

            ViewLog = new VisualCommand(ExecuteViewLog, Properties.Resources.CommandsViewLogText, svcIcons.GetIcon("Status/StatusError16.png"), Properties.Resources.CommandsViewLogTooltipText);
            ViewLog.IsEnabled = true;

            // ViewNewLog has no text or icon. It is enabled only when a background load finds new
            // logs and disabled again when the log dialog opens.
            ViewNewLog = new VisualCommand(ExecuteViewLog);
            ViewNewLog.IsEnabled = false;

            CloseQKB = new VisualCommand(ExecuteCloseQKB, Properties.Resources.CommandCloseDefinitionAndDatatypeCommandText, svcQKBIcons.GetActionIcon("QKBClose16.png"), Properties.Resources.CommandCloseDefinitionAndDatatypeCommandTooltip);
            CloseQKB.IsEnabled = true;

            Help = new VisualCommand(ExecuteHelp, Common.Properties.Resources.CommandsContextHelpText, svcIcons.GetActionIcon("Help16.png"), Common.Properties.Resources.CommandsContextHelpText);
            Help.IsEnabled = true;

            // Deprecate and UndoDeprecate start disabled; UpdateCommand shows and enables at most
            // one of them for a single selected definition.
            Deprecate = new VisualCommand(ExecuteDeprecate, Properties.Resources.CommandDeprecateDefintionText, svcQKBIcons.GetActionIcon("Deprecate16.png"), Properties.Resources.CommandDeprecateDefintionToolTip);
            Deprecate.IsEnabled = false;

            UndoDeprecate = new VisualCommand(ExecuteUndoDeprecate, Properties.Resources.CommandUndoDeprecateDefintionText, svcQKBIcons.GetActionIcon("Deprecate16.png"), Properties.Resources.CommandUndoDeprecateDefintionToolTip);
            UndoDeprecate.IsEnabled = false;

            Group = new VisualCommand(ExecuteGroup, Properties.Resources.CommandGroupDefintionText, svcIcons.GetActionIcon("ViewTree16.png"), Properties.Resources.CommandGroupDefintionToolTip);
            Group.IsEnabled = true;

            ManageDataTypes = new VisualCommand(ExecuteManageDataType, Properties.Resources.CommandManageDataTypeText, svcIcons.GetActionIcon("ManageItems16.png"), Properties.Resources.CommandManageDataTypeToolTip);
            ManageDataTypes.IsEnabled = true;

            // Shares the action, text, icon and tooltip of ManageDataTypes but keeps its own
            // enabled and visible state for the context menu.
            ContextManageDataTypes = new VisualCommand(ExecuteManageDataType, ManageDataTypes.Text, ManageDataTypes.Icon, ManageDataTypes.ToolTip);
            ContextManageDataTypes.IsEnabled = false;

            // Created here rather than in the constructor because the constructor fills them after
            // base construction.
            TypeCommands = new Dictionary<QKBDefinitionTypes, IVisualCommand>();
            DataTypeCommands = new Dictionary<IQKBDataType, IVisualCommand>();
        }

        /// <summary>
        /// The find pane is built over the grid; UpdateGroupImpl later swaps what it searches.
        /// </summary>
        protected override IFindPanePresenter InitFindPresenter()
        {
            return container.Resolve<IFindViewsManager>().BuildForDataGrid(subView.Grid);
        }
        #endregion

        #region Commands
        private void ExecuteSaveQKB()
        {
            qkbCommands.SaveQualityKnowledgeBase.Execute(null);
        }

        /// <summary>
        /// Fetches the logs on the calling thread, separately from the background load. New entries
        /// are highlighted, the dialog is shown, then the locale service is asked to clear the
        /// new-log state.
        /// </summary>
        private void ExecuteViewLog()
        {
            IList<ErrorLog> errLogs = svcLocale.GetLoadErrorLogs(locale);
            foreach (ErrorLog log in errLogs)
            {
                log.IsHighlight = log.IsNew;
            }

            ShowLogDialog(errLogs);
            svcLocale.ClearNewErrorLog();
        }

        /// <summary>
        /// The child container registers this locale as IEntity so the resolved dialog presenter
        /// receives it. The dialog is modeless and registered with the dialog manager.
        /// </summary>
        private void ShowLogDialog(IList<ErrorLog> errorLogs)
        {
            using (IUnityContainer childContainer = container.CreateChildContainer())
            {
                childContainer.RegisterInstance<IEntity>(locale);
                var dlgPst = childContainer.Resolve<FendeVel.Unity.QualityKnowledgeBases.Views.ErrorLogDlg.IErrorLogDlgPresenter>();
                dlgPst.Logs = errorLogs;
                dlgPst.IsModal = false;
                dlgPst.Show();
                mgrDialog.Register(dlgPst);
                ViewNewLog.IsEnabled = false;
            }
        }

        private void ExecuteCloseQKB()
        {
            qkbCommands.CloseQualityKnowledgeBase.Execute(null);
        }

        private void ExecuteHelp()
        {
            var help = container.Resolve<FendeVel.Framework.Views.Help.IHelpPresenter>();
            help.Book = FendeVel.Framework.Views.Help.HelpBooks.QualityKnowledgeBaseAdministrator;
            help.File = "DMCust_QKB_Nav.html";
            help.Show();
        }

        /// <summary>
        /// Prefills the new-definition dialog from the selection and hooks CheckOverriddenIssue as
        /// its name check. For a single selected definition of data type X and type Y, with three
        /// data types in the list, the dialog starts with X and Y; with only one data type,
        /// DataType stays null.
        /// </summary>
        private void ExecuteNewDefinition()
        {
            IQKBDataType newDefinDT = GetSelectedDataType();
            QKBDefinitionTypes? newDefinType = null;
            if (view.SelectedItems.Count == 1 && (view.SelectedItems[0] is DefinitionItemPM))
            {
                newDefinType = (view.SelectedItems[0] as DefinitionItemPM).Model.DefType;
            }

            var presenter = container.Resolve<FendeVel.Unity.QualityKnowledgeBases.Views.NewDefinitionDlg.NewDefinitionDlgPresenter>();
            presenter.Commands = this;
            presenter.DataType = newDefinDT;
            presenter.DefType = newDefinType;
            presenter.Checker = CheckOverriddenIssue;
            presenter.Locale = locale;

            if (presenter.Show())
            {
                using (new WaitCursor())
                {
                    IQKBDefinition entity = presenter.NewDef;
                    if (entity != null)
                    {
                        // Opens the new definition in an editor, marks the QKB dirty and selects
                        // the definition in the list.
                        this.aggregator.GetEvent<FendeVel.Unity.Common.Events.OpenEntityEvent>().Publish(entity);
                        aggregator.GetEvent<QKBEntityDirtyChangedEvent>().Publish(
                            new EntityDirtyChangedEventArgs(QKBDirtySource.Admin, true));

                        HandleNewDefintionAdded(entity);
                    }
                }
            }
            // Drops the dialog's reference to this presenter whether or not it was confirmed.
            presenter.Commands = null;
        }

        /// <summary>
        /// Returns true when the name may be used. It looks for the definition
        /// FindOverrideWithDifferentDatatype returns; if none is found or it is removable, the name
        /// is accepted. Otherwise the user is warned about the affected definitions; cancelling
        /// returns false. After a confirmation it returns false only when an affected usage is open
        /// in an editor.
        /// </summary>
        private bool CheckOverriddenIssue(string name, IQKBDataType dataType, QKBDefinitionTypes defType)
        {
            IQKBDefinition def = listPM.FindOverrideWithDifferentDatatype(name, dataType, defType);

            if (def != null && (!def.IsRemovable))
            {
                var dlgPre = container.Resolve<FendeVel.Unity.QualityKnowledgeBases.Views.AffectedDefinitionsDialog.IAffectedDefinitionsDialogPresenter>();
                dlgPre.IsModal = true;
                dlgPre.Title = Properties.Resources.NameValidationErrorLabelOverride;
                dlgPre.Icon = svcIcons.GetSystemImage(System.Windows.MessageBoxImage.Warning);
                dlgPre.Text = string.Format(Properties.Resources.NameValidationErrorTextOverride, def.Name, def.Locale);
                dlgPre.QKBEntity = def;
                dlgPre.Filter = IsNotAffected;
                dlgPre.DialogText = string.Format(FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.AffectedDefinitionsDialogTextFmt, def.Name, def.Locale);

                if (dlgPre.Show())
                {
                    IList<Usage> usages = null;
                    IList<Usage> filteredUsages = null;
                    using (new WaitCursor())
                    {
                        usages = svcLocale.FindUsage(def);
                    }
                    if (usages != null && usages.Count > 0)
                    {
                        // Keeps usages in this locale or its descendants whose definition is
                        // currently open.
                        filteredUsages = usages.Where(usage =>
                                            {
                                                return !IsNotAffected(usage) && IsOpen(usage);
                                            }).ToList();
                    }
                    if (filteredUsages != null && filteredUsages.Count > 0)
                    {
                        var dlgPst = container.Resolve<FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog.UsageDialogPresenter>();
                        dlgPst.Title = Properties.Resources.NameValidationErrorLabelOverride;
                        dlgPst.SubTitle = string.Format(Properties.Resources.NameValidationErrorTextOverrideOpenDefinition, def.Name, def.Locale);
                        dlgPst.Items = filteredUsages;
                        dlgPst.Owner = Window.GetWindow(view as DependencyObject);
                        mgrDialog.Register(dlgPst);
                        // Queued at Loaded priority, so this method returns false to the calling
                        // dialog before the usage dialog appears, owned by the view's window.
                        uiDispatcher.BeginInvoke(DispatcherPriority.Loaded, new ThreadStart(
                        () =>
                        {
                            dlgPst.Show();
                        }));
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// True when the usage's locale is neither this locale nor, per QKBLocale.IsDescendant, a
        /// descendant of it. It serves as the warning dialog's filter and in the usage filter
        /// above.
        /// </summary>
        private bool IsNotAffected(Usage usage)
        {
            return !QKBLocale.IsDescendant(locale, usage.Locale) && (!locale.Equals(usage.Locale));
        }

        /// <summary>
        /// Assumes the first selected item is a definition, which UpdateCommand ensures by enabling
        /// Deprecate only for a single definition.
        /// </summary>
        private void ExecuteDeprecate()
        {
            var dlg = container.Resolve<DeprecateDialogPresenter>();

            DefinitionItemPM deprecateDef = view.SelectedItems[0] as DefinitionItemPM;
            // Offers every other definition with the same locale, data type and definition type,
            // sorted by name, as replacements for the user to choose.
            List<string> its = svcLocale.GetDefinitions(deprecateDef.Locale, deprecateDef.DataType, deprecateDef.DefType, false).OrderBy(item => item.Name).Select(item => item.Name).ToList();

            its.Remove(deprecateDef.Name);
            dlg.Definitions = its;
            if (dlg.Show())
            {
                using (new WaitCursor())
                {
                    deprecateDef.Deprecate(dlg.SelectedDefinitions);

                    aggregator.GetEvent<DefinitionDeprecateChangedEvent>().Publish(deprecateDef.Model);

                    aggregator.GetEvent<QKBEntityDirtyChangedEvent>().Publish(
                            new EntityDirtyChangedEventArgs(QKBDirtySource.Admin, true));
                }
                // Rechecks the selection so the visible command flips to UndoDeprecate.
                UpdateCommand();
            }
        }

        /// <summary>
        /// Reverses deprecation without a dialog, then publishes the same events as
        /// ExecuteDeprecate and refreshes the commands.
        /// </summary>
        private void ExecuteUndoDeprecate()
        {
            DefinitionItemPM deprecateDef = view.SelectedItems[0] as DefinitionItemPM;

            using (new WaitCursor())
            {
                deprecateDef.UndoDeprecae();

                aggregator.GetEvent<DefinitionDeprecateChangedEvent>().Publish(deprecateDef.Model);

                aggregator.GetEvent<QKBEntityDirtyChangedEvent>().Publish(
                        new EntityDirtyChangedEventArgs(QKBDirtySource.Admin, true));
            }
            UpdateCommand();
        }

        /// <summary>
        /// Toggles grouping and stores the result for the next instance.
        /// </summary>
        private void ExecuteGroup()
        {
            UpdateGroupImpl(!listPM.IsGrouped);
            DefaultIsGroup = listPM.IsGrouped;
        }

        /// <summary>
        /// Applies grouping to the list model, the Group check state and the view layout, then
        /// points the find pane at a flat-grid or tree-grid adapter to match. The find presenter
        /// must implement IExtendableFindPanePresenter, or the cast throws InvalidCastException.
        /// </summary>
        private void UpdateGroupImpl(bool value)
        {
            listPM.IsGrouped = value;

            Group.IsChecked = value;
            view.GroupDefsByDataType = value;
            IExtendableFindPanePresenter pst = (IExtendableFindPanePresenter)(object)findPresenter;
            ISearchable srch;
            if (!listPM.IsGrouped)
            {
                srch = new DataGridSearchableAdapter(subView.Grid);
            }
            else
            {
                srch = new TreeGridSearchableAdapter(subView.Grid);
            }
            pst.Searchable = srch;
            view.FindPane = findPresenter.View;
        }

        private void ExecuteManageDataType()
        {
            // SaveQKB is enabled only while the QKB is dirty, so data types can't be managed until
            // changes are saved.
            if (SaveQKB.IsEnabled)
            {
                svcMsg.Show(Properties.Resources.ManageDataTypeForDirtyQKBWarningMessage, Properties.Resources.Save, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            var dialogPresenter = container.Resolve<FendeVel.Unity.QualityKnowledgeBases.Views.DataTypeManager.DataTypeManagerPresenter>();
            dialogPresenter.InitDataType = GetSelectedDataType();
            dialogPresenter.Show();
        }

        #endregion

        public override string Type
        {
            get { return "Definition"; }
        }

        #region Duplicate

        /// <summary>
        /// Data-type rows can't be opened; only definition rows can.
        /// </summary>
        protected override bool CanOpen(object obj)
        {
            return obj is DefinitionItemPM;
        }

        /// <summary>
        /// Data-type rows and read-only definitions can't be deleted.
        /// </summary>
        protected override bool CanDelete(object obj)
        {
            if (!(obj is DefinitionItemPM))
            {
                return false;
            }
            return !(obj as DefinitionItemPM).IsReadOnly;
        }

        protected override string GetDefaultDuplicateName(IQKBDefinition model)
        {
            return svcLocale.CreateDefaultCopyName(model);
        }

        /// <summary>
        /// On success the copy is flagged IsNewDupped, opened, marks the QKB dirty and is selected.
        /// A null result is only logged.
        /// </summary>
        protected override void DuplicateImpl(IQKBDefinition model, string name)
        {
            IQKBDefinition dupDef = svcLocale.Duplicate(model, name);
            if (dupDef != null)
            {
                dupDef.IsNewDupped = true;
                this.aggregator.GetEvent<FendeVel.Unity.Common.Events.OpenEntityEvent>().Publish(dupDef);

                aggregator.GetEvent<QKBEntityDirtyChangedEvent>().Publish(
                            new EntityDirtyChangedEventArgs(QKBDirtySource.Admin, true));
                HandleNewDefintionAdded(dupDef);
            }
            else
            {
                log.Error("Failed to duplicate the defintion from Locale");
            }
        }
        #endregion

        /// <summary>
        /// Rereads the deprecated state of a definition row; other items are left as they are.
        /// </summary>
        protected override void Refresh(object obj)
        {
            if (obj is DefinitionItemPM)
            {
                (obj as DefinitionItemPM).UpdateIsDeprecate();
            }
        }

        /// <summary>
        /// Clears the data-type filter, reloads the list and starts a log load. BackgroundWorker
        /// throws InvalidOperationException if started while busy, so a running load is left alone
        /// and the event is signalled instead.
        /// </summary>
        protected override void ExecuteRefresh()
        {
            listPM.ClearDataType();
            listPM.Refresh();
            if (!getErrorLogThread.IsBusy)
            {
                getErrorLogThread.RunWorkerAsync();
            }
            else
            {
                autoEvent.Set();
            }
        }

        /// <summary>
        /// Attaches RenameCheck to the rename dialog. The base result must be a
        /// RenameQKBDefinitionDialogPresenter or the cast throws InvalidCastException.
        /// </summary>
        protected override Views.RenameQKBEntityDlg.IRenameQKBEntityDialogPresenter CreateRenamePresenter(PresentationModels.IListItemPM<IQKBDefinition> entityPM)
        {
            Views.RenameQKBEntityDlg.IRenameQKBEntityDialogPresenter pst = base.CreateRenamePresenter(entityPM);
            ((RenameQKBDefinitionDialogPresenter)((object)pst)).Checker = RenameCheck;
            return pst;
        }

        /// <summary>
        /// The open-usage check runs first, so the override warning only appears when no open usage
        /// has already blocked the rename.
        /// </summary>
        private bool RenameCheck(IQKBDefinition entity, string newName)
        {
            if (ExistOpenUsage(entity))
            {
                return false;
            }

            if (!CheckOverriddenIssue(newName, entity.DataType, entity.DefType))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only definitions that are not removable are checked. If any usage belongs to an open
        /// definition, the usage dialog is queued and true is returned; otherwise false.
        /// </summary>
        private bool ExistOpenUsage(IQKBDefinition definition)
        {
            if (definition != null && (!definition.IsRemovable))
            {
                IList<Usage> usages = null;
                IList<Usage> filteredUsages = null;
                using (new WaitCursor())
                {
                    usages = svcLocale.FindUsage(definition);
                }
                filteredUsages = FindOpenUsage(usages);
                if (filteredUsages != null && filteredUsages.Count > 0)
                {
                    var dlgPst = container.Resolve<FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog.UsageDialogPresenter>();
                    dlgPst.Title = Properties.Resources.QualityKnowledgeBaseCommandsRenameWarningTitle;
                    dlgPst.SubTitle = string.Format(Properties.Resources.QualityKnowledgeBaseCommandsRenameWarningMsgFmt, definition.Name, definition.Locale);
                    dlgPst.Items = filteredUsages;
                    dlgPst.Owner = Window.GetWindow(view as DependencyObject);
                    mgrDialog.Register(dlgPst);
                    uiDispatcher.BeginInvoke(DispatcherPriority.Loaded, new ThreadStart(
                    () =>
                    {
                        dlgPst.Show();
                    }));
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// usages must not be null: Enumerable.Where throws ArgumentNullException on a null source.
        /// </summary>
        private IList<Usage> FindOpenUsage(IList<Usage> usages)
        {
            IEnumerable<Usage> temp = usages.Where(usage =>
            {
                return IsOpen(usage);
            });
            return temp == null ? new List<Usage>() : temp.ToList();
        }

        /// <summary>
        /// A usage counts as open when an open definition has the same name, definition type and
        /// locale name; for example, a usage by definition "A" of type T in locale "L" matches an
        /// open definition A of type T in L.
        /// </summary>
        private bool IsOpen(Usage item)
        {
            IList<IQKBEntity> openEntities = svcLocale.OpenedQBKEntities;
            if (openEntities != null && openEntities.Count > 0)
            {
                foreach (IQKBEntity entity in openEntities)
                {
                    IQKBDefinition def = entity as IQKBDefinition;
                    if (def != null)
                    {
                        if (item.DefinitionName == def.Name && item.DefinitionType == def.DefType && item.Locale.Name == def.Locale.Name)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Names of all definitions of the same definition type in this locale.
        /// </summary>
        protected override IEnumerable<string> GetExistNames(IQKBDefinition entity)
        {
            return svcLocale.GetDefinitions(locale, entity.DefType, false).Select(def => def.Name);
        }

        /// <summary>
        /// Deletes each definition and returns what was removed. A definition already in
        /// deleteList, added as a dependant of an earlier one, is skipped. A removable definition
        /// is deleted directly. A non-removable one with no usages is refused with a message. One
        /// with usages needs confirmation and is refused if any definition using it is open.
        /// Example: deleting A used by closed B and C gives [A, B, C] once Delete(A) succeeds.
        /// </summary>
        protected override IList<IQKBEntity> DeleteItemsImpl(IList<IQKBDefinition> removedList)
        {
            List<IQKBEntity> deleteList = new List<IQKBEntity>();
            bool needSave = false;
            foreach (IQKBDefinition def in removedList)
            {
                if (!deleteList.Contains(def))
                {
                    bool doDel = true;
                    IList<Usage> usages = null;
                    IList<IQKBEntity> dependcyList = new List<IQKBEntity>();
                    if (!def.IsRemovable)
                    {
                        using (new WaitCursor())
                        {
                            usages = svcLocale.FindUsage(def);
                        }
                        if (usages != null && usages.Count > 0)
                        {
                            using (new WaitCursor())
                            {
                                foreach (var denpendcy in usages)
                                {
                                    if (denpendcy.DefinitionType.HasValue)
                                    {
                                        // Usages without a definition type are skipped.
                                        // SingleOrDefault throws InvalidOperationException if two
                                        // definitions of that type and locale share the name.
                                        var by = svcLocale.GetDefinitions(denpendcy.Locale, denpendcy.DefinitionType.Value, false)
                                                          .SingleOrDefault(defItem =>
                                                          {
                                                              return defItem.Name == denpendcy.DefinitionName;
                                                          });
                                        if (by != null)
                                        {
                                            dependcyList.Add(by);
                                        }
                                    }
                                }
                            }
                            DefinitionListDialog.IDefinitionListDialogPresenter dlgPst = container.Resolve<DefinitionListDialog.IDefinitionListDialogPresenter>();
                            dlgPst.Title = Properties.Resources.DeleteDefinitionConfirmDialogTitle;
                            dlgPst.OKText = Properties.Resources.DeleteDefinitionConfirmDialogOKText;
                            dlgPst.Label = string.Format(Properties.Resources.DeleteDefinitionConfirmDialogLabel, def.Name);
                            dlgPst.Items = usages;

                            if (dlgPst.Show())
                            {
                                if (svcLocale.OpenedQBKEntities.FirstOrDefault(entity =>
                                {
                                    return dependcyList.Contains(entity);
                                }) != null)
                                {
                                    svcMsg.Show(Properties.Resources.QualityKnowledgeBaseCommandsDeleteErrorMsg,
                                        Properties.Resources.DeleteDefinitionFailedDialogTitle,
                                        System.Windows.MessageBoxButton.OK,
                                        System.Windows.MessageBoxImage.Stop);
                                    doDel = false;
                                }
                                else
                                {
                                    doDel = true;
                                }
                            }
                            else
                            {
                                doDel = false;
                            }
                        }
                        else
                        {
                            svcMsg.Show(string.Format(Properties.Resources.DeleteDefinitionFailedDialogMsgFmt, def.Name),
                                   Properties.Resources.DeleteDefinitionFailedDialogTitle,
                                   System.Windows.MessageBoxButton.OK,
                                   System.Windows.MessageBoxImage.Stop);
                            doDel = false;
                        }
                    }

                    if (doDel)
                    {
                        if (svcLocale.Delete(def))
                        {
                            deleteList.Add(def);
                            deleteList.AddRange(dependcyList);
                            needSave = true;
                        }
                    }
                }
            }
            // Marks the QKB dirty once, and only if at least one delete succeeded.
            if (needSave)
            {
                aggregator.GetEvent<QKBEntityDirtyChangedEvent>().Publish(
                        new EntityDirtyChangedEventArgs(QKBDirtySource.Admin, true));
            }
            return deleteList;
        }

        /// <summary>
        /// Extends the base reset with the commands this presenter adds.
        /// </summary>
        protected override void DisableItemCommands()
        {
            base.DisableItemCommands();
            Deprecate.IsEnabled = false;
            UndoDeprecate.IsEnabled = false;
            ContextManageDataTypes.IsEnabled = false;
        }

        /// <summary>
        /// Hides every item command, then shows the ones that fit the selection. A single data-type
        /// row gets only ContextManageDataTypes. A single definition gets Open, Rename, Duplicate,
        /// Delete and either Deprecate or UndoDeprecate, enabled only when it is editable and not
        /// open. With several items selected, Delete needs every selected definition to qualify.
        /// </summary>
        protected override void UpdateCommand()
        {
            base.UpdateCommand();
            NewDefinition.IsEnabled = !locale.IsReadOnly;

            IList<VisualCommand> defCommands = new List<VisualCommand>() { Open, Rename, Duplicate, Delete };
            foreach (VisualCommand command in defCommands)
            {
                command.Visibility = Visibility.Collapsed;
            }
            ContextManageDataTypes.Visibility = Visibility.Collapsed;
            Deprecate.Visibility = Visibility.Collapsed;
            UndoDeprecate.Visibility = Visibility.Collapsed;

            if (view.SelectedItems != null && view.SelectedItems.Count > 0)
            {
                if (view.SelectedItems.Count == 1)
                {
                    if (view.SelectedItems[0] is DataTypeItemPM)
                    {
                        ContextManageDataTypes.IsEnabled = true;
                        ContextManageDataTypes.Visibility = Visibility.Visible;
                        return;
                    }
                    else if (view.SelectedItems[0] is DefinitionItemPM)
                    {
                        DefinitionItemPM defPM = view.SelectedItems[0] as DefinitionItemPM;
                        Open.IsEnabled = true;
                        Rename.IsEnabled = (!defPM.IsReadOnly) && (!svcLocale.OpenedQBKEntities.Contains(defPM.Model));
                        Duplicate.IsEnabled = Rename.IsEnabled;
                        Delete.IsEnabled = Rename.IsEnabled;
                        foreach (VisualCommand command in defCommands)
                        {
                            command.Visibility = Visibility.Visible;
                        }

                        VisualCommand defectCommand = defPM.IsDeprecate ? UndoDeprecate : Deprecate;
                        defectCommand.Visibility = Visibility.Visible;
                        defectCommand.IsEnabled = Rename.IsEnabled;
                        return;
                    }
                }
                else
                {
                    int defCount = 0;
                    foreach (var o in view.SelectedItems)
                    {
                        if (o is DefinitionItemPM)
                        {
                            DefinitionItemPM defPM = o as DefinitionItemPM;
                            Open.IsEnabled = true;
                            // The first definition starts the chain, and each later one can only
                            // keep Delete enabled. Three definitions with the second read-only
                            // give true, false, false.
                            Delete.IsEnabled = ((defCount == 0) || (Delete.IsEnabled)) && (!defPM.IsReadOnly) && (!svcLocale.OpenedQBKEntities.Contains(defPM.Model));
                            foreach (VisualCommand command in defCommands)
                            {
                                command.Visibility = Visibility.Visible;
                            }
                            defCount++;
                        }
                    }

                    // Unless base.UpdateCommand left Open enabled, false here means the multiple
                    // selection held no definition, only data-type rows.
                    if (!Open.IsEnabled)
                    {
                        ContextManageDataTypes.IsEnabled = true;
                        ContextManageDataTypes.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        #region helpers
        /// <summary>
        /// Returns a data type only when the list has more than one and exactly one item is
        /// selected. A definition row gives its data type and a data-type row gives itself. With a
        /// single data type, or no selection, it returns null.
        /// </summary>
        private IQKBDataType GetSelectedDataType()
        {
            IQKBDataType newDefinDT = null;
            if (listPM.DataTypes.Count > 1 && view.SelectedItems.Count == 1)
            {
                var item = view.SelectedItems[0];
                if (item is DefinitionItemPM)
                {
                    newDefinDT = (item as DefinitionItemPM).Model.DataType;
                }
                else if (item is DataTypeItemPM)
                {
                    newDefinDT = (item as DataTypeItemPM).Model;
                }
            }
            return newDefinDT;
        }

        /// <summary>
        /// Clears every check, then checks the current type, which must be a key in TypeCommands.
        /// </summary>
        private void UpdateTypeCommands()
        {
            foreach (var kv in TypeCommands)
            {
                (kv.Value as GroupTypeCommand).IsChecked = false;
            }
            (TypeCommands[listPM.CurrentType] as GroupTypeCommand).IsChecked = true;
        }

        /// <summary>
        /// Replaces all data-type commands and hands the view a fresh list. The new commands start
        /// unchecked.
        /// </summary>
        private void RefreshDataTypeCommands()
        {
            DataTypeCommands.Clear();
            foreach (IQKBDataType type in listPM.DataTypes)
            {
                DataTypeCommands.Add(type, new GroupDataTypeCommand(type, listPM, svcQKBIcons));
            }
            view.DataTypeCommands = new List<IVisualCommand>(DataTypeCommands.Values);
        }

        /// <summary>
        /// A null current data type, or one not in the dictionary (for example, after
        /// ClearDataType), leaves every command unchecked.
        /// </summary>
        private void UpdateDataTypeCommands()
        {
            foreach (var kv in DataTypeCommands)
            {
                (kv.Value as GroupDataTypeCommand).IsChecked = false;
            }

            if (listPM.CurrentDataType != null && DataTypeCommands.ContainsKey(listPM.CurrentDataType))
            {
                (DataTypeCommands[listPM.CurrentDataType] as GroupDataTypeCommand).IsChecked = true;
            }
        }

        /// <summary>
        /// Publishes the addition, then queues the selection at Render priority so it runs after
        /// the current work. When grouped, it expands the definition's data-type node and finds the
        /// row by ID; otherwise it asks the list model for the row.
        /// </summary>
        private void HandleNewDefintionAdded(IQKBDefinition newDef)
        {
            aggregator.GetEvent<QKBEntityAddedEvent>().Publish(newDef);

            uiDispatcher.BeginInvoke(DispatcherPriority.Render, new ThreadStart(() =>
            {
                if (listPM.IsGrouped)
                {
                    var childPM = listPM.FindDataTypePM(newDef.DataType);
                    childPM.IsExpanded = true;
                    DefinitionItemPM defPM = childPM.ChildPMs.SingleOrDefault(i => (i as DefinitionItemPM).Model.ID == newDef.ID) as DefinitionItemPM;
                    view.SelectedItems = new List<DefinitionItemPM>() { defPM };
                }
                else
                {
                    view.SelectedItems = new List<DefinitionItemPM>() { listPM.FindPM(newDef) };
                }
            }));
        }

        #endregion
    }
}
