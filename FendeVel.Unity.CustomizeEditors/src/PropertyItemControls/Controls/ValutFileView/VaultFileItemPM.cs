/*
 * Presentation model that lets the user pick one library file entity for a vault-file property
 * item and then open or create it. LoadItems fetches the files for the model's locale and the
 * item's type on a background worker, filtered by the LocaleFilterLevel setting. It then refills
 * Items and selects the entry whose short name matches the item. A user selection is written back
 * as one compound undoable that sets both the short name and the friendly name, and the item's
 * change event then syncs the index and edit label again. The model reloads when a
 * locale-filter-changed or vault-file-created event arrives, and it unsubscribes from both in
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System.Threading;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Presentation.Regions;
using System.Windows;
using FendeVel.Utilities;
using FendeVel.Unity.Common.Objects;
using System.ComponentModel;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.CustomizeEditors.Utils;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ValutFileView
{
    public class VaultFileItemPM : AbstractCollectionPropertyItem<IPropertyVaultFileItem, IQKBFileEntity>, IEditableViewPM
    {
        IEventAggregator aggregator;
        /// <summary>
        /// Result of the latest worker load. It is written on the worker thread and read in the
        /// completion handler.
        /// </summary>
        IList<IQKBFileEntity> internalList;
        IQKBLocale locale;
        /// <summary>
        /// Supplies both the file list and the default name for new files.
        /// </summary>
        IQKBLocaleService svcLocale;

        protected void ExecuteEditLibFile()
        {
            IQKBFileEntity entity = null;
            // SelectedIndex -1 means no file is chosen. In that case the command asks for a new
            // entity of the item's type, passing the locale as data and a default name built by
            // the locale service.
            if (SelectedIndex != -1)
            {
                entity = this.Items.ElementAt(SelectedIndex);
                this.aggregator.GetEvent<OpenEntityEvent>().Publish(entity);
            }
            else
            {
                this.aggregator.GetEvent<CreateInitializedEntityEvent>().Publish(
                    new CreateInitializedEntityEventArgs()
                    {
                        Type = item.Type,
                        Data = this.locale,
                        DefaultName = this.svcLocale.CreateDefaultQKBFileName(this.locale, item.Type)
                    }
                    );
            }
        }

        /// <summary>
        /// Initializes a new instance of the VaultFileItemPM class
        /// </summary>
        public VaultFileItemPM(IUnityContainer container, IEventAggregator aggregator,
            IQKBLocale locale, IQKBLocaleService svcLocale)
            : base(container)
        {
            this.aggregator = aggregator;
            this.locale = locale;
            this.svcLocale = svcLocale;

            // Bound to Ctrl+N through the view's key binding. It is enabled from the start because
            // it has an action with or without a selection.
            EditCommand = new VisualCommand(ExecuteEditLibFile, string.Empty, new KeyGesture(Key.N, ModifierKeys.Control));
            EditCommand.IsEnabled = true;

            // ThreadOption.UIThread delivers both reload events on the UI thread, so LoadItems
            // starts its worker from there.
            this.aggregator.GetEvent<LibFileLocaleFilterChangedEvent>().Subscribe(this.OnLibFileLocaleFilterChanged, ThreadOption.UIThread);
            this.aggregator.GetEvent<ValutFileCreatedFromVaultListenerChangedEvent>().Subscribe(OnValutFileCreatedFromVaultListenerChangedEvent, ThreadOption.UIThread);
        }

        private void OnLibFileLocaleFilterChanged(EnumLocaleFilters oldFilter)
        {
            LoadItems();
        }

        private void OnValutFileCreatedFromVaultListenerChangedEvent(string s)
        {
            LoadItems();
        }

        protected override void PreSetItem()
        {
            // After the base runs, the handler is removed from the item currently held, so an item
            // that is being replaced no longer drives this model.
            base.PreSetItem();

            if (item != null)
                item.PropertyChanged -= OnFileItemPropertyChanged;
        }

        protected override void InitPropertyItem()
        {
            base.InitPropertyItem();
            // Expects a non-null item. The label is copied only once, so later label changes on
            // the item are not shown.
            this.Label = item.Label;
            this.FirePropertyChanged("Label");
            item.PropertyChanged += OnFileItemPropertyChanged;
        }

        /// <summary>
        /// called in load items
        /// </summary>
        protected override void LoadItems()
        {
            // Each call uses a new worker. Its handlers are removed in the completion handler, so
            // the worker keeps no reference back to this model.
            BackgroundWorker refreshWorker = new BackgroundWorker();

            refreshWorker.DoWork += OnBeginThreadedLibraryLoad;
            refreshWorker.RunWorkerCompleted += OnCompletedThreadedLibraryLoad;

            refreshWorker.RunWorkerAsync();
        }

        protected override void UpdateSelectedItem()
        {
            // SelectedIndex must be a valid position here, because ElementAt throws outside the
            // range.
            var fileEntity = Items.ElementAt(SelectedIndex);

            if (fileEntity != null)
            {
                var shortName = fileEntity.ShortName;

                // Both names go into one compound, so a single undo restores them together. Each
                // PropertyChainUndoable gets the new value first, then the old one. Applying it
                // sets SelectedShortName, whose change event runs OnFileItemPropertyChanged.
                var compoundUndo = new CompoundUndoable("Undo", "Redo");
                compoundUndo.AddUndoable(new PropertyChainUndoable(item, "SelectedShortName",
                    shortName, item.SelectedShortName));
                compoundUndo.AddUndoable(new PropertyChainUndoable(item, "SelectedFriendlyName",
                    fileEntity.Name, item.SelectedFriendlyName));
                compoundUndo.End();
                PushUndoAndApply(compoundUndo);
            }
        }

        protected override int DefaultSelectedIndex
        {
            // Nothing is selected by default. This makes the edit command create rather than open,
            // and the label read New.
            get { return -1; }
        }

        public override void Dispose()
        {
            if (item != null)
                item.PropertyChanged -= OnFileItemPropertyChanged;

            base.Dispose();

            this.aggregator.GetEvent<LibFileLocaleFilterChangedEvent>().Unsubscribe(this.OnLibFileLocaleFilterChanged);
            this.aggregator.GetEvent<ValutFileCreatedFromVaultListenerChangedEvent>().Unsubscribe(OnValutFileCreatedFromVaultListenerChangedEvent);
        }

        public VisualCommand EditCommand { get; private set; }
        public string EditLabel { get; private set; }

        #region Thread
        private void OnBeginThreadedLibraryLoad(object sender, DoWorkEventArgs e)
        {
            LocaleFilter familyLocaleFilter;

            // Runs on the worker thread. Setting 1 gives All and setting 2 gives Family; 0 and
            // every other value fall to Exactly through the shared default label.
            switch ( CustomizeEditors.Properties.Settings.Default.LocaleFilterLevel )
            {
                default:
                case 0:
                    familyLocaleFilter = LocaleFilter.Exactly;
                    break;
                case 1:
                    familyLocaleFilter = LocaleFilter.All;
                    break;
                case 2:
                    familyLocaleFilter = LocaleFilter.Family;
                    break;
            }

            internalList = this.svcLocale.GetFiles(this.locale, item.Type, (int)familyLocaleFilter);
        }

        private void OnCompletedThreadedLibraryLoad(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;

            worker.DoWork -= OnBeginThreadedLibraryLoad;
            worker.RunWorkerCompleted -= OnCompletedThreadedLibraryLoad;

            // The handlers are detached before this check, so a failed load still releases the
            // worker. On error, Items and the selection keep their previous contents.
            if (e.Error != null)
                return;

            // BackgroundWorker raises completion on the thread that started it, which is the UI
            // thread when the load comes from the event subscriptions. Items is refilled in place.
            Items.Clear();

            foreach (var item in internalList)
            {
                Items.Add(item);
            }

            updateSelectedQuiet();
        }

        private void updateSelectedQuiet()
        {
            // Stays -1 when no entity matches the item's short name, for example when the locale
            // filter has excluded that file.
            int selectIndex = -1;
            var item = this.GetQKBFileEntity(base.item.SelectedShortName);
            if (item != null)
            {
                selectIndex = Items.IndexOf(item);
            }

            // The label is computed again because the choice between Open and New depends on the
            // index just set.
            SetSelectedIndexQuiet(selectIndex);
            this.UpdateEditLabel();
        }

        private IQKBFileEntity GetQKBFileEntity(string shortName)
        {
            IQKBFileEntity file = null;
            try
            {
                // SingleOrDefault throws InvalidOperationException when two or more entities share
                // the short name. The retry keeps only entries whose path ends in .qkb, so a name
                // held by one .qkb file and one other file resolves to the .qkb file. No match
                // returns null.
                file = Items.SingleOrDefault(item => item.ShortName == shortName);
            }
            catch (InvalidOperationException e)
            {
                file = Items.SingleOrDefault(item => item.ShortName == shortName && item.FilePath.EndsWith(".qkb"));
            }
            return file;
        }

        #endregion
        #region Event Handler
        private void OnFileItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the short name drives the selection; other changes to the item are ignored.
            if (e.PropertyName == "SelectedShortName")
            {
                this.updateSelectedQuiet();
                this.UpdateEditLabel();
            }
        }
        #endregion

        private void UpdateEditLabel()
        {
            // Example: with no selection, Type Vocab and no TypeName, the label is New vocabulary;
            // a selected Grammar entry gives Open grammar. A set TypeName replaces the built-in
            // mapping, and a type outside the switch leaves the name empty.
            string pattern = SelectedIndex >= 0 ? "Open {0}" : "New {0}";
            string typeName = string.Empty;
            if (item.TypeName == null)
            {
                switch (item.Type)
                {
                    case "Scheme":
                        typeName = "scheme";
                        break;
                    case "Vocab":
                        typeName = "vocabulary";
                        break;
                    case "Grammar":
                        typeName = "grammar";
                        break;
                    case "Phonetics":
                        typeName = "phonetics library";
                        break;
                    case "Regex":
                        typeName = "regex library";
                        break;
                    case "ChopTable":
                        typeName = "chop table";
                        break;
                }
            }
            else
            {
                typeName = item.TypeName;
            }

            EditLabel = string.Format(pattern, typeName);
            FirePropertyChanged("EditLabel");
        }

        public bool IsEnableOpen
        {
            get
            {
                // Always true; it does not depend on the selection or on the item's editable
                // state.
                return true;
            }
        }
    }
}
