/*
 * Wraps a repository entity as an import tree node that starts unchecked. Its children are created
 * as the same type with this node as their parent, which is what lets GetChildren cast each child
 * to ImportTreeViewItemPM.
 */
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Services;

namespace FendeVel.Unity.IntegrationServers.Views.ImportWizard
{
    public class ImportTreeViewItemPM : NavigableRepositoryEntityPM
    {
        // Fields //
        private ImportTreeViewItemPM _parent;


        // Constructors //
        public ImportTreeViewItemPM(IRepositoryEntity entity, INavigationService<IRepositoryEntity> navSvc, IIconService iconSvc,
            ITreeViewPM treeModel, ImportTreeViewItemPM parent)
            : base(entity, navSvc, iconSvc, treeModel, parent)
        {
            _parent = parent;
            IsChecked = false;
        }


        // Methods //
        public ImportTreeViewItemPM[] GetChildren()
        {
            return Children.Cast<ImportTreeViewItemPM>().ToArray();
        }

        protected override ITreeViewItemPM CreateChildPM(IRepositoryEntity child)
        {
            return new ImportTreeViewItemPM(child, _navSvc, _iconSvc, TreeModel, this);
        }
    }
}
