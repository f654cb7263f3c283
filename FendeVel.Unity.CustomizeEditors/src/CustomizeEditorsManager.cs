/*
 * Coordinates the editors opened for a QKB and the vault file watcher behind it, and every step is
 * driven by event aggregator messages. Loading a QKB opens the BlueFusionPP vault for its path and
 * attaches one change handler. Each vault change is republished as an entity added, changed or
 * deleted event. When warnings are enabled, a change can also lead to a reload prompt on the UI
 * dispatcher. Open requests send file entities to cached legacy editor wrappers and definitions to
 * presenters resolved in child containers. Save, reload, release and close events walk the visuals
 * manager's open presenters to clear undo history, sync dirty flags, delete invalid nodes, unload
 * models or force-close them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Threading;
using System.ComponentModel;
using System.Windows.Threading;
using FendeVel.BlueFusionPP;
using FendeVel.Framework.Views.AbstractDialog;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Presentation.Regions;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Visuals;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Editor;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Editor;
using FendeVel.Unity.CustomizeEditors.Editor.DefinitionEditor;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Views.AffectedDefinitionsDialog;
using FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Framework.Logging;
using Microsoft.Practices.Composite.Regions;

namespace FendeVel.Unity.CustomizeEditors
{
    /// <summary>
    /// Open editors are read from the visuals manager each time they are needed. Only the legacy
    /// wrappers, the current QKB path and name, and one pending activation are kept here. Dispose
    /// must run to detach the vault handler and remove the event subscriptions.
    /// </summary>
    public class CustomizeEditorsManager : IDisposable
    {
        private readonly static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        private IVisualsManager _mgrVisuals;
        private IEventAggregator _aggregator;
        private IUnityContainer container;
        private IMessageBoxService svcMsg;
        private IQKBLocaleService svcLocale;
        private IQKBErrorService svcError;
        /// <summary>
        /// Legacy editor wrappers keyed by file entity ID. The same dictionary is handed to each
        /// wrapper's constructor, and entries are removed here when their entity is unlocked.
        /// </summary>
        private Dictionary<string, QKBFileLegacyEditorWrapper> legacyEditorsCache;
        /// <summary>
        /// Path of the QKB whose vault is loaded. It is empty until the first load. It decides
        /// whether a previous vault must be unloaded and whether a reload request concerns this
        /// QKB.
        /// </summary>
        private string lastQKBPath;
        private string lastQKBName;
        /// <summary>
        /// Dispatcher of the thread that constructed the manager. Vault callbacks and timer
        /// callbacks marshal their UI work onto it, so the manager has to be created on the UI
        /// thread.
        /// </summary>
        private Dispatcher uiDispatcher;

        /// <summary>
        /// One-shot timer and its target presenter, used to activate a newly shown editor after a
        /// delay. A later launch replaces both.
        /// </summary>
        private Timer timer;
        private IVisualPresenter shouldActiveVisual;

        public CustomizeEditorsManager(IVisualsManager mgrVisuals, IMessageBoxService svcMsg,
            IEventAggregator aggregator, IUnityContainer container,
            IQKBLocaleService svcLocale, IQKBErrorService svcError)
        {
            this._mgrVisuals = mgrVisuals;
            this._aggregator = aggregator;
            this.container = container;
            this.svcMsg = svcMsg;
            this.svcLocale = svcLocale;
            this.svcError = svcError;
            this.legacyEditorsCache = new Dictionary<string, QKBFileLegacyEditorWrapper>();

            // The create and open handlers are kept with strong references (third argument true)
            // and run on the UI thread. The other subscriptions use the default weak reference,
            // and Dispose removes all of them explicitly.
            _aggregator.GetEvent<CreateInitializedEntityEvent>().Subscribe(HandleCreateQKBEntity, ThreadOption.UIThread, true);
            _aggregator.GetEvent<OpenEntityEvent>().Subscribe(HandleOpenEntity, ThreadOption.UIThread, true);
            _aggregator.GetEvent<PreviewQKBReleasedEvent>().Subscribe(OnPreviewQKBReleased, ThreadOption.PublisherThread);
            _aggregator.GetEvent<PreviewQKBClosedEvent>().Subscribe(HandleCloseAllEditorsEvent, ThreadOption.PublisherThread);
            _aggregator.GetEvent<QKBEntityUnlockedEvent>().Subscribe(OnEntityUnlocked, ThreadOption.UIThread);
            _aggregator.GetEvent<QKBDirtyChangedEvent>().Subscribe(OnQKBDirtyChanged, ThreadOption.PublisherThread);
            _aggregator.GetEvent<EditorDirtyChangedEvent>().Subscribe(OnEditorDirtyChanged, ThreadOption.PublisherThread);
            this.uiDispatcher = Dispatcher.CurrentDispatcher;
            _aggregator.GetEvent<QKBLoadedEvent>().Subscribe(OnQKBLoaded, ThreadOption.PublisherThread);
            _aggregator.GetEvent<PreviewQKBSavedEvent>().Subscribe(OnPreviewQKBSaved, ThreadOption.PublisherThread);
            _aggregator.GetEvent<QKBReloadedEvent>().Subscribe(OnQKBReloaded, ThreadOption.PublisherThread);
            _aggregator.GetEvent<QKBSavedEvent>().Subscribe(OnQKBSaved, ThreadOption.PublisherThread);
            _aggregator.GetEvent<QKBImportStartEvent>().Subscribe(OnQKBImportStartEvent, ThreadOption.PublisherThread);
            _aggregator.GetEvent<QKBImportedEvent>().Subscribe(OnQKBImportedEvent, ThreadOption.PublisherThread);
            _aggregator.GetEvent<QKBRequireReloadedEvent>().Subscribe(OnQKBRequireReloaded, ThreadOption.PublisherThread);
        }

        /// <summary>
        /// When switching QKBs, the previous vault is unloaded first, so only one vault and one
        /// change handler are active. The new path and name are then recorded before the vault is
        /// opened for that path.
        /// </summary>
        private void OnQKBLoaded(IDMSQKB qkb)
        {
            if (!string.IsNullOrEmpty(lastQKBPath))
            {
                UnloadVault();
            }
            lastQKBPath = qkb.Path;
            lastQKBName = qkb.Name;
            LoadVaultFile(lastQKBPath);
        }

        /// <summary>
        /// Releasing the QKB detaches the watcher and releases the vault before the open editors
        /// unload their models.
        /// </summary>
        private void OnPreviewQKBReleased(IDMSQKB qkb)
        {
            UnloadVault();
            UnloadModel();
        }

        /// <summary>
        /// A cancellation already set by another subscriber is kept. Otherwise the save is
        /// cancelled if the user declines deleting invalid nodes or the deletion fails. Editor
        /// models are unloaded only when the save goes ahead. CancelEventArgs is a class, so the
        /// publisher sees the Cancel value set here.
        /// </summary>
        private void OnPreviewQKBSaved(KeyValuePair<IDMSQKB, CancelEventArgs> args)
        {
            if (args.Value.Cancel == false)
            {
                args.Value.Cancel = !RequestDeleteInvalidNodes();
                if (args.Value.Cancel == false)
                {
                    UnloadModel();
                }
            }
        }

        /// <summary>
        /// After a reload, and after a save, each open definition editor re-reads its entity and
        /// reloads it.
        /// </summary>
        private void OnQKBReloaded(IDMSQKB qkb)
        {
            RefreshDefinition();
        }

        private void OnQKBSaved(IDMSQKB qkb)
        {
            RefreshDefinition();
        }

        /// <summary>
        /// The watcher stays detached for the whole import, so vault files written by the import
        /// raise no entity events or reload prompts. The imported event reattaches it.
        /// </summary>
        private void OnQKBImportStartEvent(IDMSQKB qkb)
        {
            RemoveVaultHandler();
        }

        private void OnQKBImportedEvent(QKBImportedEventArgs arg)
        {
            AddVaultHandler();
        }

        private void OnQKBRequireReloaded(IDMSQKB qkb)
        {
            // Requests for any QKB other than the loaded one are ignored. For the loaded one, the
            // reload also needs the user's OK.
            if (qkb.Path == lastQKBPath && svcMsg.Show("Would you like to reload the QKB?", "QKB Reload", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
            {
                RequireReloadQKB();
            }
        }

        #region EventHandlers

        /// <summary>
        /// Routing is by entity kind: file entities go to legacy editors and definitions go to QKB
        /// editors. The file check runs first, so an entity that matches both opens the legacy
        /// editor. Entities that are not QKB entities are ignored.
        /// </summary>
        private void HandleOpenEntity(IEntity entity)
        {
            var qkbentity = entity as IQKBEntity;
            if (qkbentity != null)
            {
                if (qkbentity is IQKBFileEntity)
                {
                    LauchLegacyEditor(qkbentity as IQKBFileEntity);
                }
                else if (qkbentity is IQKBDefinition)
                {
                    LaunchQKBEditor(qkbentity);
                }
            }
        }

        /// <summary>
        /// Keeps one wrapper per file ID, so repeated opens reach the same legacy editor. A new
        /// wrapper is cached before its editor opens.
        /// </summary>
        private void LauchLegacyEditor(IQKBFileEntity file)
        {
            QKBFileLegacyEditorWrapper wrapper = null;
            if (legacyEditorsCache.ContainsKey(file.ID))
            {
                wrapper = legacyEditorsCache[file.ID];
            }
            else
            {
                wrapper = new QKBFileLegacyEditorWrapper(container, svcLocale, svcMsg, legacyEditorsCache, file);
                legacyEditorsCache.Add(file.ID, wrapper);
            }
            wrapper.OpenEditor();
        }

        /// <summary>
        /// Only the six types accepted by CanNewEntity are created. The wizard presenter is
        /// resolved by the type name from a child container that holds the locale from the event
        /// data. A legacy editor opens only when the wizard returns true and has produced a file
        /// entity.
        /// </summary>
        private void HandleCreateQKBEntity(CreateInitializedEntityEventArgs eventArgs)
        {
            string type = eventArgs.Type;
            if (CanNewEntity(type))
            {
                var locale = eventArgs.Data as IQKBLocale;
                // This local name shadows the field. The child container exists only for this
                // wizard.
                var container = this.container.CreateChildContainer();
                container.RegisterInstance(locale);
                var presenter = container.Resolve<INewQKBFileWizardPresenter>(type);
                presenter.DefaultName = eventArgs.DefaultName;
                if (presenter.Show())
                {
                    if (presenter.FileEntity != null)
                    {
                        LauchLegacyEditor(presenter.FileEntity);
                    }
                }
            }
        }

        private void HandleCloseAllEditorsEvent(IDMSQKB payload)
        {
            // The presenters are copied to a list before any is closed, so CloseVisual never runs
            // while Visuals is being enumerated.
            var visuals = from item in _mgrVisuals.Visuals
                          where item is IQKBEntityEditorPresenter
                          select item as IQKBEntityEditorPresenter;
            var editors = visuals.ToList();
            using (new WaitCursor())
            {
                foreach (var editor in editors)
                {
                    if (editor != null)
                    {
                        // IsForceClose is set before each close. The legacy wrappers are disposed
                        // after all entity editors are closed.
                        editor.IsForceClose = true;
                        _mgrVisuals.CloseVisual(editor);
                        log.InfoFormat("{0} has been force shutdown.", editor.Title);
                    }
                }
                DisposeLegacyEditors();
            }
        }

        /// <summary>
        /// Unlocking a file entity drops its cached wrapper, so the next open builds a new one.
        /// </summary>
        private void OnEntityUnlocked(IQKBEntity entity)
        {
            var fileEntity = entity as IQKBFileEntity;
            if (fileEntity != null)
            {
                legacyEditorsCache.Remove(fileEntity.ID);
            }
        }

        /// <summary>
        /// When the QKB turns clean, each changed definition editor loses its undo history and its
        /// non-undoable flag. Multi-dirty flags are then refreshed, but only while the admin data
        /// is dirty.
        /// </summary>
        private void OnQKBDirtyChanged(IDMSQKB qkb)
        {
            if (!svcLocale.IsCurrentQKBDirty)
            {
                foreach (var visual in _mgrVisuals.Visuals)
                {
                    var visualPresenter = visual as DefinitionEditorPresenter;
                    if (visualPresenter == null)
                    {
                        continue;
                    }
                    else if (visualPresenter.Changed)
                    {
                        visualPresenter.UndoManager.Clear();
                        visualPresenter.ExistNonUndoableChanged = false;
                    }
                }
            }

            if (svcLocale.IsCurrentQKBAdminDirty)
            {
                RefreshEditorDirtyStatus();
            }
        }

        /// <summary>
        /// Any editor's dirty change re-syncs every editor's multi-dirty flag. It then reports
        /// whether at least one definition editor is changed.
        /// </summary>
        private void OnEditorDirtyChanged(string arg)
        {
            RefreshEditorDirtyStatus();
            _aggregator.GetEvent<QKBEntityDirtyChangedEvent>().Publish(new EntityDirtyChangedEventArgs(QKBDirtySource.Editor, GetDirtyEditorsCount() > 0));
        }

        /// <summary>
        /// The flag is computed once, and the same value is applied to every open definition
        /// editor.
        /// </summary>
        private void RefreshEditorDirtyStatus()
        {
            bool isMultiDirty = IsMultiDirty();
            foreach (var visual in _mgrVisuals.Visuals)
            {
                var visualPresenter = visual as DefinitionEditorPresenter;
                if (visualPresenter == null)
                {
                    continue;
                }
                else
                {
                    visualPresenter.IsMultiDirty = isMultiDirty;
                }
            }
        }

        /// <summary>
        /// Returns true when the admin data is dirty. Otherwise it is true only when more than one
        /// definition editor has changes. With two changed editors the count is 2, so the result is
        /// true; with one it is false.
        /// </summary>
        private bool IsMultiDirty()
        {
            bool isMultiDirty;
            if (svcLocale.IsCurrentQKBAdminDirty)
            {
                isMultiDirty = true;
            }
            else
            {
                isMultiDirty = GetDirtyEditorsCount() > 1;
            }
            return isMultiDirty;
        }

        /// <summary>
        /// Counts the DefinitionEditorPresenter visuals whose Changed flag is set and skips all
        /// other visuals.
        /// </summary>
        private int GetDirtyEditorsCount()
        {
            int dirtyEditors = 0;
            foreach (var visual in _mgrVisuals.Visuals)
            {
                var visualPresenter = visual as DefinitionEditorPresenter;
                if (visualPresenter == null)
                {
                    continue;
                }
                else
                {
                    if (visualPresenter.Changed)
                    {
                        dirtyEditors += 1;
                    }
                }
            }
            return dirtyEditors;
        }

        #endregion

        /// <summary>
        /// The type names accepted for creating a new entity. They are also the names used to
        /// resolve the wizard presenter.
        /// </summary>
        private static bool CanNewEntity(string type)
        {
            return type == "Scheme" || type == "Grammar" ||
                type == "Vocab" || type == "Phonetics" ||
                type == "Regex" || type == "ChopTable";
        }

        /// <summary>
        /// Each open definition editor has its entity re-read through the locale service and
        /// reloads with the result.
        /// </summary>
        private void RefreshOpenedDefinitionEditor()
        {
            foreach (var visual in _mgrVisuals.Visuals)
            {
                var visualPresenter = visual as IQKBDefinitionEditorPresenter;
                if (visualPresenter == null)
                {
                    continue;
                }
                var quote = svcLocale.RefreshQKBEntity(visualPresenter.Entity as IQKBEntity) as IQKBDefinition;
                visualPresenter.ReloadDefinition(quote);
            }
        }

        /// <summary>
        /// Runs for each vault file change. Entity events are published for every change. The
        /// reload prompt is queued only when the WarnReloadQKB setting is on and a file is given.
        /// Exceptions from publishing or queuing are shown and logged here, but exceptions inside
        /// the queued prompt are not caught by this method.
        /// </summary>
        private void OnVaultFileChanged(VaultFile vf, System.IO.WatcherChangeTypes wct, DateTime dt)
        {
            try
            {
                Publish(vf, wct);

                if (Settings.Default.WarnReloadQKB && vf != null)
                {
                    // The handler is detached here and reattached only once the queued prompt
                    // has run. This keeps the callback from being entered again, and from queuing
                    // more prompts, until then.
                    RemoveVaultHandler();

                    uiDispatcher.BeginInvoke(DispatcherPriority.Render, new ThreadStart(() =>
                    {
                        try
                        {
                            // A change other than Created to a library that is loaded covers the
                            // definition editors while the reload dialog is shown, then uncovers
                            // them. A created file whose name does not end in .lck only raises the
                            // created event.
                            if (wct != System.IO.WatcherChangeTypes.Created && svcLocale.IsLibraryLoaded(vf.ShortFile))
                            {
                                CoverOpenedDefinitionEditor(true);
                                RequestReloadQKB(vf, wct);
                                CoverOpenedDefinitionEditor(false);
                            }
                            else if(wct == System.IO.WatcherChangeTypes.Created && !vf.ShortFile.EndsWith(".lck"))
                            {
                                _aggregator.GetEvent<ValutFileCreatedFromVaultListenerChangedEvent>().Publish("");
                            }
                        }
                        finally
                        {
                            // Runs whichever branch was taken, including when a branch throws.
                            AddVaultHandler();
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                svcError.PromptException("Error", "Failed when OnVaultFileChanged: Error - {0}.", ex, MessageBoxButton.OK);
                log.Error(ex);
            }
        }

        /// <summary>
        /// Created, Changed and Deleted each publish the matching entity event. Renamed and any
        /// other change kind publish nothing.
        /// </summary>
        private void Publish(VaultFile vf, System.IO.WatcherChangeTypes wct)
        {
            if (wct == System.IO.WatcherChangeTypes.Created)
            {
                _aggregator.GetEvent<QKBEntityAddedEvent>().Publish(PopulateFileFromPath(vf));
            }
            else if (wct == System.IO.WatcherChangeTypes.Changed)
            {
                _aggregator.GetEvent<QKBEntityChangedEvent>().Publish(PopulateFileFromPath(vf));
            }
            else if (wct == System.IO.WatcherChangeTypes.Deleted)
            {
                _aggregator.GetEvent<QKBEntityDeletedEvent>().Publish(PopulateFileFromPath(vf));
            }
        }

        /// <summary>
        /// Builds a new file entity from the vault file. Its entity type comes from the path, along
        /// with the path, the name and the locale looked up by ISO code.
        /// </summary>
        private IQKBFileEntity PopulateFileFromPath(VaultFile vf)
        {
            return new QKBFileEntity(QKBPhysicalFileHelper.GetEntityType(vf.Path), vf.Path, vf.Name, svcLocale.GetLocale(vf.LocaleISO));
        }

        /// <summary>
        /// Turns a vault file type code into the display name used in reload messages. For example,
        /// 9 yields "Grammar", and any code outside 8 to 13 yields "Unknown".
        /// </summary>
        private string GetTypeOfVault(int vaultFileType)
        {
            string type = "";
            if (vaultFileType == 8) // chop table
            {
                type = "Chop table";
            }
            else if (vaultFileType == 9) // grammar
            {
                type = "Grammar";
            }
            else if (vaultFileType == 10) // phonetics
            {
                type = "Phonetics";
            }
            else if (vaultFileType == 11) // regex
            {
                type = "Regex";
            }
            else if (vaultFileType == 12) // scheme
            {
                type = "Scheme";
            }
            else if (vaultFileType == 13) // vocabulary
            {
                type = "Vocabulary";
            }
            else
            {
                type = "Unknown";
            }
            return type;
        }

        /// <summary>
        /// Any failure is logged and shown to the user rather than thrown back to the event
        /// publisher.
        /// </summary>
        private void RefreshDefinition()
        {
            try
            {
                using (new WaitCursor())
                {
                    RefreshOpenedDefinitionEditor();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                svcError.PromptException("Error", "Failed when RefreshDefinition: Error - {0}.", ex, MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Builds the message for a Deleted, Renamed or Changed file; for any other kind the text
        /// stays empty. Returns true only if the user confirms and the reload then succeeds.
        /// </summary>
        private bool RequestReloadQKB(VaultFile vf, System.IO.WatcherChangeTypes wct)
        {
            bool isReloaded = false;

            string type = GetTypeOfVault(vf.Type);
            string content = "";
            if (wct == System.IO.WatcherChangeTypes.Deleted)
            {
                content = string.Format("The {0} '{1}' in QKB '{2}' has been deleted. You are currently editing this QKB, and it must be reloaded in order to maintain internal consistency. If you choose not to reload, the software may behave unpredictably.\r\n\r\nReload QKB now?", type, vf.Name, lastQKBName);
            }
            else if (wct == System.IO.WatcherChangeTypes.Renamed)
            {
                content = string.Format("The {0} '{1}' in QKB '{2}' has been renamed. You are currently editing this QKB, and it must be reloaded in order to maintain internal consistency. If you choose not to reload, the software may behave unpredictably.\r\n\r\nReload QKB now?", type, vf.Name, lastQKBName);
            }
            else if (wct == System.IO.WatcherChangeTypes.Changed)
            {
                content = string.Format("The {0} '{1}' in QKB '{2}' has been changed. You are currently editing this QKB, and it must be reloaded in order to maintain internal consistency. If you choose not to reload, the software may behave unpredictably.\r\n\r\nReload QKB now?", type, vf.Name, lastQKBName);
            }

            IAffectedDefinitionsDialogPresenter presenter = container.Resolve<IAffectedDefinitionsDialogPresenter>();
            presenter.Text = content;
            presenter.Title = "Reload QKB";
            // Usage display is enabled only for renamed or changed files. The dialog text
            // lowercases the type, so a grammar named X reads "the grammar 'X'".
            presenter.ShowUsage.IsEnabled = (wct == System.IO.WatcherChangeTypes.Renamed || wct == System.IO.WatcherChangeTypes.Changed);
            presenter.QKBEntity = new QKBVaultFileEntity(vf.Name, type, vf.ShortFile, vf.LocaleISO);
            presenter.DialogText = string.Format("The following definitions use the {0} '{1}':", presenter.QKBEntity.Type.ToLower(), presenter.QKBEntity.Name);
            if (presenter.Show())
            {
                isReloaded = RequireReloadQKB();
            }

            return isReloaded;
        }

        /// <summary>
        /// Reloads only once RequestSave returns true. That happens when the QKB is clean, when the
        /// user declines saving, or when the save succeeds. Exceptions are logged and shown, and
        /// the method then returns false.
        /// </summary>
        private bool RequireReloadQKB()
        {
            bool isReloaded = false;
            try
            {
                if (RequestSave())
                {
                    using (new WaitCursor())
                    {
                        isReloaded = svcLocale.ReloadQKB();
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                svcError.PromptException("Error", "Failed when RequestReloadQKB: Error - {0}.", ex, MessageBoxButton.OK);
            }

            return isReloaded;
        }

        /// <summary>
        /// Called with true before the reload dialog and with false after it, for every open
        /// definition editor.
        /// </summary>
        private void CoverOpenedDefinitionEditor(bool isCover)
        {
            foreach (var visual in _mgrVisuals.Visuals)
            {
                var visualPresenter = visual as IQKBDefinitionEditorPresenter;
                if (visualPresenter == null)
                {
                    continue;
                }
                else
                {
                    visualPresenter.Cover(isCover);
                }
            }
        }

        /// <summary>
        /// Returns true when nothing is dirty. On Yes, the result stays false unless invalid nodes
        /// are cleared and Save returns true; an exception also leaves it false. On No, the changes
        /// are dropped: definition editors whose definitions are not on disk are force-closed, and
        /// true lets the reload go ahead.
        /// </summary>
        private bool RequestSave()
        {
            bool isSaved = true;
            if (svcLocale.IsCurrentQKBDirty)
            {
                if (svcMsg.Show("Would you like to save these changes before reloading the QKB?", "Save before reload", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    isSaved = false;
                    try
                    {
                        if (RequestDeleteInvalidNodes())
                        {
                            using (new WaitCursor())
                            {
                                isSaved = svcLocale.Save();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        svcError.PromptException("Error", "Failed when RequestSave: Error - {0}.", ex, MessageBoxButton.OK);
                    }
                }
                else
                {
                    // Editors to close are collected first and closed afterwards, so Visuals is
                    // not enumerated while CloseVisual runs. Popping closes them in reverse order
                    // of discovery.
                    Stack<IVisualPresenter> stack = new Stack<IVisualPresenter>();
                    foreach (var visual in _mgrVisuals.Visuals)
                    {
                        var visualPresenter = visual as IQKBDefinitionEditorPresenter;
                        if (visualPresenter == null)
                        {
                            continue;
                        }
                        else if (!svcLocale.ExistsOnDisk(visualPresenter.Entity as IQKBDefinition))
                        {
                            visualPresenter.IsForceClose = true;
                            stack.Push(visual);
                        }
                    }
                    // The count is read once because each Pop shrinks the stack.
                    int count = stack.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _mgrVisuals.CloseVisual(stack.Pop());
                    }
                }
            }
            return isSaved;
        }

        /// <summary>
        /// Returns true when no open definition has invalid nodes. Otherwise the user is asked, and
        /// true is returned only if they agree and the deletion throws nothing.
        /// </summary>
        private bool RequestDeleteInvalidNodes()
        {
            bool result = true;
            if (ExistInvalidNodeInDefinitions())
            {
                result = false;
                var visuals = _mgrVisuals.Visuals.Where(item => item is IQKBEntityEditorPresenter);
                // The window holding the first entity editor's view is the owner of the prompt.
                if (svcMsg.Show(Window.GetWindow(visuals.First().View as DependencyObject), "Invalid nodes in open definitions will be deleted. Proceed?", "Proceed", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    try
                    {
                        using (new WaitCursor())
                        {
                            DeleteAllInvalidNodes();
                        }
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        svcError.PromptException("Error", "Failed when RequestDeleteInvalidNodes: Error - {0}.", ex, MessageBoxButton.OK);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes invalid nodes in every open definition editor, not only in those that report
        /// having them.
        /// </summary>
        private void DeleteAllInvalidNodes()
        {
            foreach (var visual in _mgrVisuals.Visuals)
            {
                var visualPresenter = visual as IQKBDefinitionEditorPresenter;
                if (visualPresenter != null)
                {
                    visualPresenter.DeleteAllInvalidNodes();
                }
            }
        }

        /// <summary>
        /// Stops at the first definition editor that reports invalid nodes. Returns false when no
        /// such editor is open.
        /// </summary>
        private bool ExistInvalidNodeInDefinitions()
        {
            bool result = false;
            foreach (var visual in _mgrVisuals.Visuals)
            {
                var visualPresenter = visual as IQKBDefinitionEditorPresenter;
                if (visualPresenter != null)
                {
                    if (visualPresenter.ExistInvalideNodes)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// EditorShownEvent is published before the search, so it fires whether an existing editor
        /// is reactivated or a new one is built.
        /// </summary>
        private void LaunchQKBEditor(IQKBEntity entity)
        {
            using (new WaitCursor())
            {
                if (entity != null)
                {
                    _aggregator.GetEvent<EditorShownEvent>().Publish(entity);
                    foreach (var visual in _mgrVisuals.Visuals)
                    {
                        var visualPresenter = visual as IEditorPresenter;
                        if (visualPresenter != null)
                        {
                            // A match on entity ID activates that editor and returns without
                            // creating a container.
                            if (visualPresenter.Entity.ID == entity.ID)
                            {
                                _mgrVisuals.ActivateVisual(visual);
                                log.Info("Editor activated for " + entity);
                                return;
                            }
                        }
                    }
                    // The child container comes from the visuals manager. On success it stays
                    // alive with the shown presenter resolved from it; only a failure disposes it.
                    var container = _mgrVisuals.CreateChildContainer();
                    try
                    {
                        // The refreshed entity replaces the argument, and its locale, type and
                        // name feed the registrations below.
                        entity = svcLocale.RefreshQKBEntity(entity);
                        container.RegisterInstance<IEntity>(entity);
                        container.RegisterInstance<IQKBLocale>(entity.Locale);
                        container.RegisterInstance<IQKBFileEditorEntity>(new QKBFileEditorEntity(entity.Type) { Name = entity.Name, Locale = entity.Locale });
                        // The undo manager comes from the root container. The data access service
                        // and the commands are resolved in the child and registered back as
                        // instances, so later resolves from this child share those objects.
                        container.RegisterInstance<IUndoManager>(this.container.Resolve<IUndoManager>());
                        container.RegisterInstance<ICustomizeDataAccessService>(container.Resolve<ICustomizeDataAccessService>());
                        container.RegisterInstance<ICustomizeCommands>(container.Resolve<CustomizeCommands>());
                        // Each editor gets its own region manager.
                        container.RegisterInstance<IRegionManager>(new RegionManager());

                        // The presenter is resolved by a name equal to the entity type.
                        var visualPresenter = container.Resolve<IQKBEntityEditorPresenter>(entity.Type);
                        _mgrVisuals.ShowVisual(visualPresenter);
                        this.shouldActiveVisual = visualPresenter;
                        // Timeout.Infinite disables repeats, so the timer fires once after 250 ms.
                        this.timer = new Timer(ToActive, null, 250, Timeout.Infinite);
                        log.Info("Opening QKB Customize editor.");
                    }
                    catch (Exception ex)
                    {
                        log.Error("Opening QKB Customize editor:", ex);
                        svcError.PromptException("Error", "Failed to LaunchQKBEditor: Error - {0}.", ex, MessageBoxButton.OK);
                        container.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so its work is marshalled to the UI dispatcher. There the
        /// pending presenter is activated if it is not visible, and the one-shot timer is disposed.
        /// </summary>
        private void ToActive(object stateInfo)
        {
            this.uiDispatcher.BeginInvoke(DispatcherPriority.Render, new ThreadStart(() =>
            {
                var visualPresenter = (IQKBDefinitionEditorPresenter)this.shouldActiveVisual;
                // The stored presenter is treated as a definition editor presenter here.
                if (!visualPresenter.IsVisible)
                {
                    _mgrVisuals.ActivateVisual(this.shouldActiveVisual);
                }
                this.timer.Dispose();
            }));
        }

        private void LoadVaultFile(string QKBPath)
        {
            try
            {
                using (new WaitCursor())
                {
                    Vault instance = Vault.Instance();
                    // Opens the vault for the QKB path, passing the TEMP directory as the second
                    // argument. It then reads each file category with the file-only filter.
                    instance.Create(QKBPath, Environment.GetEnvironmentVariable("TEMP"));
                    instance.GetChopTables(null, VaultFileFilter.vfFileOnly);
                    instance.GetGrammars(null, VaultFileFilter.vfFileOnly);
                    instance.GetPhonetx(null, VaultFileFilter.vfFileOnly);
                    instance.GetRegexlibs(null, VaultFileFilter.vfFileOnly);
                    instance.GetSchemes(null, VaultFileFilter.vfFileOnly);
                    instance.GetVocabs(null, VaultFileFilter.vfFileOnly);

                    // The change handler is attached only after every read succeeds. If any step
                    // throws, the error is logged and shown, and no handler is attached.
                    AddVaultHandler();
                }
            }
            catch (Exception vaultEx)
            {
                log.Error("Error when load QKB via FendeVel.BlueFusionPP.Vault this.currentQKB.Path Exception: " + vaultEx);
                this.svcError.PromptException("Error", "Failed to LoadVaultFile: Error - {0}.", vaultEx, MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Releases the vault and its handler, unloads editor models and disposes the legacy
        /// wrappers. It then removes each of the fourteen subscriptions made in the constructor.
        /// </summary>
        public void Dispose()
        {
            UnloadVault();
            UnloadModel();
            DisposeLegacyEditors();

            _aggregator.GetEvent<CreateInitializedEntityEvent>().Unsubscribe(HandleCreateQKBEntity);
            _aggregator.GetEvent<OpenEntityEvent>().Unsubscribe(HandleOpenEntity);
            _aggregator.GetEvent<PreviewQKBReleasedEvent>().Unsubscribe(OnPreviewQKBReleased);
            _aggregator.GetEvent<PreviewQKBClosedEvent>().Unsubscribe(HandleCloseAllEditorsEvent);
            _aggregator.GetEvent<QKBEntityUnlockedEvent>().Unsubscribe(OnEntityUnlocked);
            _aggregator.GetEvent<QKBDirtyChangedEvent>().Unsubscribe(OnQKBDirtyChanged);
            _aggregator.GetEvent<EditorDirtyChangedEvent>().Unsubscribe(OnEditorDirtyChanged);
            _aggregator.GetEvent<QKBLoadedEvent>().Unsubscribe(OnQKBLoaded);
            _aggregator.GetEvent<PreviewQKBSavedEvent>().Unsubscribe(OnPreviewQKBSaved);
            _aggregator.GetEvent<QKBReloadedEvent>().Unsubscribe(OnQKBReloaded);
            _aggregator.GetEvent<QKBSavedEvent>().Unsubscribe(OnQKBSaved);
            _aggregator.GetEvent<QKBImportStartEvent>().Unsubscribe(OnQKBImportStartEvent);
            _aggregator.GetEvent<QKBImportedEvent>().Unsubscribe(OnQKBImportedEvent);
            _aggregator.GetEvent<QKBRequireReloadedEvent>().Unsubscribe(OnQKBRequireReloaded);
        }

        /// <summary>
        /// Copies the entity editors to a list, then unloads each model. The foreach explicitly
        /// casts every entry to IQKBDefinitionEditorPresenter.
        /// </summary>
        private void UnloadModel()
        {
            var visuals = from item in _mgrVisuals.Visuals
                          where item is IQKBEntityEditorPresenter
                          select item as IQKBEntityEditorPresenter;
            var editors = visuals.ToList();
            using (new WaitCursor())
            {
                foreach (IQKBDefinitionEditorPresenter editor in editors)
                {
                    if (editor != null)
                    {
                        editor.UnloadModel();
                    }
                }
            }
        }

        private void UnloadVault()
        {
            // The handler is detached before the shared vault instance is released.
            using (new WaitCursor())
            {
                RemoveVaultHandler();

                Vault.Instance().Release();
            }
        }

        /// <summary>
        /// Attaches only when the Changed event has no handlers at all, so repeated calls never add
        /// OnVaultFileChanged twice. Change events are enabled in the same step.
        /// </summary>
        private void AddVaultHandler()
        {
            Vault instance = Vault.Instance();
            if (instance.Changed == null)
            {
                instance.ChangedEventEnabled = true;
                instance.Changed += OnVaultFileChanged;
            }
        }

        /// <summary>
        /// Mirrors AddVaultHandler. It acts only when some handler is attached, disabling change
        /// events and removing this handler.
        /// </summary>
        private void RemoveVaultHandler()
        {
            Vault instance = Vault.Instance();
            if (instance.Changed != null)
            {
                instance.ChangedEventEnabled = false;
                instance.Changed -= OnVaultFileChanged;
            }
        }

        /// <summary>
        /// Disposes the first cached wrapper until the dictionary is empty. The loop advances only
        /// if each Dispose removes its entry from this dictionary, which every wrapper receives in
        /// its constructor.
        /// </summary>
        private void DisposeLegacyEditors()
        {
            while (legacyEditorsCache.Count > 0)
            {
                legacyEditorsCache.ElementAt(0).Value.Dispose();
            }
        }
    }
}
