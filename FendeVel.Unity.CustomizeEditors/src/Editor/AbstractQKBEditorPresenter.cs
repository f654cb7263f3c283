using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using FendeVel.Framework.Extensions;
using FendeVel.Framework.Logging;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Editor;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Views.Message;
using FendeVel.Unity.Common.Visuals;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Objects;
using System.Reflection;
using FendeVel.Unity.Common.Properties;
using FendeVel.Unity.CustomizeEditors.Views.QKBEntitySaveAsDialogView;

namespace FendeVel.Unity.CustomizeEditors.Editor
{
    using Resources = FendeVel.Unity.Common.Properties.Resources;
    /// <summary>
    /// Abstract presenter class for QKB entity editors.
    /// Provides all of the base functionality that a QKB editor is expected to have
    /// </summary>
    public abstract class AbstractQKBEditorPresenter : IQKBEntityEditorPresenter
    {
        #region Logging
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        #endregion

        #region Private Fields

        /// <summary>
        /// Shared command set; per-editor commands are registered into it here and removed again in
        /// Dispose.
        /// </summary>
        private ICustomizeCommands commands;
        private IIconService svcIcon;
        private IQKBIconService svcQKBIcon;
        private IMessageBoxService svcMessageBox;
        private IRegionManager mgrRegions;
        protected IEventAggregator aggregator;

        /// <summary>
        /// Mirrors UndoManager.CanUndo; set only through the Changed property so that title, save
        /// state and freshness check stay in step.
        /// </summary>
        private bool changed;

        private AgentCommand2 cmdSave;
        private AgentCommand2 cmdSaveAs;
        private AgentCommand2 cmdReloadQKB;
        private AgentCommand2 cmdRefresh;
        private AgentCommand2 cmdDock;

        private CompoundCommand cmdDetach;
        private CompoundCommand cmdReattach;

        private string overrideTitle;

        protected string oldOwner;
        #endregion

        #region Protected Fields

        protected IUnityContainer container;

        protected IQKBLocaleService svcLocale;

        #endregion

        private IEditorView view;
        private IQKBEntity qkbEntity;

        #region Protected Properties

        /// <summary>
        /// Setting this raises Title change, since a non-empty override replaces the entity name in
        /// Title.
        /// </summary>
        protected string OverrideTitle
        {
            get { return overrideTitle; }
            set
            {
                if (overrideTitle != value)
                {
                    overrideTitle = value;
                    FirePropertyChanged(TitlePropertyName);
                }
            }
        }

        public virtual IEntity Entity
        {
            get { return qkbEntity; }
        }

        /// <summary>
        /// Swapping the view moves region manager, visibility handler and key bindings from the old
        /// view to the new one, so each view is bound at most once.
        /// </summary>
        protected IEditorView EditorView
        {
            get { return view; }
            set
            {
                // Remove old view
                if (view != null)
                {
                    view.RegionManager = null;
                    view.IsVisibleChanged -= OnIsVisibleChanged;

                    //Remove key bindings for commands
                    RemoveKeyBindingsFromView();
                }

                view = value;
                if (view != null)
                {
                    view.RegionManager = mgrRegions;
                    view.IsVisibleChanged += OnIsVisibleChanged;

                    //Add key bindings for commands
                    AddKeyBindingsToView();
                }
            }
        }

        #endregion

        #region ILookupTablePresenter Members

        /// <summary>
        /// 
        /// </summary>
        public IQKBEntity QKBEntity
        {
            get { return qkbEntity; }
            // PreSetEntity runs with the old entity still set and PostSetEntity with the new one;
            // assigning the same instance does nothing.
            protected set
            {
                if (qkbEntity != value)
                {
                    PreSetEntity();
                    qkbEntity = value;
                    PostSetEntity();
                    // Now update the UI
                    FirePropertyChanged(TitlePropertyName);
                }
            }
        }

        #endregion

        #region IEditorPresenter Members

        public IUndoManager UndoManager { get; protected set; }

        #endregion

        #region Inherited

        #region Abstrats (Here for Refactoring)

        /// <summary>
        /// Save the entity
        /// </summary>
        /// <returns>true if save is successful, false otherwise</returns>
        /// <param name="entity"></param>
        protected abstract bool Save(IEntity entity);

        /// <summary>
        /// Reloads the entity data into the editor.
        /// </summary>
        protected abstract void Refresh();

        /// <summary>
        /// Sets the name of the user who last modified the entity.
        /// </summary>
        protected abstract void SetModifier(string modifier);

        protected abstract string GetModifier();

        #endregion

        #region Properties

        #region IEditorPresenter Members

