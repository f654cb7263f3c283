/*
 * Supplies the import tree's root items, one root folder per repository, each wrapped in an
 * ImportTreeViewItemPM. It also maps a node ID to its parent's ID by parsing the ID as a PathURL.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Services;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Properties;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Repository;
using FendeVel.Unity.DotNetDISCommClient;

namespace FendeVel.Unity.IntegrationServers.Views.ImportWizard
{
    public class ImportTreePM : AbstractTreeViewPM
    {

        // Fields //
        private IRepositoryService _repositorySvc;
        private IFoldersService _foldersSvc;
        private IIconService _iconSvc;
        private IUnityContainer _container;

        // Constructors //
        public ImportTreePM(IRepositoryService repositorySvc, IFoldersService foldersSvc, IIconService iconSvc, IUnityContainer container)
        {
            _repositorySvc = repositorySvc;
            _foldersSvc = foldersSvc;
            _iconSvc = iconSvc;
            _container = container;
            // Called after the fields are assigned, because LoadRootItems reads the repository and
            // folder services.
            LoadRootItems();
        }

        // Methods //
        protected override void LoadRootItems()
        {
			// Clearing first lets a reload replace the roots instead of adding duplicates.
			RootItems.Clear();

            foreach (IRepository repo in _repositorySvc.Repositories)
            {
                var paf = _foldersSvc.GetRootFolder(repo.GetName());
                RootItems.Add(new ImportTreeViewItemPM(paf, _foldersSvc, _iconSvc, this, null));
            }
        }

        protected override string GetParentID(string id)
        {
            PathURL path = PathURL.ParsePathURL(id);
            // A root folder has no parent and yields null. Any other path yields its parent path
            // as a string.
            if (!path.IsRootFolderPathURL( ))
                return path.GetParentPathURL().ToString();
            return null;
        }
    }
}
