using System.Linq;
using FendeVel.Unity.Common.PresentationModels.Tree;
using Unity;

namespace FendeVel.Unity.Studio
{
    /// <summary>
    /// The model of the main window's navigation tree. Its root nodes are the navigation roots the modules
    /// register under a name (an administration item, a data item, ...): every named registration whose type is a
    /// tree node, in the order the modules registered them.
    /// </summary>
    public class NavigationTreePM : AbstractTreeViewPM
    {
        private readonly IUnityContainer container;

        public NavigationTreePM(IUnityContainer container)
        {
            this.container = container;
        }

        protected override void LoadRootItems()
        {
            foreach (var registration in container.Registrations.ToList())
            {
                if (string.IsNullOrEmpty(registration.Name) || registration.MappedToType == null) continue;
                if (!typeof(ITreeViewItemPM).IsAssignableFrom(registration.MappedToType)) continue;
                var root = container.Resolve(registration.RegisteredType, registration.Name) as ITreeViewItemPM;
                if (root != null) RootItems.Add(root);
            }
        }
    }
}
