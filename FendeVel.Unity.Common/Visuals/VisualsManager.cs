/*
 * Tracks the open visuals in a list and mirrors their views in the Visuals region. ShowVisual adds
 * and activates a view, and ActivateVisual acts only on visuals already tracked. CloseVisual asks
 * CanClose first, then removes the view, disposes the visual and disposes its child container.
 * Child containers come from CreateChildContainer; the root container given to the constructor is
 * never disposed here.
 */
using System.Collections.Generic;
using System.Linq;
using FendeVel.Framework.Logging;
using Microsoft.Practices.Composite.Regions;
using Unity;

namespace FendeVel.Unity.Common.Visuals
{
    /// <summary>
    /// Shows the visuals in the <see cref="RegionNames.Visuals"/> region of the studio's main window, one view each.
    /// </summary>
    public class VisualsManager : IVisualsManager
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(VisualsManager).Namespace);
        private readonly IUnityContainer container;
        private readonly IRegionManager regionManager;
        /// <summary>
        /// Holds the open visuals in opening order, and the region's views follow it. Membership in
        /// this list decides what Activate and Close will act on.
        /// </summary>
        private readonly List<IVisualPresenter> visuals = new List<IVisualPresenter>();

        public VisualsManager(IUnityContainer container, IRegionManager regionManager)
        {
            this.container = container;
            this.regionManager = regionManager;
        }

        public IList<IVisualPresenter> Visuals
        {
            // Returns a copy, so a caller can close visuals while looping over the result.
            get { return visuals.ToList(); }
        }

        private IRegion Region
        {
            get { return regionManager.Regions[RegionNames.Visuals]; }
        }

        public IUnityContainer CreateChildContainer()
        {
            return container.CreateChildContainer();
        }

        public void ShowVisual(IVisualPresenter visual)
        {
            // A second ShowVisual of the same visual does nothing, so the region never holds its
            // view twice.
            if (visual == null || visuals.Contains(visual)) return;
            visuals.Add(visual);
            Region.Add(visual.View);
            Region.Activate(visual.View);
            log.Debug("Visual shown: " + visual.Title);
        }

        public void ActivateVisual(IVisualPresenter visual)
        {
            if (visual == null || !visuals.Contains(visual)) return;
            Region.Activate(visual.View);
        }

        public void CloseVisual(IVisualPresenter visual)
        {
            if (visual == null || !visuals.Contains(visual)) return;
            // A refusal leaves the list, the region and the container untouched.
            if (!visual.CanClose()) return;
            visuals.Remove(visual);
            // The check copes with a view that has already left the region by some other path.
            if (Region.Views.Contains(visual.View)) Region.Remove(visual.View);
            // Taken before Dispose so the container can still be disposed once the visual is gone.
            IUnityContainer visualContainer = visual.Container;
            visual.Dispose();
            // Skips disposal when the visual uses the root container itself, which must outlive
            // every visual.
            if (visualContainer != null && visualContainer != container) visualContainer.Dispose();
            log.Debug("Visual closed: " + visual.Title);
        }
    }
}
