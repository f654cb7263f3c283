/*
 * Keeps the list of knowledge bases shown in the list view and the one the user has selected.
 * Items is rebuilt from the admin service's QKBs, sorted by name, whenever a base is added,
 * modified, lock-changed or released, while a deleted base is removed on its own. These aggregator
 * events are subscribed on the UI thread in the constructor and unsubscribed in Dispose. Selecting
 * a base forwards it to the injected QKBCommands so the menu commands act on it. The list
 * presenter calls Refresh once to fill the list and calls Dispose to detach the handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Security;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.QualityKnowledgeBases.Commands;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;
using System.Windows;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBListView
{
    public class QKBListViewPM : INotifyPropertyChanged, IDisposable
    {
        private IUnityContainer container;

        private IMessageBoxService svcMsgBox;
        private IIconService svcIcon;
        private IEventAggregator aggregator;
        private IDMSQKB selectedQKB;

        private IQKBAdminService svcQKBAdmin;
        private IQKBLocaleService svcQKBLocale;

        #region Commands
        /// <summary>
        /// Injected, and receives the selection as SelectedItems. It is disposed together with this
        /// model.
        /// </summary>
        public QKBCommands Commands { get; private set; }
        #endregion

        #region Collections
        /// <summary>
        /// Bound by the view. Refresh clears and refills it in place, so this instance is never
        /// replaced after construction.
        /// </summary>
        public ObservableCollection<IDMSQKB> Items { get; private set; }
        #endregion

        public IDMSQKB SelectedQKB
        {
            get
            {
                return selectedQKB;
            }

            set
            {
                // Setting null still builds a one-element list holding null, so Commands always
                // receives a list of exactly one entry.
                if (this.selectedQKB != value)
                {
                    this.selectedQKB = value;

                    // set the main context menu based on the items selected
                    Commands.SelectedItems = new List<IEntity>() { this.selectedQKB };
                    FirePropertyChanged("SelectedQKB");
                }
            }
        }

        public QKBListViewPM(IUnityContainer container,
            IMessageBoxService svcMsgBox,
            IIconService svcIcon,
            IEventAggregator aggregator,
            IQKBAdminService svcQKBAdmin,
            IQKBLocaleService svcQKBLocale,
            QKBCommands commands)
        {
            this.container = container;
            this.svcMsgBox = svcMsgBox;
            this.svcIcon = svcIcon;
            this.aggregator = aggregator;

            this.svcQKBAdmin = svcQKBAdmin;
            this.svcQKBLocale = svcQKBLocale;

            this.Commands = commands;

            Items = new ObservableCollection<IDMSQKB>();

            // ThreadOption.UIThread makes each handler run on the UI thread, so Items, which the
            // view binds to, is changed only from there.
            this.aggregator.GetEvent<QKBAddedEvent>().Subscribe(HandleQualityKnowledgeBaseAdded, ThreadOption.UIThread);
            this.aggregator.GetEvent<QKBDeletedEvent>().Subscribe(HandleQualityKnowledgeBaseDeleted, ThreadOption.UIThread);
            this.aggregator.GetEvent<QKBModifiedEvent>().Subscribe(HandleQualityKnowledgeBaseModified, ThreadOption.UIThread);
            this.aggregator.GetEvent<QKBLockChangedEvent>().Subscribe(HandleQualityKnowledgeBaseRefreshLock, ThreadOption.UIThread);
            this.aggregator.GetEvent<QKBReleasedEvent>().Subscribe(HandleQualityKnowledgeBaseUnlocked, ThreadOption.UIThread);
        }

        /// <summary>
        /// Refresh runs before the selection is set, so the new base is already among Items when
        /// SelectedQKB changes.
        /// </summary>
        private void HandleQualityKnowledgeBaseAdded(IDMSQKB source)
        {
            Refresh();
            // select the new item
            this.SelectedQKB = source;
        }

        private void HandleQualityKnowledgeBaseDeleted(IDMSQKB source)
        {
            // Only this instance is removed, without querying the service, and Remove changes
            // nothing if no equal item is present. SelectedQKB is not cleared here.
            Items.Remove(source);
        }

        private void HandleQualityKnowledgeBaseModified(IDMSQKB source)
        {
            Refresh();
        }

        private void HandleQualityKnowledgeBaseRefreshLock(IDMSQKB source)
        {
            Refresh();
        }

        private void HandleQualityKnowledgeBaseUnlocked(IDMSQKB source)
        {
            Refresh();
        }

        /// <summary>
        /// Clears and refills rather than merging, so each refresh raises a reset followed by one
        /// add per base. The explicit Items notification comes on top of the collection's own
        /// events.
        /// </summary>
        public void Refresh()
        {
            Items.Clear();
            AddQKBsToItems();
            FirePropertyChanged("Items");
        }

        private void AddQKBsToItems()
        {
            // Sorted by Name with the default string comparison. Since Items was just cleared, the
            // Contains check only skips a base the service returns more than once.
            foreach (IDMSQKB qkb in svcQKBAdmin.QKBs.OrderBy(item => item.Name))
            {
                if (!Items.Contains(qkb))
                {
                    Items.Add(qkb);
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Unsubscribes each of the five handlers added in the constructor, then disposes the
        /// commands. After this, the list no longer follows service changes.
        /// </summary>
        public void Dispose()
        {
            aggregator.GetEvent<QKBAddedEvent>().Unsubscribe(HandleQualityKnowledgeBaseAdded);

            aggregator.GetEvent<QKBDeletedEvent>().Unsubscribe(HandleQualityKnowledgeBaseDeleted);

            aggregator.GetEvent<QKBModifiedEvent>().Unsubscribe(HandleQualityKnowledgeBaseModified);

            aggregator.GetEvent<QKBLockChangedEvent>().Unsubscribe(HandleQualityKnowledgeBaseRefreshLock);

            aggregator.GetEvent<QKBReleasedEvent>().Unsubscribe(HandleQualityKnowledgeBaseUnlocked);

            this.Commands.Dispose();
        }

        #endregion
    }
}
