using System;
using System.Windows.Media;
using Unity;

namespace FendeVel.Unity.Common.Visuals
{
    /// <summary>
    /// A visual: an editor or viewer shown as a document of the studio, with its title, icon and own container.
    /// </summary>
    public interface IVisualPresenter : IDisposable
    {
        IVisualView View { get; }

        string Title { get; }

        ImageSource Icon { get; }

        /// <summary>The child container the visual's parts were resolved from.</summary>
        IUnityContainer Container { get; }

        bool IsDetachable { get; }

        bool IsAttachable { get; }

        /// <summary>Asked before the visual closes; false keeps it open.</summary>
        bool CanClose();
    }
}
