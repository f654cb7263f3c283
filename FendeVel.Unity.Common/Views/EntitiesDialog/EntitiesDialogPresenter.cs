/*
 * The constructor gathers every folder of each open repository into one flat list, walking each
 * root's children that accept children. Load copies the folders the filter accepts into Folders
 * and selects the first one. Path then builds the answer from the chosen folder, Mode, Name and
 * Type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.Repository;
using Unity;

namespace FendeVel.Unity.Common.Views
{
    /// <summary>
    /// Browses the folders of the open repositories. In SelectLocation mode the chosen folder is
    /// the answer; otherwise the answer is an object of Type named Name in the chosen folder.
    /// </summary>
    public class EntitiesDialogPresenter : AbstractDialogPresenter, IEntitiesDialogPresenter
    {
        private readonly IRepositoryService _repositories;
        private readonly IFoldersService _folders;
        /// <summary>
        /// Every folder found, in depth-first order; Folders is the filtered view of it, rebuilt by
        /// Load.
        /// </summary>
        private readonly List<RepositoryEntity> _all = new List<RepositoryEntity>();
        private IRepositoryEntity _folder;
        private Func<PathURL, bool> _filter;

        public EntitiesDialogPresenter(IUnityContainer container, IRepositoryService repositories, IFoldersService folders, IEntitiesDialogView view)
            : base(container)
        {
            _repositories = repositories;
            _folders = folders;
            Folders = new ObservableCollection<IRepositoryEntity>();
            view.Model = this;
            Content = view;
            Width = 420;
            Height = 420;
            foreach (IRepository repository in _repositories.Repositories)
                Add(_folders.GetRootFolder(repository.GetName()));
            // Runs with no filter yet, so every collected folder is listed.
            Load();
        }

        public EntitiesDialogMode Mode { get; set; }

        public string Type { get; set; }

        public string Name { get; set; }

        public ObservableCollection<IRepositoryEntity> Folders { get; private set; }

        public Func<PathURL, bool> EntitiesFilter
        {
            get { return _filter; }
            // Setting a filter relists the folders at once and resets the selection to the first
            // that passes.
            set { _filter = value; Load(); }
        }

        public IRepositoryEntity Folder
        {
            get { return _folder; }
            set { _folder = value; FirePropertyChanged("Folder"); }
        }

        public PathURL Path
        {
            get
            {
                // Null when nothing is selected or the folder isn't a RepositoryEntity.
                RepositoryEntity folder = Folder as RepositoryEntity;
                if (folder == null)
                    return null;
                return Mode == EntitiesDialogMode.SelectLocation ? folder.PathURL : PathURL.GetPathURL(folder.PathURL, Name, Type);
            }
        }

        private void Load()
        {
            Folders.Clear();
            foreach (RepositoryEntity entity in _all)
                if (_filter == null || _filter(entity.PathURL))
                    Folders.Add(entity);
            // Null when the filter rejects every folder, which makes Path null.
            Folder = Folders.FirstOrDefault();
        }

        private void Add(IRepositoryEntity folder)
        {
            // Folders of other entity types are skipped along with their whole subtree.
            RepositoryEntity entity = folder as RepositoryEntity;
            if (entity == null)
                return;
            _all.Add(entity);
            // Only children that allow children are visited, so leaf objects never enter the list.
            foreach (IRepositoryEntity child in _folders.GetChildren(folder).Where(c => _folders.AllowsChildren(c)))
                Add(child);
        }
    }
}
