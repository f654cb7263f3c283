using System.Collections.Generic;
using Unity;

namespace FendeVel.Unity.Common.Visuals
{
    /// <summary>
    /// Shows, activates and closes the visuals (documents) of the studio.
    /// </summary>
    public interface IVisualsManager
    {
        /// <summary>The visuals shown now, in the order they were opened.</summary>
        IList<IVisualPresenter> Visuals { get; }

        /// <summary>A child container for the parts of a new visual.</summary>
        IUnityContainer CreateChildContainer();

        void ShowVisual(IVisualPresenter visual);

        void ActivateVisual(IVisualPresenter visual);

        /// <summary>Closes the visual if it agrees (CanClose), and disposes of it and its container.</summary>
        void CloseVisual(IVisualPresenter visual);
    }
}