        public IUnityContainer Container
        {
            get { return container; }
        }

        /// <summary>
        /// See IPresenter.Icon
        /// </summary>
        public virtual ImageSource Icon
        {
            get
            {
                if (Entity != null)
                {
                    return svcQKBIcon.GetTypeIcon(qkbEntity, LockAddedByThis);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// See IPresenter.Title
        /// </summary>
        public string Title
        {
            // Entity must not be null here. overrideTitle starts empty, so Title falls back to the
            // entity name until a rename event sets it; e.g. "Names" with unsaved edits shows
            // "Names *".
            get
            {
                string result = Entity.Name;
                if (overrideTitle.Length > 0)
                {
                    result = overrideTitle;
                }
                if (Changed)
                {
                    result += " *";
                }
                return result;
            }
        }

        /// <summary>
        /// Returns true if the entity has changed
        /// </summary>
        /// <returns></returns>
        public virtual bool Changed
        {
            get { return changed; }
            // Only a real transition fires events; becoming dirty also runs the freshness check
            // before Save is enabled.
            protected set
            {
                if (changed == value)
                {
                    // no change has occurred so return
                    return;
                }

                changed = value;
                FirePropertyChanged(ChangedPropertyName);
                FirePropertyChanged(TitlePropertyName);
                if (changed)
                {
                    VerifyFreshness();
                }
                // Save is enabled exactly while there are unsaved changes.
                cmdSave.IsEnabled = changed;
            }
        }        
        #endregion

        #region IVisualPresenter Members

        /// <summary>
        /// See IVisualPresenter.View
        /// </summary>
        public IVisualView View
        {
            get { return view; }
        }

        #endregion

        public bool IsReadOnly
        {
            get; private set;
        }

        #endregion

        #endregion

        #region Constructor


        /// <summary>
        /// Creates an instance of the editor being used by LooupTablePresenter.
        /// Handles the majority of the construction which needs to happen including
        /// registering menu items for operations and subscribing to events.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="container"></param>
        /// <param name="svcFolders"></param>
        /// <param name="svcIcon"></param>
        /// <param name="svcMessageBox"></param>
        /// <param name="mgrUndo"></param>
        public AbstractQKBEditorPresenter(IEntity entity
            , IUndoManager mgrUndo, ICustomizeCommands commands
            , IFoldersService svcFolders
            , IIconService svcIcon
            , IMessageBoxService svcMessageBox
            , IUnityContainer container)
        {
            // The container is assigned first because the setter of QKBEntity and the service
            // lookups below both rely on it.
            this.container = container;

            // A non-QKB entity leaves QKBEntity null, which Title and Save do not guard against.
            QKBEntity = entity as IQKBEntity;
            this.svcIcon = svcIcon;
            svcQKBIcon = container.Resolve<IQKBIconService>();
            this.svcMessageBox = svcMessageBox;
            UndoManager = mgrUndo;

            // Get event aggregator and QKB service
            mgrRegions = container.Resolve<IRegionManager>();
            svcLocale = container.Resolve<IQKBLocaleService>();
            aggregator = container.Resolve<IEventAggregator>();

            // Create the commands
            this.commands = commands;

            // Setup Undo Manager (VERY IMPORTANT)
            UndoManager.PropertyChanged += HandleUndoManagerPropertyChanges;

            // Must follow UndoManager assignment, since it registers the undo and redo commands.
            InitCommands(commands);

            aggregator.GetEvent<QKBEntityRenamedEvent>().Subscribe(OnTitleChanged, ThreadOption.UIThread);

            // Create blank override title
            overrideTitle = string.Empty;
        }

        private void InitCommands(ICustomizeCommands commands)
        {
            cmdSave = new AgentCommand2(ExecuteSave);
            // Save is created without the second argument, unlike the others, and is enabled only
            // through Changed.
            cmdSaveAs = new AgentCommand2(ExecuteSaveAs, true);
            cmdReloadQKB = new AgentCommand2(ExecuteReloadQKB, true);
            cmdRefresh = new AgentCommand2(ExecuteRefresh, true);
            cmdDock = new AgentCommand2(ExecuteDock, true);

            // Detach and reattach are shared compound commands; Dock toggles between them.
            cmdDetach = container.Resolve<ICommands>().DetachTab;
            cmdReattach = container.Resolve<ICommands>().ReattachTab;

            this.commands.Save.RegisterCommand(cmdSave);
            this.commands.SaveAs.RegisterCommand(cmdSaveAs);
            this.commands.ReloadQKB.RegisterCommand(cmdReloadQKB);
            this.commands.Undo.RegisterCommand(UndoManager.UndoCommand);
            this.commands.Redo.RegisterCommand(UndoManager.RedoCommand);
            this.commands.Refresh.RegisterCommand(cmdRefresh);
            this.commands.Dock.RegisterCommand(cmdDock);

            // Init state of our default commands
            cmdSave.IsActive = true;
            cmdSaveAs.IsActive = true;
            cmdReloadQKB.IsActive = true;
            UndoManager.UndoCommand.IsActive = true;
            UndoManager.RedoCommand.IsActive = true;
            cmdRefresh.IsActive = true;
            cmdDock.IsActive = true;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Called when the save command is executed to persist the Entity.
        /// </summary>
        private void ExecuteSave()
        {
            Save();
        }

        /// <summary>
        /// Called when the save as command is executed to persist the Enitity to a new
        /// path.
        /// </summary>
        private void ExecuteSaveAs()
        {
            SaveAs();
        }        

        /// <summary>
        /// Called when we want to toggle between a detached tab and a reattached tab
        /// </summary>
        private void ExecuteDock()
        {
            (isAttached ? cmdDetach : cmdReattach).Execute(null);
            // isAttached starts true, so the first Dock detaches; the labels then show the command
            // for the next toggle.
            isAttached = !isAttached;

            /* Update the properties shared between the commands.  We cheat a 
             * little by updating these from our local cmd object to reflect a change,
             * instead of just firgin a PropertyChanged event from the singleton
             * command object.  Doing so would create a double event handler -- 1 for 
             * our local change, and 1 for the singleton.
             */
            CompoundCommand el = (isAttached ? cmdDetach : cmdReattach);
            // Writing to the shared Dock command avoids raising a second change event from the
            // singleton commands.
            commands.Dock.Icon = el.Icon;
            commands.Dock.Text = el.Text;
            commands.Dock.ToolTip = el.ToolTip;
        }

        /// <summary>
        /// Save the Entity using the save delegate.
        /// </summary>
        /// <returns>true if succesfful, false otherwise</returns>
        public virtual bool Save()
        {
            // If nothing has been changed, don't save
            if (!Changed)
            {
                // Nothing to write counts as success, so CanClose and callers proceed.
                return true;
            }
            using (new WaitCursor())
            {
                try
                {
                    // Exceptions from the subclass Save are shown to the user and reported as
                    // failure instead of propagating.
                    return SaveWrapper(Entity);
                }
                catch (Exception ex)
                {
                    log.Error(ex.Message);
                    log.Error(ex.StackTrace);

                    string caption = string.Format(Resources.AbstractEditorPresenterErrorSavingTitle, Entity.Name);
                    svcMessageBox.Show(Window.GetWindow(EditorView as DependencyObject)
                        , ex.Message
                        , caption
                        , MessageBoxButton.OK
                        , MessageBoxImage.Error);
                    return false;
                }
            }            
        }

        #endregion

        #region INotifyPropertyChanged Members

        public bool IsForceClose
        {
            get; set;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Helper Functions

        /// <summary>
        /// Notify any property changes.
        /// </summary>
        /// <param name="propertyName"></param>
        protected void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public virtual bool CanDisplay
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns false only when the user cancels or a chosen save fails; No discards changes.
        /// </summary>
        public virtual bool CanClose()
        {
            // If the data has not changed, the editor can be closed
            if (!Changed)
            {
                return true;
            }

            MessageBoxResult result = svcMessageBox.Show(Window.GetWindow(EditorView as DependencyObject)
                , string.Format(Resources.AbstractEditorPresenterSaveChanges, Entity.Name)
                , Entity.Name
                , MessageBoxButton.YesNoCancel
                , MessageBoxImage.Warning);

            if (result == MessageBoxResult.Yes)
            {
                return Save();
            }
            else if (result == MessageBoxResult.No)
            {
                return true;
            }

            // If they clicked cancel then the editor does not close
            return false;
        }

        public bool IsAttachable
        {
            get
            {
                return true;
            }
        }

        public bool IsDetachable
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region IVisualPresenter Members

        /// <summary>
        /// See IVisualPresenter.Dispose
        /// </summary>
        public virtual void Dispose()
        {
            // Unregister our commands
            commands.Save.UnregisterCommand(cmdSave);
            commands.SaveAs.UnregisterCommand(cmdSaveAs);
            commands.Undo.UnregisterCommand(UndoManager.UndoCommand);
            commands.Redo.UnregisterCommand(UndoManager.RedoCommand);
            commands.Refresh.UnregisterCommand(cmdRefresh);
            commands.ReloadQKB.UnregisterCommand(cmdReloadQKB);
            commands.Dock.UnregisterCommand(cmdDock);

            aggregator.GetEvent<QKBEntityRenamedEvent>().Unsubscribe(OnTitleChanged);

            // Unregister for Undo Manager events
            UndoManager.PropertyChanged -= HandleUndoManagerPropertyChanges;

            // Unregister from IsVisibleChanged
            if (view != null)
            {
                view.IsVisibleChanged -= OnIsVisibleChanged;

                RemoveKeyBindingsFromView();
            }
        }

        #endregion

        #region Virtuals

        protected bool LockAddedByThis { get; set; }

        protected virtual void PreSetEntity()
        {
        }

        /// <summary>
        /// Wrapping function for the contained entity being set
        /// Defines contracts for any inheriting classes to follow.
        /// </summary>
        protected virtual void PostSetEntity()
        {
        }

        /// <summary>
        /// Runs each time the editor becomes dirty. Button order gives results: 0 reloads, 1
        /// ignores, 2 saves under a new name.
        /// </summary>
        protected virtual void VerifyFreshness()
        {
            _isStale = HasEntityChanged();

            if (_isStale)
            {
                // prompt the user to refresh if the entity has been updated outside of the editor
                IMessagePresenter dlg = container.Resolve<IMessagePresenter>();
                dlg.Owner = Window.GetWindow(EditorView as DependencyObject);
                dlg.Title = string.Format(Resources.AbstractEditorPresenterLoadTitle, Entity.Name);
                dlg.Text = string.Format(Resources.AbstractEditorPresenterLoadMessage, Entity.Name);
                IList<object> buttons = new List<object>();

                buttons.Add(Resources.AbstractEditorPresenterLoadMessageLoadButton);
                buttons.Add(Resources.AbstractEditorPresenterLoadMessageIgnoreButton);
                buttons.Add(Resources.AbstractEditorPresenterLoadMessageSaveAsButton);
                dlg.ButtonsContents = buttons;
                int result = dlg.Show();

                if (result == 0)
                {
                    RefreshWrapper();
                }
                else if (result == 2)
                {
                    SaveAs();
                }
            }
        }

        /// <summary>
        /// Add the default bindings for Editors here.
        /// </summary>
        protected virtual void AddKeyBindingsToView()
        {
            commands.AddKeyBinding(EditorView, commands.Save);
            commands.AddKeyBinding(EditorView, commands.Undo);
            commands.AddKeyBinding(EditorView, commands.Redo);
            commands.AddKeyBinding(EditorView, commands.Refresh);
        }

        /// <summary>
        /// Removes the default bindings we set for Editors.
        /// </summary>
        protected virtual void RemoveKeyBindingsFromView()
        {
            commands.RemoveKeyBinding(EditorView, commands.Save);
            commands.RemoveKeyBinding(EditorView, commands.Undo);
            commands.RemoveKeyBinding(EditorView, commands.Redo);
            commands.RemoveKeyBinding(EditorView, commands.Refresh);
        }

        #endregion

        #region Functions

        protected bool HasEntityChanged()
        {
            return false;
        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Executes the save delegate and logs any information to the main log.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        protected bool SaveWrapper(IEntity entity)
        {
            // On success the undo history is cleared, which through CanUndo resets Changed and
            // disables Save.
            bool result = Save(entity);

            // If Save successful, log, clear undo buffer
            if (result)
            {
                log.Info(entity + " saved");
                UndoManager.Clear();
                _isStale = false;
            }

            return result;
        }

        /// <summary>
        /// Changes name, short name and locale on the entity itself and clears FilePath so the save
        /// writes to a new location. On failure name, path and short name are restored, locale is
        /// not. Cancelling the dialog changes nothing and returns false.
        /// </summary>
        private bool SaveAs()
        {
            //get the current name before setting
            IQKBEditorEntity curEntity = Entity as IQKBEditorEntity;
            string oldName = curEntity.Name;
            string oldShortName = curEntity.ShortName;
            string oldPath = curEntity.FilePath;

            QKBEntitySaveAsDialogPresenter savePresenter = container.Resolve<QKBEntitySaveAsDialogPresenter>();
            savePresenter.QKBEditorEntity = curEntity;
            savePresenter.IsLocaleEditable = true;

            // Show the save as dialog
            if (savePresenter.Show())
            {
                curEntity.Name = savePresenter.Name;
                // Short name is derived from the chosen name, e.g. "Cities" gives
                // "Cities.sch.qkb".
                curEntity.ShortName = savePresenter.Name + ".sch.qkb";
                curEntity.Locale = savePresenter.LocaleISOName;
                curEntity.FilePath = "";
                bool result;
                using (new WaitCursor())
                {
                    try
                    {
                        result = SaveWrapper(Entity);  // <---- save happens here.
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex.Message);
                        log.Error(ex.StackTrace);

                        string caption = string.Format(Resources.AbstractEditorPresenterErrorSavingTitle, Entity.Name);
                        svcMessageBox.Show(Window.GetWindow(EditorView as DependencyObject)
                            , ex.Message
                            , caption
                            , MessageBoxButton.OK
                            , MessageBoxImage.Error);
                        result = false;
                    }
                }
                if (result)
                {
                    // Raised explicitly because Changed may already be false, so its setter would
                    // not notify, while the name in Title has changed.
                    FirePropertyChanged(ChangedPropertyName);
                    FirePropertyChanged(TitlePropertyName);
                    return true;
                }
                curEntity.Name = oldName;
                curEntity.FilePath = oldPath;
                curEntity.ShortName = oldShortName;
                log.Error("Save As FailedIn AbstractQKBEditorPresenter.cs");
            }
            return false;
        }

        #endregion

        private void ExecuteReloadQKB()
        {
            IDMSQKB currentQKB = svcLocale.CurrentQKB;

            //Force reload using event
            aggregator.GetEvent<QKBRequireReloadedEvent>().Publish(currentQKB);
        }

        private void ExecuteRefresh()
        {
            RefreshWrapper();
        }

        /// <summary>
        /// Refreshing discards the undo history, so with unsaved changes the user must confirm with
        /// OK; otherwise nothing happens.
        /// </summary>
        protected virtual void RefreshWrapper()
        {
            // If there are changes, then it's destructive to refreshing the file (removes undo capabilities).
            // So we will prompt the user about that.
            if (Changed && svcMessageBox.Show(
                    Window.GetWindow(EditorView as DependencyObject)
                    , string.Format(Resources.AbstractEditorPresenterRefreshWarningMessage, Entity.Name)
                    , Resources.AbstractEditorPresenterRefreshWarningTitle
                    , MessageBoxButton.OKCancel
                    , MessageBoxImage.Warning) != MessageBoxResult.OK
                )
            {
                // The user has indicated no to perform the action
                return;
            }

            Refresh();

            // Update the state of the entity
            UndoManager.Clear();
            _isStale = false;
        }

        #region Inherited Event Handlers

        /// <summary>
        /// This method is called when the undo managers "Changed" property is modified.  It
        /// updates the Changed state of the editor and the modifier of the entity.  Any 
        /// inheritance should make sure to either call the base classes HandleUndoManagerPropertyChanges
        /// method, or implement a correct undo manager propertychanged method which performs the 
        /// equivalent operations.
        /// <code>
        /// base.HandleUndoManagerPropertyChanges(src, e);
        /// </code>
        /// </summary>
        /// <param name="src"></param>
        /// <param name="e"></param>
        protected virtual void HandleUndoManagerPropertyChanges(object src, PropertyChangedEventArgs e)
        {
            // Subclasses overriding this must call the base method or Changed and the modifier
            // stop tracking undo state.
            if (src == UndoManager && e.PropertyName == "CanUndo")
            {
                Changed = UndoManager.CanUndo;
            }

            //Set owner of file based on undo states
            if(src == UndoManager)
            {
                switch (e.PropertyName)
                {
                    case "CanUndo":
                    case "CanRedo":
                        // Any undoable edit marks the current user as modifier and keeps the
                        // earlier one; undoing back to the start restores it.
                        if(UndoManager.CanUndo)
                        {
                            oldOwner = GetModifier();
                            SetModifier(System.Environment.UserName);
                        }
                        else if(!UndoManager.CanUndo && UndoManager.CanRedo)
                        {
                            SetModifier(oldOwner);              
                        }
                        break;
                }
            }
        }

        protected virtual void OnIsVisibleChanged(object view, DependencyPropertyChangedEventArgs e)
        {
            // Refresh is active only while the view is visible; a missing or non-bool value counts
            // as hidden.
            cmdRefresh.IsActive = e.NewValue as bool? ?? false;
        }

        protected void OnTitleChanged(RenamedEventArgs args)
        {
            // Only renames of this editor's entity, matched by ID, change the title.
            if (args.Entity != null && Entity.ID == args.Entity.ID)
            {
                OverrideTitle = args.NewName;
            }
        }

        #endregion

        #region Editor Members

        /// <summary>
        /// Starts true because editors open docked in a tab.
        /// </summary>
        private bool isAttached = true;

        private bool _isStale;

        #endregion

        #region Public Fields

        public static readonly string TitlePropertyName = "Title";
        public static readonly string ChangedPropertyName = "Changed";


        #endregion

    }
}
