/*
 * Drives the definition editor. The constructor resolves a definition presenter, toolbar, menu and
 * dock from the container, makes this presenter their model, places their views in editor regions
 * and subscribes to two aggregator events; Dispose reverses those steps. Editing state lives in
 * the definition presenter, and Changed is recomputed as "a non-undoable change exists or the undo
 * manager can undo". When Changed turns true, the current modifier is saved in oldOwner and
 * replaced by the Windows user name. It is restored once every edit has been undone. Closing with
 * unsaved changes asks whether to save, discard or stay open.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows;

using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Editor.Commands;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.CustomizeEditors.Views.DefinitionView;
using FendeVel.Unity.QualityKnowledgeBases.Editor;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Composite.Presentation.Events;

using Log = FendeVel.Unity.CustomizeEditors.Properties.Resources;

#endregion Using Directives

namespace FendeVel.Unity.CustomizeEditors.Editor.DefinitionEditor
{
    using Common = FendeVel.Unity.Common;
    public class DefinitionEditorPresenter : AbstractQKBEditorPresenter, IQKBDefinitionEditorPresenter
    {
        /// <summary>
        /// The logger is named after the namespace of this class.
        /// </summary>
        private readonly static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        private IMessageBoxService svcMessageBox;

        private ICustomizeDataAccessService svcData;

        private IDefinitionPresenter defPresenter;
        private IDefinitionEditorView view;

        private DefinitionEditorToolBar toolBar;
        private DefinitionEditorMenu menu;
        private DefinitionEditorDock dock;

        /// <summary>
        /// Hides the base Commands with the typed ICustomizeCommands instance passed to the
        /// constructor.
        /// </summary>
        public new ICustomizeCommands Commands { get; private set; }
        public ICommands CommonCommands { get; private set; }

        /// <summary>
        /// The multi-save flag is stored only in the definition presenter.
        /// </summary>
        public bool IsMultiDirty
        {
            get { return defPresenter.IsMultiDirty; }
            set { defPresenter.IsMultiDirty = value; }
        }

        /// <summary>
        /// Returns null after Dispose, because the dock field is cleared there.
        /// </summary>
        public object DockView
        {
            get { return dock; }
        }

        public DefinitionEditorPresenter(IEntity entity,
            ICustomizeDataAccessService svcData, IUndoManager mgrUndo,
            ICustomizeCommands commands, IDefinitionCommands defCommands,
            IFoldersService svcFolders, IIconService svcIcon, IMessageBoxService svcMessageBox,
            IUnityContainer container, IDefinitionEditorView view)
            : base(entity, mgrUndo, commands, svcFolders, svcIcon, svcMessageBox, container)
        {
            this.svcData = svcData;
            this.view = view;
            EditorView = view;
            Commands = commands;

            this.svcMessageBox = svcMessageBox;

            // Create/Build from Services
            CommonCommands = this.container.Resolve<ICommands>();

            // Register anything else?
            this.container.RegisterInstance<IDefinitionCommands>(defCommands);

            // These are resolved after defCommands is registered, so any of them that ask the
            // container for IDefinitionCommands receive that instance.
            defPresenter = this.container.Resolve<IDefinitionPresenter>();
            toolBar = this.container.Resolve<DefinitionEditorToolBar>();
            menu = this.container.Resolve<DefinitionEditorMenu>();
            dock = this.container.Resolve<DefinitionEditorDock>();


            // Resolve 'global' things and fill regions
            IRegionManager regMgr = this.container.Resolve<IRegionManager>();
            regMgr.Regions[RegionNames.EditorView].Add(defPresenter.View);

            // Each model is set to this presenter before its view is added, so the view can bind
            // to this presenter as soon as it is shown.
            toolBar.Model = this;
            regMgr.Regions[RegionNames.EditorToolBar].Add(toolBar);

            IRegion menuRegion = regMgr.Regions[RegionNames.EditorMenu];
            menu.Model = this;
            menuRegion.Add(menu);

            dock.Model = this;

            this.view.Model = this;

            // Each subscription is matched by an Unsubscribe call in Dispose.
            aggregator.GetEvent<DefinitionDeprecateChangedEvent>()
                .Subscribe(OnDefinitionDeprecatedChanged);
            aggregator.GetEvent<DefinitionExistNonUndoableChangedEvent>()
                .Subscribe(OnDefinitionExistNonUndoableChanged);

            //必须新建完字典之后再保存
            if (svcLocale.ExistsOnDisk(Entity as IQKBDefinition) == false)
            {
                // Setting ExistNonUndoableChanged also makes Changed true through its setter, so a
                // definition not yet on disk starts dirty.
                IsMultiDirty = true;
                ExistNonUndoableChanged = true;
                // Disables the first registered Refresh command while the definition is not on
                // disk. The count check keeps index 0 valid, and the cast requires that command to
                // be an AgentCommand2.
                if (((CompositeCommand)Commands.Refresh).RegisteredCommands.Count>0)
                {
                    ((AgentCommand2)((CompositeCommand)Commands.Refresh).RegisteredCommands[0]).IsEnabled = false;
                }
            }

            CommonCommands.AddKeyBinding(this.view, CommonCommands.ContextHelp);
        }

        private void OnDefinitionDeprecatedChanged(IQKBDefinition def)
        {
            // The Icon notification is raised for a deprecation change on any definition, not only
            // this editor's entity.
            FirePropertyChanged("Icon");
        }
        private void OnDefinitionExistNonUndoableChanged(IQKBDefinition definition)
        {
            // Only this editor's own definition is handled. When a non-undoable change exists, the
            // undo history is cleared so no earlier undo steps remain.
            if (Entity == definition)
            {
                ExistNonUndoableChanged = defPresenter.ExistNonUndoableChanged;
                if (ExistNonUndoableChanged)
                {
                    UndoManager.Clear();
                }
            }
        }

        public override bool Save()
        {
            // With nothing changed, this reports success without saving.
            if (!Changed)
                return true;

            bool state = false;
            try
            {
                state = SaveWrapper(Entity);
            }catch(Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                string title = string.Format(Common.Properties.Resources.AbstractEditorPresenterErrorSavingTitle, Entity.Name);
                svcMessageBox.Show(Window.GetWindow(EditorView as DependencyObject), ex.Message, title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return state;
		}

        /// <summary>
        /// Ignores the argument and saves through the definition presenter. On success, clearing
        /// the flag recomputes Changed from UndoManager.CanUndo alone.
        /// </summary>
        protected override bool Save(IEntity entity)
        {
            bool success;

            success = defPresenter.Save();
            if (success)
            {
                ExistNonUndoableChanged = false;
            }
            return success;
        }

        protected override void RefreshWrapper()
        {
            Refresh();
        }

        protected override void Refresh()
        {
            // Title and Icon notifications are raised only when the definition presenter reports
            // that it refreshed.
            if (defPresenter.Refresh())
            {
                FirePropertyChanged(TitlePropertyName);
                FirePropertyChanged("Icon");
            }
        }

        public override void Dispose()
        {
            // The base is disposed first, then the definition presenter. After that the event
            // handlers are removed and each view is taken out of its region, if the region exists.
            base.Dispose();
            defPresenter.Dispose();

            aggregator.GetEvent<DefinitionDeprecateChangedEvent>()
                .Unsubscribe(OnDefinitionDeprecatedChanged);
            aggregator.GetEvent<DefinitionExistNonUndoableChangedEvent>()
                .Unsubscribe(OnDefinitionExistNonUndoableChanged);


            IRegionManager regMgr = container.Resolve<IRegionManager>();
            IRegion viewRegion = regMgr.Regions[RegionNames.EditorView];
            if (viewRegion != null)
            {
                viewRegion.Remove(defPresenter.View);
            }
            IRegion toolbarRegion = regMgr.Regions[RegionNames.EditorToolBar];
            if (toolbarRegion != null)
            {
                toolbarRegion.Remove(toolBar);
            }
            IRegion menuRegion = regMgr.Regions[RegionNames.EditorMenu];
            if (menuRegion != null)
            {
                menuRegion.Remove(menu);
            }
            // Clearing the models detaches the toolbar, menu, dock and view from this presenter.
            // The dock and view fields become null, so DockView returns null afterwards.
            toolBar.Model = null;
            menu.Model = null;

            dock.Model = null;
            dock = null;

            view.Model = null;
            view = null;
        }

        public override bool CanClose()
        {
            // A forced close, or an editor with no changes, closes without asking.
            if (IsForceClose) return true;
            if (!Changed) return true;

            var multisaveInfo = string.Format(Properties.Resources.DefinitionEditorMultiSaveInfo, QKBEntity.Locale.QKB.Name);
            string message;
            // When several definitions are dirty, the prompt gets a notice naming the QKB,
            // appended after two line breaks.
            if (IsMultiDirty)
                message = string.Format(Properties.Resources.DefinitionEditorSaveComfirmInfo, "\r\n\r\n" + multisaveInfo);
            else
                message = string.Format(Properties.Resources.DefinitionEditorSaveComfirmInfo, "");

            MessageBoxResult result = svcMessageBox.Show(Window.GetWindow(EditorView as DependencyObject),
                message, Properties.Resources.DefinitionEditorSaveDialogTitle,
                MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);

            // Yes closes only if Save succeeds. No closes only if discarding succeeds, which also
            // clears the non-undoable flag. Any other answer, such as Cancel, returns false
            // because the result is not No, so the editor stays open.
            if (result == MessageBoxResult.Yes)
                return Save();
            else if (result == MessageBoxResult.No)
            {
                //Bug 4823
                bool rslt = defPresenter.DiscardChanges();
                if (rslt)
                {
                    ExistNonUndoableChanged = false;
                }
                return rslt;
            }
            else //result == MessageBoxResult.Cancel
                return result == MessageBoxResult.No;
        }

        protected override void OnIsVisibleChanged(object view, DependencyPropertyChangedEventArgs e)
        {
            base.OnIsVisibleChanged(view, e);

            // A value that is not a bool counts as inactive. The cast requires QKBEntity to be an
            // IQKBDefinition.
            bool isActive = (e.NewValue as bool? ?? false);
            aggregator.GetEvent<Events.DefinitionActiveChangedEvent>().Publish(new Events.DefinitionActiveChangedEventArgs { Definition = (IQKBDefinition)QKBEntity, IsActive = isActive });
            IsVisible = (e.NewValue as bool? ?? false);
        }

        public override bool Changed
        {
            get
            {
                return base.Changed;
            }
            protected set
            {
                // Only real transitions publish EditorDirtyChangedEvent, with an empty payload. On
                // each false-to-true transition the current modifier is saved in oldOwner before
                // being replaced by the Windows user name.
                if (base.Changed != value)
                {
                    base.Changed = value;
                    aggregator.GetEvent<EditorDirtyChangedEvent>().Publish("");
                    if (value)
                    {
                        oldOwner = GetModifier();
                        if (GetModifier() != System.Environment.UserName) SetModifier(System.Environment.UserName);
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to the definition presenter. Changed is recomputed even when the value is
        /// unchanged. For example, setting false while CanUndo is true leaves Changed true.
        /// </summary>
        public bool ExistNonUndoableChanged
        {
            get { return defPresenter.ExistNonUndoableChanged; }
            set
            {
                if (defPresenter.ExistNonUndoableChanged != value)
                    defPresenter.ExistNonUndoableChanged = value;
                Changed = defPresenter.ExistNonUndoableChanged || UndoManager.CanUndo;
            }
        }
        
        protected override void HandleUndoManagerPropertyChanges(object src, PropertyChangedEventArgs e)
        {
            if (src == UndoManager)
            {
                // Changed follows the undo stack whenever CanUndo changes.
                if (e.PropertyName == "CanUndo")
                {
                    Changed = ExistNonUndoableChanged || UndoManager.CanUndo;
                }
                // Once every edit has been undone (nothing to undo, something to redo) and no
                // non-undoable change exists, the modifier saved in oldOwner is put back.
                if (UndoManager.CanUndo == false && UndoManager.CanRedo == true
                    && ExistNonUndoableChanged == false)
                {
                    if (GetModifier() != oldOwner) SetModifier(oldOwner);
                }
            }
        }

        /// <summary>
        /// The modifier is read and written through the definition presenter.
        /// </summary>
        protected override void SetModifier(string modifier)
        {
            defPresenter.SetModifier(modifier);
        }

        protected override string GetModifier()
        {
            return defPresenter.GetModifier();
        }

        protected override void PostSetEntity()
        {
            base.PostSetEntity();
            // The entity is registered in the container as IEntity, and QKBEntity is pushed to the
            // data-access service when one was supplied.
            container.RegisterInstance<IEntity>(Entity);
            if (svcData != null)
                svcData.Entity = QKBEntity;
        }

        /// <summary>
        /// Set from the latest visibility change in OnIsVisibleChanged.
        /// </summary>
        public bool IsVisible { get; private set; }

        public bool ExistInvalideNodes { get { return defPresenter.ExistInvalideNodes; } }
        public void DeleteAllInvalidNodes() { defPresenter.DeleteAllInvalidNodes(); }

        /// <summary>
        /// Replaces the edited definition and resets oldOwner to its Owner. A later undo back to a
        /// clean state then restores that owner.
        /// </summary>
        public bool ReloadDefinition(IQKBDefinition definition)
        {
            //add for the position of the analysis rule on the parse tree
            QKBEntity = definition;
            oldOwner = definition.Owner;
            
            return RefreshDefinition();
        }

        public bool RefreshDefinition()
        {
            // A successful full refresh clears the non-undoable flag, so Changed then depends only
            // on CanUndo.
            bool state = defPresenter.RefreshAll();
            if (state)
            {
                ExistNonUndoableChanged = false;
            }
            return state;
        }

        public void Cover(bool isCover)
        {
            defPresenter.Cover(isCover);
        }

        public void UnloadModel()
        {
            defPresenter.UnloadModel();
        }
    }
} //namespace end
