using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;

using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.ProgressIndicatorView;
using FendeVel.Unity.Common.Views.FindPane2012;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Views.RenameQKBEntityDlg;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Framework.Logging;
using FendeVel.Framework.Commands;

using VisInput = System.Windows.Input;
using System.Reflection;
using System.Windows;

using Threading = System.Threading;
using Media = System.Windows.Media;
using Input = System.Windows.Input;
using Messaging = System.Windows.Threading;
using System.Linq;

using MessageBox = System.Windows.MessageBox;
using VisualCommand = FendeVel.Unity.Common.Commands.VisualCommand;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView
{
    /// <summary>
    /// The branch class contains all subclass QKB presenters with DataGrid embedded
    /// all subclass should inherited from this class and implemented corresponding abstract classes.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class QKBDetailSubPresenter<T> : IDisposable, IRefreshable where T : IQKBEntity
    {
        #region Fields (12)

        protected IUnityContainer container;
        protected IEventAggregator aggregator;
        protected IIconService svcIcons;
        protected IMessageBoxService svcMsg;
        protected IQKBIconService svcQKBIcons;
        protected IQKBErrorService svcQKBError;
        protected IDialogManager mgrDialog;
        protected ICommands commands;
        protected IQKBDetailSubView subView;
        protected IQKBLocale locale;
        protected IQKBLocaleService svcLocale;
        protected IProgressIndicatorPresenter indicPresenter;
        protected IFindPanePresenter findPresenter;
        private bool isReady;
        private ListPM listPM;
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        private object selectedItem;
        protected Messaging.Dispatcher uiDispatcher;
        /// <summary>
        /// Static, so the find pane's shown or hidden state, keyed by Type, is kept across
        /// instances of the same view type.
        /// </summary>
        protected static Dictionary<string, bool> showFindPane = new Dictionary<string, bool>();
        private AgentCommand2 cmdRefresh = null;

        #endregion Fields

        #region Constructors (1)

        public QKBDetailSubPresenter(
            IQKBLocale locale, IQKBLocaleService svcLocale, ICommands commands,
            IUnityContainer container, IEventAggregator aggregator,
            IIconService svcIcons, IQKBIconService svcQKBIcons, IMessageBoxService svcMsg, 
            IQKBDetailSubView view, ListPM listPM)
        {
            this.subView = view;
            this.container = container;
            this.aggregator = aggregator;
            this.svcIcons = svcIcons;
            this.svcQKBIcons = svcQKBIcons;
            this.svcMsg = svcMsg;
            svcQKBError = container.Resolve<IQKBErrorService>();
            mgrDialog = container.Resolve<IDialogManager>();
            this.commands = commands;
            this.locale = locale;
            this.svcLocale = svcLocale;
            this.listPM = listPM;
            listPM.PropertyChanged += OnPMPropertyChanged;

            // Initialize the progress bar model
            indicPresenter = container.Resolve<IProgressIndicatorPresenter>();
            indicPresenter.IsIndeterminate = true;
            indicPresenter.DetailsVisible = true;
            indicPresenter.CancelButtonVisibility = Visibility.Collapsed;
            indicPresenter.Title = Properties.Resources.Loading;

            // Initialize the find pane
            findPresenter = InitFindPresenter();

            // Initialize the find pane visibility
            findPresenter.PropertyChanged += OnFindPresenterPropertyChanged;
            subView.FindPane = findPresenter.View;

            InitCommands();

            // Set the view's model properties
            subView.ProgressBarView = indicPresenter.View;
            subView.Model = listPM;
            subView.Commands = this;

            // Initialize events
            subView.SelectionChanged += OnSelectionChanged;
            subView.DoubleClickOnRow += OnDoubleClickOnRow;
            subView.Loaded += OnLoaded;

            // Initialize the ui messaging dispatcher
            uiDispatcher = Messaging.Dispatcher.CurrentDispatcher;

            // All subclasses need to handle the view's activation changes to know when to update 
            // state.
            // 
            // Subclasses are responsible for registering there LoadCommand from the view to the
            // associated data object.
            ActivationManager.SetActivationChangedListener(subView,
                HandleActivationChanged);
        }

        private void HandleActivationChanged(object src, ActivationChangedEventArgs e)
        {
            // The shared Refresh command acts only on the view that is currently active.
            cmdRefresh.IsActive = e.IsActive;// Enable/Disable the refresh command

            // If this view becomes active and isn't ready yet then mark it ready.
            if (e.IsActive && !isReady)
            {
                isReady = true;
                ExecuteRefresh(); // Open packages active view for the first time, then do refresh
            }

            UpdateCommand(); // Update the command to active or inactive
        }

        protected virtual IFindPanePresenter InitFindPresenter()
        {
            return container.Resolve<IFindViewsManager>().BuildForDataGrid(subView.Grid);
        }

        /// <summary>
        /// Initialize the commands within the current QKB Detail View
        /// </summary>
        protected virtual void InitCommands()
        {
            Open = new VisualCommand(
                ExecuteOpen,
                commands.Open.Text, commands.Open.Icon, commands.Open.ToolTip);
            Open.IsEnabled = false;

            Rename = new VisualCommand(
                ExecuteRename,
                Properties.Resources.CommandRenameText, commands.Rename.Icon, commands.Rename.ToolTip, commands.Rename.KeyGesture);
            Rename.IsEnabled = false;

            Duplicate = new VisualCommand(
                ExecuteDuplicate,
                Properties.Resources.CommandDuplicateText, svcIcons.GetActionIcon("Duplicate16.png"),
                Properties.Resources.CommandDuplicateToolTip, new Input.KeyGesture(Input.Key.D, Input.ModifierKeys.Control));
            Duplicate.IsEnabled = false;

            Find = new VisualCommand(
                ExecuteFind,
                Properties.Resources.CommandShowFindPaneText, commands.Find.Icon, Properties.Resources.CommandShowFindPaneToolTip,
                new Input.KeyGesture(Input.Key.F, Input.ModifierKeys.Control));
            Find.IsEnabled = true;
            // The first instance of a view type starts with the find pane hidden; later instances
            // reuse the stored state.
            if (!showFindPane.ContainsKey(Type))
            {
                showFindPane.Add(Type, false);
            }
            Find.IsChecked = showFindPane[Type];

            Delete = new VisualCommand(
                ExecuteDelete,
                commands.Delete.Text, commands.Delete.Icon, commands.Delete.ToolTip, commands.Delete.KeyGesture);
            Delete.IsEnabled = true;

            // Refresh is one shared command; each view registers its own handler here and
            // unregisters it in Dispose.
            cmdRefresh = new AgentCommand2(ExecuteRefresh);
            cmdRefresh.IsEnabled = true;
            commands.Refresh.RegisterCommand(cmdRefresh);

            commands.AddKeyBinding(subView, Open);
            commands.AddKeyBinding(subView, Rename);
            commands.AddKeyBinding(subView, Duplicate);
            commands.AddKeyBinding(subView, Find);
            commands.AddKeyBinding(subView, Delete);
        }

        #endregion Constructors

        #region Properties (5)

        /// <summary>
        /// Gets or sets the selected item
        /// </summary>
        protected object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // The handler moves from the old selection to the new one, so commands update when
                // the selected item's properties change and a replaced item is not kept alive.
                if (selectedItem != value)
                {
                    if (selectedItem != null && selectedItem is INotifyPropertyChanged)
                        (selectedItem as INotifyPropertyChanged).PropertyChanged -= OnSelectedItemPropertyChanged;

                    selectedItem = value;

                    if (selectedItem != null && selectedItem is INotifyPropertyChanged)
                        (selectedItem as INotifyPropertyChanged).PropertyChanged += OnSelectedItemPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Gets the type of the detail view.  This is used to key the find pane.
        /// </summary>
        public abstract string Type { get; }

        /// <summary>
        /// Gets the icon for the tab.
        /// </summary>
        public Media.ImageSource Icon { get; protected set; }

        /// <summary>
        /// Gets the title for the tab.
        /// </summary>
        public string Title { get; protected set; }

        /// <summary>
        /// Gets the detail view.
        /// </summary>
        public object View
        {
            get { return subView; }
        }

        /// <summary>
        /// Gets the plural name of the type.
        /// </summary>
        protected string TypeNamePlural { get; set; }

        /// <summary>
        /// Indicate whether this list PM added lock
        /// </summary>
        protected bool LockAddedByThis { get; set; }

        #endregion Properties

        public VisualCommand Open { get; private set; }
        public VisualCommand Rename { get; private set; }
        public VisualCommand Duplicate { get; private set; }
        public VisualCommand Find { get; private set; }
        public VisualCommand Delete { get; private set; }

        /// <summary>
        /// Execute the Refresh command
        /// </summary>
        protected virtual void ExecuteRefresh()
        {
            listPM.Refresh();
        }

        /// <summary>
        /// Execute the Open command
        /// </summary>
        private void ExecuteOpen()
        {            
            IList<IEntity> itemsToOpen = new List<IEntity>();

            // Open all the selected items which can be opened
            foreach (object obj in subView.SelectedItems)
            {
                // Each item is refreshed before CanOpen so the check sees its current state.
                Refresh(obj);
                if (CanOpen(obj))
                {
                    itemsToOpen.Add((IEntity)(obj as IListItemPM<T>).Model);
                }
            }

            bool perform = true;

            // Opening more than one item needs confirmation; a single item opens without a prompt.
            if (itemsToOpen.Count > 1)
            {
                // Prompt a message to let the user decide if all the selected items should be opened
                string openMsg = string.Format(Properties.Resources.OpenMultipleEntityPromptTextFmt, itemsToOpen.Count, TypeNamePlural);
                perform = svcMsg.Show(openMsg, Properties.Resources.OpenMultipleEntityPromptTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
            }

            if (perform)
            {
                foreach (IEntity i in itemsToOpen)
                {
                    aggregator.GetEvent<OpenEntityEvent>().Publish(i);
                }
            }
        }

        /// <summary>
        /// Execute the Rename command
        /// </summary>
        private void ExecuteRename()
        {
            // Rename acts only on the first selected item; the command is expected to be enabled
            // only when something is selected.
            IListItemPM<T> entityPM = subView.SelectedItems[0] as IListItemPM<T>;
            IRenameQKBEntityDialogPresenter presenter = CreateRenamePresenter(entityPM);

            // Execute the rename if the name is changed and the user doesn't cancel.
            if (presenter.Show() && presenter.Name != entityPM.Name)
            {
                bool renamed = false;

                try
                {
                    renamed = RenameImpl(entityPM, presenter.Name);
                }
                catch (Exception ex)
                {
                    svcQKBError.LogError(_log, "Failure occurs while renaming definition. Exception - {0}", ex);
                    svcQKBError.PromptException("Rename Error", "Failure occurs while renaming definition: Error - {0}", ex, MessageBoxButton.OK);
                }

                if (renamed)
                {
                    // Only definitions mark the knowledge base as changed; other entity types
                    // publish only the rename event.
                    if (entityPM is IListItemPM<IQKBDefinition>)
                    {
                        aggregator.GetEvent<QKBEntityDirtyChangedEvent>()
                        .Publish(new EntityDirtyChangedEventArgs(QKBDirtySource.Admin, true));
                    }

                    aggregator.GetEvent<QKBEntityRenamedEvent>().Publish(new RenamedEventArgs(entityPM.Model, entityPM.Model.Name));
                }
            }
        }

        protected virtual IRenameQKBEntityDialogPresenter CreateRenamePresenter(IListItemPM<T> entityPM)
        {
            // Create a dialog and present it.
            IRenameQKBEntityDialogPresenter presenter = container.Resolve<IRenameQKBEntityDialogPresenter>(entityPM.Model.Type);
            presenter.QKBEntity = entityPM.Model;
            presenter.InitialName = entityPM.Name;
            return presenter;
        }

        /// <summary>
        /// Execute the Duplicate command
        /// </summary>
        private void ExecuteDuplicate()
        {
            IListItemPM<T> entityPM = subView.SelectedItems[0] as IListItemPM<T>;
            
            // Create a dialog and present it.
            IRenameQKBEntityDialogPresenter presenter = container.Resolve<IRenameQKBEntityDialogPresenter>(entityPM.Model.Type);
            presenter.Title = Properties.Resources.DupliateDialogTitle;
            presenter.QKBEntity = entityPM.Model;
            presenter.InitialName = string.Empty;
            // The suggested name comes from GetDefaultDuplicateName; the base version returns
            // null, so subclasses supply it.
            presenter.Name = GetDefaultDuplicateName(entityPM.Model);

            if (presenter.Show())
            {
                DuplicateImpl(entityPM.Model, presenter.Name);
            }
        }

        /// <summary>
        /// Execute the Find command
        /// </summary>
        private void ExecuteFind()
        {
            showFindPane[Type] = !showFindPane[Type];
            Find.IsChecked = showFindPane[Type];

            if (Find.IsChecked)
            {
                findPresenter.FocusToInput();
            }
        }

        /// <summary>
        /// Execute the Delete command
        /// </summary>
        private void ExecuteDelete()
        {            
            IList<T> removedList = new List<T>();

            foreach (object obj in subView.SelectedItems)
            {
                if (CanDelete(obj))
                    removedList.Add((obj as IListItemPM<T>).Model);
            }

            string deleteMsg = null; 
            // Only a count above one uses the plural message. With nothing deletable,
            // nothing is done.
            if (removedList.Count == 0)
                return;
            if (removedList.Count > 1) // Multiple entries will be deleted
            {
                deleteMsg = string.Format(Properties.Resources.DeleteMultipleEntitiesPromptTextFmt, removedList.Count, TypeNamePlural);
            }
            else // Single entity will be deleted
            {
                deleteMsg = string.Format(
                    Properties.Resources.DeleteSingleEntityPromptTextFmt,
                    removedList[0].Name);
            }
            
            if (svcMsg.Show(deleteMsg, Properties.Resources.DeletePromptTitle,
                    MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes)
            {
                return;
            }

            IList<IQKBEntity> deleted = DeleteItemsImpl(removedList);

            // The index is read before any deletion event is handled so selection can return to
            // about the same row.
            int indexAfterDeleting = subView.Grid.SelectedIndex;
            foreach (IQKBEntity e in deleted)
            {
                // Only QKB Definition need to publish a delete event.
                if ((e is IQKBDefinition))
                    aggregator.GetEvent<QKBEntityDeletedEvent>().Publish(e);
            }
            // Set selection of the DataGrid.
            // HACK - doesn't work with binding to selected item.
            uiDispatcher.BeginInvoke(
                Messaging.DispatcherPriority.Render,
                new Threading.ThreadStart(
                    delegate()
                    {
                        // The list may now be shorter. For example, index 5 with 3 items left
                        // becomes 2, and an empty list gives -1, which leaves nothing selected.
                        indexAfterDeleting = Math.Min(indexAfterDeleting, listPM.Items.Count - 1);
                        if (indexAfterDeleting != -1)
                            subView.Grid.SelectedIndex = indexAfterDeleting;
                    }
                    )
                );
        }

        protected virtual bool CanDelete(object obj)
        {
            return true;
        }

        protected virtual bool CanOpen(object obj)
        {
            return true;
        }

        protected virtual void Refresh(object obj)
        { 
        }

        /// <summary>
        /// Gets the <see cref="IEnumerable"/> generator of the definition name collection
        /// </summary>
        /// <param name="entity">The defintion within which the definition name collection is retrieved from</param>
        /// <returns>return the <see cref="IEnumerable"/> generator of the string collection </returns>
        protected virtual IEnumerable<string> GetExistNames(T entity)
        {
            return new List<string>();
        }

        /// <summary>
        /// Delete the selected definitions impl
        /// </summary>
        /// <param name="removedList"></param>
        /// <returns></returns>
        protected virtual IList<IQKBEntity> DeleteItemsImpl(IList<T> removedList)
        {
            return new List<IQKBEntity>();
        }

        /// <summary>
        /// Rename the enity impl
        /// </summary>
        /// <param name="entityPM"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        protected virtual bool RenameImpl(IListItemPM<T> entityPM, string newName)
        {
            // Rename the entity
            T model = entityPM.Model;
            model.Name = newName;

            return true;
        }

        /// <summary>
        /// Gets the default duplicate name
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        protected virtual string GetDefaultDuplicateName(T model)
        {
            return null;
        }

        /// <summary>
        /// Duplicate the definition
        /// </summary>
        /// <param name="model"></param>
        /// <param name="name"></param>
        protected virtual void DuplicateImpl(T model, string name)
        {
        }

        /// <summary>
        /// Locks the entity
        /// </summary>
        /// <param name="entityPM"></param>
        /// <returns></returns>
        protected virtual bool LockEntity(IListItemPM<T> entityPM)
        {
            LockAddedByThis = true;
            return true;
        }

        /// <summary>
        /// Unlocks the entity
        /// </summary>
        /// <param name="entityPM"></param>
        protected virtual void UnlockEntity(IListItemPM<T> entityPM)
        {
        }

        /// <summary>
        /// Loaded loads the list when no activation event has marked the view ready yet, so the
        /// first load happens only once.
        /// </summary>
        protected virtual void OnLoaded(object sender, EventArgs e)
        {
            // If this view does not know the active status
            if (!isReady)
            {
                isReady = true;
                ExecuteRefresh(); // Do refresh
            } 
        }

        private void OnSelectedItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateCommand();
        }

        private void OnPMPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs once loading has finished: it selects the first item, or finds the previously
            // selected item again among the reloaded items.
            if (e.PropertyName == "IsLoading" && !listPM.IsLoading)
            {
                // Automatically select the first item if its not loading anymore.
                uiDispatcher.BeginInvoke(Messaging.DispatcherPriority.Render,
                    new Threading.ThreadStart(
                        delegate()
                        {
                            if (SelectedItem == null)
                            {
                                if (listPM.Items.Count > 0)
                                    SelectedItem = listPM.Items[0];
                            }
                            else
                            {
                                SelectedItem = listPM.LocateItemPM(SelectedItem);
                            }
                            if (SelectedItem != null)
                            {
                                subView.SelectedItems = new List<object>() { SelectedItem as object };
                            }

                        }
                        )
                    );
                // Runs before the queued selection change; the selection handler updates commands
                // again afterwards.
                UpdateCommand();
            }
        }

        void OnFindPresenterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Hide the find pane when the find pane close button is pressed
            if (e.PropertyName == "Close")
                ExecuteFind();
        }

        /// <summary>
        /// Disable all the item type related commands
        /// </summary>
        protected virtual void DisableItemCommands()
        {
            Open.IsEnabled = false;
            Rename.IsEnabled = false;
            Duplicate.IsEnabled = false;
            Delete.IsEnabled = false;
        }

        #region >>> DataGrid related events registration <<<

        /// <summary>
        /// Execute when the selection is changed
        /// </summary>
        protected virtual void OnSelectionChanged(object source, SelectionEventArgs e)
        {
            if (e.SelectedItem != null)
                SelectedItem = e.SelectedItem;

            UpdateCommand();
        }

        /// <summary>
        /// Update the commands when the ViewMode and the selected items change
        /// </summary>
        protected virtual void UpdateCommand()
        {
            //This function will get called before the item's been selected.
            DisableItemCommands();
        }

        private void OnDoubleClickOnRow(object sender, EventArgs e)
        {
            ExecuteOpen();
        }

        #endregion >>> DataGrid related events <<<

        #region IRefreshable Members

        public bool Refresh(params object[] refreshParams)
        {
            bool forceRefresh = false;

            // Only the first parameter matters; its text must parse as a bool, and text such as
            // "yes" counts as false.
            if (refreshParams.Length > 0)
            {
                // First parameter is the force-refresh flag.
                bool.TryParse(refreshParams[0].ToString(), out forceRefresh);
            }

            if (forceRefresh)
            {
                ExecuteRefresh();
                return true;
            }
            else
            {
                // Without a forced refresh, the list is reloaded on the next activation or load
                // instead of right away.
                isReady = false;
                return false;
            }
        }

        #endregion

        #region IDisposable Members

        public virtual void Dispose()
        {
            listPM.PropertyChanged -= OnPMPropertyChanged;
            listPM.Dispose();

            commands.RemoveKeyBinding(subView, Open);
            commands.RemoveKeyBinding(subView, Rename);
            commands.RemoveKeyBinding(subView, Duplicate);
            commands.RemoveKeyBinding(subView, Find);
            commands.RemoveKeyBinding(subView, Delete);
            commands.Refresh.UnregisterCommand(cmdRefresh);

            subView.FindPane = null;
            subView.ProgressBarView = null;
            subView.Model = null;
            subView.Commands = null;

            subView.SelectionChanged -= OnSelectionChanged;
            subView.DoubleClickOnRow -= OnDoubleClickOnRow;
            subView.Loaded -= OnLoaded;

            ActivationManager.ClearActivationChangedListener(subView);
            // Any event raised through this instance after Dispose would dereference the null
            // view.
            subView = null;

            if (findPresenter != null)
            {
                findPresenter.PropertyChanged -= OnFindPresenterPropertyChanged;
                findPresenter.Dispose();
            }
        }

        #endregion
    }    
}
