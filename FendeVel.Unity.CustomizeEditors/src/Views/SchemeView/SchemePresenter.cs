/*
 * Builds the scheme editor out of sub-panels for standards, notes, usage and settings, and places
 * their views into the scheme view. The cluster, threshold, notes and settings presenters are each
 * resolved in a child container holding a new undo manager, which is stored under that presenter's
 * view. Each manager's undo and redo commands join the shared Undo/Redo commands, and activating
 * one sub-view turns that manager's commands on or off. Any manager that can undo raises
 * DirtyChanged. A new active entity is passed to every sub-presenter, and saving runs settings
 * first, then standards.
 */
using FendeVel.Unity.CustomizeEditors.Views.NotesView;
using FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView;
using FendeVel.Unity.CustomizeEditors.Views.BayesianThresholds;
using FendeVel.Unity.CustomizeEditors.Views.ClusterView;
using FendeVel.Unity.CustomizeEditors.Views.SchemeSettingsView;
using FendeVel.Unity.CustomizeEditors.Views.SchemeStandardsView;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageView;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Logging;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.Views.SchemeView
{
    public class SchemePresenter : ISchemePresenter, IQKBEntityPresenter, IViewPresenter, IDisposable
    {
        private IUnityContainer container;
        private ICommands commands;
        private IIconService svcIcons;
        private ISchemeView view;

        private ISchemeStandardsPresenter standardsPresenter;
        private INotesPresenter notesPresenter;
        private IUsagePresenter usagePresenter;
        
        /// <summary>
        /// Keyed by the sub-view object. OnActivationChanged receives that same view instance and
        /// uses it to find the manager whose commands it should toggle.
        /// </summary>
        private Dictionary<object, IUndoManager> mgrUndos;

        private ISchemeSettingsPresenter settingsPresenter;

        public SchemePresenter(IUnityContainer container, ICommands commands, IIconService svcIcons, ISchemeView view, IUsagePresenter usagePresenter)
        {
            this.container = container;
            this.commands = commands;
            this.view = view;
            this.svcIcons = svcIcons;
            this.mgrUndos = new Dictionary<object, IUndoManager>();

            // These two are resolved before the standards presenter so they can be passed into its
            // constructor. Each gets its own undo history, while the standards presenter built
            // with new does not.
            IClusterPresenter clusterDetailPresenter = populatePresenter<IClusterPresenter>();
            ITwoColumnPresenter thresholdDetailPresenter = populatePresenter<ITwoColumnPresenter>();

                standardsPresenter = new SchemeStandardsPresenter(
                    this.container,
                    this.svcIcons,
                    this.container.Resolve<IMessageBoxService>(),
                    this.container.Resolve<ISchemeStandardsView>(),
                    clusterDetailPresenter,
                    thresholdDetailPresenter,
                    this.commands
                    );
            notesPresenter = populatePresenter<INotesPresenter>();
            this.usagePresenter = usagePresenter;
            settingsPresenter = populatePresenter<ISchemeSettingsPresenter>();

            view.StandardView = standardsPresenter.View;
            view.NotesViewPresenter = notesPresenter;
            view.UsageView = this.usagePresenter.View;
            view.SettingsView = settingsPresenter.View;
        }
            /// <summary>
            /// A fresh child container scopes the new IUndoManager registration to this one
            /// resolution, so the parent container and sibling presenters never share it.
            /// </summary>
            private PresenterType populatePresenter<PresenterType>() where PresenterType : IViewPresenter
            {
                IUnityContainer clusterDetailContainer = container.CreateChildContainer();
                IUndoManager mgrUndo = new UndoManager();
                clusterDetailContainer.RegisterInstance<IUndoManager>(mgrUndo);
                PresenterType clusterDetailPresenter = clusterDetailContainer.Resolve<PresenterType>();

                object viewClusterDetail = clusterDetailPresenter.View;
                // Add throws ArgumentException if two presenters return the same view object.
                mgrUndos.Add(viewClusterDetail, mgrUndo);
                mgrUndo.PropertyChanged += HandleUndoManagerPropertyChanges;
                // Joining the shared commands lets one global Undo/Redo reach this sub-editor. The
                // IsActive flags set in OnActivationChanged mark which manager's commands are
                // active.
                commands.Undo.RegisterCommand(mgrUndo.UndoCommand);
                commands.Redo.RegisterCommand(mgrUndo.RedoCommand);
                // The cast throws InvalidCastException unless the view is a DependencyObject.
                ActivationManager.SetActivationChangedListener((DependencyObject)viewClusterDetail, OnActivationChanged);

                return clusterDetailPresenter; ;
            }
                private void HandleUndoManagerPropertyChanges(object src, PropertyChangedEventArgs e)
                {
                    // Dirty means at least one manager can undo. With two managers where only one
                    // has CanUndo true, the result is true.
                    bool bCanUndo = mgrUndos.Values.Any(item => item.CanUndo);
                    // Raises with the bool as the sender; nothing is raised if no handler is
                    // attached.
                    EventHandler handler = DirtyChanged;
                    if (handler != null)
                        handler(bCanUndo, null);
                }
                protected virtual void OnActivationChanged(object view, ActivationChangedEventArgs args)
                {
                    // The indexer throws KeyNotFoundException for any view that did not go through
                    // populatePresenter.
                    IUndoManager mgrCurrent = mgrUndos[view];
                    // Undo and redo are switched together so both follow the focused sub-view.
                    mgrCurrent.UndoCommand.IsActive = args.IsActive;
                    mgrCurrent.RedoCommand.IsActive = args.IsActive;
                }

        public IEntity ActiveItem
        {
            set
            {
                // The cast throws InvalidCastException for an entity that is not an
                // IQKBEditorEntity. A null value passes through as null.
                IQKBEditorEntity activeItem = (IQKBEditorEntity)value;
                ((IQKBEntityPresenter)standardsPresenter).ActiveItem = activeItem;
                ((IQKBEntityPresenter)notesPresenter).ActiveItem = activeItem;
                // The usage panel takes the entity through QKBEntity and needs an explicit Refresh
                // to reload.
                usagePresenter.QKBEntity = activeItem;
                usagePresenter.Refresh();
                ((IQKBEntityPresenter)settingsPresenter).ActiveItem = activeItem;
            }
        }

        /// <summary>
        /// A fixed caption, independent of the active entity.
        /// </summary>
        public object Header {
            get { return "Scheme"; }
        }

        public object View {
            get { return view; }
        }

        /// <summary>
        /// Only the standards panel decides whether the editor may close.
        /// </summary>
        public bool CanClose()
        {
            return standardsPresenter.CanClose();
        }

        /// <summary>
        /// Settings are saved before standards. If settings returns false, standards are not saved
        /// and the result is false.
        /// </summary>
        public bool Save()
        {
            if (!settingsPresenter.Save())
                return false;

            if (!standardsPresenter.Save())
                return false;

            return true;
        }

        /// <summary>
        /// Refreshing the whole scheme is not supported.
        /// </summary>
        public void Refresh()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Callers learn about dirtiness through DirtyChanged, because reading this property
        /// throws.
        /// </summary>
        public bool IsDirty
        {
            get { throw new NotSupportedException(); }
        }

        public event EventHandler DirtyChanged;
        public event EventHandler TitleChanged;

        /// <summary>
        /// The explicit interface member returns the same view as the public View property.
        /// </summary>
        object IViewPresenter.View
        {
            get { return view; }
        }

        /// <summary>
        /// The sub-presenters are cast to IDisposable, so any of them that does not implement it
        /// throws InvalidCastException.
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)standardsPresenter).Dispose();
            ((IDisposable)usagePresenter).Dispose();
            ((IDisposable)settingsPresenter).Dispose();

            // Unhooks every manager and takes its commands out of the shared Undo/Redo, so they no
            // longer hold on to this editor's sub-managers.
            foreach (IUndoManager mgrSubUndos in mgrUndos.Values)
            {
                mgrSubUndos.PropertyChanged -= HandleUndoManagerPropertyChanges;
                commands.Undo.UnregisterCommand(mgrSubUndos.UndoCommand);
                commands.Redo.UnregisterCommand(mgrSubUndos.RedoCommand);
            }
        }
    }
}
