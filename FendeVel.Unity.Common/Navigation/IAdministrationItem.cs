using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.Common.Navigation
{
    /// <summary>
    /// A root node of the studio's administration tree, offered by a module. The tree hands it the activation,
    /// selection and default-action changes; it gives the toolbar for its selection.
    /// </summary>
    public interface IAdministrationItem : ITreeViewItemPM
    {
        object ToolBar { get; }

        void HandleActivationChanged(object sender, ActivationChangedEventArgs e);

        void HandleSelectionChanged(object sender, SelectionEventArgs e);

        void HandleDefaultAction(object sender, DefaultActionEventArgs e);
    }
}
