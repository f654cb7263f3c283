/*
 * Keeps the list of file item view models for one locale and one file type. LoadData stores what
 * the locale service returns in tl, and UpdateViewPM rebuilds Files from tl, so the view shows
 * whatever the last LoadData fetched. Entity notifications from the base class are filtered by
 * ShouldHandle and applied to the matching item: a modification updates it, a deletion removes it
 * and a rename sets its name. A new entity or a renamed underlying file reloads the whole list.
 * When the locale's knowledge base is released or closed, every item is removed and disposed.
 */
using System.Collections.Generic;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;

namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
    public class QKBFileListPM : ListPM
    {
        /// <summary>
        /// Entities fetched by the last LoadData; null until then, and UpdateViewPM treats null as
        /// an empty list.
        /// </summary>
        IList<IQKBFileEntity> tl;

        public ObservableCollection<QKBFileItemPM> Files
        {
            get;
            private set;
        }
        /// <summary>
        /// Passed to GetFiles and compared with entity.Type to pick which entities this list reacts
        /// to; it must be set before loading.
        /// </summary>
        public string FileType
        {
            get;
            internal set;
        }
        public QKBFileListPM(IUnityContainer container,
            IQKBIconService svcIcon, IEventAggregator aggregator,
            IQKBLocaleService svcLocale, IQKBLocale locale)
            : base(container, svcIcon, aggregator, svcLocale)
        {
            Files = new ObservableCollection<QKBFileItemPM>();
            // Items refers to the same collection, so the base-class list logic sees the same
            // items as Files.
            Items = Files;
            this.locale = locale;

            // Renames are delivered on the UI thread because the handler calls Refresh; the other
            // two run on the publisher's thread.
            this.aggregator.GetEvent<QKBEntityFileRenamedEvent>().Subscribe(OnEntityFileRenamed, ThreadOption.UIThread);
            this.aggregator.GetEvent<PreviewQKBReleasedEvent>().Subscribe(OnPreviewQKBReleased, ThreadOption.PublisherThread);
            this.aggregator.GetEvent<QKBClosedEvent>().Subscribe(OnQKBClosed, ThreadOption.PublisherThread);
        }

        /// <summary>
        /// Reacts only to the knowledge base this locale belongs to, marks the list as loading and
        /// empties it.
        /// </summary>
        void OnPreviewQKBReleased(IDMSQKB qkb)
        {
            if (locale.QKB.Equals(qkb))
            {
                IsLoading = true;
                ClearFiles();
            }
        }

        void OnQKBClosed(IDMSQKB qkb)
        {
            if (locale.QKB.Equals(qkb))
            {
                ClearFiles();
            }
        }

        /// <summary>
        /// Matches by ID, not by reference, so a reloaded entity object still finds its item;
        /// returns null when none matches.
        /// </summary>
        public QKBFileItemPM FindPM(IQKBFileEntity fileEntity)
        {
            return
                Files.FirstOrDefault(
                    item => { return item.Model.ID == fileEntity.ID; }
                    );
        }

        public override void Dispose()
        {
            this.aggregator.GetEvent<QKBEntityFileRenamedEvent>().Unsubscribe(OnEntityFileRenamed);
            this.aggregator.GetEvent<PreviewQKBReleasedEvent>().Unsubscribe(OnPreviewQKBReleased);
            base.Dispose();
        }

        void ClearFiles()
        {
            if (Files != null)
            {
                // Walks backwards so each removal leaves the indexes still to be visited
                // unchanged; each item is disposed once it is out of the list.
                for (int i = Files.Count - 1; i >= 0; --i)
                {
                    QKBFileItemPM itemPM = Files[i];
                    Files.Remove(itemPM);
                    itemPM.Dispose();
                }
            }
        }

        /// <summary>
        /// For example, with FileType "X" a file entity whose Type is "Y" is ignored even if the
        /// base accepts it.
        /// </summary>
        protected override bool ShouldHandle(IQKBEntity entity)
        {
            return base.ShouldHandle(entity)
                && entity is IQKBFileEntity
                && entity.Type == FileType;
        }

        protected override void OnEntityAdded(IQKBEntity entity)
        {
            if (ShouldHandle(entity))
            {
                Refresh();
            }
        }

        protected override void OnEntityModified(IQKBEntity entity)
        {
            if (ShouldHandle(entity))
            {
                QKBFileItemPM file = FindPM(entity as IQKBFileEntity);
                if (file != null)
                {
                    // The update is queued to uiDispatcher at Render priority instead of running
                    // on the thread that raised the notification.
                    uiDispatcher.BeginInvoke(DispatcherPriority.Render, (ThreadStart)delegate
                        {
                            file.Update();
                        });
                }
            }
        }

        protected override void OnEntityDeleted(IQKBEntity entity)
        {
            if (ShouldHandle(entity))
            {
                QKBFileItemPM file = FindPM(entity as IQKBFileEntity);
                if (file != null)
                {
                    Files.Remove(file);
                }
            }
        }
        protected override void OnEntityRenamed(RenamedEventArgs renamedArgs)
        {
            IQKBEntity entity = renamedArgs.Entity;
            if (ShouldHandle(entity))
            {
                QKBFileItemPM file = FindPM(entity as IQKBFileEntity);
                if (file != null)
                {
                    // Updates the existing item in place; no reload is needed for a plain rename.
                    file.Name = renamedArgs.NewName;
                }
            }
        }
        protected void OnEntityFileRenamed(FileRenamedEventArgs renamedArgs)
        {
            IQKBEntity entity = renamedArgs.Entity;
            if (ShouldHandle(entity))
            {
                // A rename of the underlying file reloads the whole list instead of patching one
                // item.
                Refresh();
            }
        }

        protected override void OnEntityLocked(IQKBEntity entity)
        {
            // Filters by Type only; UpdateLockEntity then checks that the entity is a file entity
            // and finds its item.
            if (entity.Type == FileType)
            {
                UpdateLockEntity(entity, true);
            }
        }

        protected override void OnEntityUnlocked(IQKBEntity entity)
        {
            if (entity.Type == FileType)
            {
                UpdateLockEntity(entity, false);
            }
        }

        void UpdateLockEntity(IQKBEntity entity, bool isLocked)
        {
            if (entity is IQKBFileEntity)
            {
                IQKBFileEntity def = entity as IQKBFileEntity;
                QKBFileItemPM itemPM = FindPM(def);
                if (itemPM != null)
                {
                    itemPM.IsLocked = isLocked;
                }
            }
        }

        protected override void LoadData()
        {
            tl = svcLocale.GetFiles(locale, FileType);
        }

        protected override void UpdateViewPM()
        {
            // Every item is replaced by a new object, so a view model held from before no longer
            // belongs to Files; LocateItemPM maps it to its replacement.
            Files.Clear();
            if (tl != null)
            {
                foreach (IQKBFileEntity file in tl)
                {
                    Files.Add(new QKBFileItemPM(file));
                }
            }
        }

        public override object LocateItemPM(object oldItem)
        {
            object newItem = null;
            if (oldItem is QKBFileItemPM)
            {
                QKBFileItemPM oldDefPM = oldItem as QKBFileItemPM;
                // SingleOrDefault throws if two items share the same ID.
                newItem = Files.SingleOrDefault(item => { return item.Model.ID == oldDefPM.Model.ID; });
            }
            // Falls back to the old item when it is not a file item or no new item has its ID.
            return newItem ?? oldItem;
        }
    }
}
